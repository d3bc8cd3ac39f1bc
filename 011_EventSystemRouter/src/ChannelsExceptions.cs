/*
 * Defines three ApplicationException subclasses that each keep the name of the client that raised
 * them next to the message. The connection variant also carries a Status reason, which stays
 * Unknown when the two-argument constructor is used.
 */
using System;

namespace EventSystem.Router
{
    public class ChannelsConnectionException : ApplicationException
    {
        /// <summary>
        /// Invalid_User is pinned to 0, so Incorrect_Password is 1 and Account_locked is 2. Unknown
        /// is -1 and is what Reason reports unless a status was passed in.
        /// </summary>
        public enum Status {
            Unknown           = -1,
            Invalid_User      = 0,
            Incorrect_Password,
            Account_locked
        }

        private string client;
        private Status stat = Status.Unknown;

        #region constructors
        /// <summary>
        /// Leaves stat at its initializer, Status.Unknown.
        /// </summary>
        public ChannelsConnectionException(string client, string exceptionMsg) : base(exceptionMsg) 
        {
            this.client = client;
        }

        /// <summary>
        /// Use this overload when the failure has a known cause.
        /// </summary>
        public ChannelsConnectionException(string client, string exceptionMsg, Status stat) : base(exceptionMsg) 
        {
            this.client = client;
            this.stat = stat;
        }
        #endregion

        #region accessors
        public Status Reason
        {
            get {return stat;}
        }

        public string Client
        {
            get { return this.client; }
        }
        #endregion
    }
    public class ChannelsConfigurationException : ApplicationException
    {
        private string client;
         
        public ChannelsConfigurationException(string client, string exceptionMsg) : base(exceptionMsg) 
        {
            this.client = client;
        }

        #region accessors

        public string Client
        {
            get { return this.client; }
        }

        #endregion
    }
    public class ChannelsGeneralException : ApplicationException
    {
        private string client;

        public ChannelsGeneralException(string client, string exceptionMsg) : base(exceptionMsg)
        {
            this.client = client;
        }
        
        public string Client
        {
            get { return this.client; }
        }
    }
}

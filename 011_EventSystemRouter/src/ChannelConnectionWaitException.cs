namespace EventSystem.Router
{
	/// <summary>
	/// This user-defined exception class is used by the Publish Channel class to signal to the Event Target that
    /// it cannot log in either due to another lock or the account is locked. In the account locked case, then an account
    /// has had too many failed attempts and must wait a certain amount of time before another login attempt.
	/// </summary>
    public class ChannelConnectionWaitException : ChannelsConnectionException
    {
        private int timeout;

        /// <summary>
        /// Reason is always Account_locked; timeToWait is stored as given, with no unit enforced
        /// here.
        /// </summary>
        public ChannelConnectionWaitException(string client, string exceptionMsg, int timeToWait)
            : base(client, exceptionMsg, Status.Account_locked)
        {
            this.timeout = timeToWait;
        }

        #region accessors

        public int TimeToWait
        {
            get { return this.timeout; }
        }
        #endregion
    }
}

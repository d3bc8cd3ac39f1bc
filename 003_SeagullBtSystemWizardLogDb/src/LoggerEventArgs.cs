using System;
using System.Diagnostics;
using System.IO;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Event arguments for logger.
    /// </summary>
    internal class LoggerEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// Store user.
        /// </summary>
        readonly private string m_User;

        /// <summary>
        /// Store computer name.
        /// </summary>
        readonly private string m_Computer;

        /// <summary>
        /// Store occurred time.
        /// </summary>
        readonly private DateTime m_Time;

        /// <summary>
        /// Store event type.
        /// </summary>
        readonly private TraceEventType m_MessageType;

        /// <summary>
        /// Store PID.
        /// </summary>
        readonly private int m_PID;

        /// <summary>
        /// Store TID.
        /// </summary>
        readonly private int m_TID;

        /// <summary>
        /// Store message.
        /// </summary>
        private string m_Message;

        /// <summary>
        /// Store details of message.
        /// </summary>
        private string m_DetailMessage;

        /// <summary>
        /// Store message id of message.
        /// </summary>
        private string m_MessageID;

        #endregion Private Fields

        #region Public Event

        /// <summary>
        /// Gets the user.
        /// </summary>
        public string User
        {
            get { return m_User; }
        }

        /// <summary>
        /// Gets the computer name.
        /// </summary>
        public string Computer
        {
            get { return m_Computer; }
        }


        /// <summary>
        /// Gets the occurred time.
        /// </summary>
        public DateTime Occurred
        {
            get { return m_Time; }
        }

        /// <summary>
        /// Gets the message type.
        /// </summary>
        public TraceEventType MessageType
        {
            get { return m_MessageType; }
        }

        /// <summary>
        /// Gets the PID.
        /// </summary>
        public int PID
        {
            get { return m_PID; }
        }

        /// <summary>
        /// Gets the TID.
        /// </summary>
        public int TID
        {
            get { return m_TID; }
        }

        /// <summary>
        /// Gets and sets the message.
        /// </summary>
        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }


        /// <summary>
        /// Gets and sets the detail message.
        /// </summary>
        public string DetailMessage
        {
            get { return m_DetailMessage; }
            set { m_DetailMessage = value; }
        }


        /// <summary>
        /// Gets and sets the message id.
        /// </summary>
        public string MessageID
        {
            get { return m_MessageID; }
            set { m_MessageID = value; }
        }

        #endregion Public Event

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerEventArgs"/> class.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="details">Details.</param>
        /// <param name="eventType">Event type.</param>
        public LoggerEventArgs(string msg, string details, TraceEventType eventType)
        {
            // User is written as domain, separator, user name.
            m_User = Environment.UserDomainName + Path.DirectorySeparatorChar + Environment.UserName;
            m_Computer = Utils.LocalMachineName;
            m_Time = DateTime.Now;
            m_MessageType = eventType;

            m_Message = msg;
            m_DetailMessage = details;

            // Process and thread IDs belong to the creator, which is why the copy constructor
            // copies them rather than reading them again.
            Process p = Process.GetCurrentProcess();
            this.m_PID = p.Id;
            System.Threading.Thread thread = System.Threading.Thread.CurrentThread;
            this.m_TID = thread.ManagedThreadId;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerEventArgs"/> class.
        /// </summary>
        /// <param name="args">Args.</param>
        public LoggerEventArgs(LoggerEventArgs args)
        {
            // The copy keeps the original time, user and IDs, so a forwarded entry still reports
            // where it began.
            m_User = args.m_User;
            m_Computer = args.m_Computer;
            m_Time = args.m_Time;
            m_MessageType = args.m_MessageType;
            m_Message = args.Message;
            m_DetailMessage = args.DetailMessage;
            m_MessageID = args.MessageID;

            this.m_PID = args.m_PID;
            this.m_TID = args.m_TID;
        }

        #endregion Constructors
    }
}

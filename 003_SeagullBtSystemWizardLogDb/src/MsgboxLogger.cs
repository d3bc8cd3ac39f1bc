using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Message Logger.
    /// </summary>
    class MsgboxLogger : IDisposable
    {
        /// <summary>
        /// Message writer.
        /// </summary>
        private Logger.MessageWriteHandler m_mphWriteMessage;
        /// <summary>
        /// Message filter.
        /// </summary>
        private Logger.MessageProposeHandler m_mphFilterMessage;
        /// <summary>
        /// Logger instance.
        /// </summary>
        private Logger m_Logger;
        /// <summary>
        /// Is Enabled.
        /// </summary>
        private bool m_bEnabled;
        /// <summary>
        /// Initializes a new instance of the <see cref="MsgboxLogger"/> class.
        /// </summary>
        public MsgboxLogger()
            : base()
        {
            // Subscribing at construction means message boxes appear at once, and Enabled reads
            // true.
            m_Logger = Logger.Instance;
            m_mphFilterMessage = null;
            m_bEnabled = true;
            m_mphWriteMessage = m_Logger.GetMessageBoxDelegator();

            m_Logger.OnWriteEntry += m_mphWriteMessage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MsgboxLogger"/> class.
        /// </summary>
        /// <param name="handler">Some responder.</param>
        public MsgboxLogger(Logger.MessageProposeHandler handler)
            : base()
        {
            m_Logger = Logger.Instance;
            // The handler is wrapped in a new delegate, so the same instance can later be removed
            // from the event.
            m_mphFilterMessage = new Logger.MessageProposeHandler(handler.Invoke);
            m_mphWriteMessage = m_Logger.GetMessageBoxDelegator();

            m_Logger.OnWriteEntry += m_mphWriteMessage;
            m_Logger.OnProposeMessage += m_mphFilterMessage;
            m_bEnabled = true;
        }

        /// <summary>
        /// Gets and sets Enable.
        /// </summary>
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return m_bEnabled; }
            // Setting the current value again changes nothing, so each message is shown once.
            set
            {
                if (m_bEnabled == value)
                {
                    return;
                }
                m_bEnabled = value;
                if (m_bEnabled == true)
                {
                    // After Dispose the delegates are null, so changing Enabled then does nothing.
                    if (m_mphWriteMessage != null)
                    {
                        m_Logger.OnWriteEntry += m_mphWriteMessage;
                        if (m_mphFilterMessage != null)
                        {
                            m_Logger.OnProposeMessage += m_mphFilterMessage;
                        }
                    }
                }
                else
                {
                    if (m_mphWriteMessage != null)
                    {
                        m_Logger.OnWriteEntry -= m_mphWriteMessage;
                        if (m_mphFilterMessage != null)
                        {
                            m_Logger.OnProposeMessage -= m_mphFilterMessage;
                        }
                    }
                }
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // The delegates are cleared, so a second Dispose or Close does nothing.
            if (m_mphWriteMessage != null)
            {
                m_Logger.OnWriteEntry -= m_mphWriteMessage;
                if (m_mphFilterMessage != null)
                {
                    m_Logger.OnProposeMessage -= m_mphFilterMessage;
                }
                m_mphFilterMessage = null;
                m_mphWriteMessage = null;
            }
        }
        #endregion IDisposable Members

        #region Public Methods
        /// <summary>
        /// Do Close.
        /// </summary>
        public void Close()
        {
            if (m_mphWriteMessage != null)
            {
                this.Dispose();
            }
        }
        #endregion Public Methods
    }
}

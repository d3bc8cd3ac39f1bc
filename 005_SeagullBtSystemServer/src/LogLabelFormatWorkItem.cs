/*
 * Work item that saves a label format blob, identified by its GUID and checksum, through
 * FormatLogger in one transaction on a new connection. Execute reads its values from the
 * LogLabelFormatWorkItem passed as state and returns the result of SaveBlob after committing.
 * DataSize estimates the payload as the GUID's marshalled size plus the blob length plus two bytes
 * per character of FormatPath.
 */
using System;
using System.Runtime.InteropServices;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    [Serializable]
    internal class LogLabelFormatWorkItem : BaseUserWorkItem
    {
        private Guid m_formatGuid = Guid.Empty;
        private int m_checksumAll = 0;
        private string m_formatPath = String.Empty;
        private byte[] m_formatBlob = null;

        // Public Members
        public Guid FormatGuid
        {
            get { return m_formatGuid; }
            set { m_formatGuid = value; }
        }
        public int ChecksumAll
        {
            get { return m_checksumAll; }
            set { m_checksumAll = value; }
        }
        public string FormatPath
        {
            get { return m_formatPath; }
            set { m_formatPath = value; }
        }
        public byte[] FormatBlob
        {
            get { return m_formatBlob; }
            set { m_formatBlob = value; }
        }

        protected override bool Execute(object stateInfo)
        {
            // parse out the state object
            LogLabelFormatWorkItem item = stateInfo as LogLabelFormatWorkItem;

            if (item == null)
            {
                CancelRetryMode();
                LogErrorMessage("NULL command arguments");
                return false;
            }

            bool actionResult = false;
            // do the work

            m_connection = Seagull.BtSystem.DataAccess.EntityFactory.CreateConnection(true);

            m_connection.BeginTransaction();

            FormatLogger formatLogger = new FormatLogger();
            formatLogger.Connection = m_connection;
            actionResult = formatLogger.SaveBlob(item.FormatGuid, item.ChecksumAll, item.FormatBlob);
            // The transaction is committed whether SaveBlob returned true or false; only the
            // returned flag tells the caller the outcome.
            m_connection.CommitTransaction();

            return actionResult;
        }

        public override string MessagePrefix
        {
            get { return BtStrings.IDS_CANNOT_LOG_LABEL_FORMAT + ": "; }
        }

        public override int DataSize
        {
            // For example, a 500-byte blob and a 10-character path give 16 + 500 + 20 = 536.
            get { return Marshal.SizeOf(m_formatGuid) + m_formatBlob.Length + (m_formatPath.Length * 2); }
        }
    }
}

/*
 * Work item that attaches a label image to a printed label already logged for a print job. Execute
 * looks up the print job by GUID, then the printed label by job ID, page and label number. It then
 * saves a BtPrintedLabelImagesEntity for that label, all inside one transaction. A missing print
 * job rolls back, cancels retry and logs a not-found error. A missing label commits without saving
 * anything and still returns true.
 */
using System;
using System.Runtime.InteropServices;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    [Serializable]
    internal class LogLabelImageWorkItem : BaseUserWorkItem
    {
        private Guid m_printJobGuid = Guid.Empty;
        private byte[] m_image = null;
        private string m_imageType = null;
        private int m_page = 0;
        private int m_label = 0;
 
        // Public Members

        public Guid PrintJobGuid
        {
            get { return m_printJobGuid; }
            set { m_printJobGuid = value; }
        }

        public byte[] Image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public string ImageType
        {
            get { return m_imageType; }
            set { m_imageType = value; }
        }

        public int Page
        {
            get { return m_page; }
            set { m_page = value; }
        }

        public int Label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        protected override bool Execute(object stateInfo)
        {
            // parse out the state object
            LogLabelImageWorkItem item = stateInfo as LogLabelImageWorkItem;

            if (item == null)
            {
                CancelRetryMode();
                LogErrorMessage("NULL command arguments");
                return false;
            }
            // do the work
            m_connection = EntityFactory.CreateConnection(true);
            // Opening the transaction before the lookups lets the rollback below undo the whole
            // attempt.
            m_connection.BeginTransaction();

            BtPrintJobsEntity printJobEntity = EntityFactory.CreateEntity<BtPrintJobsEntity>(m_connection);
            printJobEntity.GUID = item.PrintJobGuid;
            printJobEntity.LookupKey(true, false);

            // The job ID is read from the entity after the lookup, while the label lookup below
            // uses the value LookupKey returns.
            if (Utils.IsValidID(printJobEntity.PrintJobID))
            {
                BtPrintedLabelsEntity labelEntity = EntityFactory.CreateEntity<BtPrintedLabelsEntity>(m_connection);
                labelEntity.PrintJobID = printJobEntity.PrintJobID;
                labelEntity.PrintedPageNumber = item.Page;
                labelEntity.LabelNumber = item.Label;
                int printedLabelId = labelEntity.LookupKey(true, false);

                if (Utils.IsValidID(printedLabelId))
                {
                    BtPrintedLabelImagesEntity labelImageEntity = EntityFactory.CreateEntity<BtPrintedLabelImagesEntity>(m_connection);
                    labelImageEntity.PrintedLabelID = printedLabelId;
                    labelImageEntity.ImageBlob  = item.Image;
                    labelImageEntity.ImageType = item.ImageType;
                    labelImageEntity.Save();
                }
            }
            else
            {
                // no parent print job object
                m_connection.RollbackTransaction();
                CancelRetryMode();
                // The message repeats MessagePrefix and names the print job GUID that was not
                // found.
                LogErrorMessage(MessagePrefix + printJobEntity.GUID.ToString() + " " + BtStrings.IDS_NOT_FOUND + ".");
                return false;
            }

            m_connection.CommitTransaction();
            return true;
        }

        public override string MessagePrefix
        {
            get { return BtStrings.IDS_CANNOT_LOG_LABEL_IMAGE + ": "; }
        }

        public override int DataSize
        {
            // Counts the GUID's 16 bytes, the image bytes, two bytes per ImageType character and 4
            // each for Page and Label; a 2000-byte image of type "bmp" gives 16 + 2000 + 6 + 8 =
            // 2030.
            get { return Marshal.SizeOf(m_printJobGuid) + m_image.Length + (m_imageType.Length * 2) + 4 + 4; }
        }
    }
}

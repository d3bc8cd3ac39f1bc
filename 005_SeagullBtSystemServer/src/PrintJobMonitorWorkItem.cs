/*
 * Work item that records the start of a monitored print job. The constructor copies the printer,
 * format, spooler, data services and send-format values from an XmlStartPrintJobMonitor. Execute
 * does work only when OriginalPrintId is 0. It builds a print data summary of printer and format
 * details, deserializes any data services XML, and hands both to a PrintJobLogger. The result of
 * InitializeStorageForDAL decides success. A nonzero OriginalPrintId returns true without using
 * the logger.
 */
using System;
using System.Runtime.InteropServices;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
    [Serializable]
    internal class PrintJobMonitorWorkItem : BaseUserWorkItem
    {
        private int m_originalPrintId = 0;
        private Guid m_printJobGuid = Guid.Empty;
        private uint m_spoolerId = 0;
        private string m_printerName = String.Empty;        
        private string m_hostName = String.Empty;        
        private string m_portName = String.Empty;        
        private string m_modelName = String.Empty;        
        private string m_printerComment = String.Empty;
        private Guid m_formatGuid = Guid.Empty;
        private string m_formatPath = String.Empty;
        private int m_formatChecksum = 0;
        private string m_dataServices = String.Empty;
        private bool m_printToFile = false;
        /// <summary>
        /// Stamped at construction; Execute passes DateTime to the logger as ChangedDate, and Utc
        /// is not read there.
        /// </summary>
        private DateTime m_dateTime = DateTime.Now;
        private DateTime m_utc = DateTime.UtcNow;
        /// <summary>
        /// SendFormatSpecified travels with SendFormat in the XmlSerializer manner, where a
        /// Specified flag tells whether the optional value was present.
        /// </summary>
        private bool m_sendFormat = false;
        private bool m_sendFormatSpecified = false;

        // Constructor
        public PrintJobMonitorWorkItem(Seagull.BtSystem.XmlStartPrintJobMonitor xmlStartPrintJobMonitor)
        {
            OriginalPrintId  = xmlStartPrintJobMonitor.OriginalPrintId ;
            PrintJobGuid     = xmlStartPrintJobMonitor.PrintJobGuid;
            PrinterName      = xmlStartPrintJobMonitor.PrinterName;
            HostName         = xmlStartPrintJobMonitor.HostName;
            PortName         = xmlStartPrintJobMonitor.PortName;
            ModelName        = xmlStartPrintJobMonitor.ModelName;
            PrinterComment   = xmlStartPrintJobMonitor.PrinterComment;
            SpoolerId        = xmlStartPrintJobMonitor.SpoolerId;
            FormatGuid       = xmlStartPrintJobMonitor.FormatGuid;
            FormatPath       = xmlStartPrintJobMonitor.FormatPath;
            FormatChecksum   = xmlStartPrintJobMonitor.FormatChecksum;
            DataServices     = xmlStartPrintJobMonitor.DataServicesXml;
            SendFormat       = xmlStartPrintJobMonitor.SendFormat;
            SendFormatSpecified = xmlStartPrintJobMonitor.SendFormatSpecified;
        }

        public int OriginalPrintId
        {
            get { return m_originalPrintId; }
            set { m_originalPrintId = value; }
        }

        public Guid PrintJobGuid
        {
            get { return m_printJobGuid; }
            set { m_printJobGuid = value; }
        }

        public string PrinterName
        {
            get { return m_printerName; }
            set { m_printerName = value; }
        }

        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        public string PortName
        {
            get { return m_portName; }
            set { m_portName = value; }
        }

        public string ModelName
        {
            get { return m_modelName; }
            set { m_modelName = value; }
        }

        public string PrinterComment
        {
            get { return m_printerComment; }
            set { m_printerComment = value; }
        }

        public uint SpoolerId
        {
            get { return m_spoolerId; }
            set { m_spoolerId = value; }
        }

        public Guid FormatGuid
        {
            get { return m_formatGuid; }
            set { m_formatGuid = value; }
        }

        public string FormatPath
        {
            get { return m_formatPath; }
            set { m_formatPath = value; }
        }
   
        public int FormatChecksum
        {
            get { return m_formatChecksum; }
            set { m_formatChecksum = value; }
        }
   
        public string DataServices
        {
            get { return m_dataServices; }
            set { m_dataServices = value; }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }
        public DateTime Utc
        {
            get { return m_utc; }
            set { m_utc = value; }
        }
        public bool PrintToFile
        {
            get { return m_printToFile; }
            set { m_printToFile = value; }
        }
        public bool SendFormat
        {
            get { return m_sendFormat; }
            set { m_sendFormat = value; }
        }
        public bool SendFormatSpecified
        {
            get { return m_sendFormatSpecified; }
            set { m_sendFormatSpecified = value; }
        }

        protected override bool Execute(object stateInfo)
        {
            // parse out the state object
            PrintJobMonitorWorkItem item = stateInfo as PrintJobMonitorWorkItem;

            if (item == null)
            {
                CancelRetryMode();
                LogErrorMessage("NULL command arguments");
                return false;
            }
            // do the work
            int originalPrintId = item.OriginalPrintId;
            // A nonzero id needs no summary here, so the item simply reports success.
            if (originalPrintId == 0) 
            {   // It's a new print job monitor not a monitor update from a print command.
                ResponseCommandPrintPrintDataSummary summary = new ResponseCommandPrintPrintDataSummary();

                summary.Printer =  item.PrinterName;
                summary.PrinterHost =  item.HostName;
                summary.PrinterPort = item.PortName;
                summary.PrinterModel = item.ModelName;
                summary.PrinterComment = item.PrinterComment;
                summary.FormatGUID = item.FormatGuid;
                summary.FormatName = item.FormatPath;
                summary.FormatChecksum = new Seagull.BtSystem.FormatChecksumType();
                // The checksum is written as uppercase hexadecimal without leading zeros, e.g.
                // 48879 becomes "BEEF" and -1 becomes "FFFFFFFF".
                summary.FormatChecksum.All = item.FormatChecksum.ToString("X");
				summary.SendFormatSpecified =  item.SendFormatSpecified;
				summary.SendFormat = item.SendFormat;

                XmlRequestCommandDataServices dataServices = null;
                // Only a non-empty string is deserialized; the empty default leaves the logger's
                // DataServices null.
                if (item.DataServices != String.Empty)
                {
                    dataServices = XmlRequestCommandDataServices.Deserialize(item.DataServices);
                }

                PrintJobLogger logger = new PrintJobLogger();

                logger.Summary = summary;
                logger.DataServices = dataServices;
                logger.PrintJobGUID = item.PrintJobGuid;
                // The uint is cast to int in the default unchecked context, so values above
                // int.MaxValue turn negative, e.g. 4294967295 becomes -1.
                logger.SpoolerId = (int)item.SpoolerId;
                logger.ChangedDate = item.DateTime;
                // IsRetry passes the inherited retry flag so the logger knows whether this run is
                // a retry.
                logger.IsRetry = m_retryMode;
                if (!logger.InitializeStorageForDAL())
                {
                    // Unlike the null-state path, this failure keeps retry mode and stores the
                    // logger's exception for the caller.
                    m_opException = logger.OpException;
                    return false;
                }
            }
            return true;
        }

        public override string MessagePrefix
        {
            get { return BtStrings.IDS_CANNOT_LOG_PRINT_JOB + ": "; }
        }

        public override int DataSize
        {
            // Sums fixed 4-byte terms, 16 bytes per GUID, and two bytes per character of the
            // printer name, port, model, comment, format path and data services, plus 1. For
            // example, "P1", "LPT1", "M", an empty comment, path "a.btw" and empty data services
            // give 4+16+4+4+8+2+0+16+10+4+0+1 = 69.
            get { return 4 + Marshal.SizeOf(m_printJobGuid) + (m_printerName.Length * 2) +
                                                            4 + (m_portName.Length * 2) +
                                                            (m_modelName.Length * 2) +
                                                            (m_printerComment.Length * 2) +
                                                            Marshal.SizeOf(m_formatGuid) +
                                                            (m_formatPath.Length * 2) + 4 +
                                                            (m_dataServices.Length * 2)  + 1; }
        }
    }
}

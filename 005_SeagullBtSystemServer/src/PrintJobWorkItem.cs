/*
 * Work item that logs every print found in a serialized XML print response. Execute decodes or
 * decompresses the response bytes to UTF-8 and writes a copy to XmlResponseDirectory when one is
 * configured. It then deserializes the response and walks each command and each print in it,
 * passing them to the item's PrintJobLogger. m_lastCommand and m_lastPrint record progress, so a
 * later Execute on the same instance after a failed Store resumes after the last stored print.
 * Timings for deserialization, database work and the whole run are kept in fields excluded from
 * serialization.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
    [Serializable]
    internal class PrintJobWorkItem : BaseUserWorkItem
    {
        private byte[] m_xmlPrintResponse = null;
        private bool m_deflated = false;
        /// <summary>
        /// DeserialTime is set once deserialization finishes, while LogTime and DbTime are set only
        /// when Execute reaches its end.
        /// </summary>
        [NonSerialized] private int m_logTimeMsec = 0;
        [NonSerialized]private int m_deserTimeMsec = 0;
        [NonSerialized] private int m_dbTimeMsec = 0;
        
        private PrintJobLogger m_logger = new PrintJobLogger();

        /// <summary>
        /// -1 means nothing has been processed yet, so the loops begin at index 0.
        /// </summary>
        private int m_lastCommand = -1;
        private int m_lastPrint = -1;

        /// <summary>
        /// Being static, this one lock serializes response-file writes across all PrintJobWorkItem
        /// instances.
        /// </summary>
        [NonSerialized]
        private static object m_lock = new object();

        // Public Members

        public int LogTime
        {
            get
            {
                return m_logTimeMsec;
            }
        }

        public int DeserialTime
        {
            get
            {
                return m_deserTimeMsec;
            }
        }

        public int DbTime
        {
            get
            {
                return m_dbTimeMsec;
            }
        }

        public byte []  XmlPrintResponse
        {
            get { return m_xmlPrintResponse; }
            set { m_xmlPrintResponse = value; }
        }

        public PrintJobLogger Logger
        {
            get { return m_logger; }
            set { m_logger = value; }
        }

        public bool Deflated
        {
            get { return m_deflated; }
            set { m_deflated = value; }
        }

        public int LastCommand
        {
            get { return m_lastCommand; }
            set { m_lastCommand = value; }
        }

        public int LastPrint
        {
            get { return m_lastPrint; }
            set { m_lastPrint = value; }
        }

        protected override bool Execute(object stateInfo)
        {
            Stopwatch timer = new Stopwatch();
            Stopwatch dbTimer = new Stopwatch();
            timer.Reset();
            timer.Start();
            // parse out the state object
            PrintJobWorkItem item = stateInfo as PrintJobWorkItem;

            if (item == null)
            {
                CancelRetryMode();
                LogErrorMessage("NULL command arguments");
                return false;
            }

            dbTimer.Reset();
            dbTimer.Start();

            // do the work       
            XmlEncodeDecode encoder = new XmlEncodeDecode();

            byte [] utf8 = null;
            // A deflated response is decompressed first, while any other one is only decoded.
            if (!item.Deflated)
            {
                utf8 = encoder.DecodeUTF8(item.XmlPrintResponse);
            }
            else
            {
                utf8 = encoder.XmlDecompressToUtf8(item.XmlPrintResponse);
            }
            
            // From here the item's logger is used for storing, replacing this instance's own.
            m_logger = item.Logger;

            // If the path exists, log the decompressed xml request.
            string xmlPath = ServiceProperties.DataServiceSettings.XmlResponseDirectory;
            if (!string.IsNullOrEmpty(xmlPath))
            {
                DateTime dt = DateTime.Now;
                // Files are named by local time down to ten-thousandths of a second, with .xml.txt
                // appended.
                string fileName = dt.ToString("yyMMdd_HH.mm.ss.ffff");
                lock (m_lock)
                {
                    try
                    {
                        // The UTF-8 bytes are converted to UTF-16 and then to a string; any
                        // exception in conversion or file writing is swallowed, so the copy cannot
                        // stop the response from being stored.
                        string response = Encoding.Unicode.GetString(Encoding.Convert(Encoding.UTF8, Encoding.Unicode, utf8));

                        if (!string.IsNullOrEmpty(response))
                        {
                            Directory.CreateDirectory(xmlPath);

                            StreamWriter sw = new StreamWriter(xmlPath + "\\" + fileName + ".xml.txt");

                            sw.Write(response);
                            sw.Close();
                        }
                    }
                    catch
                    {
                        // Do Nothing
                    }
                }

            }

            Seagull.BtSystem.XmlResponse xmlPrintResponse = XmlResponse.Deserialize(utf8);
            utf8 = null;

            dbTimer.Stop();
            m_deserTimeMsec = (int)dbTimer.ElapsedMilliseconds;

            if (xmlPrintResponse == null)
            {
                // A null deserialization result cancels retry mode, as null state does.
                CancelRetryMode();
                LogErrorMessage(BtStrings.IDS_EMPTY_XML_PRINT_RESPONSE);
                return false;
            }
            dbTimer.Reset();
            dbTimer.Start();

            for (int iCommand = m_lastCommand + 1; iCommand < xmlPrintResponse.Commands.Length; ++iCommand)
            {
                Seagull.BtSystem.ResponseCommand command = xmlPrintResponse.Commands[iCommand];
                if (command == null)
                {
                    // A null command is skipped but still advances m_lastCommand, keeping progress
                    // in step with iCommand.
                    m_lastCommand++;
                    continue;
                }
                // Only the first command after a resume starts past index 0, because m_lastPrint
                // is reset to -1 after each finished command.
                for (int iPrint = m_lastPrint + 1; iPrint < command.Prints.Length; ++iPrint)
                {                   
                    ResponseCommandPrint print = command.Prints[iPrint];

                    Seagull.BtSystem.XmlRequestCommandDataServices dataServices = command.DataServices;
                
                    if (print == null)
                    {
                        m_logger.Reset();
                        m_lastPrint++;
                        continue;
                    }
                
                    m_logger.XMLResponse = xmlPrintResponse;
                    m_logger.Submission = print;
                    m_logger.DataServices = dataServices;
                    m_logger.IsRetry = m_retryMode;
                    // On failure the counters stay at the last stored print, so the next Execute
                    // retries the failed one; e.g. failing at command 1, print 2 leaves
                    // m_lastCommand 0 and m_lastPrint 1.
                    if (!m_logger.Store(true))
                    {
                        m_opException = m_logger.OpException;
                        return false;
                    }
                    m_lastPrint++;
                    m_logger.Reset();
                }
                m_lastPrint = -1;
                m_lastCommand++;
            }
            // Reached only when every command is finished, so an early return leaves these timings
            // from any earlier run.
            m_dbTimeMsec = (int)dbTimer.ElapsedMilliseconds;
            m_logTimeMsec = (int)timer.ElapsedMilliseconds;
            return true;
        }

        public override string MessagePrefix
        {
            get { return BtStrings.IDS_CANNOT_LOG_PRINT_RESPONSE + ": "; }
        }

        public override int DataSize
        {
            // Counts two bytes per response byte plus 1 + 4 + 4; a 1000-byte response gives 2009.
            get { return (2 * m_xmlPrintResponse.Length) + 1 + 4 + 4; }
        }
    }
}

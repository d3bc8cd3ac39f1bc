using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

namespace EventSystem.Router
{
    /// <summary>
    /// One routed event. Its XML is the Event element built by the router: the context elements
    /// (Computer, Printer, Job, Inventory ...) plus Category, Severity and Message. Values are
    /// read as "Element" (its text) or "Element.Attribute"; a missing one, or an event with empty
    /// XML, gives null.
    /// </summary>
    public class EventData
    {
        private string _xml;
        private XmlElement _event;

        private string _applicationName;
        private string _applicationVersion;
        private string _applicationGuid;
        private string _applicationPid;

        public EventData(string eventXml)
        {
            _xml = eventXml;
            if (!String.IsNullOrEmpty(eventXml))
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(eventXml);
                _event = document.DocumentElement;
            }
        }

        internal string GetValue(string name)
        {
            string[] names = name.Split(new char[] { '.' }, 2);
            XmlElement element = _event != null ? _event[names[0]] : null;
            if (element == null)
            {
                return null;
            }
            if (names.Length == 1)
            {
                return element.InnerText;
            }
            XmlAttribute attribute = element.Attributes[names[1]];
            return attribute != null ? attribute.Value : null;
        }

        /// <summary>
        /// Fills each {Element.Attribute} or {Element} token of the template from the event; a token
        /// the event lacks becomes empty.
        /// </summary>
        public string Substitute(string template)
        {
            return Regex.Replace(template, @"\{([^{}]+)\}", match => GetValue(match.Groups[1].Value) ?? "");
        }

        public string Xml { get { return _xml; } }

        public string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }

        public string ApplicationVersion
        {
            get { return _applicationVersion; }
            set { _applicationVersion = value; }
        }

        public string ApplicationGuid
        {
            get { return _applicationGuid; }
            set { _applicationGuid = value; }
        }

        public string ApplicationPid
        {
            get { return _applicationPid; }
            set { _applicationPid = value; }
        }

        public string Message { get { return GetValue("Message"); } }
        public string MessageID { get { return GetValue("Message.ID"); } }
        public string CategoryID { get { return GetValue("Category.ID"); } }
        public string Severity { get { return GetValue("Severity"); } }
        public string SeverityID { get { return GetValue("Severity.ID"); } }

        public string ComputerName { get { return GetValue("Computer.Name"); } }
        public string ComputerComment { get { return GetValue("Computer.Comment"); } }
        public string ComputerDNSDomain { get { return GetValue("Computer.DNSDomain"); } }
        public string ComputerDNSName { get { return GetValue("Computer.DNSName"); } }
        public string ComputerDomain { get { return GetValue("Computer.Domain"); } }
        public string ComputerGUID { get { return GetValue("Computer.GUID"); } }
        public string ComputerIPAddress { get { return GetValue("Computer.IPAddress"); } }
        public string ComputerWorkgroup { get { return GetValue("Computer.Workgroup"); } }

        public string PrinterName { get { return GetValue("Printer.Name"); } }
        public string PrinterCommment { get { return GetValue("Printer.Comment"); } }
        public string PrinterDriverVersion { get { return GetValue("Printer.DriverVersion"); } }
        public string PrinterGUID { get { return GetValue("Printer.GUID"); } }
        public string PrinterLocation { get { return GetValue("Printer.Location"); } }
        public string PrinterModel { get { return GetValue("Printer.Model"); } }
        public string PrinterPort { get { return GetValue("Printer.Port"); } }
        public string PrinterStatus { get { return GetValue("Printer.Status"); } }

        public string PrintJobID { get { return GetValue("Job.ID"); } }
        public string PrintJobGUID { get { return GetValue("Job.GUID"); } }
        public string PrintJobName { get { return GetValue("Job.Name"); } }
        public string PrintJobMachineName { get { return GetValue("Job.MachineName"); } }
        public string PrintJobPagesPrinted { get { return GetValue("Job.PagesPrinted"); } }
        public string PrintJobSize { get { return GetValue("Job.Size"); } }
        public string PrintJobStatus { get { return GetValue("Job.Status"); } }
        public string PrintJobSubmittedTime { get { return GetValue("Job.SubmittedTime"); } }
        public string PrintJobScheduleStartTime { get { return GetValue("Job.ScheduleStartTime"); } }
        public string PrintJobScheduleUntilTime { get { return GetValue("Job.ScheduleUntilTime"); } }
        public string PrintJobTotalPages { get { return GetValue("Job.TotalPages"); } }
        public string PrintJobUser { get { return GetValue("Job.User"); } }
        public string PrintJobNotifyUser { get { return GetValue("Job.NotifyUser"); } }
        public string PrintJobPriority { get { return GetValue("Job.Priority"); } }
        public string PrintJobErrors { get { return GetValue("Job.Errors"); } }
        public string PrintJobWarnings { get { return GetValue("Job.Warnings"); } }
        public string PrintJobDataType { get { return GetValue("Job.DataType"); } }
        public string PrintJobPrintProcessor { get { return GetValue("Job.PrintProcessor"); } }

        public string InventoryUserName { get { return GetValue("Inventory.UserName"); } }
        public string InventoryItemGuid { get { return GetValue("Inventory.GUID"); } }
        public string InventoryItemDescription { get { return GetValue("Inventory.Description"); } }
        public string InventoryItemType { get { return GetValue("Inventory.Type"); } }
        public string InventoryItemPartNumber { get { return GetValue("Inventory.PartNumber"); } }
        public string InventoryItemNotes { get { return GetValue("Inventory.Notes"); } }
        public string InventoryItemTotalQuantity { get { return GetValue("Inventory.TotalQuantity"); } }
        public string InventoryItemQuantityReceived { get { return GetValue("Inventory.QuantityReceived"); } }
        public string InventoryItemQuantityUsed { get { return GetValue("Inventory.QuantityUsed"); } }

        /// <summary>
        /// The Inventory element's Attributes/Attribute Name and Value pairs, or null when it has none.
        /// </summary>
        public KeyValuePair<string, string>[] InventoryItemUserDefinedAttributes
        {
            get
            {
                XmlElement attributes = _event != null && _event["Inventory"] != null ? _event["Inventory"]["Attributes"] : null;
                if (attributes == null)
                {
                    return null;
                }
                List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
                foreach (XmlElement attribute in attributes.GetElementsByTagName("Attribute"))
                {
                    pairs.Add(new KeyValuePair<string, string>(attribute.GetAttribute("Name"), attribute.GetAttribute("Value")));
                }
                return pairs.ToArray();
            }
        }
    }
}

/*
 * Forwards router events to a data service over .NET Remoting IPC, turning each event's string
 * fields into an XML document. Open registers one client IPC channel and Close unregisters it;
 * ProcessEvent needs an open channel so the ipc URL can be resolved. Each event is routed by its
 * CategoryID: "Printer" and "Job" events become printer events, "Inventory" events become
 * inventory events, and every other category becomes a log message. Each routed call fetches a
 * fresh remoting proxy from settings. Parse or conversion errors are traced and then thrown back
 * to the caller.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using System.Collections.Generic;
using EventSystem.Router;
using Seagull.BtSystem;
using Seagull.BtSystem.Server;

namespace EventSystem.Channels
{
    /// <summary>
    /// Event channel that writes events to the data service and holds only the IPC channel handle
    /// between calls.
    /// </summary>
    public class SystemDatabaseChannel : IEventChannel
    {
        /// <summary>
        /// Null until Open registers a channel and null again after Close. Open checks it, so
        /// repeated Open calls register only one channel.
        /// </summary>
        private IpcClientChannel _ipcClientChannel = null;
        /// <summary>
        /// Created once in the constructor and returned as-is by Capabilities. Nothing else in the
        /// class changes it.
        /// </summary>
        private ChannelCapabilities _capabilities = null;
        /// <summary>
        /// Supplies the IPC connection timeout, the data service port name and the singleton name.
        /// These are used both by Open and by every proxy lookup.
        /// </summary>
        private Settings _settings = new Settings();

        #region Class public methods

        public SystemDatabaseChannel()
        {
            _capabilities = new ChannelCapabilities();
            // ThrottleMessages is set here and never changed afterwards.
            _capabilities.ThrottleMessages = false;
        }

        #endregion  // Class public methods

        #region IEventChannel Members

        public ChannelCapabilities Capabilities
        {
            get
            {
                return _capabilities;
            }
        }

        /// <summary>
        /// Neither argument is used. The channel's behaviour comes only from _settings.
        /// </summary>
        public void Open(string xmlConfig, string applicationName)
        {
            try
            {
                if (_ipcClientChannel == null)
                {
                    // Secure IPC with the Impersonation token level lets the server act under the
                    // caller's Windows identity. The name "ipcds" is the name the channel is
                    // registered under.
                    IDictionary properties = new Hashtable();
                    properties["name"] = "ipcds";
                    properties["secure"] = true;
                    properties["connectionTimeout"] = _settings.IpcChannelConnectionTimeout;
                    properties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
                    // A null sink provider gives the channel the default client formatter sink
                    // chain.
                    _ipcClientChannel = new IpcClientChannel(properties, null);
                    // Must use ChannelServices.RegisterChannel so that remoting properties are read from any config file.
                    ChannelServices.RegisterChannel(_ipcClientChannel, false);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, for example a second channel with the same name, is traced and then
                // thrown back to the caller.
                Trace.TraceError("DataServicesChannel.Open   Exception message: {0}\n", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Safe to call before Open or twice in a row, because of the null check. Clearing the
        /// field lets a later Open register a new channel.
        /// </summary>
        public void Close()
        {
            if (_ipcClientChannel != null)
            {
                ChannelServices.UnregisterChannel(_ipcClientChannel);
                _ipcClientChannel = null;
            }
        }

        /// <summary>
        /// The checks run in order: print categories first, then inventory. Anything unmatched is
        /// logged as a plain message. A null CategoryID throws inside the try and is traced and
        /// thrown back like any other failure.
        /// </summary>
        public void ProcessEvent(EventData eventData)
        {
            try
            {
                // Check to see if this a special event.
                if (IsPrintServiceEvent(eventData) == true)
                {
                    // "Printer" and "Job" events both go through LogPrinterEvent.
                    // BuildPrinterEventXml attaches job details only for "Job".
                    GetDataService<IPrintService>().LogPrinterEvent(BuildPrinterEventXml(eventData), null);
                }
                else if (IsInventoryEvent(eventData) == true)
                {
                    // Inventory events use the same print service interface, through its inventory
                    // logging method.
                    GetDataService<IPrintService>().LogInventoryEvent(BuildInventoryEventXml(eventData), null);
                }
                // Must be a log message event.
                else
                {
                    // Also catches unknown categories. For these, MessageID and ApplicationPid
                    // must be parseable integers, or building the XML throws.
                    GetDataService<IMessageLog>().LogMessageXml(BuildLogMessageXml(eventData), null);
                }
            }
            catch (System.Exception ex)
            {
                Trace.TraceError("DataServicesChannel.ProcessEvent   Exception message: {0}\n", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Configuration updates are ignored, so a running channel keeps its settings until it is
        /// reopened.
        /// </summary>
        public void UpdateMessage(string channelConfiguration)
        {
        }
        #endregion IEventChannel Members


        #region Private methods

        /// <summary>
        /// Retrieves the requested service interface from the data services
        /// </summary>
        /// <typeparam name="T">The type to attempt to retrieve</typeparam>
        /// <returns>The service; throws if the type is unknown or the service could not be obtained</returns>
        private T GetDataService<T>() where T : class
        {
            // Each call fetches a new proxy and a new service reference. Nothing is cached between
            // events.
            T service = null;

            IDataServices dataServices = GetDataServices();
            Type serviceType = typeof(T);
            
            // The type check is an exact match, so only IMessageLog and IPrintService are
            // accepted. Any other T throws before a service is requested.
            if(typeof(Seagull.BtSystem.IMessageLog) == serviceType)
            {
                service = dataServices.GetMessageLog() as T;
            }
            else if(typeof(Seagull.BtSystem.IPrintService) == serviceType)
            {
                service = dataServices.GetPrintService() as T;
            }
            else
            {
                Trace.TraceError("DataServicesChannel.GetDataService: Unknown interface type requested.\n");
                throw new ChannelsConnectionException(Environment.MachineName, "Unknown interface type requested.");
            }

            // Null means the server returned null or an object that is not a T. Both cases are
            // reported as a connection failure naming this machine.
            if(null == service)
            {
                throw new ChannelsConnectionException(Environment.MachineName,
                      String.Format("Could not connect to the BarTender System Service on computer \"{0}\"",
                                      Environment.MachineName));
            }

            return service;
        }

        /// <summary>
        /// Returns a remoting proxy to the data services singleton
        /// </summary>
        private IDataServices GetDataServices()
        {
            // Activator.GetObject only builds a proxy. The server is first contacted when a method
            // such as GetMessageLog is called on it.
            IDataServices dataServices = null;

            // Assemble the remoting string.
            string url = "ipc://" + _settings.IpcPortDataService +
                            "/" + _settings.DataServiceSingleton;

            dataServices = (IDataServices)Activator.GetObject(
                                                      typeof(IDataServices),
                                                      url);

            return dataServices;
        }

        /// <summary>
        /// Determines if the event is a printer/job event based upon the category
        /// </summary>
        private bool IsPrintServiceEvent(EventData eventData)
        {
            // String.Equals is case-sensitive ordinal, so "printer" or "job" fall through to the
            // log message path.
            return (eventData.CategoryID.Equals("Printer") ||
                    eventData.CategoryID.Equals("Job"));
        }  // IsPrintServiceEvent

        /// <summary>
        /// Determines if the event is an inventory event based upon the category
        /// </summary>
        private bool IsInventoryEvent(EventData eventData)
        {
            // Case-sensitive like the print check. Inventory is tested only after the print
            // categories.
            return (eventData.CategoryID.Equals("Inventory"));
        }  // IsInventoryEvent

        /// <summary>
        /// Convert an EventData object into a Printer event XML string.
        /// </summary>
        /// <returns>The XML string</returns>
        private string BuildPrinterEventXml(EventData eventData)
        {
            // The printer object is always built, so PrinterGUID must be a valid Guid even for
            // "Job" events.
            Event eventInfo = CreateEventObject(eventData);
            EventComputer computer = CreateComputerEventObject(eventData);
            EventComputerPrinter printer = CreatePrinterEventObject(eventData);

            // Only "Printer" or "Job" can reach this method, so this is true for "Job" alone. Only
            // job events carry the nested job element.
            if (eventData.CategoryID.EndsWith("Job"))
            {
                EventComputerPrinterJob job = CreateJobEventObject(eventData);
                printer.Job = job;
            }
            // Children are attached bottom-up: job to printer, printer to computer, computer to
            // event. Then the whole tree is serialized at once.
            computer.Printer = printer;
            eventInfo.Computer = computer;

            string xml = Event.Serialize(eventInfo);

            return xml;
        }  // BuildPrinterEventXml

        /// <summary>
        /// Convert an EventData object into an Inventory event item XML string.
        /// </summary>
        /// <returns>The XML string</returns>
        private string BuildInventoryEventXml(EventData eventData)
        {
            // Same event and computer header as printer events. The computer carries an inventory
            // item instead of a printer.
            Event eventInfo = CreateEventObject(eventData);
            EventComputer computer = CreateComputerEventObject(eventData);
            computer.InventoryItem = CreateInvItemEventObject(eventData);
            eventInfo.Computer = computer;
            string xml = Event.Serialize(eventInfo);
            return xml;
        }  // BuildInventoryEventXml

        /// <summary>
        /// Create the Event object ready to be serialized to an XML string.
        /// </summary>
        /// <returns>The Event object</returns>
        private Event CreateEventObject(EventData eventData)
        {
            Event eventInfo = new Event();
            // new Guid throws a FormatException on a malformed string and an ArgumentNullException
            // on null. In that case the whole event fails.
            eventInfo.AppInstanceGuid = new Guid(eventData.ApplicationGuid);
            eventInfo.AppName = eventData.ApplicationName;
            eventInfo.AppVersion = eventData.ApplicationVersion;
            // A new Guid is made for every event, so sending the same EventData twice produces two
            // distinct records.
            eventInfo.Guid = Guid.NewGuid();
            eventInfo.Category = eventData.CategoryID;
            eventInfo.Severity = eventData.SeverityID;
            // Not available from format string
            eventInfo.Version = 1;
            eventInfo.VersionSpecified = true;
            // Optional items
            eventInfo.AppInstancePid = Int32.Parse(eventData.ApplicationPid);
            eventInfo.AppInstancePidSpecified = true;
            string messageId = eventData.MessageID;
            // MessageID is optional here, unlike in CreateMessageObject. An empty MessageID leaves
            // Id out of the event XML.
            if (String.IsNullOrEmpty(messageId) == false)
            {
                eventInfo.Id = Int32.Parse(messageId);
                eventInfo.IdSpecified = true;
            }
            return eventInfo;
        }  // CreateEventObject

        /// <summary>
        /// Create the EventComputer object ready to be serialized to an XML string.
        /// </summary>
        /// <returns>The EventComputer object</returns>
        private EventComputer CreateComputerEventObject(EventData eventData)
        {
            EventComputer eventComputer = new EventComputer();
            eventComputer.Comment = eventData.ComputerComment;
            eventComputer.DnsDomain = eventData.ComputerDNSDomain;
            eventComputer.DnsName = eventData.ComputerDNSName;
            eventComputer.Domain = eventData.ComputerDomain;
            eventComputer.Guid = new Guid(eventData.ComputerGUID);
            eventComputer.IPAddress = eventData.ComputerIPAddress;
            eventComputer.Message = eventData.Message;
            eventComputer.Name = eventData.ComputerName;
            eventComputer.Workgroup = eventData.ComputerWorkgroup;
            // The computer's User comes from InventoryUserName for printer events as well as
            // inventory events.
            eventComputer.User = eventData.InventoryUserName;
            return eventComputer;
        }  // CreateComputerEventObject

        /// <summary>
        /// Create the EventComputerPrinter object ready to be serialized to an XML string.
        /// </summary>
        /// <returns>The EventComputerPrinter object</returns>
        private EventComputerPrinter CreatePrinterEventObject(EventData eventData)
        {
            EventComputerPrinter eventComputerPrinter = new EventComputerPrinter();
            // The property name PrinterCommment is used as it stands on EventData.
            eventComputerPrinter.Comment = eventData.PrinterCommment;
            eventComputerPrinter.DriverVersion = eventData.PrinterDriverVersion;
            eventComputerPrinter.Guid = new Guid(eventData.PrinterGUID);
            eventComputerPrinter.Location = eventData.PrinterLocation;
            eventComputerPrinter.Model = eventData.PrinterModel;
            eventComputerPrinter.Name = eventData.PrinterName;
            eventComputerPrinter.Port = eventData.PrinterPort;
            eventComputerPrinter.Status = eventData.PrinterStatus;
            return eventComputerPrinter;
        }  // CreatePrinterEventObject

        /// <summary>
        /// Create the EventComputerPrinterJob object ready to be serialized to an XML string.
        /// </summary>
        /// <returns>The EventComputerPrinterJob object</returns>
        private EventComputerPrinterJob CreateJobEventObject(EventData eventData)
        {
            EventComputerPrinterJob eventComputerPrinterJob = new EventComputerPrinterJob();
            eventComputerPrinterJob.Computer = eventData.PrintJobMachineName;
            eventComputerPrinterJob.Document = eventData.PrintJobName;
            eventComputerPrinterJob.Guid = new Guid(eventData.PrintJobGUID);
            // Job ID, pages, size, times and total pages are all parsed unconditionally. Any empty
            // or malformed field throws and the job event is not logged.
            eventComputerPrinterJob.Id = int.Parse(eventData.PrintJobID);
            eventComputerPrinterJob.PrintedPages = int.Parse(eventData.PrintJobPagesPrinted);
            eventComputerPrinterJob.PrintedPagesSpecified = true;
            eventComputerPrinterJob.Size = int.Parse(eventData.PrintJobSize);
            eventComputerPrinterJob.SizeSpecified = true;
            eventComputerPrinterJob.Status = eventData.PrintJobStatus;
            // DateTime.Parse uses the current culture, so the time strings must match this
            // process's date format.
            eventComputerPrinterJob.SubmittedTime = DateTime.Parse(eventData.PrintJobSubmittedTime);
            eventComputerPrinterJob.SubmittedTimeSpecified = true;
            eventComputerPrinterJob.ScheduleStartTime = DateTime.Parse(eventData.PrintJobScheduleStartTime);
            eventComputerPrinterJob.ScheduleStartTimeSpecified = true;
            eventComputerPrinterJob.ScheduleUntilTime = DateTime.Parse(eventData.PrintJobScheduleUntilTime);
            eventComputerPrinterJob.ScheduleUntilTimeSpecified = true;
            eventComputerPrinterJob.TotalPages = int.Parse(eventData.PrintJobTotalPages);
            eventComputerPrinterJob.TotalPagesSpecified = true;
            eventComputerPrinterJob.User = eventData.PrintJobUser;
            eventComputerPrinterJob.NotifyUser = eventData.PrintJobNotifyUser;
            // Optional items
            string jobPriority = eventData.PrintJobPriority;
            // Priority, errors and warnings are optional. Each is set, with its Specified flag,
            // only when its string is non-empty.
            if (String.IsNullOrEmpty(jobPriority) == false)
            {
                eventComputerPrinterJob.SchedulePriority = Int32.Parse(jobPriority);
                eventComputerPrinterJob.SchedulePrioritySpecified = true;
            }
            string jobErrors = eventData.PrintJobErrors;
            if (String.IsNullOrEmpty(jobErrors) == false)
            {
                eventComputerPrinterJob.NumberOfErrors = Int32.Parse(jobErrors);
                eventComputerPrinterJob.NumberOfErrorsSpecified = true;
            }
            string jobWarnings = eventData.PrintJobWarnings;
            if (String.IsNullOrEmpty(jobWarnings) == false)
            {
                eventComputerPrinterJob.NumberOfWarnings = Int32.Parse(jobWarnings);
                eventComputerPrinterJob.NumberOfWarningsSpecified = true;
            }
            eventComputerPrinterJob.DataType = eventData.PrintJobDataType;
            eventComputerPrinterJob.PrintProcessor = eventData.PrintJobPrintProcessor;
            return eventComputerPrinterJob;
        }  // CreateJobEventObject

        #region Build Log Message Xml string

        /// <summary>
        /// Convert an EventData object into a log message XML string.
        /// </summary>
        private string BuildLogMessageXml(EventData eventData)
        {
            XmlMessage xmlMessage = CreateMessageObject(eventData);
            // The XmlMessage object is serialized to a string before the text is adjusted.
            string messageXml = XmlMessage.Serialize(xmlMessage);
            // Ensure the encoding type is utf-8 and not utf-16.
            messageXml = messageXml.Replace("utf-16", "utf-8");
            return messageXml;
        }

        /// <summary>
        /// Create a log message XmlMessage object.
        /// </summary>
        /// <returns>The XmlMessage</returns>
        private XmlMessage CreateMessageObject(EventData eventData)
        {
            XmlMessage message = new XmlMessage();
            message.AppInstanceGuid = new Guid(eventData.ApplicationGuid);
            message.AppName = eventData.ApplicationName;
            message.AppVersion = eventData.ApplicationVersion;
            message.AppInstancePid = Int32.Parse(eventData.ApplicationPid);
            message.Guid = Guid.NewGuid();
            // Unlike CreateEventObject, an empty or null MessageID throws here. So every log
            // message event needs a numeric message ID.
            message.Id = Int32.Parse(eventData.MessageID);
            message.Text = eventData.Message;
            message.Severity = eventData.SeverityID;
            // The event's category goes into the message Type, which keeps the original category
            // for non-print, non-inventory events.
            message.Type = eventData.CategoryID;
            // Fixed at 1.0 because the event data carries no version.
            message.Version = 1.0F;     // Not available from format string
            return message;
        }
        #endregion  // Build Log Message Xml string


        /// <summary>
        /// Create the EventComputerInventoryItem object ready to be serialized to an XML string.
        /// </summary>
        /// <returns>The EventComputerInventoryItem object</returns>
        private EventComputerInventoryItem CreateInvItemEventObject(EventData eventData)
        {
            EventComputerInventoryItem eventInventoryItem = new EventComputerInventoryItem();
            eventInventoryItem.Guid = new Guid(eventData.InventoryItemGuid);
            eventInventoryItem.Description = eventData.InventoryItemDescription;
            eventInventoryItem.Type = eventData.InventoryItemType;
            eventInventoryItem.PartNumber = eventData.InventoryItemPartNumber;
            eventInventoryItem.Notes = eventData.InventoryItemNotes;
            string quantity = eventData.InventoryItemTotalQuantity;
            // TotalQuantity is written only when present. An empty value omits it, rather than
            // writing zero.
            if (String.IsNullOrEmpty(quantity) == false)
            {
                eventInventoryItem.TotalQuantity = Int32.Parse(quantity);
                eventInventoryItem.TotalQuantitySpecified = true;
            }
            // The delta is always written and starts at zero. Received adds and used subtracts:
            // received "10" and used "3" give 7, and neither present gives 0.
            eventInventoryItem.QuantityDelta = 0;
            eventInventoryItem.QuantityDeltaSpecified = true;
            quantity = eventData.InventoryItemQuantityReceived;
            if (String.IsNullOrEmpty(quantity) == false)
            {
                eventInventoryItem.QuantityDelta += Int32.Parse(quantity);
            }
            quantity = eventData.InventoryItemQuantityUsed;
            if (String.IsNullOrEmpty(quantity) == false)
            {
                eventInventoryItem.QuantityDelta -= Int32.Parse(quantity);
            }
            // Attributes are copied in their original order, one element per key/value pair. A
            // null or empty array leaves Attributes unset.
            KeyValuePair<string,string>[] inventoryItemAttributes = eventData.InventoryItemUserDefinedAttributes;
            if (inventoryItemAttributes != null
                && inventoryItemAttributes.Length > 0 )
            {
                EventComputerItemAttribute[] eventAttributes = new EventComputerItemAttribute[inventoryItemAttributes.Length];
                for (int i = 0; i < inventoryItemAttributes.Length; i++)
                {
                    EventComputerItemAttribute eventAttribute = new EventComputerItemAttribute();
                    eventAttribute.Name = inventoryItemAttributes[i].Key;
                    eventAttribute.Value = inventoryItemAttributes[i].Value;
                    eventAttributes[i] = eventAttribute;
                }
                eventInventoryItem.Attributes = eventAttributes;
            }
            return eventInventoryItem;
        }  // CreateInvItemEventObject
        #endregion  // Private methods
    }
}

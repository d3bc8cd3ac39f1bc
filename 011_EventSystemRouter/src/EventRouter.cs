/*
 * Routes application events to pluggable targets. Event builds an XML message from a message ID
 * and an XML context, stamps the application identity on it, raises OnEventReceived on the
 * caller's thread, then queues it and releases a semaphore. A background thread started by the
 * constructor waits on either the close handle or that semaphore. It takes one queued event per
 * wakeup and hands it to every registered controller whose filter allows it, but only while
 * EventHandlersInitialized is true. Shutdown signals the close handle, after which the thread
 * closes and waits on every controller. Message text, categories and severities come from the
 * resources of MessagesAssembly, so that assembly has to be set before events are generated.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

namespace EventSystem.Router
{
    public class EventRouter
    {
        public delegate void EventReceivedHandler(object sender, EventDataArgs eventDataArgs);

        public event EventReceivedHandler OnEventReceived;

        /// <summary>
        /// These are the indices into _waitHandles, and WaitAny returns the index of the handle
        /// that fired. These values therefore tell the loop whether it woke for a close or for a
        /// new event.
        /// </summary>
        private const int EVENT_CLOSE = 0;
        private const int NEW_EVENT   = 1;

        private XmlDocument              _configDocument = new XmlDocument();
        private Dictionary<string, EventTargetController> _eventHandlers = new Dictionary<string, EventTargetController>();

        /// <summary>
        /// The default level "2" is TraceLevel.Warning, so error tracing is on unless configuration
        /// lowers the switch.
        /// </summary>
        static private TraceSwitch _traceLevelSwitch = new TraceSwitch("eventSystemTraceLevelSwitch", "Event system trace level switch", "2");

        private Assembly           _messagesAssembly;
        private ResourceManager    _messagesResx;
        private XmlDocument        _messagesXmlDoc = new XmlDocument();
        private XmlNodeList        _messagesNodeList;

        /// <summary>
        /// Close sits at index 0. When both handles are signalled, WaitAny reports the lowest
        /// index, so a close request is acted on ahead of pending events.
        /// </summary>
        private WaitHandle[]             _waitHandles = new WaitHandle[2];
        private Queue<EventData>         _eventsQueue = new Queue<EventData>();
        private string                   _channelsDirectory;

        private AutoResetEvent _eventClose;
        /// <summary>
        /// The count rises once per Event call and WaitAny takes one per wakeup, which keeps the
        /// loop waking about once per queued event.
        /// </summary>
        private Semaphore      _newEvent;
        private Thread         _processEventThread;
        /// <summary>
        /// Until this is set true, the loop still consumes semaphore counts but leaves events in
        /// the queue.
        /// </summary>
        private bool           _eventHandlersInitialized;

        private string _applicationName;
        private string _applicationVersion;
        private string _applicationGuid;
        private string _applicationPid;

        public EventRouter()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Channel DLLs are looked up in the folder that holds this router assembly.
            _channelsDirectory = Path.GetDirectoryName(assembly.Location);

            _eventClose   = new AutoResetEvent(false);
            _newEvent     = new Semaphore(0, Int32.MaxValue);

            _waitHandles[EVENT_CLOSE] = _eventClose;
            _waitHandles[NEW_EVENT]   = _newEvent;

            _processEventThread = new Thread(new ThreadStart(ProcessEventLoop));
            // As a background thread it does not keep the process alive if Shutdown is never
            // called.
            _processEventThread.IsBackground = true;
            _processEventThread.Start();
        }

        public Assembly MessagesAssembly
        {
            get { return _messagesAssembly; }
            // The first manifest resource name must contain ".resources". Everything from there on
            // is cut off to get the ResourceManager base name, so "X.Messages.resources" becomes
            // "X.Messages". Then the string resource "Messages.Xml" is parsed, and its Message
            // elements are cached for GetMessageNode.
            set
            {
                _messagesAssembly = value;
                string[] manifestResourceNames = _messagesAssembly.GetManifestResourceNames();
                string resourceStart = manifestResourceNames[0].Remove(manifestResourceNames[0].IndexOf(".resources"));
                _messagesResx = new ResourceManager(resourceStart, _messagesAssembly);

                string const_messages_xml = _messagesResx.GetObject("Messages.Xml") as string;
                _messagesXmlDoc.LoadXml(const_messages_xml);
                _messagesNodeList = _messagesXmlDoc.GetElementsByTagName("Message");
            }
        }

        public bool EventHandlersInitialized
        {
            get { return _eventHandlersInitialized; }
            set { _eventHandlersInitialized = value; }
        }

        public void Shutdown()
        {
            _eventClose.Set();
            // The join waits at most five seconds, so Shutdown can return while targets are still
            // closing.
            _processEventThread.Join(5000);
        }

        /// <summary>
        /// Only the close handle ends the loop. Any other exception is traced and the loop goes on
        /// waiting.
        /// </summary>
        private void ProcessEventLoop()
        {
            while (true)
            {
                try
                {
                    // A timeout returns WaitHandle.WaitTimeout, which also falls into the else
                    // branch. The queue is therefore polled once a second, and this polling is
                    // what drains events that were queued before handlers were initialized, whose
                    // semaphore counts were already used up.
                    int waitResult = WaitHandle.WaitAny(_waitHandles, 1000);
                    if (waitResult == EVENT_CLOSE)
                    {
                        break;
                    }
                    else 
                    {
                        if (_eventHandlersInitialized)
                        {
                            EventData oldestEvent = null;
                            // The queue lock is released before delivery, so Event callers are not
                            // blocked while targets process.
                            lock (_eventsQueue)
                            {
                                if (_eventsQueue.Count > 0)
                                {
                                    oldestEvent = _eventsQueue.Dequeue();
                                }
                            }
                            if (oldestEvent != null)
                            {
                                // The handlers lock is held for the full delivery, so AddTarget
                                // and the removal in RemoveTarget wait until the event has been
                                // offered to every target.
                                lock (_eventHandlers)
                                {
                                    foreach (EventTargetController eventHandler in _eventHandlers.Values)
                                    {
                                        if (eventHandler.IsEventAllowed(oldestEvent))
                                        {
                                            try
                                            {
                                                // A failure in one target is traced and delivery
                                                // continues to the remaining targets.
                                                eventHandler.ProcessEvent(oldestEvent);
                                            }
                                            catch (Exception exception)
                                            {
                                                if (_traceLevelSwitch.TraceError)
                                                {
                                                    Trace.TraceError("EventRouter.ProcessEventLoop   Handler {0} failed while processing message '{1}'.  Exception message: {2}\n", eventHandler.Name, oldestEvent.Message, exception.Message);
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    if (_traceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("EventRouter.ProcessEventLoop   Failed in main loop. Exception message: {0}\n", exception.Message);
                    }
                }
            }

            // After the loop exits, every controller is sent Close before WaitForClose is called
            // on any of them. A failure on one is traced and the rest are still handled.
            foreach (EventTargetController eventHandler in _eventHandlers.Values)
            {
                try
                {
                    eventHandler.Close();
                }
                catch (Exception exception)
                {
                    if (_traceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("EventRouter.ProcessEventLoop   Failed while closing {0}.  Exception message: {1}\n", eventHandler.Name, exception.Message);
                    }
                }
            }
            
            foreach (EventTargetController eventHandler in _eventHandlers.Values)
            {
                try
                {
                    eventHandler.WaitForClose();
                }
                catch (Exception exception)
                {
                    if (_traceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("EventRouter.ProcessEventLoop   Failed while waiting to close {0}.  Exception message: {1}\n", eventHandler.Name, exception.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The context is an XML document in bytes whose root element is named Event. If message
        /// generation fails, the queued event carries an empty XML string.
        /// </summary>
        public void Event(int messageID, byte[] context)
        {
            string eventXml = GenerateEventXml(messageID, context);
            EventData eventData = new EventData(eventXml); 

            eventData.ApplicationName    = this.ApplicationName;
            eventData.ApplicationVersion = this.ApplicationVersion;
            eventData.ApplicationGuid    = this.ApplicationGuid;
            eventData.ApplicationPid     = this.ApplicationPid; 

            // Subscribers are called synchronously before the event is queued, so they see it
            // before any target does. An exception thrown by a subscriber propagates to the caller
            // and the event is not queued.
            if (OnEventReceived != null)
            {
                OnEventReceived(this, new EventDataArgs(eventData));
            }
            
            // Release is done under the same lock as Enqueue, so the semaphore count never gets
            // ahead of the queue contents.
            lock (_eventsQueue)
            {
                _eventsQueue.Enqueue(eventData);
                _newEvent.Release();
            }
        }

        /// <summary>
        /// A name that is already registered is ignored and the existing target is kept. The target
        /// captures ApplicationName as it is at this call, so that name should be set before
        /// targets are added.
        /// </summary>
        public void AddTarget(string targetName, string targetChannelConfiguration, string targetChannelFilter)
        {
            string channelsDirectory = _channelsDirectory;
            if (!_eventHandlers.ContainsKey(targetName))
            {
                EventTargetController eventTargetController = new EventTargetController();
				eventTargetController.Target = new EventTarget(channelsDirectory, targetName, _applicationName, targetChannelConfiguration, targetChannelFilter);
                lock (_eventHandlers)
                {
                    _eventHandlers.Add(targetName, eventTargetController);
                }
            }
        }

        /// <summary>
        /// The controller is closed and awaited before it is removed. Removing an unknown name does
        /// nothing.
        /// </summary>
        public void RemoveTarget(string targetName)
        {
            EventTargetController controller;
            if (_eventHandlers.TryGetValue(targetName, out controller))
            {
                controller.Close();
                controller.WaitForClose();
            }
            lock (_eventHandlers)
            {
                _eventHandlers.Remove(targetName);
            }
        }

        /// <summary>
        /// Unknown target names are ignored.
        /// </summary>
        public void UpdateTargetChannelConfiguration(string targetName, string channelConfigurationXml)
        {
            EventTargetController controller;
            if (_eventHandlers.TryGetValue(targetName, out controller))
            {
                controller.UpdateChannelConfiguration(channelConfigurationXml);
            }
        }

        public void UpdateTargetChannelFilter(string targetName, string targetFilterXml)
        {
            EventTargetController controller;
            if (_eventHandlers.TryGetValue(targetName, out controller))
            {
                controller.UpdateTargetFilter(targetFilterXml);
            }
        }

        public bool ContainsTarget(string targetName)
        {
            return _eventHandlers.ContainsKey(targetName);
        }

        /// <summary>
        /// Same as event generation, but the context's root element must be named Exception.
        /// </summary>
        public string GenerateExceptionXml(int messageID, byte[] context)
        {
            return GenerateXmlMessage("Exception", messageID, context);
        }

        private string GenerateEventXml(int messageID, byte[] context)
        {
           return GenerateXmlMessage("Event", messageID, context);
        }

        /// <summary>
        /// Parses the context, takes the first element named rootNodeName, and looks up the message
        /// definition for messageID. If a definition is found, Category, Severity and Message
        /// children are appended to that element. If none is found, the element is returned
        /// unchanged. Any exception, including a failed tag substitution, is traced and yields an
        /// empty string.
        /// </summary>
        private string GenerateXmlMessage(string rootNodeName, int messageID, byte[] context)
        {
            string messageEventXml = "";

            try
            {
                using (MemoryStream contextStream = new MemoryStream(context))
                {
                    XmlDocument messageDocument = new XmlDocument();
                    // Setting the resolver to null stops external DTDs and entities from being
                    // fetched while the context is loaded.
                    messageDocument.XmlResolver = null;
                    messageDocument.Load(contextStream);
                    // The XmlNodeList indexer returns null when nothing matched, so a missing root
                    // element surfaces as an exception below and the result is an empty string.
                    XmlNode messageNode = messageDocument.GetElementsByTagName(rootNodeName)[0];

                    XmlNode messageIndexNode = GetMessageNode(messageID);

                    if (messageIndexNode != null)
                    {
                        string messageName   = GetMessageName(messageIndexNode);
                        string categoryID    = GetCategoryStringID(messageIndexNode);

                        XmlElement categoryElement = messageDocument.CreateElement("Category");
                        categoryElement.SetAttribute("ID", categoryID);
                        // The category's display text is the resource string stored under the
                        // category ID itself.
                        categoryElement.InnerText = _messagesResx.GetString(categoryID);

                        XmlElement severityElement = messageDocument.CreateElement("Severity");
                        // The Severity attribute is used unchanged for both the ID and the text.
                        severityElement.SetAttribute("ID", messageIndexNode.Attributes["Severity"].InnerText);
                        severityElement.InnerText =  messageIndexNode.Attributes["Severity"].InnerText;

                        // The resource key is Category_Name, built by GetMessageName.
                        string messageString = _messagesResx.GetString(messageName);
                        messageString = Substitute(messageString, messageDocument);

                        XmlElement messageTextElement = messageDocument.CreateElement("Message");
                        messageTextElement.SetAttribute("ID", messageID.ToString());
                        messageTextElement.SetAttribute("Name", messageName); 
                        messageTextElement.InnerText = messageString; 

                        messageNode.AppendChild(categoryElement);
                        messageNode.AppendChild(severityElement);
                        messageNode.AppendChild(messageTextElement);
                    }
                    // Only the root element is serialized, without an XML declaration.
                    messageEventXml = messageNode.OuterXml;
                }
            }
            catch (Exception exception)
            {
                if (_traceLevelSwitch.TraceError)
                {
                    Trace.TraceError("EventRouter.GenerateXmlMessage     Exception message: {0}\n", exception.Message);
                }
            }
            return messageEventXml;
        }

        private string GetCategoryStringID(XmlNode messageNode)
        {
            return messageNode.Attributes["Category"].InnerText;
        }

        private string GetMessageName(XmlNode messageNode)
        {
            string CategoryID = messageNode.Attributes["Category"].InnerText;
            string messageID = messageNode.Attributes["Name"].InnerText;
            // For example, Category "Net" and Name "Timeout" give the key "Net_Timeout".
            return CategoryID + "_" + messageID;
        }

        /// <summary>
        /// This is a linear search that compares the ID attribute as text against
        /// messageID.ToString(), so an attribute of "07" does not match 7. The first match wins,
        /// and null means no definition exists.
        /// </summary>
        private XmlNode GetMessageNode(int messageID)
        {
            foreach (XmlNode node in _messagesNodeList)
            {
                string idValue = node.Attributes["ID"].InnerText;
                if (idValue == messageID.ToString())
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Each {Element.Attribute} placeholder is replaced with that attribute's value from the
        /// context. For example, "Disk {Drive.Letter} full" with a context containing &lt;Drive
        /// Letter="C"/&gt; becomes "Disk C full". Replace covers every occurrence, so a repeated
        /// tag is already filled on its first pass.
        /// </summary>
        private string Substitute(string messageString, XmlDocument context)
        {
            string filledString = messageString;
            List<string> tags = GetTags(filledString);
            foreach (string tag in tags)
            {
                String value = GetTagInformation(tag, context);
                filledString = filledString.Replace("{" + tag + "}", value);
            }
            return filledString;
        }

        private string GetTagInformation(string tag, XmlDocument context)
        {
            // A tag without a dot, a missing element or a missing attribute throws here. That
            // exception is caught by GenerateXmlMessage, which then returns an empty string.
            String[] propertyNames = tag.Split('.');
            XmlNodeList documentBody = context.GetElementsByTagName(propertyNames[0]);
            return documentBody[0].Attributes[propertyNames[1]].InnerText;
        }

        /// <summary>
        /// Collects the text between each '{' and the next '}' after it. Text after an unmatched
        /// '{' is ignored, so "a {X.Y} b {Z" gives ["X.Y"], and "{a{b}" gives "a{b". An empty
        /// string gives an empty list.
        /// </summary>
        private List<string> GetTags(string messageText)
        {
            List<string> listOfTags = new List<string>();

            int endTokenIndex = 0;
            int nextTagTokenIndex = 0;
            int currentpositionIndex = 0;

            while (currentpositionIndex < messageText.Length && nextTagTokenIndex > -1)
            {
                nextTagTokenIndex = messageText.IndexOf('{', currentpositionIndex);

                if (nextTagTokenIndex >= 0)
                {
                    endTokenIndex = messageText.IndexOf('}', nextTagTokenIndex + 1);
                    if (endTokenIndex <= -1)
                    {
                        break;
                    }
                    string tag = messageText.Substring((nextTagTokenIndex + 1), (endTokenIndex - nextTagTokenIndex - 1));
                    listOfTags.Add(tag);
                    currentpositionIndex = endTokenIndex + 1;
                }
            }
            return listOfTags;
        }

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

        /// <summary>
        /// Static, so EventTarget traces against the same switch.
        /// </summary>
        public static TraceSwitch TraceLevelSwitch
        {
            get { return _traceLevelSwitch; }
        }
    }
}

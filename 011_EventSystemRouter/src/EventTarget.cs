/*
 * Wraps one channel plugin for a named target. The channel XML names a channel type, which becomes
 * a DLL path in the router's folder, and that DLL is scanned for a type implementing
 * IEventChannel. Load creates the instance lazily, and Open loads it if needed and then opens it
 * with the Configuration element and the application name. ProcessEvent, Close and Capabilities do
 * nothing, or return null, until an instance exists. An event passes only when every filter in the
 * list allows it. Reconfiguring the channel drops the current instance, so Open must run again
 * before events are delivered.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;

namespace EventSystem.Router
{
    internal class EventTarget
    {
        private string _dllPath;
        private string _className;
        private string _name;
        private Assembly _assembly;
        private IEventChannel _channelInterface;
        private List<EventTree> _filters;
        private string _filterXml;
        private string _channelXml;
        private string _channelConfigXml;
        private string _applicationName;
        private string _messageDirectory;

        public EventTarget(string messageDir, string targetName, string applicationName, string channelConfigurationXml, string channelFilterXml)
        {
            _messageDirectory = messageDir;
            _filters          = new List<EventTree>();
            _name             = targetName;
            _applicationName  = applicationName;
            UpdateChannelConfiguration(channelConfigurationXml);
            UpdateFilter(channelFilterXml);
        }

        public void ProcessEvent(EventData eventData)
        {
            if (_channelInterface != null)
            {
                _channelInterface.ProcessEvent(eventData);
            }
        }

        public void Open()
        {
            if (_channelInterface == null)
            {
                Load();
            }
            if (_channelInterface != null)
            {
                _channelInterface.Open(_channelConfigXml, _applicationName); 
            }
        }

        public void Close()
        {
            if (_channelInterface != null)
            {
                _channelInterface.Close();
            }
        }

        /// <summary>
        /// Clears the assembly, instance and path first, so if the XML fails to parse (which throws
        /// out of here) the target stays unloaded. For a Name of "Email", the path becomes
        /// &lt;dir&gt;\EventSystem.Channels.Email.dll.
        /// </summary>
        public void UpdateChannelConfiguration(string channelXml)
        {
            _assembly           = null;
            _channelInterface   = null;
            _dllPath            = null;
            _channelXml = channelXml;
            XmlDocument channelXmlDocument = new XmlDocument();
            channelXmlDocument.XmlResolver = null;
            channelXmlDocument.LoadXml(channelXml);

            XmlElement channelXmlElement = channelXmlDocument["Channel"];
            XmlElement ccXmlElement = channelXmlElement["Configuration"];
            // With no Configuration element, Open receives an empty string.
            _channelConfigXml = ccXmlElement != null ? ccXmlElement.OuterXml : "";
            string channelType  = channelXmlElement.Attributes["Name"].Value;
            _dllPath = _messageDirectory + "\\EventSystem.Channels." + channelType + ".dll";
            try
            {
                Assembly channelAssembly = Assembly.LoadFrom(_dllPath);
                Type[] channelTypes = channelAssembly.GetTypes();
                for (int i = 0; i < channelTypes.Length; i++)
                {
                    if (channelTypes[i].GetInterface("EventSystem.Router.IEventChannel") != null)
                    {
                        // The class name is built from the type's short Name, so Load finds it
                        // only if the type sits in the EventSystem.Channels namespace. The first
                        // implementing type wins.
                        _className = "EventSystem.Channels." + channelTypes[i].Name;
                        break;
                    }
                }
            }
            catch (TypeLoadException typeLoadException)
            {
                if (EventRouter.TraceLevelSwitch.TraceError)
                {
                    Trace.TraceError("EventTarget.UpdateChannelConfiguration   Type Load Exception   _dllPath: {0}\n  Exception message: {1}\n", _dllPath, typeLoadException.Message);
                }
            }
            catch (Exception exception)
            {
                if (EventRouter.TraceLevelSwitch.TraceError)
                {
                    Trace.TraceError("EventTarget.UpdateChannelConfiguration   Exception   _dllPath: {0}\n  Exception message: {1}\n", _dllPath, exception.Message);
                }
            }
        }

        /// <summary>
        /// Replaces every filter. A non-null filterXml always yields exactly one filter, so the
        /// built-in Severity filter is installed only when filterXml is null.
        /// </summary>
        public void UpdateFilter(string filterXml)
        {
            _filters.Clear();
            _filterXml = filterXml;
            if (filterXml != null)
            {
                EventTree filterTree = new EventTree(filterXml);
                this.AddEventFilter(filterTree);
            }
            if (_filters.Count == 0)
            {
                string filterEveryEventButTesting = " <Filter>\r\n" +
                "\t\t\t\t\t<FilterGroup Operator='And'>\r\n" +
                "\t\t\t\t\t\t<Criteria Field='Severity' Condition='NotEquals'>\r\n" +
                "\t\t\t\t\t\t\t<Value>All</Value>\r\n" +
                "\t\t\t\t\t\t</Criteria>\r\n" +
                "\t\t\t\t\t</FilterGroup>\r\n" +
                "\t\t\t\t </Filter>";
                EventTree filterTree = new EventTree(filterEveryEventButTesting);
                this.AddEventFilter(filterTree);
            }
        }

        /// <summary>
        /// Does nothing once an assembly is loaded or when no path is set. Failures are traced and
        /// leave the instance null. A type that does not implement IEventChannel also ends up null,
        /// because of the "as" cast.
        /// </summary>
        public void Load()
        { 
            if (_assembly == null && _dllPath != null)
            {
                try
                {
                    _assembly         = Assembly.LoadFrom(_dllPath);

                    _channelInterface = Activator.CreateInstance(_assembly.GetType(_className)) as IEventChannel;
                }
                catch (System.IO.FileNotFoundException fnfe)
                {
                    if (EventRouter.TraceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("EventTarget.Load   Cannot find {0}\n   Exception message: {1}\n", _dllPath, fnfe.Message);
                    }
                }
                catch (Exception exception)
                {
                    if (EventRouter.TraceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("EventTarget.Load   Exception message: {0}\n", exception.Message);
                    }
                }
            }
        }

        /// <summary>
        /// All filters must allow the event. An empty list would allow everything.
        /// </summary>
        public bool IsEventAllowed(EventData eventData)
        { 
            foreach (EventTree filter in _filters)
            {
                if (filter.IsAllowed(eventData) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Added filters are combined with the others by AND until UpdateFilter discards them.
        /// </summary>
        public void AddEventFilter(EventTree filterTree)
        {
            _filters.Add(filterTree);
        }

        public ChannelCapabilities Capabilities
        {
            get
            {
                if (_channelInterface != null)
                {
                    return _channelInterface.Capabilities;
                }
                return null;
            }
        }
         
        public string Name
        {
            get { return _name; }
        }

        public string DllPath
        {
            get { return _dllPath; }
        }
 
        public string ClassName
        {
            get { return _className; }
        }

        public string ChannelXml
        {
            get { return _channelXml; }
        }

        public string ChannelFilterXml
        {
            get { return _filterXml; }
        }

        public string ChannelConfigurationXml
        {
            get { return _channelConfigXml; }
        }

        /// <summary>
        /// Unlike UpdateChannelConfiguration, this keeps the loaded instance and pushes only the
        /// new Configuration element to it. An empty configuration is stored but not pushed.
        /// </summary>
        internal void UpdateMessageBody(string channelXml)
        {
            XmlDocument channelXmlDocument = new XmlDocument();
            channelXmlDocument.XmlResolver = null;
            channelXmlDocument.LoadXml(channelXml);

            XmlElement channelXmlElement = channelXmlDocument["Channel"];
            XmlElement ccXmlElement = channelXmlElement["Configuration"];
            _channelConfigXml = ccXmlElement != null ? ccXmlElement.OuterXml : "";
            try
            {
                if (_channelConfigXml != string.Empty)
                {
                    _channelInterface.UpdateMessage(_channelConfigXml);
                }
            }
            catch (NullReferenceException)
            {
                // this catch is here IFF the channel is taken out of configuration during the startup
                // of the app.  therefore, the channel doesn't exist yet and the call should just bypass.

                // NOTE:  during a manual update, the channel will already have an interface in place.
            }
        }

    }
}

using System;
using System.Diagnostics;
using System.ComponentModel;
using EventSystem.Router;

namespace EventSystem.Channels
{
    /// <summary>
    /// An EventSystem channel for logging events to the Windows event log. All
    /// of the event details are packed into the event log message.
    /// </summary>
    public class EventLogChannel : IEventChannel
    {
        // available channel options

        /// <summary>
        /// The channel capabilities
        /// </summary>
        public ChannelCapabilities Capabilities {
            get {
                // A fresh capabilities object is built on each read, so callers cannot change the
                // channel's settings through it.
                ChannelCapabilities channelCapabilities = new ChannelCapabilities();
                channelCapabilities.ThrottleMessages = false;

                return channelCapabilities;
            }
        }

        // channel internals
        string _applicationName;
        EventLog _eventLog;

        /// <summary>
        /// Open the channel. The application name that will be used for all messages sent
        /// to the event service must be provided by the dispatcher.
        /// </summary>
        /// <param name="xmlConfig">N/A</param>
        /// <param name="applicationName">The application name (source) for all posts through this channel.</param>
        public void Open(string xmlConfig, string applicationName)
        {
            _applicationName = applicationName;

            try {
                // Checking and creating a source needs rights to read and register event log
                // sources, and a new source is bound to the Application log.
                if (!EventLog.SourceExists(_applicationName)) {
                    // create an event source on demand if it doesn't already exist
                    EventLog.CreateEventSource(_applicationName, "Application");
                }

                // The log handle is opened only after the source is known to exist, so later
                // writes use the registered source.
                _eventLog = new EventLog("Application");
                _eventLog.Source = _applicationName;
            }
            catch (System.Exception exception) {
                // Rethrowing this way restarts the exception's stack trace at this line.
                throw exception;
            }
        }

        /// <summary>
        /// Close and release the resources used by the channel
        /// </summary>
        public void Close() {
            // The null check lets Close run more than once, or before Open, without failing.
            if (_eventLog != null) {
                _eventLog.Dispose();
                _eventLog = null;
            }
        }
    
        /// <summary>
        /// The application name (source) provided by the dispatcher is used for all event log
        /// messages. No additional information is extracted from the event data message box.
        /// </summary>
        /// <param name="eventData">The event data to process.</param>
        public void ProcessEvent(EventData eventData) {
            try {
                // switch the event to match the event log entry type
                EventLogEntryType entryType;
                switch (eventData.Severity) {
                    case "Information": {
                        entryType = EventLogEntryType.Information; break;
                    }
                    case "Warning": {
                        entryType = EventLogEntryType.Warning; break;
                    }
                    case "Error": {
                        entryType = EventLogEntryType.Error; break;
                    }
                    // Any severity other than the three known names, including null, is logged as
                    // Information.
                    default: {
                        entryType = EventLogEntryType.Information; break;
                    }
                }

                // The target machine is kept as the local computer, where the source was
                // registered in Open.
                _eventLog.MachineName = ".";
                // MessageID must parse as an integer or int.Parse throws; Win32Exceptions raised
                // while writing are swallowed so a failed log write does not fail the event.
                _eventLog.WriteEntry(eventData.Message, entryType, int.Parse(eventData.MessageID));
            }
            catch (Win32Exception) {
            }
            catch (System.Exception exception) {
                throw exception;
            }
        }

        /// <summary>
        /// Provides a means for interchangeable channels to configure themselves on demand
        /// Only channels that require configuration updates once they are running need to implement this
        /// </summary>
        /// <param name="channelConfiguration">A new configuration specific to the channel type.</param>
        public void UpdateMessage(string channelConfiguration) { 
            // no-op
        }
    }
}

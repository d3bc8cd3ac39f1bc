/*
 * Trace listener that forwards DataServiceTraceMessage objects to the remote message log supplied
 * by DataServiceSingleton, stamped with the server's version, process ID and instance GUID.
 * TraceData applies the filter and then passes the object through WriteLine to Write(object). Only
 * DataServiceTraceMessage instances reach the full Write overload. Plain string writes are
 * discarded. TraceEvent sends its text under a fixed message number and the Miscellaneous
 * category. Failures while logging remotely go to the no-database trace instead of reaching the
 * caller.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Runtime.InteropServices;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Diagnostics
{
    // ------------------------------------------------------------------------------
    /// <summary>Class that overrides the functionality allowing the user to trace messages
    ///          and send them to BarTender.</summary>
    // ------------------------------------------------------------------------------
    public class DbTraceListener : TraceListener
    {

        private const string TypeIdMiscellaneous           = "Miscellaneous";
        private const string ResponseIdIgnore              = "Ignore";

        //-------------------------------------------------------------------------------------------------
        public override bool IsThreadSafe
        {
            get
            {
                // Returning true tells System.Diagnostics that it does not need to lock around
                // calls to this listener.
                return true;
            }
        }

        //-------------------------------------------------------------------------------------------------
        public override void TraceData(TraceEventCache eventCache, string source,
                                       TraceEventType eventType, int id, object data)
        {
            // With no filter every item passes. The message and argument parameters are passed as
            // null because only the data object is traced.
            if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
            {
                WriteLine(data);
            }
        }

        //-------------------------------------------------------------------------------------------------
        [ComVisibleAttribute(false)]
        public override void TraceEvent(TraceEventCache eventCache, string source,
                                        TraceEventType eventType, int id, string message)
        {
            // The source and id are ignored. Every event is sent with BT_SERVICE_ERROR_10088 and
            // the Miscellaneous category.
            Write(MsgNum.BT_SERVICE_ERROR_10088, TypeIdMiscellaneous, eventType, message);
        }

        //-------------------------------------------------------------------------------------------------
        public void Write(MsgNum id, string category, TraceEventType severity, string message)
        {
            try
            {
                MessageLog remoteLog = DataServiceSingleton.GetRemoteTraceMessageLog();
                // If no remote log is available, the message is dropped without any report.
                if (remoteLog != null)
                {
                    // Event types other than Information, Warning and Verbose map to "Error". For
                    // example, TraceEventType.Critical is sent as "Error".
                    string sSeverity = "Error";
                    if (severity == TraceEventType.Information)
                        sSeverity = "Information";
                    else if (severity == TraceEventType.Warning)
                        sSeverity = "Warning";
                    else if (severity == TraceEventType.Verbose)
                        sSeverity = "Verbose";

                    // Each message gets a new GUID, is marked with ResponseIdIgnore, and carries
                    // the current process ID.
                    remoteLog.LogTraceMessage(System.Guid.NewGuid(), message, id, sSeverity, category,
                                              DbTraceListener.ResponseIdIgnore, BtStringResources.BtStrings.IDS_DATASERVICE_NAME,
                                              ServerState.Version, ServerState.VersionId,
                                              ServerState.VersionMajor, ServerState.VersionMinor, ServerState.VersionBuild,
                                              System.Diagnostics.Process.GetCurrentProcess().Id, ServerState.InstanceGuid);
                }
            }
            catch (Exception e)
            {
                // A failure to reach or write to the remote log is reported only through the
                // no-database trace, so a broken log cannot throw back into the tracing caller.
                DataServiceTrace.TraceErrorNoDb(MsgNum.BT_SERVICE_ERROR_10045,
                    String.Format(BtStringResources.BtStrings.IDS_CANNOT_CONNECT_TO,
                                  BtStringResources.BtStrings.IDS_DATASERVICE_NAME), e);
            }
        }

        //-------------------------------------------------------------------------------------------------
        public void Write(string message, string category)
        {
        }

        //-------------------------------------------------------------------------------------------------
        public override void Write(string message)
        {
        }

        //-------------------------------------------------------------------------------------------------
        public override void Write(object message)
        {
			// Objects that are not DataServiceTraceMessage instances are ignored.
			DataServiceTraceMessage dstMessage = message as DataServiceTraceMessage;
            if (dstMessage != null)
				Write(dstMessage.Id, dstMessage.Category, dstMessage.Severity, dstMessage.Message);
        }

       //-------------------------------------------------------------------------------------------------
		public override void WriteLine(string message)
		{
			// This forwards to Write(string), which discards the text, so plain string lines never
			// reach the remote log.
			Write(message);
		}

		//-------------------------------------------------------------------------------------------------
        public override void WriteLine(object message)
        {
			Write(message);
        }
    }
}

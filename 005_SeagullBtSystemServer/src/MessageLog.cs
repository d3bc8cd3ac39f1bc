using System;
using System.Collections.Generic;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Class that logs messages into the system database
    /// </summary>
    [Serializable]
    public class MessageLog : MarshalByRefObject, IMessageLog
    {
        private JobThreadManager m_jobThreadManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobThreadManager">Instance of class that supports asynchronous database operations</param>
        public MessageLog(JobThreadManager jobThreadManager)
        {
            m_jobThreadManager = jobThreadManager;
        }

        /// <summary>
        /// Lease method for remoting this class
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Remoting calls this once when the object is first marshaled; a lease lets the server
            // release the object once no client has called it for a while. An infinite lease would
            // keep it alive for the life of the process.
            System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
            // A new remote object lives for 30 seconds before its lease can expire.
            lease.InitialLeaseTime = TimeSpan.FromSeconds(30);
            // Each remote call extends the lease to at least 30 seconds from that call, so idle
            // clients lose the object after about 30 seconds and must reconnect.
            lease.RenewOnCallTime = TimeSpan.FromSeconds(30);
            return lease;
        }

        /// <summary>
        /// Log a trace message into the system database
        /// </summary>
        /// <param name="messageGuid">Message GUID</param>
        /// <param name="text">Message text</param>
        /// <param name="id">Message ID</param>
        /// <param name="severity">Severity</param>
        /// <param name="type">Type</param>
        /// <param name="reply">Reply</param>
        /// <param name="appName">Application name</param>
        /// <param name="appVersion">Application version</param>
        /// <param name="appVersionId">Application version ID</param>
        /// <param name="appVersionMajor">Application version major value</param>
        /// <param name="appVersionMinor">Application version minor value</param>
        /// <param name="appVersionBuild">Application version build value</param>
        /// <param name="appInstancePid">Application instance PID</param>
        /// <param name="appInstanceGuid">Application instance GUID</param>
        public void LogTraceMessage(Guid messageGuid, string text, MsgNum id, string severity, string type, string reply, string appName, string appVersion, int appVersionId, int appVersionMajor, int appVersionMinor, int appVersionBuild, int appInstancePid, Guid appInstanceGuid)
        {
            //
            // Log the messages asynchronously
            //
            try
            {
                //
                // Get the message data and queue the message for processing
                //
                TraceMessageWorkItem TraceMessage = new TraceMessageWorkItem();
                // Both timestamps are taken here, when the call is received, not when the
                // background job writes the row, so queue delay does not shift the logged time.
                // Local and UTC are read separately and may differ by a tick.
                TraceMessage.MessageDateTime = DateTime.Now;
                TraceMessage.UTC = DateTime.UtcNow;
                TraceMessage.MessageGuid = messageGuid;
                TraceMessage.AppName = appName;
                TraceMessage.AppVersion = appVersion;
                TraceMessage.AppVersionId = appVersionId;
                TraceMessage.AppVersionMajor = appVersionMajor;
                TraceMessage.AppVersionMinor = appVersionMinor;
                TraceMessage.AppVersionBuild = appVersionBuild;
                TraceMessage.InstancePid = appInstancePid;
                TraceMessage.InstanceGuid = appInstanceGuid;
                TraceMessage.Text = text;
                TraceMessage.Id = id;
                TraceMessage.Severity = severity;
                TraceMessage.Type = type;
                TraceMessage.Response = reply;
                // The call returns as soon as the item is queued; database failures during
                // background storage are not seen by the caller or by the catch below.
                m_jobThreadManager.QueueUserWorkItem(TraceMessage);
            }
            catch (Exception e)
            {
                //
                // An error occurred logging the message
                //
                DataServiceTrace.TraceErrorNoDb(MsgNum.IDS_COULD_NOT_LOG_MESSAGE_DUE_TO_FOLLOWING_ERROR, BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR, e);
            }
        }

        /// <summary>
        /// Log a message XML to the system database
        /// </summary>
        /// <param name="xml">XML to log for the message</param>
        /// <param name="data">Opaque data associated with the message</param>
        public void LogMessageXml(string xml, object data)
        {
            //
            // Log the message XML asynchronously
            //
            try
            {
                // Before the system database is set up, message XML is dropped silently instead of
                // being queued, and the caller gets no indication of this.
                if (ServiceProperties.DataServiceOptions.Settings.SystemDbIsSetup)
                {
                    //
                    // Queue the message XML for processing
                    //
                    MessageXmlWorkItem messageXmlWorkItem = new MessageXmlWorkItem();
                    messageXmlWorkItem.Xml = xml;
                    messageXmlWorkItem.MessageDateTime = DateTime.Now;
                    messageXmlWorkItem.UTC = DateTime.UtcNow;
                    // The data argument is never stored in the work item, so only the XML and its
                    // timestamps reach storage.
                    m_jobThreadManager.QueueUserWorkItem(messageXmlWorkItem);
                }
            }
            catch (Exception e)
            {
                //
                // An error occurred logging the message
                //
                DataServiceTrace.TraceError(MsgNum.IDS_COULD_NOT_LOG_MESSAGE_XML_DUE_TO_FOLLOWING_ERROR, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR + ": ", e);
            }
        }
    }
}

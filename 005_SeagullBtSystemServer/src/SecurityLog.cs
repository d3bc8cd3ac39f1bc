/*
 * Accepts security events through ISecurityLog and passes them on as LogSecurityEventWorkItem
 * objects queued on the JobThreadManager. The database write happens later, when the queued item
 * executes.
 */
using Seagull.BtSystem;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	public class SecurityLog : System.MarshalByRefObject, ISecurityLog
	{
		private JobThreadManager m_jobThreadManager;

		public SecurityLog(JobThreadManager jobThreadManager)
		{
			m_jobThreadManager = jobThreadManager;
		}

		public void LogSecurityEvent(int action, int application, string user, bool overridePrompt,
			bool signaturePrompt, string promptUser, bool promptResult, bool allowed, object data)
		{
			//sanity check server not fully started
			using (EntityConnection connection = EntityFactory.CreateConnection(false))
			{
				// Any failure while queuing is traced and swallowed, so callers never get an
				// exception.
				try
				{
					LogSecurityEventWorkItem item = new LogSecurityEventWorkItem();
					item.Action = action;
					item.Application = application;
					item.User = user;
					item.OverridePrompt = overridePrompt;
					item.SignaturePrompt = signaturePrompt;
					item.PromptUser = promptUser;
					item.PromptResult = promptResult;
					item.Allowed = allowed;
					// EventDateTime is not set here, so the event carries the time the item was
					// created.
					m_jobThreadManager.QueueUserWorkItem(item);
				}
				catch (System.Exception ex)
				{
					DataServiceTrace.TraceErrorNoDb(MsgNum.LogSecurityEventError, BtStringResources.BtStrings.IDS_CANNOT_LOG_SECURITY_EVENT, ex);
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Threading;

using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Runs requests as XML script tasks on the print engine SDK's task engines, which can serve
    /// requests in parallel.
    /// </summary>
    public class BtEnginesSdk : BtEngines
    {
        private LicensedTaskManager m_taskManager;
        private object m_lock = new object();

        protected override void OnStartEngines()
        {
            lock (m_lock)
            {
                if (m_taskManager == null)
                {
                    LicensedTaskManager taskManager = new LicensedTaskManager();
                    taskManager.Start();
                    m_taskManager = taskManager;
                }
            }
        }

        protected override void OnStopEngines()
        {
            lock (m_lock)
            {
                if (m_taskManager != null)
                {
                    m_taskManager.TaskManager.Stop(0, true);
                    m_taskManager = null;
                }
            }
        }

        protected override void OnExecute(BtRequest request)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteInvoked), request);
        }

        protected override void OnAbort(BtRequest request)
        {
            OnStopEngines();
        }

        private void ExecuteInvoked(object state)
        {
            BtRequest request = (BtRequest)state;
            try
            {
                XMLScriptTask task = new XMLScriptTask(request.Xml, XMLSourceType.Direct);
                m_taskManager.TaskManager.TaskQueue.QueueTaskAndWait(task, -1);
                request.Result.Response = task.XMLResponse();

                List<PmtMessage> errors = new List<PmtMessage>();
                foreach (Message message in task.Messages)
                    if (message.Severity == MessageSeverity.Error)
                        errors.Add(Support.CreateError(message.Text, MsgNum.cnMsgExecutingScript));
                if (errors.Count > 0)
                    request.Result.Messages = errors.ToArray();
            }
            catch (Exception exc)
            {
                string btMsg = string.Format(BtStrings.IDS_REQUEST_FAILED, BtStrings.IDS_DATASERVICE_NAME, BtStrings.IDS_BARTENDER)
                    + " " + DataServiceTrace.ExceptionCompositeMessage(exc);
                DataServiceTrace.TraceVerbose(MsgNum.cnMsgExecutingScript, DataServiceTrace.CategoryBtSystemService, btMsg);
                request.Result.Messages = new PmtMessage[] { Support.CreateError(btMsg, MsgNum.cnMsgExecutingScript) };
            }
            finally
            {
                request.Completed = true;
            }
        }
    }
}

/*
 * Hosts a single BarTender COM application and runs XML script requests against it. OnStartEngines
 * creates the application under m_btAppLock, either through BartenderActivator or by plain COM
 * creation, and records the id of the process it started. OnExecute hands each request to the
 * thread pool, where ExecuteInvoked runs the script on that shared instance. OnStopEngines quits
 * and releases the instance, then kills the recorded process if it has not exited within a second.
 * OnAbort tears down the whole instance rather than only the one request.
 */
using System;
using System.Threading;
using System.Diagnostics;

using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Diagnostics;
using Seagull.Interop;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Use this in an Activator.CreateInstance call to create a BarTender.Application instance.
    /// </summary>
    public class BtEnginesDirect : BtEngines
    {
        private global::BarTender.Application m_btApp;
        /// <summary>
        /// Id of the BarTend process started by OnStartEngines, derived from process-id sums; zero
        /// means none was found, and OnStopEngines then skips the kill step.
        /// </summary>
        private int m_procId;
        /// <summary>
        /// Guards creation and teardown of m_btApp; ExecuteInvoked does not take it.
        /// </summary>
        private object m_btAppLock = new System.Object();

        public BtEnginesDirect() : base()
        {
            this.m_allowParallelRequests = false;
        }

        protected override void OnStartEngines()
        {
            lock (m_btAppLock)
            {
                if (this.m_btApp != null)
                {//if existing instance is invalid then discard it
                    // Reading any property makes a COM call, so a dead or disconnected instance
                    // throws here and is dropped, letting the block below create a fresh one.
                    try { int bn = this.m_btApp.BuildNumber; }
                    catch
                    {
                        this.m_btApp = null;
                    }
                }
                if (this.m_btApp == null)
                {
                    // Snapshot of the ids of BarTend processes before creation; enumeration errors
                    // are ignored and leave a partial or zero sum.
                    int currentProcessIdSum = 0;
                    try
                    {
                        Process[] btProcesses = Process.GetProcessesByName("BarTend");
                        foreach (Process btProcess in btProcesses)
                        {
                            currentProcessIdSum += btProcess.Id;
                            btProcess.Close();
                        }
                    }
                    catch { }

                    bool bActivate = ServiceProperties.DataServiceSettings.UseBarTenderActivator;
                    if (bActivate)
                    {
                        try
                        {
                            m_btApp = BartenderActivator.Activate(BtDataMember1, BtDataMember2);
                        }
                        catch
                        {
                            // Activation failure falls back to creating the COM class directly
                            // instead of failing startup.
                            bActivate = false;
                        }
                    }
                    if (!bActivate)
                    {
                        this.m_btApp = new global::BarTender.ApplicationClass();
                    }

                    int intermediateProcessIdSum = 0;
                    try
                    {
                        Process[] btProcesses = Process.GetProcessesByName("BarTend");
                        foreach (Process btProcess in btProcesses)
                        {
                            intermediateProcessIdSum += btProcess.Id;
                            btProcess.Close();
                        }
                    }
                    catch { }

                    // When exactly one process appeared during creation, the difference of the id
                    // sums is its id: ids 100 and 200 before (sum 300) and 100, 200, 350 after
                    // (sum 650) give 350.
                    this.m_procId = intermediateProcessIdSum - currentProcessIdSum;
                }
            }
        }

        protected override void OnStopEngines()
        {
            lock (m_btAppLock)
            {//careful here - if m_btApp is being used by another thread this could hang.
                if (this.m_btApp != null)
                {
                    try
                    {
                        this.m_btApp.Quit(global::BarTender.BtSaveOptions.btDoNotSaveChanges);
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(this.m_btApp);
                    }
                    catch (Exception) { }

                    this.m_btApp = null;

                    if (this.m_procId != 0)
                    {
                        Process btProcess = null;
                        try
                        {
                            btProcess = Process.GetProcessById(this.m_procId);
                            // The process can linger after Quit, so a one-second wait comes before
                            // the forced Kill.
                            btProcess.WaitForExit(1000);  // it looks like 'Quit' above takes some time.
                            if (!btProcess.HasExited)
                            {
                                btProcess.Kill();
                                btProcess.WaitForExit();
                            }
                        }
                        catch (ArgumentException) { }  // process no longer running
                        // Close releases the Process handle whether or not the process had to be
                        // killed.
                        if (btProcess != null) btProcess.Close();
                    }
                }
            }
        }


        protected override void OnExecute(BtRequest request)
        {
            // Returns at once; completion is signalled through request.Completed, which
            // ExecuteInvoked sets.
            ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteInvoked), request);
        }

        protected override void OnAbort(BtRequest request)
        {
            // Aborting a request shuts down the shared instance and its process, affecting any
            // other work on it; a later OnStartEngines creates a new one.
            this.OnStopEngines();
        }

        private void ExecuteInvoked(Object state)
        {
            BtRequest request = state as BtRequest;
            if (request == null) return;

            try
            {
                try
                {
                    global::BarTender.Messages messages = null;
                    // The script result goes into Response; the messages returned by XMLScript are
                    // not copied to the result.
                    request.Result.Response = this.m_btApp.XMLScript(request.Xml, global::BarTender.BtXMLSourceType.btxmlsrc_Variable, ref messages);
                }
                catch (Exception exc)
                {
                    // Failures become an error message in request.Result.Messages, after a verbose
                    // trace, rather than an exception.
                    string btMsg = string.Format(BtStrings.IDS_REQUEST_FAILED, BtStrings.IDS_DATASERVICE_NAME, BtStrings.IDS_BARTENDER)
                        + " " + DataServiceTrace.ExceptionCompositeMessage(exc);


                    MsgNum msgNum = MsgNum.cnMsgExecutingScript;
                    DataServiceTrace.TraceVerbose(msgNum,
                        DataServiceTrace.CategoryBtSystemService,
                        btMsg);
                    request.Result.Messages = new PmtMessage[] { Support.CreateError(btMsg, msgNum) };
                }
            }
            finally
            {
                // Set in finally so anything waiting on the request sees it finish on success, on
                // failure, or when reporting the failure itself throws.
                request.Completed = true;
            }
        }
    }
}

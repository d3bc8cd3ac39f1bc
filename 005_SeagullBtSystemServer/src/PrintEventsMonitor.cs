// The "Listen to Spooler" functionality relies heavily on notification through "Maestro Interface" library.

using System;
using System.Collections.Generic;
using Maestro.Interface;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Tracks print jobs by printer name and spooler id, and turns the job events it subscribes to
    /// into status work items queued on the job thread manager. A background thread drains a
    /// finalize queue and removes the tracked entries. The map of tracked jobs, m_printers, is also
    /// the lock object for every read and write of that map.
    /// </summary>
    public class PrintEventsMonitor : IDisposable, IThreadWorker
    {
        /// <summary>
        /// Last timestamp handed out, in ticks. Zero means none has been issued yet. It is shared
        /// by all instances and guarded by m_tickLock.
        /// </summary>
        private static long m_ticks = 0;
        private static object m_tickLock = new object();

        /// <summary>
        /// Returns strictly increasing timestamps across the process, so two status events queued
        /// close together never share a ChangeDateTime. It uses the clock when the clock has moved
        /// forward. Otherwise it bumps the last value by one tick.
        /// </summary>
        private static DateTime NextTimestamp()
        {
            lock (m_tickLock)
            {
                if (m_ticks == 0)
                {
                    m_ticks = DateTime.Now.Ticks;
                }
                else
                {
                    long oldTicks = m_ticks;
                    long newTicks = System.DateTime.Now.Ticks;

                    // Example: if the last value was 1000 and the clock reads 1005, the result is
                    // 1005. If the clock still reads 1000, or reads lower, the result is 1001.
                    if (newTicks > oldTicks)
                    {
                        m_ticks = newTicks;
                    }
                    else
                    {
                        ++m_ticks;
                    }
                }
                return new DateTime(m_ticks);
            }
        }

        #region Data Members

        /// <summary>
        /// Used for two things: queuing status work items under a submission guid, and releasing
        /// whoever waits on that guid once a job is finished or cannot be tracked.
        /// </summary>
        private JobThreadManager m_jobThreadManager;
        private bool m_disposed;

        /// <summary>
        /// Created only when the listener is enabled and stays null otherwise. PrintJobData
        /// subscribes through it, so jobs can be tracked only in the enabled case.
        /// </summary>
        private EventMonitor m_eventMonitor;
        /// <summary>
        /// Read once in the constructor. Every public entry point checks it before touching the
        /// monitor or the map.
        /// </summary>
        private bool m_enabled;

        // Print job finalizaition data members
        private ThreadMessageQueue<PrintJobData> m_finalizeQueue = new ThreadMessageQueue<PrintJobData>();
        /// <summary>
        /// Runs this object's IThreadWorker methods. Each queued PrintJobData is removed from
        /// m_printers on this thread.
        /// </summary>
        private TemplateThread m_finalizeThread = new TemplateThread();
        /// <summary>
        /// Maps a printer name to its jobs keyed by spooler id. The same object serves as the lock
        /// in every method that reads or changes it, including the performance publishing.
        /// </summary>
        private Dictionary<string, PrintJobCollection> m_printers = new Dictionary<string, PrintJobCollection>();

        /// <summary>
        /// Setting read when the object is created. When true, the job and printer counts are
        /// posted after each add and remove.
        /// </summary>
        private bool m_publish = ServiceProperties.DataServiceSettings.PerformancePublish;

        #endregion

        #region Construction

        /// <summary>
        /// Disabled instances keep only the job thread manager. No event monitor or finalize thread
        /// is created, and every added job is released at once.
        /// </summary>
        public PrintEventsMonitor(JobThreadManager jobThreadManager)
        {
            m_enabled = ServiceProperties.DataServiceSettings.EnableDalListener;
            m_jobThreadManager = jobThreadManager;
            if (m_enabled)
            {
                // Create new event monitor
                m_eventMonitor = new EventMonitor();

                // Specify error handler
                m_eventMonitor.ErrorHandler = new ErrorHandler(EventMonitorErrorHandler);

                // create job finalization thread
                m_finalizeThread.SyncroTimeout = TimeSpan.FromSeconds(10);
                // Setting Worker to this makes the thread call Initialize, Execute and Shutdown
                // below. Start must come after Worker is set.
                m_finalizeThread.Worker = this;
                m_finalizeThread.Start();
            }
        }

        /// <summary>
        /// Calls Dispose(false), which does nothing because the cleanup runs only when disposing is
        /// true.
        /// </summary>
        ~PrintEventsMonitor()
        {
            this.Dispose(false);
        }

        #endregion

        #region IDisposable Members

        // Standard dispose pattern
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Cleans up only once, and only for an enabled instance. Remaining jobs get an Unknown
        /// status and are released, their subscriptions are dropped, the map is emptied, and then
        /// the event monitor is disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && m_enabled && !m_disposed)
            {

                //
                // Stop spooler monitoring
                //
                try
                {
                    lock (m_printers)
                    {
                        // The thread is stopped first, with a one-second timeout. The removal
                        // requests that CollectGarbage queues are therefore never processed, and
                        // the loop below clears the entries directly instead.
                        m_finalizeThread.Stop(TimeSpan.FromSeconds(1));
                        // Passing true makes every still-tracked job submit an Unknown status and
                        // release its waiter before its entry disappears.
                        CollectGarbage(true);

                        foreach (KeyValuePair<string, PrintJobCollection> printer in m_printers)
                        {
                            foreach (KeyValuePair<uint, PrintJobData> job in printer.Value)
                            {
                                // Unsubscribes each job before its collection is cleared, so the
                                // monitor holds no handlers pointing at discarded entries.
                                job.Value.RemoveEventHandlers();
                            }
                            printer.Value.Clear();
                        }
                        m_printers.Clear();
                    }

                    // The error handler is detached before disposal, so an error raised while the
                    // monitor shuts down no longer walks the map.
                    if (m_eventMonitor != null)
                    {
                        m_eventMonitor.ErrorHandler = null;
                        m_eventMonitor.Dispose();
                        m_eventMonitor = null;
                    }
                }
                catch (Exception e)
                {
                    // Failures during shutdown are only traced at verbose level. The object is
                    // still marked disposed below, so a second Dispose does nothing.
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_SHUTTING_CLOSING_PRINTENGINE_DAL_NOT_STARTED,
                        DataServiceTrace.CategoryBtSystemService,
                        BtStrings.IDS_CLOSING_DAL + ": ", e);
                     }
                    
                m_disposed = true;
                GC.SuppressFinalize(this);
            }
        }
        #endregion 

        #region Properties

        /// <summary>
        /// Null when the listener is disabled. PrintJobData uses it to subscribe and unsubscribe.
        /// </summary>
        public EventMonitor EventMonitor
        {
            get { return m_eventMonitor; }
        }
        public JobThreadManager JobThreadManager
        {
            get { return m_jobThreadManager; }
        }

        #endregion 

        #region Methods

        /// <summary>
        /// Public entry point for a newly submitted job, with three outcomes. When disabled, the
        /// waiter is released with no status. For an ignored printer, one Unknown status is queued
        /// and the waiter is released. Otherwise the job is tracked until an event or an error
        /// finalizes it. Any exception also ends in an Unknown status and a release, so the waiter
        /// is not left blocked.
        /// </summary>
        public void AddPrintJob(string printerName, string printerModel, string portName, uint spoolerId, Guid printJobSubmissionGuid)
        {
            try
            {
                if (!m_enabled)
                {
                    m_jobThreadManager.Release(printJobSubmissionGuid);
                    return;
                }

                // Ignored printers never report events, so the job is closed right away with an
                // Unknown status rather than tracked.
                if (IgnorePrinter(printerModel, portName))
                {
                    SubmitStatus(printJobSubmissionGuid, JobState.Unknown, BtStrings.IDS_UNKNOWN_STATUS);
                    m_jobThreadManager.Release(printJobSubmissionGuid);
                    return;
                }

                AddPrintJob(printerName, spoolerId, printJobSubmissionGuid);
            }
            catch (Exception e)
            {
                DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ADD_NEW_PRINT_JOB,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_CANNOT_ADD_NEW_PRINT_JOB + ".\n " +
                    BtStrings.IDS_PRINTER_NAME + ": " + printerName + "\n" +
                    BtStrings.IDS_JOB_ID + ": " + spoolerId.ToString() + "\n", e);
                SubmitStatus(printJobSubmissionGuid, JobState.Unknown, BtStrings.IDS_UNKNOWN_INVALID_JOB);
                m_jobThreadManager.Release(printJobSubmissionGuid);
            }
        }

        /// <summary>
        /// Creating PrintJobData subscribes to its events in the constructor. The entry is stored
        /// only if that succeeded. An existing entry with the same spooler id on the same printer
        /// is overwritten.
        /// </summary>
        private void AddPrintJob(string printerName, uint spoolerId, Guid printJobSubmissionGuid)
        {
            try
            {
                lock (m_printers)
                {
                    AddPrinter(printerName)[spoolerId] = new PrintJobData(this, printerName, spoolerId, printJobSubmissionGuid);
                    if (m_publish)
                    {
                        PublishPerformanceCounters();
                    }
                }
            }
            catch (Exception e)
            {
                // RemovePrintJob tolerates a missing job. It also drops the empty collection that
                // AddPrinter may have just created for this printer.
                RemovePrintJob(printerName, spoolerId);
                DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ADD_NEW_PRINT_JOB,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_CANNOT_ADD_NEW_PRINT_JOB + ": ", e);
                m_jobThreadManager.Release(printJobSubmissionGuid);
            }
        }

        /// <summary>
        /// A printer is ignored if its model matches any configured model name, compared with
        /// invariant culture and ignoring case, or if its port name contains the literal text
        /// "*.pdf". That check is a plain substring match, not a wildcard, so a port "C:\out\*.pdf"
        /// is ignored while "C:\out\a.pdf" is not.
        /// </summary>
        private bool IgnorePrinter(string printerModel, string portName)
        {
            if (ServiceProperties.DataServiceOptions.Settings.IgnoreStatusPrinters != null)
            {
                foreach (DataServiceSettingsPrinter printerSetting in ServiceProperties.DataServiceOptions.Settings.IgnoreStatusPrinters)
                {
                    if (Utils.EqualInvariantCultureIgnoreCase(printerModel, printerSetting.ModelName))
                    {
                        return true;
                    }
                }
            }

            if (portName.Contains("*.pdf"))
                return true;

            return false;
        }

        /// <summary>
        /// Get-or-create lookup. The caller must already hold the m_printers lock.
        /// </summary>
        private PrintJobCollection AddPrinter(string printerName)
        {

            PrintJobCollection printJobs;
            if (!m_printers.TryGetValue(printerName, out printJobs))
            {
                printJobs = new PrintJobCollection();
                m_printers[printerName] = printJobs;
            }
            return printJobs;
        }

        /// <summary>
        /// Called by the finalize thread and by the failure path of AddPrintJob. A printer or job
        /// that is not found is a no-op, apart from publishing the counts.
        /// </summary>
        public void RemovePrintJob(string printerName, uint spoolerId)
        {
            if (!m_enabled)
            {
                return;
            }
            try
            {
                lock (m_printers)
                {
                    PrintJobCollection printJobs;
                    if (m_printers.TryGetValue(printerName, out printJobs))
                    {
                        PrintJobData printJobData;
                        if (printJobs.TryGetValue(spoolerId, out printJobData))
                        {
                            try
                            {
                                // A failure to unsubscribe is traced and ignored, so the entry is
                                // still removed from the map.
                                printJobData.RemoveEventHandlers();
                            }
                            catch (Exception e)
                            {
                                DataServiceTrace.TraceVerbose(MsgNum.IDS_CANNOT_REMOVE_PRINT_JOB_EVENT_HANDLERS_U,
                                    DataServiceTrace.CategoryBtSystemService,
                                    BtStrings.IDS_CANNOT_REMOVE_PRINT_JOB_EVENT_HANDLERS + ": ", e);
                                // Ignore errors
                            }
                            printJobs.Remove(spoolerId);
                        }
                        // This also runs when the job was not found, so an empty collection left
                        // for this printer is dropped as well.
                        if (printJobs.Count == 0)
                        {
                            m_printers.Remove(printerName);
                        }
                    }

                    if (m_publish)
                    {
                        PublishPerformanceCounters();
                    }
                }
            }
            catch (Exception e)
            {
                DataServiceTrace.TraceError(MsgNum.IDS_ERROR_CANNOT_REMOVE_PRINT_JOB,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_CANNOT_REMOVE_PRINT_JOB + ": ", e);
            }

        }

        /// <summary>
        /// Posts the number of printers and the total number of jobs being tracked. Example: two
        /// printers holding 3 and 1 jobs post PrintersInDal 2 and PrintJobsInDal 4. Callers already
        /// hold the lock, and re-entering it on the same thread is allowed. Any failure is
        /// swallowed.
        /// </summary>
        private void PublishPerformanceCounters()
        {
            try
            {
                lock (m_printers)
                {
                    PerformancePublisher publisher = PerformancePublisher.Instance;
                    PerformanceMsg msg = new PerformanceMsg();
                    msg.ThreadID = 0;
                    msg.PrintersInDal = m_printers.Count;
                    foreach (KeyValuePair<string, PrintJobCollection> pair in m_printers)
                    {
                        msg.PrintJobsInDal += pair.Value.Count;
                    }
                    publisher.PostResult(msg);
                }
            }
            catch { }
        }

        /// <summary>
        /// Removal is deferred to the finalize thread because OnJobFinalized is called while
        /// CollectGarbage and the error handler are enumerating m_printers. Removing the entry
        /// directly there would change the dictionary mid-enumeration and break the loop.
        /// </summary>
        public void AddToFinalizeQueue(PrintJobData printJobData)
        {
            m_finalizeQueue.Send(printJobData);
        }

        /// <summary>
        /// Builds one status work item and queues it on the job thread manager under the submission
        /// guid, as an Event job. Failures are traced, not thrown, so event handlers and cleanup
        /// loops continue.
        /// </summary>
        public void SubmitStatus(Guid printJobSubmissionGuid, string state, string printerStatus)
        {
            try
            {
                JobEventWorkItem workItem = new JobEventWorkItem();
                DateTime changeDateTime = NextTimestamp();
                workItem.State = state;
                workItem.PrinterStatus = printerStatus;
                workItem.PrintJobSubmissionGuid = printJobSubmissionGuid;
                workItem.ChangeDateTime = changeDateTime;
                // The UTC value is derived from the same local timestamp, so both stored times
                // describe the same moment.
                workItem.UTC = changeDateTime.ToUniversalTime();
                m_jobThreadManager.QueueUserWorkItem(workItem, workItem.PrintJobSubmissionGuid, (int)JobType.Event);
            }
            catch (Exception e)
            {
                DataServiceTrace.TraceError(MsgNum.IDS_ERROR_SUBMIT_JOBSTATUS_EVENT,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_CANNOT_SUBMIT_PRINT_JOB_STATUS_EVENT + ": ", e);
            }
        }

        /// <summary>
        /// Four-character codes that Execute stores in JobStatesEntity.Code and resolves to a state
        /// row.
        /// </summary>
        public class JobState
        {
            public const string Creating = "CREA";
            public const string Spooled = "SPOO";
            public const string Started = "STAR";
            public const string Paused = "PAUS";
            public const string Resumed = "RESU";
            public const string Cancelled = "CANC";
            public const string Sent = "SENT";
            public const string Printed = "PRIN";
            public const string Completed = "COMP";
            public const string Error = "ERRO";
            public const string Unknown = "UNKO";
        }

        /// <summary>
        /// Persists one job status change. It inserts a status row and then points the print job at
        /// that row as its current status.
        /// </summary>
        [Serializable]
        private class JobEventWorkItem : BaseUserWorkItem
        {
            /// <summary>
            /// Defaults to Spooled unless SubmitStatus overwrites it, which it always does.
            /// </summary>
            private string m_state = JobState.Spooled;
            private string m_printerStatus;
            private Guid m_printJobSubmissionGuid;
            private DateTime m_changeDateTime;
            private DateTime m_utc;

            public string State
            {
                get { return m_state; }
                set { m_state = value; }
            }

            public string PrinterStatus
            {
                get { return m_printerStatus; }
                set { m_printerStatus = value; }
            }


            public Guid PrintJobSubmissionGuid
            {
                get { return m_printJobSubmissionGuid; }
                set { m_printJobSubmissionGuid = value; }
            }

            public DateTime ChangeDateTime
            {
                get { return m_changeDateTime; }
                set { m_changeDateTime = value; }
            }
            public DateTime UTC
            {
                get { return m_utc; }
                set { m_utc = value; }
            }

            /// <summary>
            /// Runs the writes in one transaction. The print job is found by its submission guid
            /// and the state by its code. A status row is saved only when both are found. The job's
            /// current status fields are updated only when the status and state ids are valid. The
            /// transaction is committed in every case that reaches the end. A null argument cancels
            /// retry mode and returns false.
            /// </summary>
            protected override bool Execute(object stateInfo)
            {
                JobEventWorkItem workItem = stateInfo as JobEventWorkItem;
                if (workItem == null)
                {
                    CancelRetryMode();
                    LogErrorMessage("NULL command arguments");
                    return false;
                }

                m_connection = EntityFactory.CreateConnection(true);

                JobStatesEntity jobState = EntityFactory.CreateEntity<JobStatesEntity>(m_connection);
                BtPrintJobsEntity printJob = EntityFactory.CreateEntity<BtPrintJobsEntity>(m_connection);
                BtJobStatusEntity jobStatus = EntityFactory.CreateEntity<BtJobStatusEntity>(m_connection);

                jobState.Code = workItem.State;
                printJob.GUID = workItem.PrintJobSubmissionGuid;


                m_connection.BeginTransaction();


                // A null printer status, which every event except Error passes, is turned into an
                // empty string before the id lookup.
                if (PrinterStatus == null)
                {
                    PrinterStatus = string.Empty;
                }
                PrinterStatusCache statuses = PrinterStatusCache.Instance;
                jobStatus.PrinterStatusID = statuses.FindId(PrinterStatus, m_connection);

                // The print job row is found by the guid set on printJob above. If it is not
                // found, no status row is saved.
                jobStatus.PrintJobID = printJob.LookupKey(true, false);

                if (Utils.IsValidID(jobStatus.PrintJobID))
                {
                    jobStatus.JobStateID = jobState.LookupKey(true, false);

                    if (Utils.IsValidID(jobStatus.JobStateID))
                    {
                        jobStatus.ChangeDateTime = workItem.ChangeDateTime.Ticks;
                        jobStatus.UTC = workItem.UTC.Ticks;
                        jobStatus.Save();
                    }
                }

                // Both ids must be valid before the print job's current status and state are
                // pointed at the new row.
                if (Utils.IsValidID(jobStatus.JobStatusID) && Utils.IsValidID(jobStatus.JobStateID))
                {
                    printJob.CurrentJobStatusID = jobStatus.JobStatusID;
                    printJob.CurrentJobStateID = jobStatus.JobStateID;

                    // ErrorOccurred is set only for the Error state and is never cleared here, so
                    // one error marks the job for good.
                    if (workItem.State == JobState.Error)
                    {
                        printJob.ErrorOccurred = true;
                    }

                    printJob.Update(true,true);
                }

                m_connection.CommitTransaction();
                // Success
                return true;
            }

            public override string MessagePrefix
            {
                get { return BtStrings.IDS_CANNOT_LOG_JOB_EVENT + ": "; }
            }

            /// <summary>
            /// Counts two bytes per character of the state code plus the size of the guid. Example:
            /// "SPOO" gives 2 × 4 + 16 = 24.
            /// </summary>
            public override int DataSize
            {
                get { return 2 * m_state.Length + System.Runtime.InteropServices.Marshal.SizeOf(m_printJobSubmissionGuid); }
            }
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// Called by the event monitor when a computer cannot be monitored. Every job on a printer
        /// belonging to that computer gets an Unknown status with a reason matching the error type,
        /// and is then finalized.
        /// </summary>
        private void EventMonitorErrorHandler(ErrorInfo errorInfo)
        {
            try
            {

                DataServiceTrace.TraceVerbose(MsgNum.IDS_ERROR_EVENT_MONITORING,
                    DataServiceTrace.CategoryBtSystemService,
                    string.Format(BtStrings.IDS_EVENT_MONITOR_ERROR, errorInfo.ComputerName, errorInfo.Type.ToString(), errorInfo.Message));

                // Used for any error type not listed below.
                string failureMessage = BtStrings.IDS_UNKNOWN_STATUS_NEVER_RECEIVED;
                switch (errorInfo.Type)
                {
                    case ErrorType.ComputerUnavailable:
                        failureMessage = BtStrings.IDS_UNKNOWN_NO_COMPUTER;
                        break;
                    case ErrorType.MaestroNotInstalled:
                        failureMessage = BtStrings.IDS_UNKNOWN_MAESTRO_NOT_INSTALLED;
                        break;
                    case ErrorType.MaestroNotResponding:
                        failureMessage = BtStrings.IDS_UNKNOWN_MAESTRO_NOT_RESPONDING;
                        break;
                    case ErrorType.MaestroNotRunning:
                        failureMessage = BtStrings.IDS_UNKNOWN_MAESTRO_NOT_RUNNING;
                        break;
                    default:
                        // Unknown error type
                        break;
                }

                string computerName;

                lock (m_printers)
                {
                    foreach (KeyValuePair<string, PrintJobCollection> printer in m_printers)
                    {
                        // A UNC printer name yields its computer name. Example: "\\srv01\Label"
                        // becomes "srv01\Label" and then "srv01". A name without a second
                        // backslash makes Substring throw, and the outer catch traces that. Local
                        // printer names are matched against the local machine name.
                        if (printer.Key.StartsWith(@"\\"))
                        {
                            // Extract computer name from printer name 
                            string remoteComputerName = printer.Key.Substring(2);
                            computerName = remoteComputerName.Substring(0, remoteComputerName.IndexOf('\\'));
                        }
                        else
                        {
                            computerName = Utils.LocalMachineName;
                        }

                        if (Utils.EqualInvariantCultureIgnoreCase(computerName, errorInfo.ComputerName))
                        {
                            foreach (KeyValuePair<uint, PrintJobData> job in printer.Value)
                            {
                                SubmitStatus(job.Value.Guid, JobState.Unknown, failureMessage);
                                // Queues the entry for removal instead of removing it, so the
                                // enumeration above stays valid.
                                job.Value.OnJobFinalized();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceError(MsgNum.IDS_ERROR_EVENTMONITORERROR_HANDLER,
                DataServiceTrace.CategoryBtSystemService, ex);
            }
        }

        /// <summary>
        /// Overload with a callback signature that forwards to CollectGarbage(false).
        /// </summary>
        private void CollectGarbage(object stateInfo)
        {
            CollectGarbage(false);
        }

        /// <summary>
        /// Gives every tracked job an Unknown status and finalizes it. The entries leave the map
        /// later, through the finalize thread, or are cleared by Dispose.
        /// </summary>
        private void CollectGarbage(bool finalizeAll)
        {
            try
            {
                lock (m_printers)
                {
                    foreach (KeyValuePair<string, PrintJobCollection> printer in m_printers)
                    {
                        foreach (KeyValuePair<uint, PrintJobData> job in printer.Value)
                        {
                            SubmitStatus(job.Value.Guid, JobState.Unknown, BtStrings.IDS_UNKNOWN_STATUS_NEVER_RECEIVED);
                            job.Value.OnJobFinalized();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DataServiceTrace.TraceError(MsgNum.IDS_CLOSING_DAL_U,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_DAL_GC_ERROR + ": ", e);
            }
        }

        #endregion

        #region IThreadWorker Members


        public bool NeedsReset
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Registers the queue's MessageAvailable handle with the thread. A Send from
        /// AddToFinalizeQueue then wakes the thread to call Execute.
        /// </summary>
        public bool Initialize(TemplateThread context)
        {
            context.AddWaitHandle(m_finalizeQueue.MessageAvailable, false);
            return true;
        }

        /// <summary>
        /// Handles one queued job per call. An empty receive does nothing, and both paths return
        /// true.
        /// </summary>
        public bool Execute(TemplateThread context)
        {
            PrintJobData printJobData = m_finalizeQueue.Receive();
            if (printJobData == null)
            {
                return true;
            }
            RemovePrintJob(printJobData.PrinterName, printJobData.SpoolerId);
            return true;
        }

        public bool Reset(TemplateThread context)
        {
            return false;
        }

        /// <summary>
        /// Pending removals are dropped. Entries still in m_printers are cleared by Dispose
        /// instead.
        /// </summary>
        public bool Shutdown(TemplateThread context)
        {
            m_finalizeQueue.Clear();
            return false;
        }

        public void OnException(Exception ex)
        {
        }

        #endregion

        #region Helper Classes

        /// <summary>
        /// One printer's tracked jobs, keyed by spooler id.
        /// </summary>
        private class PrintJobCollection : Dictionary<uint, PrintJobData>
        {
        }

        // This class captures data related to a print job that is monitored for it's completion (via hooking up to 
        // maestro events)
        public class PrintJobData
        {
            /// <summary>
            /// Submission guid. It is the key used for status work items and for releasing the
            /// waiter.
            /// </summary>
            private Guid m_guid;
            private string m_printerName;
            private uint m_spoolerId;
            private PrintEventsMonitor m_printEventsMonitor;

            #region Construction

            /// <summary>
            /// Subscribes at once, so the owning monitor must be enabled, which means its
            /// EventMonitor is non-null. AddPrintJob checks this before constructing.
            /// </summary>
            public PrintJobData(PrintEventsMonitor printEventsMonitor , string printerName, uint spoolerId, Guid guid)
            {
                m_guid = guid;
                m_printerName = printerName;
                m_spoolerId = spoolerId;
                m_printEventsMonitor = printEventsMonitor;
                AddEventHandlers();
            }

            #endregion

            #region Properties

            public Guid Guid
            {
                get { return m_guid; }
                set { m_guid = value; }
            }

            public string PrinterName
            {
                get { return m_printerName; }
                set { m_printerName = value; }
            }

            public uint SpoolerId
            {
                get { return m_spoolerId; }
                set { m_spoolerId = value; }
            }

            private PrintEventsMonitor PrintEventsMonitor
            {
                get { return m_printEventsMonitor; }
                set { m_printEventsMonitor = value; }
            }

            #endregion


            #region Methods

            /// <summary>
            /// Subscribes to nine events for this printer and spooler id pair. Completed and
            /// Cancelled finalize the job. The other seven, Error included, only record a status
            /// and leave the job tracked.
            /// </summary>
            private void AddEventHandlers()
            {
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Completed, new JobEventHandler(OnJobCompleted));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Cancelled, new JobEventHandler(OnJobCancelled));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Error, new JobEventHandler(OnJobError));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Paused, new JobEventHandler(OnJobPaused));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Printed, new JobEventHandler(OnJobPrinted));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Resumed, new JobEventHandler(OnJobResumed));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Sent, new JobEventHandler(OnJobSent));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Started, new JobEventHandler(OnJobStarted));
                this.PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Spooled, new JobEventHandler(OnJobSpooled));
            }

            /// <summary>
            /// Drops every subscription for this printer and spooler id in one call.
            /// </summary>
            public void RemoveEventHandlers()
            {
                this.PrintEventsMonitor.EventMonitor.UnsubscribeJobEvents(this.PrinterName, this.SpoolerId);
            }

            #region Event handlers

            /// <summary>
            /// The Completed status is queued before the waiter is released and the entry is
            /// queued for removal.
            /// </summary>
            public void OnJobCompleted(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Completed, null);
                    OnJobFinalized();
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_COMPLETED,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_COMPLETED_PRINT_JOB, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_COMPLETED,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }

            /// <summary>
            /// Same order as OnJobCompleted: the status is queued before the waiter is released and
            /// the entry is queued for removal.
            /// </summary>
            public void OnJobCancelled(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Cancelled, null);
                    OnJobFinalized();
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_CANCELLED,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_CANCELLED_PRINT_JOB, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_CANCELLED,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }

            /// <summary>
            /// Non-final event: it records the status only, and the job stays tracked for later
            /// events.
            /// </summary>
            private void OnJobStarted(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Started, null);
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_STARTED,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_JOB_STARTED, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_STARTED,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }

            private void OnJobSent(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Sent, null);
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_SENT,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_JOB_SENT, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_SENT,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }


            private void OnJobResumed(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Resumed, null);
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_RESUMED,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_JOB_RESUMED, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_RESUMED,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }

            private void OnJobPrinted(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Printed, null);
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_PRINTED,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_JOB_PRINTED, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_PRINTED,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }

            private void OnJobPaused(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Paused, null);
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_PAUSED,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_JOB_PAUSED, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_PAUSED,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }

            private void OnJobSpooled(JobEventInfo eventInfo)
            {
                try
                {
                    SubmitStatus(JobState.Spooled, null);
                    DataServiceTrace.TraceVerbose(MsgNum.IDS_VERBOSE_ONJOB_SPOOLED,
                        DataServiceTrace.CategoryBtSystemService,
                        string.Format(BtStrings.IDS_JOB_SPOOLED, eventInfo.JobName, this.SpoolerId.ToString()));
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_SPOOLED,
                    DataServiceTrace.CategoryBtSystemService, e);
                }
            }

            /// <summary>
            /// Records an Error state with the printer's status text. When the severity is Unknown,
            /// generic text is used instead. The job is not finalized, so a later Completed or
            /// Cancelled can still close it.
            /// </summary>
            private void OnJobError(JobEventInfo eventInfo)
            {
                try
                {
                    if (eventInfo.PrinterStatusSeverity == PrinterStatusSeverity.Unknown)
                    {
                        SubmitStatus(JobState.Error, BtStrings.IDS_UNKNOWN);
                    }
                    else
                    {
                        SubmitStatus(JobState.Error, eventInfo.PrinterStatus);
                    }

                    DataServiceTrace.TraceVerbose(MsgNum.IDS_VERBOSE_ONJOB_ERROR,
                            DataServiceTrace.CategoryBtSystemService,
                            string.Format(BtStrings.IDS_JOB_STATUS_CHANGED, eventInfo.JobName, this.SpoolerId.ToString()) + " "
                            + BtStrings.IDS_PRINTER_STATUS + ": " + eventInfo.PrinterStatus);
                      
                }
                catch(Exception e) 
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_ONJOB_ERROR,
                    DataServiceTrace.CategoryBtSystemService, e);

                }
            }


            /// <summary>
            /// Ends tracking in two steps. First the waiter on the guid is released. Then the entry
            /// is queued for removal on the finalize thread. A failed release is logged as a
            /// warning and the entry is still queued.
            /// </summary>
            public void OnJobFinalized()
            {
                try
                {
                    PrintEventsMonitor.m_jobThreadManager.Release(Guid);
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceWarning(MsgNum.IDS_WARNING_CANNOT_ADD_FINALIZATION_REQUEST,
                        DataServiceTrace.CategoryBtSystemService, e);
                }

                this.PrintEventsMonitor.AddToFinalizeQueue(this);
                DataServiceTrace.TraceVerbose(MsgNum.IDS_VERBOSE_PRINT_JOB_FINALIZED,
                    DataServiceTrace.CategoryBtSystemService,
                    string.Format(BtStrings.IDS_JOB_FINALIZED, PrinterName, SpoolerId.ToString()));
            }

            /// <summary>
            /// Forwards to the monitor's SubmitStatus with this job's guid. A failure is traced so
            /// the calling event handler still finishes.
            /// </summary>
            private void SubmitStatus(string state, string printerState)
            {
                try
                {
                    this.PrintEventsMonitor.SubmitStatus(Guid, state, printerState);
                }
                catch (Exception e)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_ERROR_SUBMIT_JOB_STATUS_EVENT,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_CANNOT_SUBMIT_PRINT_JOB_STATUS_EVENT + ": ", e);
                }
            }
            #endregion
            #endregion
        }

        #endregion
    }
}

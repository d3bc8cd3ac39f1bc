using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using DriverAutomationLibrary;
using MaestroLibrary = Maestro.Library;

namespace Maestro.Service
{
	/// <summary>
	/// CachedPrinter is a class that holds the cached data for the various jobs being held 
	/// by a specific printer.
	/// </summary>
	internal sealed class CachedPrinter : IDisposable
    {
        /// <summary>
        /// Lock timeouts in milliseconds. When the wait runs out, AcquireReaderLock throws
        /// ApplicationException before the try is entered, so no release is attempted and no change
        /// is made.
        /// </summary>
        const int STANDARD_READER_LOCK_TIMEOUT = 5000;          // Five seconds
        const int STANDARD_WRITER_LOCK_TIMEOUT = 5000;



        bool _alreadyDisposed = false;

        bool _supportedPrinter = true;

        Printer _printer = null;
        PrintQueue _printQueue = null;
        string _printerGuid = null;


        /// <summary>
        /// Shared by every CachedPrinter. The methods here that change cached rows hold it only as
        /// readers, so they can run side by side across printers. Anyone holding it as writer waits
        /// until none of them is inside. Exclusion within one printer comes from _jobsSyncObject
        /// instead.
        /// </summary>
        static ReaderWriterLock _dataRetrievalLock = new ReaderWriterLock();


        // Information about the current jobs for this printer
        NetworkDataSet _cachedDataSet = null;

        /// <summary>
        /// Serializes all access to this printer's _cachedDataSet. DataSet tables do not support
        /// concurrent writers, and the shared reader lock lets any number of readers in at once.
        /// </summary>
        object _jobsSyncObject = new object();



        DateTime _deletedTimestamp = DateTime.MinValue;






        /// <summary>
        /// CachedPrinter class constructor.
        /// </summary>
        /// <param name="printer">A Printer object that represents the printer.</param>
        /// <param name="printQueue">A PrintQueue object that represents the printer's print queue.</param>
        /// <param name="printerGuid">A string that represents the Guid of the printer.</param>
        public CachedPrinter(Printer printer, PrintQueue printQueue, string printerGuid)
        {
            // This instance takes over the printer and queue references, and Dispose releases
            // them.
            _printer = printer;
            _printQueue = printQueue;
            _printerGuid = printerGuid;

            // The data set belongs to this instance alone and is disposed with it.
            _cachedDataSet = new NetworkDataSet();
        }

        /// <summary>
        /// The overriden (default) Dispose method.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// CachedPrinter class destructor.
        /// </summary>
        ~CachedPrinter()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// This private method is automatically called by Dispose and the destructor.
        /// </summary>
        /// <param name="disposing">A boolean value that tells us whether we are currently
        /// disposing of this object (true) or if this was called from the destructor (false).</param>
        private void Dispose(bool disposing)
        {
            // Calls after the first do nothing.
            if (!_alreadyDisposed)
            {
                if (disposing)
                {
                    // This runs only on the disposing path, because from the finalizer these
                    // objects may already be finalized. FinalReleaseComObject drops the wrapper's
                    // count to zero, so anyone else holding the object from DAL_Printer or
                    // DAL_PrintQueue can no longer use it.
                    _cachedDataSet.Dispose();
                    Marshal.FinalReleaseComObject(_printQueue);
                    _printQueue = null;
                    Marshal.FinalReleaseComObject(_printer);
                    _printer = null;
                }

                _alreadyDisposed = true;
            }
        }






        public bool SupportedPrinter { get { return _supportedPrinter; } set { _supportedPrinter = value; } }

        public static ReaderWriterLock DataRetrievalLock { get { return _dataRetrievalLock; } }

        public Printer DAL_Printer { get { return _printer; } }
        public PrintQueue DAL_PrintQueue { get { return _printQueue; } }
        public string PrinterGuid { get { return _printerGuid; } }
        public NetworkDataSet CachedDataSet { get { return _cachedDataSet; } }




        /// <summary>
        /// This method adds a job to the CachedPrinter.
        /// </summary>
        /// <param name="argJob">A PrintJob object that contains the data about the new job.</param>
        /// <param name="computerName">A string containing the name of the computer that hosts the print queue for this printer.</param>
        /// <param name="computerGuid">A string containing the Guid of the computer where Maestro is running that hosts the print queue for this printer.</param>
        public void AddJob(PrintJob argJob, string computerName, string computerGuid)
        {
            try
            {
                // Generate a new GUID for this job.
                string jobGuid = Guid.NewGuid().ToString("B");

                // Create a new rows for the tables in the network data set for the new job.
                NetworkDataSet.JobsRow jobsRow = this.CreateJobRow(argJob, computerName, computerGuid, jobGuid);
                // Both rows are built outside the locks and are not part of the tables until they
                // are added below.
                NetworkDataSet.JobStatusRow jobStatusRow = this.CreateJobStatusRow(argJob, jobGuid);


                // On a lock timeout the exception reaches the outer catch, so the job is logged
                // and dropped without the caller hearing of it.
                _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
                try
                {
                    lock (_jobsSyncObject)
                    {
                        try
                        {
                            // Both rows get one stamp taken under the lock, replacing the one set
                            // at creation. An update query with any since-value therefore sees
                            // both rows or neither, and the stamps follow the order in which rows
                            // enter the table.
                            long currentTimeTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                            jobsRow.LastUpdatedTicks = currentTimeTicks;
                            jobStatusRow.LastUpdatedTicks = currentTimeTicks;

                            // Add the new rows to the corresponding tables in the network data set.
                            _cachedDataSet.Jobs.AddJobsRow(jobsRow);
                            // The status row is a child of the jobs row in the Jobs_JobStatus
                            // relation, so the parent goes in first.
                            _cachedDataSet.JobStatus.AddJobStatusRow(jobStatusRow);

                            // Accept the changes.
                            _cachedDataSet.Jobs.AcceptChanges();
                            // Accepting at once leaves the rows Unchanged. Peers learn of changes
                            // through LastUpdatedTicks, not through row state.
                            _cachedDataSet.JobStatus.AcceptChanges();
                        }
                        catch (Exception ex)
                        {
                            if (MaestroService.TraceLevelSwitch.TraceError)
                            {
                                Trace.TraceError("CachedPrinter.AddJob  Rejecting changes due to error.  Exception Message: {0}\n", ex.Message);
                            }

                            // Every other mutation here accepts its changes at once, so the only
                            // pending changes are the rows this call added, and rejecting removes
                            // them. If the failure comes after the Jobs accept, that jobs row
                            // stays.
                            _cachedDataSet.Jobs.RejectChanges();
                            _cachedDataSet.JobStatus.RejectChanges();
                        }
                    }
                }
                finally
                {
                    _dataRetrievalLock.ReleaseReaderLock();
                }
            }
            catch (Exception ex)
            {
                if (MaestroService.TraceLevelSwitch.TraceError)
                {
                    Trace.TraceError("CachedPrinter.AddJob   Exception Message: {0}\n", ex.Message);
                }
            }
        }


        /// <summary>
        /// This method searches for and returns a specific row in the jobs table given a specific job ID.  It uses the spooler's
        /// job ID - NOT Maestro's job ID.  This is because this is the job ID Maestro uses to
        /// query the spooler about the job.
        /// </summary>
        /// <param name="jobID">Integer value of the spooler's job ID for the job.</param>
        /// <returns>A DataRow containing the job, or null if the job cannot be found.</returns>
        private NetworkDataSet.JobsRow SelectJobsRow(int jobID)
        {
            // Callers hold _jobsSyncObject for as long as they use the returned row.
            NetworkDataSet.JobsRow localJobsRow = null;

            // An empty table skips building and evaluating the filter expression.
            if (_cachedDataSet.Jobs.Rows.Count > 0)
            {
                // The column is compared with a quoted value, which the expression evaluator
                // converts to the column's type, for example SpoolerID = '42'.
                string searchString = String.Format("SpoolerID = '{0}'", jobID);
                DataRow[] foundRows = _cachedDataSet.Jobs.Select(searchString);

                int resultCount = foundRows.GetLength(0);
                if (foundRows != null && resultCount > 0)
                {
                    // Spooler IDs are expected to be unique per printer. When they are not, the
                    // first match is used and the count is logged.
                    if (resultCount != 1)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.SelectJobsRow.  nSelectedRows = {0}.  Should only be 1.  Check it out!!!\n", resultCount);
                        }
                    }

                    localJobsRow = foundRows[0] as NetworkDataSet.JobsRow;
                }
            }

            return localJobsRow;
        }

        /// <summary>
        /// This method updates the jobs table in the network data set for a printer based on a column name and value given.
        /// </summary>
        /// <param name="jobID">A integer that represents the spooler's ID for a particular job.</param>
        /// <param name="columnName">A string that defines the column to update.</param>
        /// <param name="columnValue">An object (of the type of the column being updated) containing the updated data.</param>
        public void UpdateJobsTable(int jobID, string columnName, object columnValue)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    try
                    {
                        NetworkDataSet.JobsRow localJobsRow = this.SelectJobsRow(jobID);

                        // columnName must name a Jobs column and columnValue must convert to its
                        // type. Otherwise the indexer throws before anything is stamped, and the
                        // exception is logged and rethrown.
                        if (localJobsRow != null)
                        {
                            // Update the column provided with the value provided
                            localJobsRow[columnName] = columnValue;

                            localJobsRow.LastUpdatedTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                            localJobsRow.AcceptChanges();
                        }
                        else
                        {
                            if (MaestroService.TraceLevelSwitch.TraceError)
                            {
                                Trace.TraceError("CachedPrinter.UpdateJobsTable  Cannot find Job ID '{0}'\n", jobID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.UpdateJobsTable     JobID = {0}   Exception Message: {1}\n", jobID, ex.Message);
                        }
                        // Rethrown so the caller sees the failure; the finally still releases the
                        // reader lock.
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// This method updates the job status table in the network data set for a printer based on a job ID and a column name and value given.
        /// </summary>
        /// <param name="jobID">A integer that represents the spooler's ID for a particular job.</param>
        /// <param name="columnName">A string that defines the column to update.</param>
        /// <param name="columnValue">An object (of the type of the column being updated) containing the updated data.</param>
        public void UpdateJobStatusTable(int jobID, string columnName, object columnValue)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    try
                    {
                        NetworkDataSet.JobsRow localJobsRow = this.SelectJobsRow(jobID);

                        if (localJobsRow != null)
                        {
                            // Every status row of the job gets the same value and stamp. A job
                            // with no status row is left as it is, with no log entry.
                            DataRow[] childRows = localJobsRow.GetChildRows("Jobs_JobStatus");

                            int nChildRows = childRows.GetLength(0);
                            if (nChildRows >= 1)
                            {
                                long currentTimeTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                                foreach (DataRow currRow in childRows)
                                {
                                    NetworkDataSet.JobStatusRow currJSRow = currRow as NetworkDataSet.JobStatusRow;
                                    currJSRow[columnName] = columnValue;
                                    currJSRow.LastUpdatedTicks = currentTimeTicks;
                                    currJSRow.AcceptChanges();
                                }
                            }
                        }
                        else
                        {
                            if (MaestroService.TraceLevelSwitch.TraceError)
                            {
                                Trace.TraceError("CachedPrinter.UpdateJobStatusTable  Cannot find Job ID '{0}'\n", jobID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.UpdateJobStatusTable     JobID = {0}   Exception Message: {1}\n", jobID, ex.Message);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// This method updates the pages printed value in the job status table for a particular job.
        /// </summary>
        /// <param name="jobID">A integer that represents the spooler's ID for a particular job.</param>
        /// <param name="pagesPrinted">The number of pages printed.</param>
        /// <param name="warningCount">The number of warnings.</param>
        public void UpdatePagesPrinted(int jobID, int pagesPrinted, int warningCount)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    try
                    {
                        NetworkDataSet.JobsRow localJobsRow = this.SelectJobsRow(jobID);

                        if (localJobsRow != null)
                        {
                            DataRow[] childRows = localJobsRow.GetChildRows("Jobs_JobStatus");

                            int nChildRows = childRows.GetLength(0);
                            if (nChildRows >= 1)
                            {
                                long currentTimeTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                                foreach (DataRow currRow in childRows)
                                {
                                    NetworkDataSet.JobStatusRow currJSRow = currRow as NetworkDataSet.JobStatusRow;
                                    // In an unchecked context a negative count wraps, for example
                                    // -1 becomes 4294967295.
                                    currJSRow.PagesPrinted = (uint)pagesPrinted;
                                    currJSRow.Warnings = warningCount;
                                    currJSRow.LastUpdatedTicks = currentTimeTicks;
                                    currJSRow.AcceptChanges();
                                }
                            }
                        }
                        else
                        {
                            if (MaestroService.TraceLevelSwitch.TraceError)
                            {
                                Trace.TraceError("CachedPrinter.UpdatePagesPrinted  Cannot find Job ID '{0}'\n", jobID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.UpdatePagesPrinted     JobID = {0}   Exception Message: {1}\n", jobID, ex.Message);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// This method updates the job schedule of a job in the jobs table.
        /// </summary>
        /// <param name="jobID">A integer that represents the spooler's ID for a particular job.</param>
        /// <param name="argJobSchedule">The new schedule of the job.</param>
        public void UpdateJobSchedule(int jobID, PrintJobSchedule argJobSchedule)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    try
                    {
                        NetworkDataSet.JobsRow localJobsRow = this.SelectJobsRow(jobID);
                        if (localJobsRow != null)
                        {
                            // The three schedule fields share one stamp and one AcceptChanges, so
                            // peers receive them together.
                            localJobsRow.SchedulePriority = argJobSchedule.Priority;
                            localJobsRow.ScheduleStartTime = argJobSchedule.StartTime;
                            localJobsRow.ScheduleUntilTime = argJobSchedule.UntilTime;

                            localJobsRow.LastUpdatedTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                            localJobsRow.AcceptChanges();
                        }
                        else
                        {
                            if (MaestroService.TraceLevelSwitch.TraceError)
                            {
                                Trace.TraceError("CachedPrinter.UpdateJobSchedule  Cannot find Job ID '{0}'\n", jobID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.UpdateJobSchedule     JobID = {0}   Exception Message: {1}\n", jobID, ex.Message);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// This method queries the jobs dataset for the Job Guid that identifies a particular job.
        /// </summary>
        /// <param name="jobID">A integer that represents the spooler's ID for a particular job.</param>
        /// <returns>A string containing the Guid for the job, or a blank string if the job is not found.</returns>
        public string GetJobGuid(int jobID)
        {
            string retVal = "";


            // Only the per-printer lock is taken here, not the shared reader lock, so this read
            // does not wait on a holder of the writer lock.
            lock (_jobsSyncObject)
            {
                try
                {
                    NetworkDataSet.JobsRow localJobsRow = this.SelectJobsRow(jobID);

                    if (localJobsRow != null)
                    {
                        retVal = localJobsRow.JobGuid;
                    }
                    else
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.GetJobGuid  Cannot find Job ID '{0}'\n", jobID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (MaestroService.TraceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("CachedPrinter.GetJobGuid     JobID = {0}   Exception Message: {1}\n", jobID, ex.Message);
                    }
                    throw;
                }
            }


            return retVal;
        }

        /// <summary>
        /// This method updates the printer name for a particular printer.
        /// </summary>
        /// <param name="newPrinterName">The new printer name.</param>
        public void UpdatePrinterName(string newPrinterName)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    try
                    {
                        // Select() with no filter returns every current row as an array. JobStatus
                        // rows are not touched and keep their stamps.
                        DataRow[] foundRows = _cachedDataSet.Jobs.Select();

                        if (foundRows != null)
                        {
                            // One stamp for all rows, so a since-query returns the whole renamed
                            // set or none of it.
                            long currentTimeTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                            foreach (DataRow currRow in foundRows)
                            {
                                NetworkDataSet.JobsRow localJobsRow = currRow as NetworkDataSet.JobsRow;

                                localJobsRow.PrinterName = newPrinterName;
                                localJobsRow.LastUpdatedTicks = currentTimeTicks;
                                localJobsRow.AcceptChanges();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.UpdatePrinterName     Exception Message: {0}\n", ex.Message);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// This method fills a network data set with active jobs cached in this printer only if the last updated is greater
        /// than the timestamp passed in.
        /// </summary>
        /// <param name="nds">The incoming NetworkDataSet.  The caller must ensure it is not null and a new instance.</param>
        /// <param name="sinceTimeTicks">The timestamp after which changes will be included.</param>
        public void GetPrintJobsUpdates(NetworkDataSet nds, long sinceTimeTicks)
        {
            // No lock is taken here. Select returns an array, so rows added to the cache
            // afterwards are not in this result.
            DataRow[] foundRowsJobs, foundRowsJobStatus;

            // Zero or less returns every row, a full snapshot rather than changes only.
            if (sinceTimeTicks > 0)
            {
                string filter = NetworkDataSet.LastUpdatedTicksFilter(sinceTimeTicks);
                foundRowsJobs = _cachedDataSet.Jobs.Select(filter);
                foundRowsJobStatus = _cachedDataSet.JobStatus.Select(filter);
            }
            else
            {
                foundRowsJobs = _cachedDataSet.Jobs.Select();
                foundRowsJobStatus = _cachedDataSet.JobStatus.Select();
            }
            

            if (foundRowsJobs != null)
            {
                foreach (DataRow currRowJobs in foundRowsJobs)
                {
                    // Values are copied through ItemArray. The new rows are in the Added state and
                    // hold no reference into the cache.
                    NetworkDataSet.JobsRow newJobs = nds.Jobs.NewJobsRow();
                    newJobs.ItemArray = currRowJobs.ItemArray;
                    nds.Jobs.Rows.Add(newJobs);
                }
            }

            if (foundRowsJobStatus != null)
            {
                foreach (DataRow currRowJobStatus in foundRowsJobStatus)
                {
                    // JobGuid is the key of JobStatus, so adding a status row already present in
                    // nds throws ConstraintException; this is why nds must be a new instance.
                    NetworkDataSet.JobStatusRow newJobStatus = nds.JobStatus.NewJobStatusRow();
                    newJobStatus.ItemArray = currRowJobStatus.ItemArray;
                    nds.JobStatus.Rows.Add(newJobStatus);
                }
            }
        }

        /// <summary>
        /// This method finalizes a job by loading it in the completed jobs data set, changing its finalized flag to true
        /// and then removing it from the printer's data set.
        /// </summary>
        /// <param name="printerName">A string value containing the name of the printer.</param>
        /// <param name="jobID">An integer providing the job ID of the job on the spooler.</param>
        /// <param name="finalizedJobsDataSet">A NetworkDataSet containing the data set of completed jobs where the job will be placed.</param>
        public void FinalizeJob(string printerName, int jobID, NetworkDataSet finalizedJobsDataSet)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    try
                    {
                        NetworkDataSet.JobsRow localJobsRow = this.SelectJobsRow(jobID);

                        // An unknown spooler ID finalizes nothing and logs nothing.
                        if (localJobsRow != null)
                        {
                            long currentTimeTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();

                            // JobGuid is the key of JobStatus, so there is at most one status row
                            // per job.
                            NetworkDataSet.JobStatusRow localJobStatusRow = _cachedDataSet.JobStatus.FindByJobGuid(localJobsRow.JobGuid);
                            if (localJobStatusRow != null)
                            {
                                localJobStatusRow.Finalized = true;
                                localJobStatusRow.LastUpdatedTicks = currentTimeTicks;
                                // Upsert replaces any row with the same JobGuid in the finalized
                                // set, so finalizing one job twice leaves a single row there.
                                finalizedJobsDataSet.JobStatus.LoadDataRow(localJobStatusRow.ItemArray, LoadOption.Upsert);
                                // The status row is copied and removed before its parent. Deleting
                                // the jobs row first could, under a cascading Jobs_JobStatus rule,
                                // delete this child before it is copied.
                                localJobStatusRow.Delete();
                                // Delete followed by AcceptChanges removes the row for good, so no
                                // Deleted marker remains and the row drops out of Count.
                                localJobStatusRow.AcceptChanges();

                                PerformancePublisher perfInfo = PerformancePublisher.Instance;
                                PerformanceMsg perfInfoResult = new PerformanceMsg();
                                perfInfoResult.JobsFinalizedTotal = 1;
                                // Counts are read after the removal. For example, 5 status rows
                                // before this call report ActiveJobs = 4.
                                perfInfoResult.ActiveJobs = _cachedDataSet.JobStatus.Count;
                                perfInfoResult.JobsFinalizedNotPurged = finalizedJobsDataSet.JobStatus.Count;
                                perfInfo.PostResult(perfInfoResult);
                            }

                            // The jobs row is moved even when it has no status row; in that case
                            // no performance message is posted.
                            localJobsRow.LastUpdatedTicks = currentTimeTicks;
                            finalizedJobsDataSet.Jobs.LoadDataRow(localJobsRow.ItemArray, LoadOption.Upsert);
                            localJobsRow.Delete();
                            localJobsRow.AcceptChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.FinalizeJob   Printer: {0}   Job ID: {1}   Exception Message: {2}\n",
                                printerName, jobID, ex.Message);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// This method finalizes all jobs on a printer.  It cancels the jobs if they are not already completed.
        /// </summary>
        /// <param name="printerName">A string value containing the name of the printer.</param>
        /// <param name="finalizedJobsDataSet">A NetworkDataSet containing the data set of completed jobs where the job will be placed.</param>
        public void FinalizeJobsOnPrinter(string printerName, NetworkDataSet finalizedJobsDataSet)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    // One stamp for every row this call moves.
                    long currentTimeTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                    try
                    {
                        // first, move all of the jobs over
                        foreach (NetworkDataSet.JobsRow currJobsRow in _cachedDataSet.Jobs.Rows)
                        {
                            // Jobs rows are only copied here; they leave the cache with the Clear
                            // below.
                            currJobsRow.LastUpdatedTicks = currentTimeTicks;
                            finalizedJobsDataSet.Jobs.LoadDataRow(currJobsRow.ItemArray, LoadOption.Upsert);
                        }

                        PerformanceMsg perfInfoResult = new PerformanceMsg();
                        // Starts at zero, so a printer with no status rows posts zero finalized
                        // jobs.
                        perfInfoResult.JobsFinalizedTotal = 0;

                        // Then cancel each jobs that isn't already completed on the printer and mark it as finalized
                        foreach (NetworkDataSet.JobStatusRow currJobStatusRow in _cachedDataSet.JobStatus.Rows)
                        {
                            // A status whose flags share no bit with 75 (64+8+2+1) gets flags 1
                            // and the text Cancelled. For example, flags 4 are replaced, while
                            // flags 8 are kept together with their text.
                            uint testFlags = 75u;
                            if ((currJobStatusRow.StatusFlags & testFlags) == 0)
                            {
                                // Job not complete or deleted so set at canceled manually
                                currJobStatusRow.StatusFlags = 1u;
                                currJobStatusRow.Status = "Cancelled";
                            }

                            currJobStatusRow.Finalized = true;
                            currJobStatusRow.LastUpdatedTicks = currentTimeTicks;
                            finalizedJobsDataSet.JobStatus.LoadDataRow(currJobStatusRow.ItemArray, LoadOption.Upsert);

                            // Counts status rows, not jobs rows, so a job without a status row is
                            // moved but not counted.
                            perfInfoResult.JobsFinalizedTotal += 1;
                        }

                        // Clear out the jobs in the printer data set.
                        _cachedDataSet.Jobs.Clear();
                        // Clearing runs only after every row has been copied. If a copy throws,
                        // the finalized set keeps the rows already loaded, the cache keeps all of
                        // its rows, and the exception is rethrown.
                        _cachedDataSet.JobStatus.Clear();

                        // Always 0 at this point, since the table was just cleared.
                        perfInfoResult.ActiveJobs = _cachedDataSet.JobStatus.Count;
                        perfInfoResult.JobsFinalizedNotPurged = finalizedJobsDataSet.JobStatus.Count;
                        PerformancePublisher perfInfo = PerformancePublisher.Instance;
                        perfInfo.PostResult(perfInfoResult);
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.FinalizeJobsOnPrinter     Printer = {0}   Exception Message: {1}\n", printerName, ex.Message);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }


        /// <summary>
        /// This method sets the status of a job manually.  It is used primarily for changing the status to active.
        /// </summary>
        /// <param name="jobID">A integer that represents the spooler's ID for a particular job.</param>
        /// <param name="statusFlags">The DAL status flags of the new status.</param>
        /// <param name="statusText">The text of the new status.</param>
        /// <param name="errors">The number of errors.</param>
        /// <param name="warnings">The number of warnings.</param>
        public void SetJobStatus(int jobID, uint statusFlags, string statusText, int errors, int warnings)
        {
            _dataRetrievalLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
            try
            {
                lock (_jobsSyncObject)
                {
                    try
                    {
                        NetworkDataSet.JobsRow localJobsRow = this.SelectJobsRow(jobID);

                        if (localJobsRow != null)
                        {
                            // An unknown spooler ID or a job without a status row is skipped
                            // silently. statusFlags is stored as given.
                            NetworkDataSet.JobStatusRow localJobStatusRow = _cachedDataSet.JobStatus.FindByJobGuid(localJobsRow.JobGuid);
                            if (localJobStatusRow != null)
                            {
                                localJobStatusRow.StatusFlags = statusFlags;
                                localJobStatusRow.Status = statusText;
                                localJobStatusRow.Errors = errors;
                                localJobStatusRow.Warnings = warnings;
                                localJobStatusRow.LastUpdatedTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();
                                localJobStatusRow.AcceptChanges();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("CachedPrinter.SetJobStatus     JobID = {0}   Exception Message: {1}\n", jobID, ex.Message);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                _dataRetrievalLock.ReleaseReaderLock();
            }
        }





        /// <summary>
        /// Builds a detached row from the table's schema; it is not in the table until AddJob adds
        /// it.
        /// </summary>
        private NetworkDataSet.JobsRow CreateJobRow(PrintJob printJob, string computerName, string computerGuid,
            string jobGuid)
        {
            // Create a new JobsRow object.
            NetworkDataSet.JobsRow jobsRow = _cachedDataSet.Jobs.NewJobsRow();

            jobsRow.JobGuid = jobGuid;
            jobsRow.ComputerName = computerName;
            jobsRow.ComputerGuid = computerGuid;
            jobsRow.PrinterName = PrinterUtility.StripComputerName(printJob.PrinterName);
            jobsRow.PrinterGuid = _printerGuid;
            // SpoolerID is the value SelectJobsRow searches by.
            jobsRow.SpoolerID = printJob.JobId;
            jobsRow.DocumentName = printJob.Name;
            jobsRow.MachineName = printJob.MachineName;
            jobsRow.UserName = printJob.UserName;
            jobsRow.SubmittedTime = printJob.SubmittedTime;
            jobsRow.SchedulePriority = printJob.Schedule.Priority;
            jobsRow.ScheduleStartTime = printJob.Schedule.StartTime;
            jobsRow.ScheduleUntilTime = printJob.Schedule.UntilTime;
            jobsRow.DataType = printJob.DataType;
            jobsRow.NotifyUser = printJob.NotifyUser;
            jobsRow.PrintProcessor = printJob.PrintProcessor;

            // AddJob replaces this stamp with one taken under the lock.
            jobsRow.LastUpdatedTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();

            return jobsRow;
        }

        private NetworkDataSet.JobStatusRow CreateJobStatusRow(PrintJob printJob, string jobGuid)
        {
            // Create a new JobStatusRow object.
            NetworkDataSet.JobStatusRow jobStatusRow = _cachedDataSet.JobStatus.NewJobStatusRow();

            jobStatusRow.JobGuid = jobGuid;
            // These casts are unchecked unless the build checks arithmetic. A negative source
            // value wraps, for example -1 becomes 4294967295.
            jobStatusRow.Size = (uint)printJob.Size;
            jobStatusRow.PagesTotal = (uint)printJob.TotalPages;
            jobStatusRow.PagesPrinted = (uint)printJob.PagesPrinted;
            jobStatusRow.Status = printJob.Status.Text;
            jobStatusRow.StatusFlags = (uint)printJob.Status.StatusFlags;
            jobStatusRow.Errors = 0;
            jobStatusRow.Warnings = 0;
            jobStatusRow.Finalized = false;

            jobStatusRow.LastUpdatedTicks = MaestroLibrary.TimestampProvider.GetCurrentTimeTicks();

            // One active job is reported when the status row is built, before AddJob places it in
            // the table.
            PerformancePublisher perfInfo = PerformancePublisher.Instance;
            PerformanceMsg perfInfoResult = new PerformanceMsg();
            perfInfoResult.ActiveJobs = 1;
            perfInfo.PostResult(perfInfoResult);

            return jobStatusRow;
        }

        public DateTime DeletedTimestamp
        {
            get { return _deletedTimestamp; }
            set { _deletedTimestamp = value; }
        }
    }		// End CachedPrinter class
}	// End namespace Maestro.Service

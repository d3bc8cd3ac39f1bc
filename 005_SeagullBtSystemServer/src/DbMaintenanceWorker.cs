/*
 * Runs database maintenance jobs on a worker thread. Callers post DbMaintenancePlan objects
 * through QueuePlan, and each Execute call takes one plan from the queue and runs backup, purge
 * and restore in that order, as the plan asks. The worker thread writes m_startTime and m_sError,
 * and other threads read them through properties guarded by m_propLock, so ElapsedRunTime reports
 * zero while no job is running. Each job writes start and completion messages to the trace, stores
 * attempt and success values for scheduled plans, and returns the plan to Idle status whether or
 * not it failed. Initialize ties the thread's wait to the queue's signal.
 */
using System;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Implementation of worker thread for database maintenance.
    /// </summary>
    internal class DbMaintenanceWorker: IThreadWorker
    {
        #region Thread message interface

        /// <summary>
        /// Message queue for maintenance thread. Posting a maintenance plan begins a maintenance job.
        /// </summary>
        ThreadMessageQueue<DbMaintenancePlan> m_messages = new ThreadMessageQueue<DbMaintenancePlan>();

        /// <summary>
        /// Start time of the running job, or DbMaintenanceInfo.UninitializedTime while idle;
        /// Execute sets it when a plan starts and its finally block resets it.
        /// </summary>
        private System.DateTime m_startTime = DbMaintenanceInfo.UninitializedTime;
        /// <summary>
        /// Worker-level error text; Execute clears it when each job starts, OnException fills it
        /// and Reset empties it.
        /// </summary>
        private string m_sError = string.Empty;
        /// <summary>
        /// Guards m_startTime and m_sError, which the worker thread writes while other threads read
        /// them through the properties.
        /// </summary>
        private object m_propLock = new object();
         
        /// <summary>
        /// Property to determine how long the current maintenance job has been running.
        /// </summary>
        public System.TimeSpan ElapsedRunTime
        {
            get
            {
                lock (m_propLock)
                {
                    // No job is running, so report zero rather than subtracting the sentinel time
                    // from the current time.
                    if (DbMaintenanceInfo.IsUninitialized(m_startTime))
                        return System.TimeSpan.Zero;

                    // Wall-clock time since the job began; for example, a start at 10:00:00 read
                    // at 10:02:30 gives 2 minutes 30 seconds.
                    return System.DateTime.Now - m_startTime;
                }
            }
        }


        /// <summary>
        /// Reads and writes go through the same lock as the run-time fields, so a reader never sees
        /// a half-updated state.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                lock (m_propLock)
                    return m_sError;
            }
            set
            {
                lock (m_propLock)
                    m_sError = value;
            }
        }


        /// <summary>
        /// The plan is marked Pending before it is sent, so its status shows it waiting until the
        /// worker sets it to Running.
        /// </summary>
        public void QueuePlan(DbMaintenancePlan plan)
        {
            plan.RunStatus = EPlanRunStatus.Pending;
            m_messages.Send(plan);
        }

        /// <summary>
        /// The worker never asks its thread for a reset.
        /// </summary>
        public bool NeedsReset
        {
            get { return false; }
        }

        /// <summary>
        /// Registers the queue's MessageAvailable handle with the thread context, so the thread
        /// waits for plans to be posted.
        /// </summary>
        public bool Initialize (TemplateThread context)
        {
            // Waits for maintenance plans
            context.AddWaitHandle(m_messages.MessageAvailable, false);
            return true;
        }

        /// <summary>
        /// Handles one queued plan per call and returns true on every path; a failure is recorded
        /// on the plan and in the trace instead of being passed to the caller.
        /// </summary>
        public bool Execute (TemplateThread context)
        {
            // Get next message
            DbMaintenancePlan plan = m_messages.Receive();
            // Should not be possible...
            if (plan == null)
                return true;

            // Got plan, set plan status to in-progress and set thread-level status
            // to running.
            plan.RunStatus = EPlanRunStatus.Running;

            // One timestamp serves as the published start time, the trace start message and the
            // plan's last attempt time, so all three agree.
            DateTime dtThisRun = System.DateTime.Now;
            bool Passed;
            // Clears the old error and publishes the start time together under the lock, so
            // ElapsedRunTime and ErrorMessage read a consistent state.
            lock (m_propLock)
            {
                m_sError = string.Empty;
                m_startTime = dtThisRun;
            }

            try
            {
                Passed = true;
                // Log start message to trace
                LogStartMessage(dtThisRun);

                // One-shot?
                if (!plan.IsOneShot)
                {
                    // Update last attempt time in the database
                    plan.LastAttemptTime = dtThisRun;
                    // The attempt is stored before any work runs, so it is recorded even when a
                    // later step throws; one-shot plans skip this and the success update below.
                    plan.UpdateLastAttemptTime();
                }

                // If we're backing up, do it first.
                if (plan.IsBackup)
                    Passed = this.PerformBackup(plan);

                // Purge stuff older than some date.
                if (Passed && plan.IsPurge)
                    Passed = this.PerformPurge(plan);

                // The restore result replaces whatever the backup and purge steps left in Passed.
                if (plan.PlanType == EMaintenanceTypes.Restore)
                    Passed = this.PerformRestore(plan, false);

                // Update success time in plan if not zero-length.
                plan.Passed = Passed;
                // Scheduled plans store the outcome; one-shot plans carry it only in plan.Passed,
                // which the completion message reads.
                if (!plan.IsOneShot)
                    plan.UpdateLastSuccessValues(Passed);

                plan.UpdateFileLocation();

                // Log completion to trace
                LogCompletedMessage(plan);
            }
            catch (Exception ex)
            {
                // The composite exception text goes on the plan, not into the worker's
                // ErrorMessage. For a restore plan, the database is then set back to multi-user
                // mode, because the restore script first puts it in single-user mode.
                plan.ErrorMessage = DataServiceTrace.ExceptionCompositeMessage(ex);
                // Log the error.
                DataServiceTrace.TraceError(MsgNum.MAINTENANCETASKFAIL,
                    BtStrings.IDS_MAINTENANCETASKFAIL,
                    ex);

                // Update plan
                if (!plan.IsOneShot)
                    plan.UpdateLastSuccessValues(false);

                // If the restore failed, set the database back to multi-user mode.
                if (plan.PlanType == EMaintenanceTypes.Restore)
                    PerformRestore(plan, true);

            }
            finally
            {
                // Mark the plan as complete
                if (plan != null)
                    plan.RunStatus = EPlanRunStatus.Idle;

                // Mark the thread level status as idle
                lock (m_propLock)
                    m_startTime = DbMaintenanceInfo.UninitializedTime;
            }
            // The finally block has already returned the plan to Idle and cleared the start time,
            // whether or not the job failed.
            return true;
        }

        /// <summary>
        /// Clears the worker's error text and drops any plans still queued, then returns false.
        /// </summary>
        public bool Reset (TemplateThread context)
        {
            this.ErrorMessage = string.Empty;
            m_messages.Clear();
            return false;
        }

        /// <summary>
        /// Drops queued plans without running them.
        /// </summary>
        public bool Shutdown (TemplateThread context)
        {
            m_messages.Clear();
            return false;
        }

        /// <summary>
        /// Callback function if execute method throws an unexpected exception.
        /// </summary>
        /// <param name="ex">Exception thrown. Will log as error to data server trace.</param>
        public void OnException(System.Exception ex)
        {
            // Unlike the per-plan catch in Execute, this path records the error on the worker
            // itself, where ErrorMessage exposes it.
            this.ErrorMessage = DataServiceTrace.ExceptionCompositeMessage(ex);
            // Log the error.
            DataServiceTrace.TraceError(MsgNum.MAINTENANCETASKFAIL,
                BtStrings.IDS_MAINTENANCETASKFAIL,
                ex);
        }

        /// <summary>
        /// DbPurgeCommand's constructor flag is true only for PurgeData plans; those run without
        /// the category and age filters, while every other plan type passes its categories,
        /// StaleCount and StaleUnits.
        /// </summary>
        private bool PerformPurge(DbMaintenancePlan plan)
        {
            // Create and execute DB stored proc.
            DbPurgeCommand cmd = new DbPurgeCommand(plan.PlanType == EMaintenanceTypes.PurgeData);
            if (plan.PlanType != EMaintenanceTypes.PurgeData)
            {
                // Categories for purge
                cmd.Categories = plan.Categories;

                // Fill in older stuff
                cmd.OlderThan = plan.StaleCount;
                cmd.OlderThanUnits = plan.StaleUnits;
            }

            bool bSuccess = cmd.Execute();
            // Caches are cleared whatever the command returned, so no cached entries outlast a
            // purge.
            DataServiceSingleton.ClearAllCaches();
            return bSuccess;
        }

        private bool PerformBackup(DbMaintenancePlan plan)
        {
            // A plan without a backup device fails the backup step, which also makes Execute skip
            // the purge step.
            if (string.IsNullOrEmpty(plan.BackupDevice))
            {
                DataServiceTrace.TraceError(MsgNum.ERROR_EXCEPTION,
                    "BarTender System Maintenance",
                    BtStrings.IDS_NULL_BACKUP_FILE);

                // For now just return false and log error.
                return false;
            }
            DbBackupCommand cmd = new DbBackupCommand();
            DbProviderProperties settings = DbProviderProperties.Instance;

            // The connection string may already name the database; only when it leaves
            // DatabaseName empty is the plan's DbName used, and failing that the provider's
            // current database.
            cmd.AssignConnectionString(plan.ConnectionString);

            // No DB specified in plan -> back up current DB, otherwise back up
            // plan DB

            if (String.IsNullOrEmpty(cmd.DatabaseName))
                cmd.DatabaseName = String.IsNullOrEmpty(plan.DbName) ? settings.DatabaseName : plan.DbName;

            cmd.DeviceName = plan.BackupDevice;
            cmd.IsDifferential = plan.Differential;
            cmd.IsTape = plan.UseTape;
            // Serialized files apply only to scheduled plans; a one-shot backup never uses them,
            // whatever the plan says.
            cmd.FileSerialized = !plan.IsOneShot && plan.FilesSerialized;
            return cmd.Execute();
        }

        /// <summary>
        /// With bIsResetMultiUser false this restores from plan.BackupDevice. With true, the catch
        /// block in Execute uses it only to set the database back to multi-user mode. The
        /// empty-device check runs first in both cases, so the reset is skipped too when no device
        /// is set.
        /// </summary>
        private bool PerformRestore(DbMaintenancePlan plan, bool bIsResetMultiUser)
        {
            if (string.IsNullOrEmpty(plan.BackupDevice))
            {
                DataServiceTrace.TraceError(MsgNum.LICENSE_CONTROL_MODULE,
                    "BarTender System Maintenance",
                    BtStrings.IDS_NULL_BACKUP_FILE);

                // For now just return false and log error.
                return false;
            }
            DbRestoreCommand cmd = new DbRestoreCommand();
            DbProviderProperties settings = DbProviderProperties.Instance;

            // The target is the provider's configured database; plan.DbName is not consulted here.
            cmd.DatabaseName = settings.DatabaseName;
            cmd.DeviceName = plan.BackupDevice;
            cmd.ResetMultiUserMode = bIsResetMultiUser;
            return cmd.Execute();
        }

        /// <summary>
        /// Trace failures are swallowed so that a logging problem cannot abort the maintenance job.
        /// </summary>
        private void LogStartMessage(DateTime dtStart)
        {
            try
            {
                // Log general message
                string sBeginMessage = String.Format(BtStrings.IDS_MAINTENANCE_STARTED,
                    dtStart.ToLongDateString() + " " + dtStart.ToLongTimeString());

                DataServiceTrace.TraceInformation(MsgNum.MAINTENANCE_START_COMPLETENOTIFY,
                    "BarTender System Maintenance",
                    sBeginMessage);
            }
            catch (Exception)
            {
                // Bury exceptions, just log if possible.
            }
        }

        /// <summary>
        /// Formats completion message and logs this to trace.
        /// </summary>
        private void LogCompletedMessage(DbMaintenancePlan plan)
        {
            // Builds a line specific to the plan type only when the plan passed, then logs the
            // general completion line in every case.
            try
            {
                DateTime dtEndTime = System.DateTime.Now;
                string sDetail;
                string sLastStep = string.Empty;
                string sMaintenanceDetail = string.Empty;

                if (plan.Passed)
                {
                    // Used when the plan type matches no case below; sLastStep then stays empty
                    // and an empty line is traced.
                    MsgNum eMsgType = MsgNum.MAINTENANCEBACKUPCOMPLETE;
                    // Log backup completion
                    switch (plan.PlanType)
                    {
                        case EMaintenanceTypes.Backup:
                            sLastStep = string.Format(BtStrings.IDS_BACKUP_SUCCESS,
                                    plan.DbName,
                                    plan.DbSource,
                                    plan.FileLocation);
                            eMsgType = MsgNum.MAINTENANCEBACKUPCOMPLETE;
                            break;
                        // Archive plans both back up and delete old data, so their message joins
                        // the backup line and the delete line with CRLF.
                        case EMaintenanceTypes.ArchiveData:
                            string sBackupSuccess = string.Format(BtStrings.IDS_BACKUP_SUCCESS,
                                plan.DbName,  
                                plan.DbSource,  
                                plan.FileLocation);

                            string sNewLine = "\r\n";
                            string sDeleted = BtStrings.IDS_DELETE_OLDER_COMPLETE;

                            sLastStep = sBackupSuccess + sNewLine + string.Format(sDeleted, 
                                plan.StaleCount, 
                                plan.GetStaleUnitsString(),
                                plan.DbName,   
                                plan.DbSource);

                            eMsgType = MsgNum.MAINTENANCEARCHIVEDANDDELETED;
                            // Extra detail for the completion message, built from the age count
                            // and its units; only archive and cleanup plans set it, and every
                            // other type leaves it empty.
                            sMaintenanceDetail = String.Format(BtStrings.IDS_MAINTENANCE_DETAIL_MSG,
                                plan.StaleCount, 
                                plan.GetStaleUnitsString(),
                                BtStrings.IDS_ARCHIVED_AND_DELETED);

                            break;
                        case EMaintenanceTypes.CleanupData:
                            string sDeleteComplete = BtStrings.IDS_DELETE_OLDER_COMPLETE;
                            sLastStep = string.Format(sDeleteComplete, 
                                plan.StaleCount, 
                                plan.GetStaleUnitsString(),
                                plan.DbName,  
                                plan.DbSource);

                            eMsgType = MsgNum.MAINTENANCEDELETED;
                            sMaintenanceDetail = String.Format(BtStrings.IDS_MAINTENANCE_DETAIL_MSG,
                                plan.StaleCount, 
                                plan.GetStaleUnitsString(),
                                BtStrings.IDS_DELETED);
                            break;
                        case EMaintenanceTypes.PurgeData:
                            // Only the database name and source are reported, since PerformPurge
                            // applies no age filter for PurgeData.
                            sLastStep = string.Format(BtStrings.IDS_PURGE_COMPLETE,
                                plan.DbName,
                                plan.DbSource);
                            eMsgType = MsgNum.MAINTENANCEPURGEDLOGS;
                            break;
                        case EMaintenanceTypes.Restore:
                            sLastStep = string.Format(BtStrings.IDS_RESTORE_SUCCESS,
                                    plan.DbName,
                                    plan.DbSource,
                                    plan.FileLocation);
                            eMsgType = MsgNum.MAINTENANCERESTORECOMPLETE;
                            break;
                    }
                    DataServiceTrace.TraceInformation(
                        eMsgType,
                        "BarTender System Maintenance",
                        sLastStep);
                }
                // Log completion/status message
                sDetail = String.Format(BtStrings.IDS_MAINTENANCE_COMPLETE,
                    dtEndTime.ToLongDateString() + " " + dtEndTime.ToLongTimeString(),
                    sMaintenanceDetail);

                // Also logged for a plan that did not pass, with an empty detail part.
                DataServiceTrace.TraceInformation(MsgNum.MAINTENANCEPERFORMEDNOTIFY,
                   "BarTender System Maintenance",
                   sDetail);

            }
            catch (Exception)
            {
                // Bury exceptions, just log if possible.
            }
        }


      
        #endregion
    }

}

/*
 * Holds one scheduled database maintenance plan, combining backup, purge or cleanup settings with
 * its schedule and last-run status, and keeps it in step with two database records: a
 * scheduled-task row and a maintenance-plan row. Schedule and status fields live in a shared
 * DbMaintenanceInfo object, and every access to it locks on that object; device, stale-age and
 * category settings are plain fields. Construction from a task first reads any stored rows, then
 * applies the task, then writes the merged result back. The task row is found by a cached task ID,
 * or else by the fixed name "Plan01", and the later Update methods each push one group of fields
 * to that row.
 */
using System;
using System.Text;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server;

internal class DbMaintenancePlan
{
    #region Member Variables

    /// <summary>
    /// Set only by UpdatePlan, from the result of LoadFromDb, so it is true only when a matching
    /// scheduled-task row was read during construction.
    /// </summary>
    private bool m_bDbLoaded;
    private bool m_bUseTape;
    private bool m_bDifferential;
    private EMaintenancePeriods m_staleUnits = EMaintenancePeriods.Days;
    private bool m_bOneShot;

    #endregion

    #region Properties

    public string Name
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.Name;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.Name = value;
            }
        }
    }

    public int ID
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.ID;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.ID = value;
            }
        }
    }

    public EMaintenanceTypes PlanType
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.PlanType;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.PlanType = value;
            }

            // The Name setter takes the lock again on its own, so the type and the name are stored
            // under two separate locks rather than as one step.
            Name = Utils.NameFromPlanType(value);
        }
    }

    public EPlanRunStatus RunStatus
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.RunStatus;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.RunStatus = value;
            }
        }
    }

    public DateTime CompleteTime
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.CompleteTime;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.CompleteTime = value;
            }
        }
    }

    public EMaintenancePeriods Recurrence
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.Recurrence;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.Recurrence = value;
            }
        }
    }

    public DayOfWeek WeekDay
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.Weekday;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.Weekday = value;
            }
        }
    }

    public DateTime ScheduledTime
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.ScheduledTime;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.ScheduledTime = value;
            }
        }
    }

    public DateTime NextRunTime
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.NextRunTime;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.NextRunTime = value;
            }
        }
    }

    public DateTime LastAttemptTime
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.LastAttemptTime;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.LastAttemptTime = value;
            }
        }
    }

    public DateTime LastRunTime
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.LastRunTime;
            }
        }
    }

    public bool Passed
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.Passed;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.Passed = value;
            }
        }
    }

    public string ErrorMessage
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.ErrorMessage;
            }
        }

        set
        {
            lock (m_planInfo)
            {
                m_planInfo.ErrorMessage = value;
            }
        }
    }

    public string DbName
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.DbName;
            }
        }
    }

    public string DbSource
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.DbSource;
            }
        }
    }

    public string FileLocation
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.File;
            }
        }
    }

    public bool IsBackup
    {
        get
        {
            lock (m_planInfo)
            {
                // Cleanup is not counted as a backup, but BackupAndPurge is counted by both
                // IsBackup and IsPurge.
                return m_planInfo.PlanType == EMaintenanceTypes.Backup || m_planInfo.PlanType == EMaintenanceTypes.BackupAndPurge;
            }
        }
    }

    public bool IsPurge
    {
        get
        {
            lock (m_planInfo)
            {
                return m_planInfo.PlanType == EMaintenanceTypes.Cleanup || m_planInfo.PlanType == EMaintenanceTypes.Purge || m_planInfo.PlanType == EMaintenanceTypes.BackupAndPurge;
            }
        }
    }

    public bool LoadedFromDb => m_bDbLoaded;

    public string ConnectionString
    {
        get => m_sConnectionStr;
        set => m_sConnectionStr = value;
    }

    public string BackupDevice
    {
        get => m_sDevice;
        set => m_sDevice = value;
    }

    public bool UseTape
    {
        get => m_bUseTape;
        set => m_bUseTape = value;
    }

    public bool Differential
    {
        get => m_bDifferential;
        set => m_bDifferential = value;
    }

    public bool FilesSerialized
    {
        get => m_bFilesSerialized;
        set => m_bFilesSerialized = value;
    }

    public bool IsOneShot
    {
        get => m_bOneShot;
        set => m_bOneShot = value;
    }

    public int StaleCount
    {
        get => m_staleCount;
        set => m_staleCount = value;
    }

    public EMaintenancePeriods StaleUnits
    {
        get => m_staleUnits;
        set => m_staleUnits = value;
    }

    /// <summary>
    /// Builds the string stored in the plan row's Categories column by checking bit indexes 0
    /// through 10 and appending each set bit's code followed by ';'. For example, two set bits give
    /// two codes, each ending in ';', and no set bits give an empty string.
    /// </summary>
    public string Categories
    {
        get
        {
            var sb = new StringBuilder();

            for (var i = 0; i < 11; i++)
            {
                if (m_categories.Test(i))
                {
                    sb.Append(GetCategoryName((EMaintenanceCategoryBits)i));
                    sb.Append(";");
                }
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Returns false while NextRunTime is still uninitialized, so a plan with no computed schedule
    /// never fires. Otherwise it compares against local time: with NextRunTime at 02:00, a check at
    /// 01:59 returns false and checks at 02:00 or later return true.
    /// </summary>
    public bool IsTimeToRun
    {
        get
        {
            lock (m_planInfo)
            {
                if (DbMaintenanceInfo.IsUninitialized(m_planInfo.NextRunTime))
                {
                    return false;
                }

                return DateTime.Compare(DateTime.Now, m_planInfo.NextRunTime) >= 0;
            }
        }
    }
    #endregion

    #region Member Variables

    /// <summary>
    /// int.MinValue means the scheduled-task row has not been found yet; LoadScheduledTask replaces
    /// it with the row's ID on the first successful lookup by name.
    /// </summary>
    private int m_taskID = int.MinValue;
    private string m_sConnectionStr = string.Empty;
    private string m_sDevice = string.Empty;
    private bool m_bFilesSerialized = true;
    private BitFlags m_categories = new BitFlags();
    private int m_staleCount = 1;
    /// <summary>
    /// Also serves as the lock object for every plan-info access in this class, so it must stay the
    /// same instance for the plan's lifetime.
    /// </summary>
    private DbMaintenanceInfo m_planInfo = new DbMaintenanceInfo();

    #endregion

    #region Constructor

    /// <summary>
    /// Starts LastAttemptTime at the largest DateTime with its sub-second ticks dropped, so it
    /// holds whole seconds only and sorts after any real attempt time.
    /// </summary>
    public DbMaintenancePlan()
    {
        var dtMax = DateTime.MaxValue;
        LastAttemptTime = new DateTime(dtMax.Year, dtMax.Month, dtMax.Day, dtMax.Hour, dtMax.Minute, dtMax.Second);
    }

    /// <summary>
    /// The default constructor runs first, so the LastAttemptTime default is in place before
    /// UpdatePlan possibly overwrites it with database or task values.
    /// </summary>
    public DbMaintenancePlan(DataServiceMaintenanceTasksTask task, int timeout)
        : this()
    {
        UpdatePlan(task, timeout);
    }

    /// <summary>
    /// Does not chain to the default constructor; the schedule and status come from rhs through
    /// CopyVitals instead.
    /// </summary>
    public DbMaintenancePlan(DbMaintenancePlan rhs) => CopyVitals(rhs);

    #endregion

    #region Publics

    /// <summary>
    /// The enum value is used directly as the bit index, the same index range the Categories
    /// property reads back.
    /// </summary>
    public void SelectCategory(EMaintenanceCategoryBits which, bool bOnOff) => m_categories.Toggle((int)which, bOnOff);

    public void ClearCategories() => m_categories.Clear();

    public void GetInfo(DbMaintenanceInfo info)
    {
        lock (m_planInfo)
        {
            info.CopyVitals(m_planInfo);
        }
    }

    /// <summary>
    /// Always returns true; the work is done by DbMaintenanceInfo under the plan lock.
    /// </summary>
    public bool CalculateNextRunTime()
    {
        lock (m_planInfo)
        {
            m_planInfo.CalculateNextRunTime();
        }

        return true;
    }

    /// <summary>
    /// Returns the localized unit word for the stale age, and an empty string for any period other
    /// than days, weeks or months.
    /// </summary>
    public string GetStaleUnitsString() => m_staleUnits switch
    {
        EMaintenancePeriods.Days => BtStrings.IDS_DAYS,
        EMaintenancePeriods.Weeks => BtStrings.IDS_WEEKS,
        EMaintenancePeriods.Months => BtStrings.IDS_MONTHS,
        _ => string.Empty,
    };

    public bool UpdateDBInformation(string dbsource, string dbname)
    {
        lock (m_planInfo)
        {
            m_planInfo.DbSource = dbsource;
            m_planInfo.DbName = dbname;
        }

        return true;
    }

    /// <summary>
    /// Copies the current BackupDevice into the plan info's File field, which is what FileLocation
    /// reports, so FileLocation shows the device only after this is called.
    /// </summary>
    public bool UpdateFileLocation()
    {
        lock (m_planInfo)
        {
            m_planInfo.File = BackupDevice;
        }

        return true;
    }

    #endregion

    #region Virtuals

    /// <summary>
    /// Copies the plan info under this object's lock, then copies the plain setting fields,
    /// including the task ID, so the copy finds the same scheduled-task row without another name
    /// lookup.
    /// </summary>
    protected virtual void CopyVitals(DbMaintenancePlan rhs)
    {
        lock (m_planInfo)
        {
            m_planInfo.CopyVitals(rhs.m_planInfo);
        }

        m_taskID = rhs.m_taskID;
        m_sDevice = rhs.m_sDevice;
        m_bUseTape = rhs.m_bUseTape;
        m_bDifferential = rhs.m_bDifferential;
        m_bFilesSerialized = rhs.m_bFilesSerialized;
        // Assigns the flag value rather than sharing rhs's BitFlags instance, so toggling
        // categories on the copy leaves rhs unchanged.
        m_categories.Flags = rhs.m_categories.Flags;
        m_staleCount = rhs.m_staleCount;
        m_staleUnits = rhs.m_staleUnits;
        m_bOneShot = rhs.m_bOneShot;
    }

    #endregion

    #region Protected

    /// <summary>
    /// Maps a category bit to the four-letter code stored in the database, and any unlisted value,
    /// including the all-categories bit, to "ALLR".
    /// </summary>
    private string GetCategoryName(EMaintenanceCategoryBits cat) => cat switch
    {
        EMaintenanceCategoryBits.BtMessages => "BTMS",
        EMaintenanceCategoryBits.BtLabelImages => "BTLI",
        EMaintenanceCategoryBits.BtLabelData => "BTLD",
        EMaintenanceCategoryBits.BtPrintJobs => "BTPJ",
        EMaintenanceCategoryBits.BtFormatBlobs => "BTFB",
        EMaintenanceCategoryBits.BtFormats => "BTFM",
        EMaintenanceCategoryBits.AppMessages => "APMS",
        EMaintenanceCategoryBits.PmPrinterEvents => "PMPR",
        EMaintenanceCategoryBits.PmInventoryEvents => "PMIN",
        EMaintenanceCategoryBits.ScSecurityEvents => "SCEV",
        _ => "ALLR",
    };

    /// <summary>
    /// The order matters here: the stored rows are read first, then the task is loaded into the
    /// plan info, so the task's values are applied last. The merged state is written back by
    /// UpdateToDb at the end.
    /// </summary>
    private void UpdatePlan(DataServiceMaintenanceTasksTask task, int timeout)
    {
        m_bDbLoaded = LoadFromDb(timeout);

        m_planInfo.LoadFromTask(task);
        // The name is derived from the plan type, so whatever name was loaded is replaced.
        m_planInfo.Name = Utils.NameFromPlanType(PlanType);

        // The next run time is only computed when neither source supplied one, so a stored
        // schedule is kept as it is.
        if (DbMaintenanceInfo.IsUninitialized(m_planInfo.NextRunTime))
        {
            CalculateNextRunTime();
        }

        switch (task.Type)
        {
            case DataServiceMaintenanceTasksTaskActionType.ArchiveAndCleanup:
            case DataServiceMaintenanceTasksTaskActionType.ArchiveAndRemove:
                m_sDevice = task.ArchiveFile;
                m_bFilesSerialized = task.ArchiveFileSerialized;
                break;
            case DataServiceMaintenanceTasksTaskActionType.Cleanup:
            default:
                // Cleanup tasks and any unknown action type have no archive device; the
                // serialized-file flag keeps its current value.
                m_sDevice = string.Empty;
                break;
        }

        m_staleCount = task.OlderThan;

        // Unrecognized period units fall back to days.
        m_staleUnits = task.PeriodUnit switch
        {
            PeriodUnitType.Days => EMaintenancePeriods.Days,
            PeriodUnitType.Weeks => EMaintenancePeriods.Weeks,
            PeriodUnitType.Months => EMaintenancePeriods.Months,
            _ => EMaintenancePeriods.Days,
        };

        // Turns on the all-categories bit, which Categories writes as "ALLR" if that bit index
        // falls within 0 through 10.
        m_categories.Toggle((int)EMaintenanceCategoryBits.AllCategories, true);

        UpdateToDb(timeout);
    }

    /// <summary>
    /// Pulls only the status fields (passed flag, last successful time and error message) into the
    /// plan info. Any exception, including a missing connection, is caught and discarded, so the
    /// in-memory status stays as it was.
    /// </summary>
    public void RefreshStatusFromDb(int timeout)
    {
        try
        {
            DsScheduledTasksEntity task = null;

            using (var conn = EntityFactory.CreateConnection(true, timeout))
            {
                task = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);

                // Try to find the "Plan01" entry.
                if (LoadScheduledTask(task))
                {
                    m_planInfo.Passed = task.LastAttemptPassed;
                    m_planInfo.LastRunTime = task.LastSuccessfulTime;
                    // A database NULL error message becomes an empty string, so readers of
                    // ErrorMessage do not get DBNull.
                    m_planInfo.ErrorMessage = (object)task.ErrorMessage == DBNull.Value ? string.Empty : task.ErrorMessage;
                }
            }
        }
        catch (Exception)
        {
        }
    }


    /// <summary>
    /// Writes only the LastAttemptTime property to the task row. Nothing happens if the row cannot
    /// be found, and exceptions are discarded.
    /// </summary>
    public void UpdateLastAttemptTime()
    {
        try
        {
            DsScheduledTasksEntity task = null;

            using (var conn = EntityFactory.CreateConnection(true))
            {
                task = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);

                // Try to find the "Plan01" entry
                if (LoadScheduledTask(task))
                {
                    // Update the last attempt time.
                    task.LastAttemptedTime = LastAttemptTime;
                    task.Update(false, true);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Writes NextRunTime, read here without the plan lock, to the task row; call it after
    /// CalculateNextRunTime so the stored schedule matches memory.
    /// </summary>
    public void UpdateNextRunTime()
    {
        try
        {
            DsScheduledTasksEntity task = null;

            using (var conn = EntityFactory.CreateConnection(true))
            {
                task = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);

                // Try to find the "Plan01" entry.
                if (LoadScheduledTask(task))
                {
                    // Update the next run time.
                    task.NextScheduledTime = m_planInfo.NextRunTime;
                    task.Update(false, true);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Records the outcome of a run. LastSuccessfulTime moves to the current local time only when
    /// bSuccess is true, while the passed flag and the current ErrorMessage are written every time,
    /// so a failed run keeps the earlier success time.
    /// </summary>
    public void UpdateLastSuccessValues(bool bSuccess)
    {
        try
        {
            DsScheduledTasksEntity task = null;

            using (var conn = EntityFactory.CreateConnection(true))
            {
                task = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);

                // Try to find the "Plan01" entry.
                if (LoadScheduledTask(task))
                {
                    // Update the relevant fields.
                    task.LastAttemptPassed = bSuccess;

                    if (bSuccess)
                    {
                        task.LastSuccessfulTime = DateTime.Now;
                    }

                    task.ErrorMessage = ErrorMessage;

                    // Update the backup information on the database table.
                    task.Update(false, true);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns true only when the task row was found and copied. It returns false when there is no
    /// row or when any step throws, and the caller stores that result in m_bDbLoaded.
    /// </summary>
    private bool LoadFromDb(int timeout)
    {
        var bRet = false;

        try
        {
            DsScheduledTasksEntity dsTask = null;
            DsMaintenancePlansEntity dsPlan = null;

            using (var conn = EntityFactory.CreateConnection(true, timeout))
            {
                // Now get the pool's task entry.
                dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);

                // Try to find the "Plan01" entry.
                if (!LoadScheduledTask(dsTask))
                {
                    return bRet;
                }

                // Now get the maintenance plan itself
                if (dsTask.PlanID != int.MinValue)
                {
                    dsPlan = EntityFactory.CreateEntity<DsMaintenancePlansEntity>(conn);
                    dsPlan.PlanID = dsTask.PlanID;
                    // The find count is not checked, so an unmatched plan ID still passes the plan
                    // entity on to CopyFromDbPlan.
                    dsPlan.Find(false, false);
                }
            }

            // Runs after the connection is disposed, using only values already read into the
            // entities.
            CopyFromDbPlan(dsTask, dsPlan);
            bRet = true;
        }
        catch
            (Exception)
        {
        }

        return bRet;
    }

    /// <summary>
    /// Creates or updates the task row and its linked plan row. Always returns true, even when an
    /// exception was caught and nothing was written.
    /// </summary>
    private bool UpdateToDb(int timeout)
    {
        try
        {
            DsScheduledTasksEntity dsTask = null;
            DsMaintenancePlansEntity dsPlan = null;

            using (var conn = EntityFactory.CreateConnection(true, timeout))
            {
                dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);
                dsPlan = EntityFactory.CreateEntity<DsMaintenancePlansEntity>(conn);

                // Try to find the "Plan01" entry.
                var bTaskExists = LoadScheduledTask(dsTask);

                var bPlanExists = false;

                // See if the maintenance plan is in the system yet.
                if (bTaskExists)
                {
                    dsPlan.PlanID = dsTask.PlanID;
                    // A plan row is only looked up when the task row exists, so a missing task
                    // always leads to a new plan row as well.
                    bPlanExists = dsPlan.Find(false, false) > 0;
                }

                // Update the data in the DsMaintenancePlansEntity.
                CopyToDbPlan(dsTask, dsPlan);

                if (bPlanExists)
                {
                    dsPlan.Update(false, true);
                }
                else
                {
                    // The plan is saved before the task so that the new plan ID returned by Save
                    // is stored in dsTask.PlanID before the task row is written.
                    dsTask.PlanID = dsPlan.Save();
                }

                // Update the data in the DsScheduledTasksEntity.
                if (bTaskExists)
                {
                    dsTask.Update(false, true);
                }
                else
                {
                    dsTask.Save();
                }
            }
        }
        catch (Exception)
        {
        }

        return true;
    }

    /// <summary>
    /// Returns early with nothing copied when there is no task entity, and copies only the schedule
    /// and status fields when there is no plan entity.
    /// </summary>
    private void CopyFromDbPlan(DsScheduledTasksEntity dsTask, DsMaintenancePlansEntity dsPlan)
    {
        // No scheduled task to pull from...
        if (dsTask == null)
        {
            return;
        }

        lock (m_planInfo)
        {
            // The stored integers are cast straight to the enums, so they must use the same
            // numbering as DayOfWeek and EMaintenancePeriods.
            m_planInfo.Weekday = (DayOfWeek)dsTask.ScheduledDayOfWeek;
            m_planInfo.Recurrence = (EMaintenancePeriods)dsTask.Recurrence;
            m_planInfo.ScheduledTime = dsTask.ScheduledTimeOfDay;
            m_planInfo.NextRunTime = dsTask.NextScheduledTime;
            m_planInfo.LastAttemptTime = dsTask.LastAttemptedTime;
            m_planInfo.LastRunTime = dsTask.LastSuccessfulTime;
        }

        // A NULL error message in the row leaves the current ErrorMessage unchanged instead of
        // clearing it.
        if ((object)dsTask.ErrorMessage != DBNull.Value)
        {
            ErrorMessage = dsTask.ErrorMessage;
        }

        // No maintenance plan to pull from.
        if (dsPlan == null)
        {
            return;
        }

        m_sDevice = dsPlan.DeviceName;
        m_staleCount = dsPlan.OlderThan;
        m_staleUnits = (EMaintenancePeriods)dsPlan.OlderThanUnits;

        // Setup plan type
        if (dsPlan.DoBackup && dsPlan.DoPurge)
        {
            PlanType = EMaintenanceTypes.BackupAndPurge;
        }
        else if (dsPlan.DoBackup)
        {
            PlanType = EMaintenanceTypes.Backup;
        }
        else
        {
            PlanType = EMaintenanceTypes.Purge;
        }
    }

    /// <summary>
    /// Mirrors CopyFromDbPlan in the other direction, writing the in-memory state into the
    /// entities. The caller then decides between Update and Save.
    /// </summary>
    private void CopyToDbPlan(DsScheduledTasksEntity dsTask, DsMaintenancePlansEntity dsPlan)
    {
        // No scheduled task to pull from...
        if (dsTask == null)
        {
            return;
        }

        lock (m_planInfo)
        {
            // The row name is always set to the fixed default, which is the name LoadScheduledTask
            // searches for when no task ID is cached.
            dsTask.Name = "Plan01";

            dsTask.ScheduledDayOfWeek = (int)m_planInfo.Weekday;
            dsTask.Recurrence = (int)m_planInfo.Recurrence;
            dsTask.ScheduledTimeOfDay = m_planInfo.ScheduledTime;
            dsTask.NextScheduledTime = m_planInfo.NextRunTime;
            dsTask.LastAttemptedTime = m_planInfo.LastAttemptTime;
            dsTask.LastSuccessfulTime = m_planInfo.LastRunTime;
            dsTask.ErrorMessage = m_planInfo.ErrorMessage;

            // Setup plan type
            switch (m_planInfo.PlanType)
            {
                case EMaintenanceTypes.Backup:
                    dsPlan.DoBackup = true;
                    dsPlan.DoPurge = false;
                    break;
                case EMaintenanceTypes.BackupAndPurge:
                    dsPlan.DoBackup = true;
                    dsPlan.DoPurge = true;
                    break;
                case EMaintenanceTypes.Purge:
                    dsPlan.DoPurge = true;
                    dsPlan.DoBackup = false;
                    break;
                // Cleanup and any other type are stored with both flags set, and CopyFromDbPlan
                // reads that combination back as BackupAndPurge.
                default:
                    dsPlan.DoBackup = true;
                    dsPlan.DoPurge = true;
                    break;
            }
        }


        // No maintenance plan to pull from.
        if (dsPlan == null)
        {
            return;
        }

        dsPlan.DeviceName = m_sDevice;
        dsPlan.OlderThan = m_staleCount;
        dsPlan.OlderThanUnits = (int)m_staleUnits;
        // Stores the semicolon-joined category codes built by the Categories property.
        dsPlan.Categories = Categories;
    }

    /// <summary>
    /// Looks up by the cached task ID once one is known, and otherwise by the default name. A name
    /// match caches the found ID, so every later call, and any copy made with CopyVitals, goes to
    /// the same row.
    /// </summary>
    private bool LoadScheduledTask(DsScheduledTasksEntity entity)
    {
        if (m_taskID != int.MinValue)
        {
            entity.TaskID = m_taskID;
            // A cached ID that no longer matches a row returns false, and the name lookup is not
            // tried again.
            return entity.Find(false, false) > 0;
        }

        entity.Name = cnsDefaultPlanName;
        var bRet = false;

        if (entity.Find(false, true) > 0)
        {
            m_taskID = entity.TaskID;
            bRet = true;
        }


        return bRet;
    }

    #endregion

    #region Constants

    private const int cnDefaultStale = 1;
    private const string cnsDefaultPlanName = "Plan01";

    #endregion
}

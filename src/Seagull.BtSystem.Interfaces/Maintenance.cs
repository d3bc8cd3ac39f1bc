using System;

namespace Seagull.BtSystem
{
	public enum EPlanRunStatus
	{
		Unknown,
		NotQueued,
		Queued,
		Pending,
		Running,
		InProgress,
		Idle,
		Complete,
		CompleteDeferred
	}

	/// <summary>
	/// Kinds of maintenance plan. The upper-case names are the same kinds as the plain ones.
	/// </summary>
	public enum EMaintenanceTypes
	{
		Backup,
		Purge,
		Restore,
		BackupAndPurge,
		Cleanup,
		PurgeData,
		ArchiveData,
		CleanupData,
		Reindex,
		Custom,
		BACKUP = Backup,
		PURGE = Purge,
		RESTORE = Restore
	}

	/// <summary>
	/// How often a plan recurs (Never, Daily, Weekly), and the units of an age (Days, Weeks, Months).
	/// </summary>
	public enum EMaintenancePeriods
	{
		Never,
		Daily,
		Weekly,
		Days,
		Weeks,
		Months
	}

	/// <summary>
	/// The state and schedule of one maintenance plan, as the service reports it.
	/// </summary>
	[Serializable]
	public class DbMaintenanceInfo
	{
		public enum MaintenancePriority
		{
			Scheduled,
			Manual
		}

		public const int UninitializedId = int.MinValue;
		public static readonly DateTime UninitializedTime = DateTime.MinValue;

		public string Name = string.Empty;
		public int ID = UninitializedId;
		public EMaintenanceTypes PlanType = EMaintenanceTypes.BackupAndPurge;
		public EPlanRunStatus RunStatus = EPlanRunStatus.Unknown;
		public DateTime CompleteTime = UninitializedTime;
		public EMaintenancePeriods Recurrence = EMaintenancePeriods.Never;
		public DayOfWeek Weekday = DayOfWeek.Sunday;
		public DateTime ScheduledTime = UninitializedTime;
		public DateTime NextRunTime = UninitializedTime;
		public DateTime LastAttemptTime = UninitializedTime;
		public DateTime LastRunTime = UninitializedTime;
		public bool Passed;
		public string ErrorMessage = string.Empty;
		public string DbName = string.Empty;
		public string DbSource = string.Empty;
		public string File = string.Empty;

		public static bool IsUninitializedId(int id)
		{
			return id == UninitializedId;
		}

		public static bool IsUninitialized(DateTime time)
		{
			return time == UninitializedTime;
		}

		public static bool IsInProcess(EPlanRunStatus status)
		{
			return status == EPlanRunStatus.Queued || status == EPlanRunStatus.Pending
				|| status == EPlanRunStatus.Running || status == EPlanRunStatus.InProgress;
		}

		public void CopyVitals(DbMaintenanceInfo info)
		{
			Name = info.Name;
			ID = info.ID;
			PlanType = info.PlanType;
			RunStatus = info.RunStatus;
			CompleteTime = info.CompleteTime;
			Recurrence = info.Recurrence;
			Weekday = info.Weekday;
			ScheduledTime = info.ScheduledTime;
			NextRunTime = info.NextRunTime;
			LastAttemptTime = info.LastAttemptTime;
			LastRunTime = info.LastRunTime;
			Passed = info.Passed;
			ErrorMessage = info.ErrorMessage;
			DbName = info.DbName;
			DbSource = info.DbSource;
			File = info.File;
		}

		public bool CompareTo(DbMaintenanceInfo info)
		{
			return info != null && PlanType == info.PlanType && Recurrence == info.Recurrence && Weekday == info.Weekday
				&& ScheduledTime.TimeOfDay == info.ScheduledTime.TimeOfDay && File == info.File;
		}

		/// <summary>
		/// The next time of day ScheduledTime after now: every day, or on Weekday for a weekly plan;
		/// a plan that never recurs has none.
		/// </summary>
		public void CalculateNextRunTime()
		{
			if (Recurrence == EMaintenancePeriods.Never || IsUninitialized(ScheduledTime))
			{
				NextRunTime = UninitializedTime;
				return;
			}

			DateTime now = DateTime.Now;
			DateTime next = now.Date + ScheduledTime.TimeOfDay;
			if (Recurrence == EMaintenancePeriods.Weekly || Recurrence == EMaintenancePeriods.Weeks)
			{
				next = next.AddDays(((int)Weekday - (int)next.DayOfWeek + 7) % 7);
				if (next <= now)
					next = next.AddDays(7);
			}
			else if (next <= now)
			{
				next = next.AddDays(1);
			}
			NextRunTime = next;
		}

		/// <summary>
		/// Takes the kind, schedule and archive file of a configured task.
		/// </summary>
		public void LoadFromTask(DataServiceMaintenanceTasksTask task)
		{
			if (task == null)
				return;

			switch (task.Type)
			{
			case DataServiceMaintenanceTasksTaskActionType.ArchiveAndCleanup:
			case DataServiceMaintenanceTasksTaskActionType.ArchiveAndRemove:
				PlanType = EMaintenanceTypes.BackupAndPurge;
				break;
			default:
				PlanType = EMaintenanceTypes.Purge;
				break;
			}
			Recurrence = task.Recurrence;
			Weekday = task.Weekday;
			ScheduledTime = task.ScheduledTime;
			File = task.ArchiveFile ?? string.Empty;
		}
	}
}

namespace Seagull.BtSystem.Interfaces.Enumeration
{
	/// <summary>
	/// The outcome of a backup, restore or maintenance run. It ranks after the run statuses of a
	/// plan still in process, so a plan whose run status is past Failed has finished.
	/// </summary>
	public enum BackupRestoreMaintActionResult
	{
		Failed = EPlanRunStatus.InProgress
	}
}

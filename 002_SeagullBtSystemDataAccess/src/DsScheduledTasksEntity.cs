using System;
namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of DsScheduledTasks. A scheduled maintenance task: when it runs and how its last run went.
	/// </summary>
	public class DsScheduledTasksEntity : BaseDataEntity
	{
		private DbField<int> m_taskID = new DbField<int>("TaskID", int.MinValue, DbFlags.KeyField);
		private DbField<string> m_name = new DbField<string>("Name");
		private DbField<int> m_planID = new DbField<int>("PlanID");
		private DbField<int> m_scheduledDayOfWeek = new DbField<int>("ScheduledDayOfWeek");
		private DbField<int> m_recurrence = new DbField<int>("Recurrence");
		private DbField<DateTime> m_scheduledTimeOfDay = new DbField<DateTime>("ScheduledTimeOfDay");
		private DbField<DateTime> m_nextScheduledTime = new DbField<DateTime>("NextScheduledTime");
		private DbField<DateTime> m_lastAttemptedTime = new DbField<DateTime>("LastAttemptedTime");
		private DbField<DateTime> m_lastSuccessfulTime = new DbField<DateTime>("LastSuccessfulTime");
		private DbField<string> m_errorMessage = new DbField<string>("ErrorMessage");
		private DbBit m_lastAttemptPassed = new DbBit("LastAttemptPassed");

		public DsScheduledTasksEntity() : base("DsScheduledTasks")
		{
			m_dbFields = new IDbField[] {
				m_taskID,
				m_name,
				m_planID,
				m_scheduledDayOfWeek,
				m_recurrence,
				m_scheduledTimeOfDay,
				m_nextScheduledTime,
				m_lastAttemptedTime,
				m_lastSuccessfulTime,
				m_errorMessage,
				m_lastAttemptPassed };
		}

		public int TaskID
		{
			get { return m_taskID.Val; }
			set { m_taskID.Val = value; }
		}

		public string Name
		{
			get { return m_name.Val; }
			set { m_name.Val = value; }
		}

		public int PlanID
		{
			get { return m_planID.Val; }
			set { m_planID.Val = value; }
		}

		public int ScheduledDayOfWeek
		{
			get { return m_scheduledDayOfWeek.Val; }
			set { m_scheduledDayOfWeek.Val = value; }
		}

		public int Recurrence
		{
			get { return m_recurrence.Val; }
			set { m_recurrence.Val = value; }
		}

		public DateTime ScheduledTimeOfDay
		{
			get { return m_scheduledTimeOfDay.Val; }
			set { m_scheduledTimeOfDay.Val = value; }
		}

		public DateTime NextScheduledTime
		{
			get { return m_nextScheduledTime.Val; }
			set { m_nextScheduledTime.Val = value; }
		}

		public DateTime LastAttemptedTime
		{
			get { return m_lastAttemptedTime.Val; }
			set { m_lastAttemptedTime.Val = value; }
		}

		public DateTime LastSuccessfulTime
		{
			get { return m_lastSuccessfulTime.Val; }
			set { m_lastSuccessfulTime.Val = value; }
		}

		public string ErrorMessage
		{
			get { return m_errorMessage.Val; }
			set { m_errorMessage.Val = value; }
		}

		public bool LastAttemptPassed
		{
			get { return m_lastAttemptPassed.Val; }
			set { m_lastAttemptPassed.Val = value; }
		}

		public int Save()
		{
			m_taskID.Val = Insert(true);

			return m_taskID.Val;
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_taskID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

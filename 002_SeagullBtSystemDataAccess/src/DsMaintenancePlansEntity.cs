namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of DsMaintenancePlans. A maintenance plan: backup device, what to purge and how old.
	/// </summary>
	public class DsMaintenancePlansEntity : BaseDataEntity
	{
		private DbField<int> m_planID = new DbField<int>("PlanID", int.MinValue, DbFlags.KeyField);
		private DbField<string> m_deviceName = new DbField<string>("DeviceName");
		private DbField<int> m_olderThan = new DbField<int>("OlderThan");
		private DbField<int> m_olderThanUnits = new DbField<int>("OlderThanUnits");
		private DbBit m_doBackup = new DbBit("DoBackup");
		private DbBit m_doPurge = new DbBit("DoPurge");
		private DbField<string> m_categories = new DbField<string>("Categories");

		public DsMaintenancePlansEntity() : base("DsMaintenancePlans")
		{
			m_dbFields = new IDbField[] {
				m_planID,
				m_deviceName,
				m_olderThan,
				m_olderThanUnits,
				m_doBackup,
				m_doPurge,
				m_categories };
		}

		public int PlanID
		{
			get { return m_planID.Val; }
			set { m_planID.Val = value; }
		}

		public string DeviceName
		{
			get { return m_deviceName.Val; }
			set { m_deviceName.Val = value; }
		}

		public int OlderThan
		{
			get { return m_olderThan.Val; }
			set { m_olderThan.Val = value; }
		}

		public int OlderThanUnits
		{
			get { return m_olderThanUnits.Val; }
			set { m_olderThanUnits.Val = value; }
		}

		public bool DoBackup
		{
			get { return m_doBackup.Val; }
			set { m_doBackup.Val = value; }
		}

		public bool DoPurge
		{
			get { return m_doPurge.Val; }
			set { m_doPurge.Val = value; }
		}

		public string Categories
		{
			get { return m_categories.Val; }
			set { m_categories.Val = value; }
		}

		public int Save()
		{
			m_planID.Val = Insert(true);

			return m_planID.Val;
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_planID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

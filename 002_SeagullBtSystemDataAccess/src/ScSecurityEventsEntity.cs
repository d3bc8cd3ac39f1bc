namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of ScSecurityEvents. A security permission check and its result.
	/// </summary>
	public class ScSecurityEventsEntity : BaseDataEntity
	{
		private DbField<int> m_eventID = new DbField<int>("EventID", int.MinValue, DbFlags.KeyField);
		private DbField<long> m_eventDateTime = new DbField<long>("EventDateTime");
		private DbField<long> m_eventUTC = new DbField<long>("EventUTC");
		private DbField<int> m_application = new DbField<int>("Application");
		private DbField<int> m_permission = new DbField<int>("Permission");
		private DbField<int> m_userID = new DbField<int>("UserID");
		private DbField<int> m_loginOverrideID = new DbField<int>("LoginOverrideID");
		private DbField<int> m_digitalSignatureID = new DbField<int>("DigitalSignatureID");
		private DbField<int> m_eventTypeID = new DbField<int>("EventTypeID");
		private DbField<int> m_serverID = new DbField<int>("ServerID");

		public ScSecurityEventsEntity() : base("ScSecurityEvents")
		{
			m_dbFields = new IDbField[] {
				m_eventID,
				m_eventDateTime,
				m_eventUTC,
				m_application,
				m_permission,
				m_userID,
				m_loginOverrideID,
				m_digitalSignatureID,
				m_eventTypeID,
				m_serverID };
		}

		public int EventID
		{
			get { return m_eventID.Val; }
			set { m_eventID.Val = value; }
		}

		public long EventDateTime
		{
			get { return m_eventDateTime.Val; }
			set { m_eventDateTime.Val = value; }
		}

		public long EventUTC
		{
			get { return m_eventUTC.Val; }
			set { m_eventUTC.Val = value; }
		}

		public int Application
		{
			get { return m_application.Val; }
			set { m_application.Val = value; }
		}

		public int Permission
		{
			get { return m_permission.Val; }
			set { m_permission.Val = value; }
		}

		public int UserID
		{
			get { return m_userID.Val; }
			set { m_userID.Val = value; }
		}

		public int LoginOverrideID
		{
			get { return m_loginOverrideID.Val; }
			set { m_loginOverrideID.Val = value; }
		}

		public int DigitalSignatureID
		{
			get { return m_digitalSignatureID.Val; }
			set { m_digitalSignatureID.Val = value; }
		}

		public int EventTypeID
		{
			get { return m_eventTypeID.Val; }
			set { m_eventTypeID.Val = value; }
		}

		public int ServerID
		{
			get { return m_serverID.Val; }
			set { m_serverID.Val = value; }
		}

		public int Save()
		{
			m_eventID.Val = Insert(true);

			return m_eventID.Val;
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_eventID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

using System;
namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of MessageLog. Message log entry: one logged message with its source, time and strings.
	/// </summary>
	public class MessageLogEntity : BaseDataEntity
	{
		private DbField<int> m_messageID = new DbField<int>("MessageID", int.MinValue, DbFlags.KeyField);
		private DbField<Guid> m_gUID = new DbField<Guid>("GUID");
		private DbField<int> m_number = new DbField<int>("Number");
		private DbField<long> m_eventDateTime = new DbField<long>("EventDateTime");
		private DbField<long> m_uTC = new DbField<long>("UTC");
		private DbField<int> m_instanceId = new DbField<int>("InstanceId");
		private DbField<Guid> m_instanceGUID = new DbField<Guid>("InstanceGUID");
		private DbField<int> m_severityStringID = new DbField<int>("SeverityStringID");
		private DbField<int> m_categoryStringID = new DbField<int>("CategoryStringID");
		private DbField<int> m_responseStringID = new DbField<int>("ResponseStringID");
		private DbField<int> m_applicationID = new DbField<int>("ApplicationID");
		private DbField<int> m_serverID = new DbField<int>("ServerID");
		private DbField<int> m_messageStringID = new DbField<int>("MessageStringID");

		public MessageLogEntity() : base("MessageLog")
		{
			m_dbFields = new IDbField[] {
				m_messageID,
				m_gUID,
				m_number,
				m_eventDateTime,
				m_uTC,
				m_instanceId,
				m_instanceGUID,
				m_severityStringID,
				m_categoryStringID,
				m_responseStringID,
				m_applicationID,
				m_serverID,
				m_messageStringID };
		}

		public int MessageID
		{
			get { return m_messageID.Val; }
			set { m_messageID.Val = value; }
		}

		public Guid GUID
		{
			get { return m_gUID.Val; }
			set { m_gUID.Val = value; }
		}

		public int Number
		{
			get { return m_number.Val; }
			set { m_number.Val = value; }
		}

		public long EventDateTime
		{
			get { return m_eventDateTime.Val; }
			set { m_eventDateTime.Val = value; }
		}

		public long UTC
		{
			get { return m_uTC.Val; }
			set { m_uTC.Val = value; }
		}

		public int InstanceId
		{
			get { return m_instanceId.Val; }
			set { m_instanceId.Val = value; }
		}

		public Guid InstanceGUID
		{
			get { return m_instanceGUID.Val; }
			set { m_instanceGUID.Val = value; }
		}

		public int SeverityStringID
		{
			get { return m_severityStringID.Val; }
			set { m_severityStringID.Val = value; }
		}

		public int CategoryStringID
		{
			get { return m_categoryStringID.Val; }
			set { m_categoryStringID.Val = value; }
		}

		public int ResponseStringID
		{
			get { return m_responseStringID.Val; }
			set { m_responseStringID.Val = value; }
		}

		public int ApplicationID
		{
			get { return m_applicationID.Val; }
			set { m_applicationID.Val = value; }
		}

		public int ServerID
		{
			get { return m_serverID.Val; }
			set { m_serverID.Val = value; }
		}

		public int MessageStringID
		{
			get { return m_messageStringID.Val; }
			set { m_messageStringID.Val = value; }
		}

		public int LookupKey(bool bTransactional)
		{
			return LookupKey(bTransactional, false);
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_messageID.Val = FindKey(bTransactional, bUseLock, false);

			return m_messageID.Val;
		}

		public int Save()
		{
			m_messageID.Val = Insert(true);

			return m_messageID.Val;
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_messageID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

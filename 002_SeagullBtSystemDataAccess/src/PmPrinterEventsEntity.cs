/*
 * Maps one row of the PmPrinterEvents table onto typed properties backed by DbField and DbBit
 * wrappers registered in m_dbFields. Each property reads or writes its wrapper's Val. The lookup
 * and save methods route through the inherited FindKey, Insert and InsertIfNotFound and write the
 * returned integer into the Id key field.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmPrinterEventsEntity : BaseDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, DbFlags.KeyField);
		private DbField<int> m_applicationId = new DbField<int>("ApplicationId");
		private DbField<int> m_categoryStringID = new DbField<int>("CategoryStringID");
		private DbField<int> m_computerId = new DbField<int>("ComputerId");
		/// <summary>
		/// DateTime and UTC are stored as raw 64-bit integers, beside a daylight-savings bit and an
		/// int TimeZone, so any date conversion happens outside this class.
		/// </summary>
		private DbField<long> m_dateTime = new DbField<long>("DateTime");
		private DbBit m_dateTimeDaylightSavings = new DbBit("DateTimeDaylightSavings");
		private DbField<int> m_eventId = new DbField<int>("EventId");
		private DbField<Guid> m_guid = new DbField<Guid>("Guid");
		private DbField<Guid> m_instanceGuid = new DbField<Guid>("InstanceGuid");
		private DbField<int> m_instanceId = new DbField<int>("InstanceId");
		private DbField<int> m_messageId = new DbField<int>("MessageId");
		private DbField<int> m_printerId = new DbField<int>("PrinterId");
		private DbField<int> m_printerStateId = new DbField<int>("PrinterStateId");
		private DbField<int> m_printJobId = new DbField<int>("PrintJobId");
		private DbField<int> m_printJobStateId = new DbField<int>("PrintJobStateId");
		private DbField<int> m_severityStringID = new DbField<int>("SeverityStringID");
		private DbField<int> m_timeZone = new DbField<int>("TimeZone");
		private DbField<long> m_uTC = new DbField<long>("UTC");

		public PmPrinterEventsEntity() : base("PmPrinterEvents")
		{
			// Declaration order with Id first; a column field missing from this array cannot be
			// reached through m_dbFields.
			m_dbFields = new IDbField[] {
				m_id,
				m_applicationId,
				m_categoryStringID,
				m_computerId,
				m_dateTime,
				m_dateTimeDaylightSavings,
				m_eventId,
				m_guid,
				m_instanceGuid,
				m_instanceId,
				m_messageId,
				m_printerId,
				m_printerStateId,
				m_printJobId,
				m_printJobStateId,
				m_severityStringID,
				m_timeZone,
				m_uTC };
		}

		public int Id
		{
			get { return m_id.Val; }
			set { m_id.Val = value; }
		}

		public int ApplicationId
		{
			get { return m_applicationId.Val; }
			set { m_applicationId.Val = value; }
		}

		public int CategoryStringID
		{
			get { return m_categoryStringID.Val; }
			set { m_categoryStringID.Val = value; }
		}

		public int ComputerId
		{
			get { return m_computerId.Val; }
			set { m_computerId.Val = value; }
		}

		/// <summary>
		/// Inside this class, DateTime.Now would bind to this Int64 property, so System.DateTime
		/// must be written out in full.
		/// </summary>
		public Int64 DateTime
		{
			get { return m_dateTime.Val; }
			set { m_dateTime.Val = value; }
		}

		public bool DateTimeDaylightSavings
		{
			get { return m_dateTimeDaylightSavings.Val; }
			set { m_dateTimeDaylightSavings.Val = value; }
		}

		public int EventId
		{
			get { return m_eventId.Val; }
			set { m_eventId.Val = value; }
		}

		/// <summary>
		/// Guid.NewGuid() still resolves to System.Guid despite the property sharing the name.
		/// </summary>
		public Guid Guid
		{
			get { return m_guid.Val; }
			set { m_guid.Val = value; }
		}

		public Guid InstanceGuid
		{
			get { return m_instanceGuid.Val; }
			set { m_instanceGuid.Val = value; }
		}

		public int InstanceId
		{
			get { return m_instanceId.Val; }
			set { m_instanceId.Val = value; }
		}

		public int MessageId
		{
			get { return m_messageId.Val; }
			set { m_messageId.Val = value; }
		}

		public int PrinterId
		{
			get { return m_printerId.Val; }
			set { m_printerId.Val = value; }
		}

		public int PrinterStateId
		{
			get { return m_printerStateId.Val; }
			set { m_printerStateId.Val = value; }
		}

		public int PrintJobId
		{
			get { return m_printJobId.Val; }
			set { m_printJobId.Val = value; }
		}

		public int PrintJobStateId
		{
			get { return m_printJobStateId.Val; }
			set { m_printJobStateId.Val = value; }
		}

		public int SeverityStringID
		{
			get { return m_severityStringID.Val; }
			set { m_severityStringID.Val = value; }
		}

		/// <summary>
		/// This int property hides System.TimeZone for expressions inside the class.
		/// </summary>
		public int TimeZone
		{
			get { return m_timeZone.Val; }
			set { m_timeZone.Val = value; }
		}

		public Int64 UTC
		{
			get { return m_uTC.Val; }
			set { m_uTC.Val = value; }
		}

		/// <summary>
		/// Replaces Id with whatever FindKey returns, even a no-match result; the third argument is
		/// always false.
		/// </summary>
		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_id.Val = FindKey(bTransactional, bUseLock, false);

			return m_id.Val;
		}

		/// <summary>
		/// Stores the result of Insert(true) in Id and returns it.
		/// </summary>
		public int Save()
		{
			m_id.Val = this.Insert(true);

			return m_id.Val;
		}

		/// <summary>
		/// Same as SaveEntityUnique with the key flag fixed at 3, plus returning Id.
		/// </summary>
		public int SaveUnique(out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, 3, out bExisted);

			return m_id.Val;
		}

		/// <summary>
		/// Same insert as Save without the return value; callers read Id afterwards.
		/// </summary>
		public override void SaveEntity()
		{
			m_id.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

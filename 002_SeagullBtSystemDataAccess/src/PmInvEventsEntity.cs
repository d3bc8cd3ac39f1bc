/*
 * Maps one row of the PmInvEvents table onto typed properties by wrapping each column in a DbField
 * or DbBit and exposing the wrapper's Val through a getter and setter. The constructor registers
 * the wrappers in m_dbFields. The lookup and save methods call the inherited FindKey, Insert or
 * InsertIfNotFound and write the integer each returns into the Id key field. Callers set the
 * column properties, call one of those methods, and then read Id.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmInvEventsEntity : BaseDataEntity
	{
		/// <summary>
		/// Id is the only wrapper here built with int.MinValue and DbFlags.KeyField, and it is the
		/// one every lookup and save method below overwrites.
		/// </summary>
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, DbFlags.KeyField);
		private DbField<int> m_applicationId = new DbField<int>("ApplicationId");
		private DbField<int> m_categoryId = new DbField<int>("CategoryId");
		private DbField<int> m_categoryStringID = new DbField<int>("CategoryStringID");
		private DbField<int> m_computerId = new DbField<int>("ComputerId");
		/// <summary>
		/// DateTime and UTC are held as raw 64-bit integers, not System.DateTime, so any conversion
		/// to or from a date happens outside this class.
		/// </summary>
		private DbField<long> m_dateTime = new DbField<long>("DateTime");
		private DbBit m_dateTimeDaylightSavings = new DbBit("DateTimeDaylightSavings");
		private DbField<int> m_descriptionId = new DbField<int>("DescriptionId");
		private DbField<int> m_eventId = new DbField<int>("EventId");
		private DbField<Guid> m_guid = new DbField<Guid>("Guid");
		private DbField<Guid> m_instanceGuid = new DbField<Guid>("InstanceGuid");
		private DbField<int> m_instanceId = new DbField<int>("InstanceId");
		private DbField<int> m_itemId = new DbField<int>("ItemId");
		private DbField<int> m_messageStringId = new DbField<int>("MessageStringId");
		private DbField<int> m_notesId = new DbField<int>("NotesId");
		private DbField<int> m_partNumberId = new DbField<int>("PartNumberId");
		private DbField<int> m_quantityDelta = new DbField<int>("QuantityDelta");
		private DbField<int> m_severityStringID = new DbField<int>("SeverityStringID");
		private DbField<int> m_timeZone = new DbField<int>("TimeZone");
		private DbField<int> m_totalQuantity = new DbField<int>("TotalQuantity");
		private DbField<int> m_typeId = new DbField<int>("TypeId");
		private DbField<int> m_userId = new DbField<int>("UserId");
		private DbField<long> m_uTC = new DbField<long>("UTC");

		public PmInvEventsEntity() : base("PmInvEvents")
		{
			// Lists the wrappers in declaration order with Id first; a column field declared above
			// but not added here cannot be reached through m_dbFields.
			m_dbFields = new IDbField[] {
				m_id,
				m_applicationId,
				m_categoryId,
				m_categoryStringID,
				m_computerId,
				m_dateTime,
				m_dateTimeDaylightSavings,
				m_descriptionId,
				m_eventId,
				m_guid,
				m_instanceGuid,
				m_instanceId,
				m_itemId,
				m_messageStringId,
				m_notesId,
				m_partNumberId,
				m_quantityDelta,
				m_severityStringID,
				m_timeZone,
				m_totalQuantity,
				m_typeId,
				m_userId,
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

		public int CategoryId
		{
			get { return m_categoryId.Val; }
			set { m_categoryId.Val = value; }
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
		/// Inside this class, an expression such as DateTime.Now binds to this Int64 property
		/// rather than to System.DateTime, so the system type must be written out in full there.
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

		public int DescriptionId
		{
			get { return m_descriptionId.Val; }
			set { m_descriptionId.Val = value; }
		}

		public int EventId
		{
			get { return m_eventId.Val; }
			set { m_eventId.Val = value; }
		}

		/// <summary>
		/// The property and its type share the name Guid, and C# still resolves Guid.NewGuid() in
		/// this class to the System.Guid type.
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

		public int ItemId
		{
			get { return m_itemId.Val; }
			set { m_itemId.Val = value; }
		}

		public int MessageStringId
		{
			get { return m_messageStringId.Val; }
			set { m_messageStringId.Val = value; }
		}

		public int NotesId
		{
			get { return m_notesId.Val; }
			set { m_notesId.Val = value; }
		}

		public int PartNumberId
		{
			get { return m_partNumberId.Val; }
			set { m_partNumberId.Val = value; }
		}

		public int QuantityDelta
		{
			get { return m_quantityDelta.Val; }
			set { m_quantityDelta.Val = value; }
		}

		public int SeverityStringID
		{
			get { return m_severityStringID.Val; }
			set { m_severityStringID.Val = value; }
		}

		public int TimeZone
		{
			get { return m_timeZone.Val; }
			set { m_timeZone.Val = value; }
		}

		public int TotalQuantity
		{
			get { return m_totalQuantity.Val; }
			set { m_totalQuantity.Val = value; }
		}

		public int TypeId
		{
			get { return m_typeId.Val; }
			set { m_typeId.Val = value; }
		}

		public int UserId
		{
			get { return m_userId.Val; }
			set { m_userId.Val = value; }
		}

		public Int64 UTC
		{
			get { return m_uTC.Val; }
			set { m_uTC.Val = value; }
		}

		/// <summary>
		/// Replaces Id with whatever FindKey returns, even a result that signals no match, so any
		/// Id held before is lost. Both flags are passed straight through, and the third argument
		/// is always false.
		/// </summary>
		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_id.Val = FindKey(bTransactional, bUseLock, false);

			return m_id.Val;
		}

		/// <summary>
		/// Stores the value returned by Insert(true) as Id and returns that same number.
		/// </summary>
		public int Save()
		{
			m_id.Val = this.Insert(true);

			return m_id.Val;
		}

		/// <summary>
		/// Works like SaveEntityUnique with the key flag fixed at 3, but also returns the resulting
		/// Id. bExisted is set to what InsertIfNotFound reports.
		/// </summary>
		public int SaveUnique(out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, 3, out bExisted);

			return m_id.Val;
		}

		/// <summary>
		/// Does the same insert as Save but returns nothing, so callers read Id afterwards. Keep it
		/// and Save in step when changing how a row is written.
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

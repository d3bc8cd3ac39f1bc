/*
 * Maps one row of the PmPrintJob table onto typed properties, with each column wrapped in a
 * DbField or DbBit whose Val the property reads and writes. The constructor registers every
 * wrapper in m_dbFields. The lookup and save methods call the inherited FindKey, Insert or
 * InsertIfNotFound and store the integer each returns in the Id key field. A caller fills in the
 * job's columns, calls Save or SaveUnique, and reads the resulting Id.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmPrintJobEntity : BaseDataEntity
	{
		/// <summary>
		/// Id is the only wrapper built with int.MinValue and DbFlags.KeyField; every lookup and
		/// save method below writes into it.
		/// </summary>
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, DbFlags.KeyField);
		private DbField<string> m_client = new DbField<string>("Client");
		private DbField<int> m_computerId = new DbField<int>("ComputerId");
		/// <summary>
		/// The creation moment spans four columns: CreatedDateTime and CreatedUTC as raw 64-bit
		/// integers, CreatedDaylightSavings as a bit and CreatedTimeZone as an int.
		/// </summary>
		private DbField<long> m_createdDateTime = new DbField<long>("CreatedDateTime");
		private DbBit m_createdDaylightSavings = new DbBit("CreatedDaylightSavings");
		private DbField<int> m_createdTimeZone = new DbField<int>("CreatedTimeZone");
		private DbField<long> m_createdUTC = new DbField<long>("CreatedUTC");
		private DbField<int> m_currentStateId = new DbField<int>("CurrentStateId");
		private DbField<int> m_currentStatusId = new DbField<int>("CurrentStatusId");
		private DbField<string> m_dataType = new DbField<string>("DataType");
		private DbField<string> m_document = new DbField<string>("Document");
		private DbField<Guid> m_guid = new DbField<Guid>("Guid");
		private DbField<string> m_notifyUser = new DbField<string>("NotifyUser");
		private DbField<int> m_numberOfErrors = new DbField<int>("NumberOfErrors");
		private DbField<int> m_numberOfWarnings = new DbField<int>("NumberOfWarnings");
		private DbField<int> m_printedPages = new DbField<int>("PrintedPages");
		private DbField<int> m_printerId = new DbField<int>("PrinterId");
		private DbField<string> m_printProcessor = new DbField<string>("PrintProcessor");
		private DbField<int> m_schedulePriority = new DbField<int>("SchedulePriority");
		/// <summary>
		/// ScheduleStartTime and ScheduleUntilTime are raw 64-bit integers with no time zone or
		/// daylight columns of their own, unlike the created time.
		/// </summary>
		private DbField<long> m_scheduleStartTime = new DbField<long>("ScheduleStartTime");
		private DbField<long> m_scheduleUntilTime = new DbField<long>("ScheduleUntilTime");
		private DbField<int> m_size = new DbField<int>("Size");
		private DbField<int> m_spoolerId = new DbField<int>("SpoolerId");
		private DbField<int> m_totalPages = new DbField<int>("TotalPages");
		private DbField<int> m_userId = new DbField<int>("UserId");

		public PmPrintJobEntity() : base("PmPrintJob")
		{
			// Declaration order with Id first; a new column must be added both above and here to
			// be reachable through m_dbFields.
			m_dbFields = new IDbField[] {
				m_id,
				m_client,
				m_computerId,
				m_createdDateTime,
				m_createdDaylightSavings,
				m_createdTimeZone,
				m_createdUTC,
				m_currentStateId,
				m_currentStatusId,
				m_dataType,
				m_document,
				m_guid,
				m_notifyUser,
				m_numberOfErrors,
				m_numberOfWarnings,
				m_printedPages,
				m_printerId,
				m_printProcessor,
				m_schedulePriority,
				m_scheduleStartTime,
				m_scheduleUntilTime,
				m_size,
				m_spoolerId,
				m_totalPages,
				m_userId };
		}

		public int Id
		{
			get { return m_id.Val; }
			set { m_id.Val = value; }
		}

		public string Client
		{
			get { return m_client.Val; }
			set { m_client.Val = value; }
		}

		public int ComputerId
		{
			get { return m_computerId.Val; }
			set { m_computerId.Val = value; }
		}

		public Int64 CreatedDateTime
		{
			get { return m_createdDateTime.Val; }
			set { m_createdDateTime.Val = value; }
		}

		/// <summary>
		/// DbBit exposes the bit column as a bool.
		/// </summary>
		public bool CreatedDaylightSavings
		{
			get { return m_createdDaylightSavings.Val; }
			set { m_createdDaylightSavings.Val = value; }
		}

		public int CreatedTimeZone
		{
			get { return m_createdTimeZone.Val; }
			set { m_createdTimeZone.Val = value; }
		}

		public Int64 CreatedUTC
		{
			get { return m_createdUTC.Val; }
			set { m_createdUTC.Val = value; }
		}

		public int CurrentStateId
		{
			get { return m_currentStateId.Val; }
			set { m_currentStateId.Val = value; }
		}

		public int CurrentStatusId
		{
			get { return m_currentStatusId.Val; }
			set { m_currentStatusId.Val = value; }
		}

		public string DataType
		{
			get { return m_dataType.Val; }
			set { m_dataType.Val = value; }
		}

		public string Document
		{
			get { return m_document.Val; }
			set { m_document.Val = value; }
		}

		/// <summary>
		/// The property and its type share the name Guid, and C# still resolves Guid.NewGuid() in
		/// this class to System.Guid.
		/// </summary>
		public Guid Guid
		{
			get { return m_guid.Val; }
			set { m_guid.Val = value; }
		}

		public string NotifyUser
		{
			get { return m_notifyUser.Val; }
			set { m_notifyUser.Val = value; }
		}

		public int NumberOfErrors
		{
			get { return m_numberOfErrors.Val; }
			set { m_numberOfErrors.Val = value; }
		}

		public int NumberOfWarnings
		{
			get { return m_numberOfWarnings.Val; }
			set { m_numberOfWarnings.Val = value; }
		}

		public int PrintedPages
		{
			get { return m_printedPages.Val; }
			set { m_printedPages.Val = value; }
		}

		public int PrinterId
		{
			get { return m_printerId.Val; }
			set { m_printerId.Val = value; }
		}

		public string PrintProcessor
		{
			get { return m_printProcessor.Val; }
			set { m_printProcessor.Val = value; }
		}

		public int SchedulePriority
		{
			get { return m_schedulePriority.Val; }
			set { m_schedulePriority.Val = value; }
		}

		public Int64 ScheduleStartTime
		{
			get { return m_scheduleStartTime.Val; }
			set { m_scheduleStartTime.Val = value; }
		}

		public Int64 ScheduleUntilTime
		{
			get { return m_scheduleUntilTime.Val; }
			set { m_scheduleUntilTime.Val = value; }
		}

		public int Size
		{
			get { return m_size.Val; }
			set { m_size.Val = value; }
		}

		public int SpoolerId
		{
			get { return m_spoolerId.Val; }
			set { m_spoolerId.Val = value; }
		}

		public int TotalPages
		{
			get { return m_totalPages.Val; }
			set { m_totalPages.Val = value; }
		}

		public int UserId
		{
			get { return m_userId.Val; }
			set { m_userId.Val = value; }
		}

		/// <summary>
		/// Overwrites Id with the FindKey result even when it signals no match, so a previously
		/// held Id is lost. The third argument is always false.
		/// </summary>
		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_id.Val = FindKey(bTransactional, bUseLock, false);

			return m_id.Val;
		}

		/// <summary>
		/// Returns the same number it stores in Id from Insert(true).
		/// </summary>
		public int Save()
		{
			m_id.Val = this.Insert(true);

			return m_id.Val;
		}

		/// <summary>
		/// Works like SaveEntityUnique with the key flag fixed at 3 and also returns Id. bExisted
		/// is whatever InsertIfNotFound reports.
		/// </summary>
		public int SaveUnique(out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, 3, out bExisted);

			return m_id.Val;
		}

		/// <summary>
		/// Same insert as Save without the return value; keep the two in step when changing how a
		/// job row is written.
		/// </summary>
		public override void SaveEntity()
		{
			m_id.Val = Insert(true);
		}

		/// <summary>
		/// Lets the caller choose the key flag passed to InsertIfNotFound, where SaveUnique always
		/// passes 3.
		/// </summary>
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

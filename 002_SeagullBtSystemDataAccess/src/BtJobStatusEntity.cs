/*
 * Maps a BtJobStatus row to typed fields that BaseDataEntity reaches through m_dbFields in
 * constructor order. JobStateID, PrinterStatusID and PrintJobID are plain int values, and no
 * lookup of them is done here. Each public method writes the base-class result into JobStatusID
 * before returning, so that property holds the key afterwards.
 */
using System;

using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtJobStatus table of the database.
/// </summary>
public class BtJobStatusEntity : BaseDataEntity
{
	// Constructors
	public BtJobStatusEntity() :
		base("BtJobStatus")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_jobStatusID,
			m_changeDateTime,
			m_changeDaylightSavings,
			m_jobStateID,
			m_printerStatusID,
			m_printJobID,
			m_timeZone,
			m_uTC
		};
	}

	// Fields in database table BtJobStatus.
	private DbField<int>	m_jobStatusID = new DbField<int>("JobStatusID", int.MinValue, 1);
	/// <summary>
	/// ChangeDateTime and UTC are longs, with TimeZone and ChangeDaylightSavings beside them; this
	/// class stores the four values as given and does no time arithmetic.
	/// </summary>
	private DbField<long>		m_changeDateTime = new DbField<long>("ChangeDateTime", 0);
	/// <summary>
	/// DbBit backs a bool property, unlike the DbField&lt;T&gt; columns.
	/// </summary>
	private DbBit				m_changeDaylightSavings = new DbBit("ChangeDaylightSavings", 0);
	private DbField<int>	m_jobStateID = new DbField<int>("JobStateID", 0);
	private DbField<int>	m_printerStatusID = new DbField<int>("PrinterStatusID", 0);
	private DbField<int>	m_printJobID = new DbField<int>("PrintJobID", 0);
	private DbField<int>	m_timeZone = new DbField<int>("TimeZone", 0);
	private DbField<long>		m_uTC = new DbField<long>("UTC", 0);

	// Properties
	public int JobStatusID
	{
		get { return m_jobStatusID.Val; }
		set { m_jobStatusID.Val = value; }
	}

	public long ChangeDateTime
	{
		get { return m_changeDateTime.Val; }
		set { m_changeDateTime.Val = value; }
	}

	public bool ChangeDaylightSavings
	{
		get { return m_changeDaylightSavings.Val; }
		set { m_changeDaylightSavings.Val = value; }
	}

	public int JobStateID
	{
		get { return m_jobStateID.Val; }
		set { m_jobStateID.Val = value; }
	}

	public int PrinterStatusID
	{
		get { return m_printerStatusID.Val; }
		set { m_printerStatusID.Val = value; }
	}

	public int PrintJobID
	{
		get { return m_printJobID.Val; }
		set { m_printJobID.Val = value; }
	}

	public int TimeZone
	{
		get { return m_timeZone.Val; }
		set { m_timeZone.Val = value; }
	}

	public long UTC
	{
		get { return m_uTC.Val; }
		set { m_uTC.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		// The FindKey result replaces JobStatusID even if the caller had set it, so a lookup
		// overwrites any earlier value.
		m_jobStatusID.Val = FindKey(bTransactional, bUseLock, false);

		return m_jobStatusID.Val;
	}

	public int Save()
	{
		m_jobStatusID.Val = Insert(true);

		return m_jobStatusID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed here; SaveEntityUnique passes the caller's flag instead.
		m_jobStatusID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_jobStatusID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_jobStatusID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_jobStatusID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

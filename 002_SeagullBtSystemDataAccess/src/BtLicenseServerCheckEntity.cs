/*
 * Maps a BtLicenseServerCheck row to typed fields that BaseDataEntity reaches through m_dbFields
 * in constructor order. LicenseServerID and PrintJobID are the two fields built with int.MinValue
 * and 1, while the rest pass 0. Every public method writes the base-class result only into
 * LicenseServerID, so PrintJobID keeps whatever the caller set.
 */
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtLicenseServerCheck table of the database.
/// </summary>
public class BtLicenseServerCheckEntity : BaseDataEntity
{
	// Constructors
	public BtLicenseServerCheckEntity() :
		base("BtLicenseServerCheck")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_licenseServerID,
			m_printJobID,
			m_asyncCheck,
			m_checkResultID,
			m_checkTypeReasonStringID,
			m_retries,
			m_timout
		};
	}

	// Fields in database table BtLicenseServerCheck.
	private DbField<int>	m_licenseServerID = new DbField<int>("LicenseServerID", int.MinValue, 1);
	/// <summary>
	/// Built with the same int.MinValue and 1 arguments as LicenseServerID, yet no method in this
	/// class assigns it.
	/// </summary>
	private DbField<int>	m_printJobID = new DbField<int>("PrintJobID", int.MinValue, 1);
	/// <summary>
	/// AsyncCheck is a DbBit, so its property is a bool.
	/// </summary>
	private DbBit				m_asyncCheck = new DbBit("AsyncCheck", 0);
	private DbField<int>	m_checkResultID = new DbField<int>("CheckResultID", 0);
	private DbField<int>	m_checkTypeReasonStringID = new DbField<int>("CheckTypeReasonStringID", 0);
	private DbField<int>	m_retries = new DbField<int>("Retries", 0);
	/// <summary>
	/// The string Timout is the column name given to DbField, and the property keeps the same
	/// spelling.
	/// </summary>
	private DbField<int>	m_timout = new DbField<int>("Timout", 0);

	// Properties
	public int LicenseServerID
	{
		get { return m_licenseServerID.Val; }
		set { m_licenseServerID.Val = value; }
	}

	public int PrintJobID
	{
		get { return m_printJobID.Val; }
		set { m_printJobID.Val = value; }
	}

	public bool AsyncCheck
	{
		get { return m_asyncCheck.Val; }
		set { m_asyncCheck.Val = value; }
	}

	public int CheckResultID
	{
		get { return m_checkResultID.Val; }
		set { m_checkResultID.Val = value; }
	}

	public int CheckTypeReasonStringID
	{
		get { return m_checkTypeReasonStringID.Val; }
		set { m_checkTypeReasonStringID.Val = value; }
	}

	public int Retries
	{
		get { return m_retries.Val; }
		set { m_retries.Val = value; }
	}

	public int Timout
	{
		get { return m_timout.Val; }
		set { m_timout.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		// The found key goes into LicenseServerID only.
		m_licenseServerID.Val = FindKey(bTransactional, bUseLock, false);

		return m_licenseServerID.Val;
	}

	public int Save()
	{
		m_licenseServerID.Val = Insert(true);

		return m_licenseServerID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed; SaveEntityUnique takes it from the caller.
		m_licenseServerID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_licenseServerID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_licenseServerID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_licenseServerID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

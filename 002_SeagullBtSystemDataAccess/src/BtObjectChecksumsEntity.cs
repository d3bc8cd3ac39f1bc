/*
 * Maps a BtObjectChecksums row, made only of int columns, to fields that BaseDataEntity reaches
 * through m_dbFields in constructor order. FormatID and ObjectNameID share their names with the
 * keys of BtFormatsEntity and BtObjectNamesEntity, but this class only carries the numbers and
 * checks nothing. Each public method stores the base-class result in ChecksumID before returning.
 */
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtObjectChecksums table of the database.
/// </summary>
public class BtObjectChecksumsEntity : BaseDataEntity
{
	// Constructors
	public BtObjectChecksumsEntity() :
		base("BtObjectChecksums")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_checksumID,
			m_formatID,
			m_objectNameID,
			m_objectTypeStringID,
			m_value
		};
	}

	// Fields in database table BtObjectChecksums.
	private DbField<int>	m_checksumID = new DbField<int>("ChecksumID", int.MinValue, 1);
	private DbField<int>	m_formatID = new DbField<int>("FormatID", 0);
	private DbField<int>	m_objectNameID = new DbField<int>("ObjectNameID", 0);
	private DbField<int>	m_objectTypeStringID = new DbField<int>("ObjectTypeStringID", 0);
	/// <summary>
	/// Value is a plain int, stored and returned without any computation in this class.
	/// </summary>
	private DbField<int>	m_value = new DbField<int>("Value", 0);

	// Properties
	public int ChecksumID
	{
		get { return m_checksumID.Val; }
		set { m_checksumID.Val = value; }
	}

	public int FormatID
	{
		get { return m_formatID.Val; }
		set { m_formatID.Val = value; }
	}

	public int ObjectNameID
	{
		get { return m_objectNameID.Val; }
		set { m_objectNameID.Val = value; }
	}

	public int ObjectTypeStringID
	{
		get { return m_objectTypeStringID.Val; }
		set { m_objectTypeStringID.Val = value; }
	}

	public int Value
	{
		get { return m_value.Val; }
		set { m_value.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		// A lookup overwrites ChecksumID with whatever FindKey returns.
		m_checksumID.Val = FindKey(bTransactional, bUseLock, false);

		return m_checksumID.Val;
	}

	public int Save()
	{
		m_checksumID.Val = Insert(true);

		return m_checksumID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed; SaveEntityUnique takes it from the caller.
		m_checksumID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_checksumID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_checksumID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_checksumID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

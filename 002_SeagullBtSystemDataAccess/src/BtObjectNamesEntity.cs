/*
 * Maps a BtObjectNames row, a Name string with a SecondaryKey blob, to fields the BaseDataEntity
 * base reaches through m_dbFields. Its layout matches BtFormatFileNamesEntity except for the table
 * and key names. Each public method stores the base-class result in ObjectNameID before returning.
 */
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtObjectNames table of the database.
/// </summary>
public class BtObjectNamesEntity : BaseDataEntity
{
	// Constructors
	public BtObjectNamesEntity() :
		base("BtObjectNames")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_objectNameID,
			m_name,
			m_secondaryKey
		};
	}

	// Fields in database table BtObjectNames.
	private DbField<int>			m_objectNameID = new DbField<int>("ObjectNameID", int.MinValue, 1);
	private DbField<string>			m_name = new DbField<string>("Name", 0);
	/// <summary>
	/// SecondaryKey is a DbBlob, so its property is a byte array.
	/// </summary>
	private DbBlob					m_secondaryKey = new DbBlob("SecondaryKey", 0);

	// Properties
	public int ObjectNameID
	{
		get { return m_objectNameID.Val; }
		set { m_objectNameID.Val = value; }
	}

	public string Name
	{
		get { return m_name.Val; }
		set { m_name.Val = value; }
	}

	public byte[] SecondaryKey
	{
		get { return m_secondaryKey.Val; }
		set { m_secondaryKey.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		// A lookup overwrites ObjectNameID with whatever FindKey returns.
		m_objectNameID.Val = FindKey(bTransactional, bUseLock, false);

		return m_objectNameID.Val;
	}

	public int Save()
	{
		m_objectNameID.Val = Insert(true);

		return m_objectNameID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed here; SaveEntityUnique lets the caller pass a different flag.
		m_objectNameID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_objectNameID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_objectNameID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_objectNameID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

/*
 * Maps a SystemData row, a Name with a binary Value and a ModifiedTime, to fields the
 * BaseDataEntity base reaches through m_dbFields in constructor order. Each public method stores
 * the base-class result in DataID before returning, so that property holds the key afterwards.
 */
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing SystemData table of the database.
/// </summary>
public class SystemDataEntity : BaseDataEntity
{
	// Constructors
	public SystemDataEntity() :
		base("SystemData")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_dataID,
			m_modifiedTime,
			m_name,
			m_value
		};
	}

	// Fields in database table SystemData.
	private DbField<int>			m_dataID = new DbField<int>("DataID", int.MinValue, 1);
	/// <summary>
	/// ModifiedTime is a long and is stored as given; the class does no time conversion.
	/// </summary>
	private DbField<long>			m_modifiedTime = new DbField<long>("ModifiedTime", 0);
	private DbField<string>			m_name = new DbField<string>("Name", 0);
	/// <summary>
	/// Value is a DbBlob, so any data kept here must reach it as bytes from the caller.
	/// </summary>
	private DbBlob					m_value = new DbBlob("Value", 0);

	// Properties
	public int DataID
	{
		get { return m_dataID.Val; }
		set { m_dataID.Val = value; }
	}

	public long ModifiedTime
	{
		get { return m_modifiedTime.Val; }
		set { m_modifiedTime.Val = value; }
	}

	public string Name
	{
		get { return m_name.Val; }
		set { m_name.Val = value; }
	}

	public byte[] Value
	{
		get { return m_value.Val; }
		set { m_value.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		m_dataID.Val = FindKey(bTransactional, bUseLock, false);

		return m_dataID.Val;
	}

	public int Save()
	{
		m_dataID.Val = Insert(true);

		return m_dataID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed; SaveEntityUnique takes it from the caller.
		m_dataID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_dataID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_dataID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_dataID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

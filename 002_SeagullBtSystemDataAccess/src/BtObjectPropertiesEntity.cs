/*
 * Maps a BtObjectProperties row, which holds only int columns, to fields the BaseDataEntity base
 * reaches through m_dbFields in constructor order. ObjectID, ObjectNameID and
 * ObjectPropertyValueID share their names with the keys of BtObjectsEntity, BtObjectNamesEntity
 * and BtObjectPropertyValuesEntity, but this class only carries the numbers. Each public method
 * stores the base-class result in ObjectPropertyID before returning.
 */
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtObjectProperties table of the database.
/// </summary>
public class BtObjectPropertiesEntity : BaseDataEntity
{
	// Constructors
	public BtObjectPropertiesEntity() :
		base("BtObjectProperties")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_objectPropertyID,
			m_objectID,
			m_objectNameID,
			m_objectPropertyValueID
		};
	}

	// Fields in database table BtObjectProperties.
	private DbField<int>	m_objectPropertyID = new DbField<int>("ObjectPropertyID", int.MinValue, 1);
	/// <summary>
	/// ObjectID is a plain int; setting it does not load or check any BtObjects row.
	/// </summary>
	private DbField<int>	m_objectID = new DbField<int>("ObjectID", 0);
	private DbField<int>	m_objectNameID = new DbField<int>("ObjectNameID", 0);
	private DbField<int>	m_objectPropertyValueID = new DbField<int>("ObjectPropertyValueID", 0);

	// Properties
	public int ObjectPropertyID
	{
		get { return m_objectPropertyID.Val; }
		set { m_objectPropertyID.Val = value; }
	}

	public int ObjectID
	{
		get { return m_objectID.Val; }
		set { m_objectID.Val = value; }
	}

	public int ObjectNameID
	{
		get { return m_objectNameID.Val; }
		set { m_objectNameID.Val = value; }
	}

	public int ObjectPropertyValueID
	{
		get { return m_objectPropertyValueID.Val; }
		set { m_objectPropertyValueID.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		m_objectPropertyID.Val = FindKey(bTransactional, bUseLock, false);

		return m_objectPropertyID.Val;
	}

	public int Save()
	{
		m_objectPropertyID.Val = Insert(true);

		return m_objectPropertyID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed; SaveEntityUnique takes it from the caller.
		m_objectPropertyID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_objectPropertyID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		// Same insert as Save, with the new key left in ObjectPropertyID for callers using the
		// base type.
		m_objectPropertyID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_objectPropertyID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

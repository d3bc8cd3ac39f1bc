/*
 * Maps a BtObjectPropertyValues row, a String value with a SecondaryKey blob, to fields that
 * BaseDataEntity reaches through m_dbFields in constructor order. Its key, ObjectPropertyValueID,
 * shares its name with a column of BtObjectPropertiesEntity. Each public method stores the
 * base-class result in that key before returning, so the property holds it afterwards.
 */
using System;

using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtObjectPropertyValues table of the database.
/// </summary>
public class BtObjectPropertyValuesEntity : BaseDataEntity
{
	// Constructors
	public BtObjectPropertyValuesEntity() :
		base("BtObjectPropertyValues")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_objectPropertyValueID,
			m_secondaryKey,
			m_string
		};
	}

	// Fields in database table BtObjectPropertyValues.
	private DbField<int>			m_objectPropertyValueID = new DbField<int>("ObjectPropertyValueID", int.MinValue, 1);
	/// <summary>
	/// SecondaryKey is a DbBlob, exposed as a byte array.
	/// </summary>
	private DbBlob					m_secondaryKey = new DbBlob("SecondaryKey", 0);
	private DbField<string>			m_string = new DbField<string>("String", 0);

	// Properties
	public int ObjectPropertyValueID
	{
		get { return m_objectPropertyValueID.Val; }
		set { m_objectPropertyValueID.Val = value; }
	}

	public byte[] SecondaryKey
	{
		get { return m_secondaryKey.Val; }
		set { m_secondaryKey.Val = value; }
	}

	public string String
	{
		get { return m_string.Val; }
		set { m_string.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		// A lookup overwrites ObjectPropertyValueID with the FindKey result.
		m_objectPropertyValueID.Val = FindKey(bTransactional, bUseLock, false);

		return m_objectPropertyValueID.Val;
	}

	public int Save()
	{
		m_objectPropertyValueID.Val = Insert(true);

		return m_objectPropertyValueID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed; SaveEntityUnique takes it from the caller.
		m_objectPropertyValueID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_objectPropertyValueID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_objectPropertyValueID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_objectPropertyValueID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

/*
 * Maps a BtImageBlobs row, whose key column is named Id, to typed fields that BaseDataEntity
 * reaches through m_dbFields. Two columns, Blob and SecondaryKey, are DbBlob byte arrays. Every
 * lookup and save stores the base-class result in Id before returning, so the Id property reflects
 * it afterwards.
 */
using System;

using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtImageBlobs table of the database.
/// </summary>
public class BtImageBlobsEntity : BaseDataEntity
{
	// Constructors
	public BtImageBlobsEntity() :
		base("BtImageBlobs")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_id,
			m_blob,
			m_modifiedUtc,
			m_secondaryKey,
			m_type
		};
	}

	// Fields in database table BtImageBlobs.
	private DbField<int>		m_id = new DbField<int>("Id", int.MinValue, 1);
	private DbBlob				m_blob = new DbBlob("Blob", 0);
	/// <summary>
	/// ModifiedUtc is kept as a long, not a DateTime; the class does no conversion, so callers must
	/// agree on its unit.
	/// </summary>
	private DbField<long>		m_modifiedUtc = new DbField<long>("ModifiedUtc", 0);
	private DbBlob				m_secondaryKey = new DbBlob("SecondaryKey", 0);
	/// <summary>
	/// Type is a free string column; no values are checked here.
	/// </summary>
	private DbField<string>		m_type = new DbField<string>("Type", 0);

	// Properties
	public int Id
	{
		get { return m_id.Val; }
		set { m_id.Val = value; }
	}

	public byte[] Blob
	{
		get { return m_blob.Val; }
		set { m_blob.Val = value; }
	}

	public long ModifiedUtc
	{
		get { return m_modifiedUtc.Val; }
		set { m_modifiedUtc.Val = value; }
	}

	public byte[] SecondaryKey
	{
		get { return m_secondaryKey.Val; }
		set { m_secondaryKey.Val = value; }
	}

	public string Type
	{
		get { return m_type.Val; }
		set { m_type.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		m_id.Val = FindKey(bTransactional, bUseLock, false);

		return m_id.Val;
	}

	public int Save()
	{
		m_id.Val = Insert(true);

		return m_id.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Uses key flag 3; SaveEntityUnique takes the flag from the caller.
		m_id.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_id.Val;
	}

	// BaseDataEntity override methods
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

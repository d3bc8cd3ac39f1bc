/*
 * Maps a BtFormatBlobs row to four typed fields that BaseDataEntity reaches through m_dbFields, in
 * the order the constructor lists them. Field initializers run before the constructor body, so
 * every entry of that array is already built when it is filled. Each lookup or save method writes
 * the base-class result back into BlobID, so reading BlobID afterwards gives that result.
 */
using System;

using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtFormatBlobs table of the database.
/// </summary>
public class BtFormatBlobsEntity : BaseDataEntity
{
	// Constructors
	public BtFormatBlobsEntity() :
		base("BtFormatBlobs")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_blobID,
			m_blob,
			m_checksumAll,
			m_formatGUID
		};
	}

	// Fields in database table BtFormatBlobs.
	private DbField<int>			m_blobID = new DbField<int>("BlobID", int.MinValue, 1);
	/// <summary>
	/// Blob uses DbBlob rather than DbField&lt;T&gt;, and its Val is exposed as a byte array.
	/// </summary>
	private DbBlob					m_blob = new DbBlob("Blob", 0);
	private DbField<int>			m_checksumAll = new DbField<int>("ChecksumAll", 0);
	private DbField<Guid>			m_formatGUID = new DbField<Guid>("FormatGUID", 0);

	// Properties
	public int BlobID
	{
		get { return m_blobID.Val; }
		set { m_blobID.Val = value; }
	}

	public byte[] Blob
	{
		get { return m_blob.Val; }
		set { m_blob.Val = value; }
	}

	public int ChecksumAll
	{
		get { return m_checksumAll.Val; }
		set { m_checksumAll.Val = value; }
	}

	public Guid FormatGUID
	{
		get { return m_formatGUID.Val; }
		set { m_formatGUID.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		m_blobID.Val = FindKey(bTransactional, bUseLock, false);

		return m_blobID.Val;
	}

	public int Save()
	{
		m_blobID.Val = Insert(true);

		return m_blobID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Passes a fixed key flag of 3; SaveEntityUnique lets the caller choose the flag.
		m_blobID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_blobID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_blobID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_blobID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

/*
 * Maps a BtObjects row to typed fields that BaseDataEntity reaches through m_dbFields in
 * constructor order. Besides the ObjectID key, the row holds an ImageKey blob and four int
 * columns, ObjectNameID, ObjectParentTypeStringID, ObjectTypeStringID and PrintedLabelID, which
 * this class stores without resolving. Each public method writes the base-class result into
 * ObjectID before returning.
 */
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtObjects table of the database.
/// </summary>
public class BtObjectsEntity : BaseDataEntity
{
	// Constructors
	public BtObjectsEntity() :
		base("BtObjects")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_objectID,
			m_imageKey,
			m_objectNameID,
			m_objectParentTypeStringID,
			m_objectTypeStringID,
			m_printedLabelID
		};
	}

	// Fields in database table BtObjects.
	private DbField<int>		m_objectID = new DbField<int>("ObjectID", int.MinValue, 1);
	/// <summary>
	/// ImageKey is a DbBlob, so the property is a byte array; BtImageBlobsEntity has a SecondaryKey
	/// blob of the same type, but nothing here joins them.
	/// </summary>
	private DbBlob				m_imageKey = new DbBlob("ImageKey", 0);
	private DbField<int>		m_objectNameID = new DbField<int>("ObjectNameID", 0);
	private DbField<int>		m_objectParentTypeStringID = new DbField<int>("ObjectParentTypeStringID", 0);
	private DbField<int>		m_objectTypeStringID = new DbField<int>("ObjectTypeStringID", 0);
	private DbField<int>		m_printedLabelID = new DbField<int>("PrintedLabelID", 0);

	// Properties
	public int ObjectID
	{
		get { return m_objectID.Val; }
		set { m_objectID.Val = value; }
	}

	public byte[] ImageKey
	{
		get { return m_imageKey.Val; }
		set { m_imageKey.Val = value; }
	}

	public int ObjectNameID
	{
		get { return m_objectNameID.Val; }
		set { m_objectNameID.Val = value; }
	}

	public int ObjectParentTypeStringID
	{
		get { return m_objectParentTypeStringID.Val; }
		set { m_objectParentTypeStringID.Val = value; }
	}

	public int ObjectTypeStringID
	{
		get { return m_objectTypeStringID.Val; }
		set { m_objectTypeStringID.Val = value; }
	}

	public int PrintedLabelID
	{
		get { return m_printedLabelID.Val; }
		set { m_printedLabelID.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		m_objectID.Val = FindKey(bTransactional, bUseLock, false);

		return m_objectID.Val;
	}

	public int Save()
	{
		m_objectID.Val = Insert(true);

		return m_objectID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Key flag 3 is fixed; SaveEntityUnique takes it from the caller.
		m_objectID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_objectID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		// Same insert as Save; the new key is left in ObjectID since this override returns
		// nothing.
		m_objectID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_objectID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

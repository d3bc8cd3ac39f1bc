/*
 * Maps a BtFormatFileNames row, a Name string with a SecondaryKey blob, to fields that the
 * BaseDataEntity base reaches through m_dbFields in constructor order. The key comes back from the
 * base-class FindKey, Insert or InsertIfNotFound call and is stored in FileNameID before any
 * public method returns.
 */
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing BtFormatFileNames table of the database.
/// </summary>
public class BtFormatFileNamesEntity : BaseDataEntity
{
	// Constructors
	public BtFormatFileNamesEntity() :
		base("BtFormatFileNames")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_fileNameID,
			m_name,
			m_secondaryKey
		};
	}

	// Fields in database table BtFormatFileNames.
	private DbField<int>			m_fileNameID = new DbField<int>("FileNameID", int.MinValue, 1);
	private DbField<string>			m_name = new DbField<string>("Name", 0);
	/// <summary>
	/// SecondaryKey is a DbBlob, so its property is a byte array rather than a DbField&lt;T&gt;
	/// value.
	/// </summary>
	private DbBlob					m_secondaryKey = new DbBlob("SecondaryKey", 0);

	// Properties
	public int FileNameID
	{
		get { return m_fileNameID.Val; }
		set { m_fileNameID.Val = value; }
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
		m_fileNameID.Val = FindKey(bTransactional, bUseLock, false);

		return m_fileNameID.Val;
	}

	public int Save()
	{
		m_fileNameID.Val = Insert(true);

		return m_fileNameID.Val;
	}

	public int SaveUnique(out bool bExisted)
	{
		// Does the same as SaveEntityUnique with keyFlag 3, but also returns the resulting
		// FileNameID.
		m_fileNameID.Val = InsertIfNotFound(true, 3, out bExisted);

		return m_fileNameID.Val;
	}

	// BaseDataEntity override methods
	public override void SaveEntity()
	{
		m_fileNameID.Val = Insert(true);
	}

	public override void SaveEntityUnique(int keyFlag, out bool bExisted)
	{
		m_fileNameID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

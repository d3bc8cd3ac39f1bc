using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.DataAccess
{
/// <summary>
/// A table entity representing Test table of the database.
/// </summary>
public class TestEntity : BaseDataEntity
{
	// Constructors
	public TestEntity() :
		base("Test")
	{
		// Initialize the DbFields
		m_dbFields = new IDbField[] {
			m_id,
			m_value
		};
	}

	// Fields in database table Test.
	private DbField<int>			m_id = new DbField<int>("Id", int.MinValue, 1);
	/// <summary>
	/// Value is a short, so anything outside -32768 to 32767 cannot be stored here.
	/// </summary>
	private DbField<short>			m_value = new DbField<short>("Value", 0);

	// Properties
	public int Id
	{
		get { return m_id.Val; }
		set { m_id.Val = value; }
	}

	public short Value
	{
		get { return m_value.Val; }
		set { m_value.Val = value; }
	}

	// Methods
	public int LookupKey(bool bTransactional, bool bUseLock)
	{
		// The returned key replaces Id, so the instance then points at the row FindKey reported.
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
		// Uses key flag 3; SaveEntityUnique passes the caller's flag through instead.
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
		// bExisted tells the caller whether InsertIfNotFound matched an existing row rather than
		// inserting.
		m_id.Val = InsertIfNotFound(true, keyFlag, out bExisted);
	}
}
}

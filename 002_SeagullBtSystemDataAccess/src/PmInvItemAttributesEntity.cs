/*
 * Maps a row of PmInvItemAttributes, an ItemId with a Name and Value string pair, onto properties
 * backed by DbField wrappers registered in m_dbFields. Lookups and saves go through the inherited
 * FindKey, Insert and InsertIfNotFound, and the integer returned is written into Id.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class PmInvItemAttributesEntity : BaseDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, DbFlags.KeyField);
		private DbField<int> m_itemId = new DbField<int>("ItemId");
		private DbField<string> m_name = new DbField<string>("Name");
		private DbField<string> m_value = new DbField<string>("Value");

		public PmInvItemAttributesEntity() : base("PmInvItemAttributes")
		{
			m_dbFields = new IDbField[] {
				m_id,
				m_itemId,
				m_name,
				m_value };
		}

		public int Id
		{
			get { return m_id.Val; }
			set { m_id.Val = value; }
		}

		public int ItemId
		{
			get { return m_itemId.Val; }
			set { m_itemId.Val = value; }
		}

		public string Name
		{
			get { return m_name.Val; }
			set { m_name.Val = value; }
		}

		public string Value
		{
			get { return m_value.Val; }
			set { m_value.Val = value; }
		}

		/// <summary>
		/// Id is overwritten with the FindKey result whatever it is, even when nothing matches.
		/// </summary>
		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_id.Val = FindKey(bTransactional, bUseLock, false);

			return m_id.Val;
		}

		public int Save()
		{
			m_id.Val = this.Insert(true);

			return m_id.Val;
		}

		/// <summary>
		/// Fixes the key flag at 3; SaveEntityUnique takes the flag as a parameter instead.
		/// </summary>
		public int SaveUnique(out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, 3, out bExisted);

			return m_id.Val;
		}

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

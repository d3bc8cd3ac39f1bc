/*
 * Maps a row of PmInvItems onto properties backed by DbField wrappers registered in m_dbFields.
 * The columns are category, description, notes and part number ids, a Guid, a total quantity and a
 * type id. The lookup and save methods call the inherited FindKey, Insert or InsertIfNotFound and
 * write the returned integer into Id, which callers read afterwards.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmInvItemsEntity : BaseDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, DbFlags.KeyField);
		private DbField<int> m_categoryId = new DbField<int>("CategoryId");
		private DbField<int> m_descriptionId = new DbField<int>("DescriptionId");
		private DbField<Guid> m_guid = new DbField<Guid>("Guid");
		private DbField<int> m_notesId = new DbField<int>("NotesId");
		private DbField<int> m_partNumberId = new DbField<int>("PartNumberId");
		private DbField<int> m_totalQuantity = new DbField<int>("TotalQuantity");
		private DbField<int> m_typeId = new DbField<int>("TypeId");

		public PmInvItemsEntity() : base("PmInvItems")
		{
			// Follows declaration order with Id first; a column left out of this array cannot be
			// reached through m_dbFields.
			m_dbFields = new IDbField[] {
				m_id,
				m_categoryId,
				m_descriptionId,
				m_guid,
				m_notesId,
				m_partNumberId,
				m_totalQuantity,
				m_typeId };
		}

		public int Id
		{
			get { return m_id.Val; }
			set { m_id.Val = value; }
		}

		public int CategoryId
		{
			get { return m_categoryId.Val; }
			set { m_categoryId.Val = value; }
		}

		public int DescriptionId
		{
			get { return m_descriptionId.Val; }
			set { m_descriptionId.Val = value; }
		}

		/// <summary>
		/// Guid.NewGuid() still resolves to System.Guid here even though the property shares the
		/// name.
		/// </summary>
		public Guid Guid
		{
			get { return m_guid.Val; }
			set { m_guid.Val = value; }
		}

		public int NotesId
		{
			get { return m_notesId.Val; }
			set { m_notesId.Val = value; }
		}

		public int PartNumberId
		{
			get { return m_partNumberId.Val; }
			set { m_partNumberId.Val = value; }
		}

		public int TotalQuantity
		{
			get { return m_totalQuantity.Val; }
			set { m_totalQuantity.Val = value; }
		}

		public int TypeId
		{
			get { return m_typeId.Val; }
			set { m_typeId.Val = value; }
		}

		/// <summary>
		/// Overwrites Id with the FindKey result even when nothing matches.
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
		/// Equivalent to SaveEntityUnique(3, out bExisted) followed by returning Id.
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

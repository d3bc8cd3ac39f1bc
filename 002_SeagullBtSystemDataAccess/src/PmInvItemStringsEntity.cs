/*
 * Maps a row of PmInvItemStrings onto properties: an Id, a SecondaryKey held in a DbBlob and
 * exposed as a byte array, and a Text string. Each lookup or save stores the integer returned by
 * the inherited find or insert call in Id.
 */
namespace Seagull.BtSystem.DataAccess
{
	public partial class PmInvItemStringsEntity : BaseDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, DbFlags.KeyField);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey");
		private DbField<string> m_text = new DbField<string>("Text");

		public PmInvItemStringsEntity() : base("PmInvItemStrings")
		{
			m_dbFields = new IDbField[] {
				m_id,
				m_secondaryKey,
				m_text };
		}

		public int Id
		{
			get { return m_id.Val; }
			set { m_id.Val = value; }
		}

		public byte[] SecondaryKey
		{
			get { return m_secondaryKey.Val; }
			set { m_secondaryKey.Val = value; }
		}

		public string Text
		{
			get { return m_text.Val; }
			set { m_text.Val = value; }
		}

		/// <summary>
		/// The FindKey result replaces Id whatever its value.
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
		/// Same as SaveEntityUnique with the key flag fixed at 3, plus returning Id.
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

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of PmInvAttributeStrings. An inventory attribute text, keyed by a hash of the text.
	/// </summary>
	public partial class PmInvAttributeStringsEntity : BaseDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, DbFlags.KeyField);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey");
		private DbField<string> m_text = new DbField<string>("Text");

		public PmInvAttributeStringsEntity() : base("PmInvAttributeStrings")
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

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}

		public enum ColumnNames { TEXT_COL = EDbFieldFlags.EDB_INSERT }
	}
}

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of PmInvEventAttributes. An attribute (name and value strings) of an inventory event; the table has no key column.
	/// </summary>
	public class PmInvEventAttributesEntity : BaseDataEntity
	{
		private DbField<int> m_eventId = new DbField<int>("EventId");
		private DbField<int> m_nameId = new DbField<int>("NameId");
		private DbField<int> m_valueId = new DbField<int>("ValueId");

		public PmInvEventAttributesEntity() : base("PmInvEventAttributes")
		{
			m_dbFields = new IDbField[] {
				m_eventId,
				m_nameId,
				m_valueId };
		}

		public int EventId
		{
			get { return m_eventId.Val; }
			set { m_eventId.Val = value; }
		}

		public int NameId
		{
			get { return m_nameId.Val; }
			set { m_nameId.Val = value; }
		}

		public int ValueId
		{
			get { return m_valueId.Val; }
			set { m_valueId.Val = value; }
		}

		public int Save()
		{
			return InsertNoKey(true);
		}
	}
}

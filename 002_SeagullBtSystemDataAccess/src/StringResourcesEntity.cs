namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of StringResources. A resource string with its category, name and enumeration value.
	/// </summary>
	public class StringResourcesEntity : BaseDataEntity
	{
		private DbField<int> m_stringID = new DbField<int>("StringID", int.MinValue, DbFlags.KeyField);
		private DbField<int> m_categoryID = new DbField<int>("CategoryID");
		private DbField<string> m_resourceName = new DbField<string>("ResourceName");
		private DbField<string> m_string = new DbField<string>("String");
		private DbField<int> m_enumeration = new DbField<int>("Enumeration");

		public StringResourcesEntity() : base("StringResources")
		{
			m_dbFields = new IDbField[] {
				m_stringID,
				m_categoryID,
				m_resourceName,
				m_string,
				m_enumeration };
		}

		public int StringID
		{
			get { return m_stringID.Val; }
			set { m_stringID.Val = value; }
		}

		public int CategoryID
		{
			get { return m_categoryID.Val; }
			set { m_categoryID.Val = value; }
		}

		public string ResourceName
		{
			get { return m_resourceName.Val; }
			set { m_resourceName.Val = value; }
		}

		public string String
		{
			get { return m_string.Val; }
			set { m_string.Val = value; }
		}

		public int Enumeration
		{
			get { return m_enumeration.Val; }
			set { m_enumeration.Val = value; }
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_stringID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

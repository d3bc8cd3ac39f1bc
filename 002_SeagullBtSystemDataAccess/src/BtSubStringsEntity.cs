namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of BtSubStrings. One sub-string of a printed object.
	/// </summary>
	public class BtSubStringsEntity : BaseDataEntity
	{
		private DbField<int> m_subStringID = new DbField<int>("SubStringID", int.MinValue, DbFlags.KeyField);
		private DbField<int> m_typeStringID = new DbField<int>("TypeStringID");
		private DbField<int> m_objectID = new DbField<int>("ObjectID");
		private DbField<int> m_stringNumber = new DbField<int>("StringNumber");
		private DbField<int> m_shareNameID = new DbField<int>("ShareNameID");
		private DbField<int> m_subStringValueID = new DbField<int>("SubStringValueID");

		public BtSubStringsEntity() : base("BtSubStrings")
		{
			m_dbFields = new IDbField[] {
				m_subStringID,
				m_typeStringID,
				m_objectID,
				m_stringNumber,
				m_shareNameID,
				m_subStringValueID };
		}

		public int SubStringID
		{
			get { return m_subStringID.Val; }
			set { m_subStringID.Val = value; }
		}

		public int TypeStringID
		{
			get { return m_typeStringID.Val; }
			set { m_typeStringID.Val = value; }
		}

		public int ObjectID
		{
			get { return m_objectID.Val; }
			set { m_objectID.Val = value; }
		}

		public int StringNumber
		{
			get { return m_stringNumber.Val; }
			set { m_stringNumber.Val = value; }
		}

		public int ShareNameID
		{
			get { return m_shareNameID.Val; }
			set { m_shareNameID.Val = value; }
		}

		public int SubStringValueID
		{
			get { return m_subStringValueID.Val; }
			set { m_subStringValueID.Val = value; }
		}

		public int Save()
		{
			m_subStringID.Val = Insert(true);

			return m_subStringID.Val;
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_subStringID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of BtSubStringValues. A sub-string value, keyed by a hash of its text.
	/// </summary>
	public class BtSubStringValuesEntity : BaseDataEntity
	{
		private DbField<int> m_subStringValueID = new DbField<int>("SubStringValueID", int.MinValue, DbFlags.KeyField);
		private DbField<string> m_string = new DbField<string>("String");
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey");

		public BtSubStringValuesEntity() : base("BtSubStringValues")
		{
			m_dbFields = new IDbField[] {
				m_subStringValueID,
				m_string,
				m_secondaryKey };
		}

		public int SubStringValueID
		{
			get { return m_subStringValueID.Val; }
			set { m_subStringValueID.Val = value; }
		}

		public string String
		{
			get { return m_string.Val; }
			set { m_string.Val = value; }
		}

		public byte[] SecondaryKey
		{
			get { return m_secondaryKey.Val; }
			set { m_secondaryKey.Val = value; }
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_subStringValueID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

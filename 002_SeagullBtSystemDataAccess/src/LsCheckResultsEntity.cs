namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of LsCheckResults. A licence server check result reported by a print job.
	/// </summary>
	public class LsCheckResultsEntity : BaseDataEntity
	{
		private DbField<int> m_checkResultID = new DbField<int>("CheckResultID", int.MinValue, DbFlags.KeyField);
		private DbBit m_result = new DbBit("Result");

		public LsCheckResultsEntity() : base("LsCheckResults")
		{
			m_dbFields = new IDbField[] {
				m_checkResultID,
				m_result };
		}

		public int CheckResultID
		{
			get { return m_checkResultID.Val; }
			set { m_checkResultID.Val = value; }
		}

		public bool Result
		{
			get { return m_result.Val; }
			set { m_result.Val = value; }
		}

		/// <summary>
		/// Inserts only when no row has the same selected values; bCreated tells whether one was inserted.
		/// </summary>
		public int SaveUnique(ref bool bCreated)
		{
			bool bExisted;
			m_checkResultID.Val = InsertIfNotFound(true, DbFlags.Selected, out bExisted);
			bCreated = !bExisted;

			return m_checkResultID.Val;
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_checkResultID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Record for one row of LsLicenseServers. A licence server address reported by a print job.
	/// </summary>
	public class LsLicenseServersEntity : BaseDataEntity
	{
		private DbField<int> m_licenseServerID = new DbField<int>("LicenseServerID", int.MinValue, DbFlags.KeyField);
		private DbField<string> m_address = new DbField<string>("Address");
		private DbField<string> m_port = new DbField<string>("Port");

		public LsLicenseServersEntity() : base("LsLicenseServers")
		{
			m_dbFields = new IDbField[] {
				m_licenseServerID,
				m_address,
				m_port };
		}

		public int LicenseServerID
		{
			get { return m_licenseServerID.Val; }
			set { m_licenseServerID.Val = value; }
		}

		public string Address
		{
			get { return m_address.Val; }
			set { m_address.Val = value; }
		}

		public string Port
		{
			get { return m_port.Val; }
			set { m_port.Val = value; }
		}

		/// <summary>
		/// Inserts only when no row has the same selected values; bCreated tells whether one was inserted.
		/// </summary>
		public int SaveUnique(ref bool bCreated)
		{
			bool bExisted;
			m_licenseServerID.Val = InsertIfNotFound(true, DbFlags.Selected, out bExisted);
			bCreated = !bExisted;

			return m_licenseServerID.Val;
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_licenseServerID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}

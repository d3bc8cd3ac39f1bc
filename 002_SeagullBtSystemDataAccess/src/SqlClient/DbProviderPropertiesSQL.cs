using System.Data.SqlClient;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// SQL Server connection settings; DbProviderProperties.Instance makes this class by its name.
    /// Until the service is configured the connection string is empty.
    /// </summary>
    public class DbProviderPropertiesSQL : DbProviderProperties
    {
        public override string DatabaseName
        {
            get { return Builder().InitialCatalog; }
        }

        public override string InstanceName
        {
            get { return Builder().DataSource; }
        }

        public override string ConnectionStringForDatabase(string sDatabaseName)
        {
            SqlConnectionStringBuilder builder = Builder();
            builder.InitialCatalog = sDatabaseName;
            return builder.ConnectionString;
        }

        protected override void SetDefaultConnection()
        {
            m_connectionString = string.Empty;
        }

        private SqlConnectionStringBuilder Builder()
        {
            return new SqlConnectionStringBuilder(ConnectionString ?? string.Empty);
        }
    }
}

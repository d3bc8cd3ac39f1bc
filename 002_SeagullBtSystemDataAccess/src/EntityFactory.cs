using System.Data.Common;
using System.Data.SqlClient;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Makes connections to the system database (SQL Server, through SqlClient) and entities bound to
    /// them.
    /// </summary>
    public static class EntityFactory
    {
        public static string ConnectionString
        {
            get { return DbProviderProperties.Instance.ConnectionString; }
        }

        public static DbProviderFactory DbFactory
        {
            get { return SqlClientFactory.Instance; }
        }

        public static bool IsSQLServerProvider
        {
            get { return DbFactory is SqlClientFactory; }
        }

        public static void ClearConnectionPool()
        {
            SqlConnection.ClearAllPools();
        }

        public static EntityConnection CreateConnection(bool bTestDbVersion)
        {
            return CreateConnection(ConnectionString, 0, bTestDbVersion, false);
        }

        public static EntityConnection CreateConnection(bool bTestDbVersion, int timeout)
        {
            return CreateConnection(ConnectionString, timeout, bTestDbVersion, false);
        }

        public static EntityConnection CreateConnection(string connectionString, bool bTestDbVersion)
        {
            return CreateConnection(connectionString, 0, bTestDbVersion, false);
        }

        /// <summary>
        /// timeout, when above zero, is the connect timeout in seconds.
        /// </summary>
        public static EntityConnection CreateConnection(string connectionString, int timeout, bool bTestDbVersion, bool bReusable)
        {
            DbConnection connection = DbFactory.CreateConnection();

            if (timeout > 0 && !string.IsNullOrEmpty(connectionString))
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                builder.ConnectTimeout = timeout;
                connectionString = builder.ConnectionString;
            }
            connection.ConnectionString = connectionString ?? string.Empty;

            return new EntityConnection(connection, bTestDbVersion, bReusable);
        }

        public static T CreateEntity<T>(EntityConnection connection) where T : BaseDataEntity, new()
        {
            T entity = new T();
            entity.Connection = connection;
            entity.SqlAssistant = SqlClient.SqlAssistantSQL.Instance;
            return entity;
        }
    }
}

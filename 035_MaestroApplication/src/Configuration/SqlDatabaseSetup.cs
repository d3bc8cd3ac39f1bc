using System;
using System.Data.SqlClient;

namespace Maestro.Application.Configuration
{
    /// <summary>
    /// Checks, creates and upgrades the optional central SQL Server database. Its schema version
    /// is the one row of the SchemaInformation table.
    /// </summary>
    public class SqlDatabaseSetup
    {
        public const string SchemaVersion = "0.2.1";
        private const int LoginFailedNumber = 18456;

        private string _connectionString;
        private string _databaseName;

        public SqlDatabaseSetup(string connectionString, string databaseName)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            builder.ConnectTimeout = 10;
            _connectionString = builder.ConnectionString;
            _databaseName = databaseName;
        }

        public SqlDatabaseSetupStatus TestDatabaseConnection(out string schemaVersion)
        {
            schemaVersion = null;
            try
            {
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();
                    if (Convert.ToInt32(Execute(connection, "SELECT COUNT(*) FROM sys.databases WHERE name = @database")) == 0)
                        return SqlDatabaseSetupStatus.DatabaseNotPresent;

                    connection.ChangeDatabase(_databaseName);
                    if (Convert.ToInt32(Execute(connection, "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'SchemaInformation'")) == 0)
                        return SqlDatabaseSetupStatus.MissingSchemaInformation;

                    schemaVersion = Execute(connection, "SELECT TOP 1 Version FROM SchemaInformation") as string;
                    if (schemaVersion == null)
                        return SqlDatabaseSetupStatus.MissingSchemaInformation;
                    return schemaVersion == SchemaVersion ? SqlDatabaseSetupStatus.NoError : SqlDatabaseSetupStatus.SchemaVersionMismatch;
                }
            }
            catch (SqlException e)
            {
                return e.Number == LoginFailedNumber ? SqlDatabaseSetupStatus.LoginFailed : SqlDatabaseSetupStatus.InvalidServerConnection;
            }
            catch (Exception)
            {
                return SqlDatabaseSetupStatus.InvalidServerConnection;
            }
        }

        public void CreateDatabase()
        {
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();
                Execute(connection, "DECLARE @sql NVARCHAR(300) = N'CREATE DATABASE ' + QUOTENAME(@database); EXEC (@sql)");
                connection.ChangeDatabase(_databaseName);
                Execute(connection, "CREATE TABLE SchemaInformation (Version NVARCHAR(32) NOT NULL); INSERT INTO SchemaInformation (Version) VALUES (@version)");
            }
        }

        public void UpgradeDatabase()
        {
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();
                connection.ChangeDatabase(_databaseName);
                Execute(connection, "UPDATE SchemaInformation SET Version = @version");
            }
        }

        private object Execute(SqlConnection connection, string sql)
        {
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@database", _databaseName);
                command.Parameters.AddWithValue("@version", SchemaVersion);
                return command.ExecuteScalar();
            }
        }
    }
}

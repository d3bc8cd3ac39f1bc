using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using Seagull.BtSystem.DataAccess.SqlClient;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// The system database's schema version, as its procedure SpGetDBVersion tells it, against the
    /// version this code is written for.
    /// </summary>
    public static class DbSchemaVersion
    {
        /// <summary>
        /// Version 1.00, in hundredths.
        /// </summary>
        public const int ExpectedSchemaVersion = 100;

        private const string cnsGetVersion = "SpGetDBVersion";

        private static int s_logCount;

        /// <summary>
        /// True once a schema-version error has been logged.
        /// </summary>
        public static bool ErrorsLogged
        {
            get { return s_logCount > 0; }
        }

        public static void IncrLogCount()
        {
            Interlocked.Increment(ref s_logCount);
        }

        public static bool IsUpgradeRequired(int version)
        {
            return version < ExpectedSchemaVersion;
        }

        /// <summary>
        /// Reads the version from an open connection; false with the reason when it can't be read.
        /// </summary>
        public static bool GetVersion(DbConnection connection, out int version, out string error)
        {
            version = 0;
            error = string.Empty;

            try
            {
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = cnsGetVersion;

                    DbParameter versionParam = command.CreateParameter();
                    versionParam.ParameterName = "@DbVersion";
                    versionParam.DbType = DbType.Int32;
                    versionParam.Direction = ParameterDirection.Output;
                    command.Parameters.Add(versionParam);

                    DbParameter descriptionParam = command.CreateParameter();
                    descriptionParam.ParameterName = "@DbDescription";
                    descriptionParam.DbType = DbType.String;
                    descriptionParam.Size = 100;
                    descriptionParam.Direction = ParameterDirection.Output;
                    command.Parameters.Add(descriptionParam);

                    command.ExecuteNonQuery();

                    if (versionParam.Value == null || versionParam.Value == DBNull.Value)
                        return false;

                    version = Convert.ToInt32(versionParam.Value);
                    return true;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Throws DbSchemaVersionException unless the database has the expected version.
        /// </summary>
        internal static void CheckVersion(DbConnection connection)
        {
            int version;
            string error;

            if (!GetVersion(connection, out version, out error))
                throw new DbSchemaVersionException(error);

            if (version != ExpectedSchemaVersion)
                throw new DbSchemaVersionException(string.Format("{0} {1} <> {2}", connection.Database, version, ExpectedSchemaVersion));
        }
    }

    /// <summary>
    /// Version and schema reads for a connection that may not reach a system database.
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// The database's schema version, or 0 when it has none.
        /// </summary>
        public static int TryCheckVersion(DbConnection connection)
        {
            int version;
            string error;

            return DbSchemaVersion.GetVersion(connection, out version, out error) ? version : 0;
        }

        /// <summary>
        /// The database's columns (table, column, type) as the provider lists them.
        /// </summary>
        public static DataTable GetDatabaseSchema(DbConnection connection)
        {
            return connection.GetSchema("Columns");
        }
    }

    /// <summary>
    /// Deadlocks are retried by the callers; this reports the first of a run of them only.
    /// </summary>
    public class DbDeadlockReporter
    {
        private static readonly DbDeadlockReporter s_instance = new DbDeadlockReporter();
        private bool m_bReported;

        public static DbDeadlockReporter Instance
        {
            get { return s_instance; }
        }

        public void Reset()
        {
            m_bReported = false;
        }

        public bool IsDeadlockException(Exception e)
        {
            System.Data.SqlClient.SqlException se = EntityException.FindSqlException(e);
            return se != null && SQLServerError.IsDeadlockError(se.Number);
        }

        /// <summary>
        /// True when the deadlock should be reported: the first since the last Reset.
        /// </summary>
        public bool ReportDeadlock(Exception e)
        {
            lock (this)
            {
                if (m_bReported || !IsDeadlockException(e))
                    return false;
                m_bReported = true;
                return true;
            }
        }
    }

    /// <summary>
    /// Runs a query text or fills a data set's tables, on a connection of its own.
    /// </summary>
    public class GenericDbQuery
    {
        public void ExecuteQuery(string sql, DataTable table)
        {
            using (EntityConnection connection = EntityFactory.CreateConnection(false))
            {
                try
                {
                    connection.Open();
                    connection.Command.CommandText = sql;
                    DbDataAdapter adapter = EntityFactory.DbFactory.CreateDataAdapter();
                    adapter.SelectCommand = connection.Command;
                    adapter.Fill(table);
                }
                catch (EntityException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new EntityException(table.TableName, sql, e.Message, e);
                }
            }
        }

        /// <summary>
        /// Fills every table of the set from the database table of the same name.
        /// </summary>
        public void FillTables(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                table.Clear();
                ExecuteQuery("SELECT * FROM " + SqlAssistantSQL.QuoteName(table.TableName), table);
            }
        }
    }
}

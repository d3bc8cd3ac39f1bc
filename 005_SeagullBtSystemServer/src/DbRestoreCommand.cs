using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using Seagull.BtSystem;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Restores a database from a backup device, or resets it to multi-user mode.
    /// </summary>
    internal class DbRestoreCommand
        : BaseDbCommand
    {
        #region Private/protected properties

        /// <summary>
        /// Name of database to restore
        /// </summary>
        private string m_sDatabase = string.Empty;

        /// <summary>
        /// File/tape to restore from
        /// </summary>
        private string m_sDevice = string.Empty;

        /// <summary>
        /// StringBuilder for constructing SQL restore script
        /// </summary>
        private StringBuilder m_builder = new StringBuilder();

        /// <summary>
        /// After a restore we need to set the database back to multi-user
        /// </summary>
        private bool m_bIsMultiUser = false;

        /// <summary>
        /// Hard-coded master database name we connect to.
        /// </summary>
        private const string cnsMasterDatabase = "master";

        /// <summary>
        /// SQL to alter the database 
        /// </summary>
        private const string cnsAlterDatabase = "ALTER DATABASE ";

        /// <summary>
        /// SQL to restore the database
        /// </summary>
        private const string cnsRestoreDatabase = "RESTORE DATABASE ";

        /// <summary>
        /// Sets database to single-user mode so we can restore
        /// </summary>
        private const string cnsSingleUser = " SET SINGLE_USER WITH ROLLBACK IMMEDIATE";

        /// <summary>
        /// RESET to multi-user mode after restore
        /// </summary>
        private const string cnsMultiUser = " SET MULTI_USER";

        #endregion

        #region Public properties

        /// <summary>
        /// Name of database to restore
        /// </summary>
        public string DatabaseName
        {
            get { return m_sDatabase; }
            set { m_sDatabase = value; }
        }

        /// <summary>
        /// Where the backup is stored.
        /// </summary>
        public string DeviceName
        {
            get { return m_sDevice; }
            set { m_sDevice = value; }
        }

        /// <summary>
        /// Write-only switch: when true, Execute only sets the database back to multi-user and
        /// restores nothing.
        /// </summary>
        public bool ResetMultiUserMode
        {
            set { m_bIsMultiUser = value; }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Constructor. Sets DataAccess procedure name.
        /// </summary>
        public DbRestoreCommand()
            : base("[dbo].[SpRestoreDatabase]")
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes the restore stored procedure using values set in the object.
        /// </summary>
        public override bool Execute()
        {
            // Fill in defaults for database if not supplied.
            this.InitDefaultDatabaseName();

            // Still empty after the default lookup means no database is known, so nothing is sent
            // and the caller sees failure.
            if (String.IsNullOrEmpty(m_sDatabase))
                return false;

            // An empty device fails a restore; a multi-user reset never uses the device.
            if (!m_bIsMultiUser && String.IsNullOrEmpty(m_sDevice))
                return false;

            // Need to open a connection to master database
            DbProviderProperties dbSettings = DbProviderProperties.Instance;
            // Connects to master because a database cannot be restored while this connection has
            // it open.
            String sConnectString = dbSettings.ConnectionStringForDatabase(DbRestoreCommand.cnsMasterDatabase);

            // Need to clear active connections except for one connection here
            EntityFactory.ClearConnectionPool();
            // Pooled connections to the target database would block single-user mode, so the pool
            // is cleared before this connection opens.
            using (EntityConnection connection = EntityFactory.CreateConnection(sConnectString, false))
            {
                System.Data.Common.DbCommand command = connection.Command;
                // The restore runs as one batch under this single timeout; zero is passed to
                // ADO.NET as it stands.
                command.CommandTimeout = this.Timeout;

                // Create command - kind of elaborate
                if (m_bIsMultiUser)
                    command.CommandText = this.PrepareMultiUserCommand();
                else
                    command.CommandText = this.PrepareRestoreCommand();

                connection.Open();
                // Any SQL error throws out of Execute, so a false return only ever means a missing
                // name or device.
                command.ExecuteNonQuery();
                connection.Close();
            }

           
            return true;
        }
        #endregion

        #region Implementation

        /// <summary>
        /// If database string hasn't already been set with constructor, set it
        /// to default value from current connection.
        /// </summary>
        /// <returns></returns>
        private bool InitDefaultDatabaseName()
        {
            // A name set by the caller wins; only an empty one takes the name of the current
            // connection's database.
            if (String.IsNullOrEmpty(m_sDatabase))
                m_sDatabase = DbProviderProperties.Instance.DatabaseName;

            return (!String.IsNullOrEmpty(m_sDatabase));
        }

        /// <summary>
        /// Quotes a database name as a T-SQL identifier.
        /// </summary>
        private static string QuoteName(string sName)
        {
            // Doubling "]" keeps a name such as a]b inside one identifier: [a]]b].
            return "[" + sName.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Escapes a value for use inside a T-SQL string literal.
        /// </summary>
        private static string EscapeLiteral(string sValue)
        {
            // Doubling quotes keeps a path such as O'Neil inside the literal: 'O''Neil'.
            return sValue.Replace("'", "''");
        }

        /// <summary>
        /// Used to prepare the T-SQL-like text that is passed as a command string
        /// to execute a restore.
        /// </summary>
        private string PrepareRestoreCommand()
        {
            // Quoted once and reused, so all three statements name the same database.
            string sDatabase = DbRestoreCommand.QuoteName(m_sDatabase);
            // The builder is a field, so it is emptied first to keep an earlier script out of this
            // one.
            m_builder.Remove(0, m_builder.Length);
            // ROLLBACK IMMEDIATE rolls back open transactions of other sessions so RESTORE can get
            // exclusive access.
            m_builder.Append(DbRestoreCommand.cnsAlterDatabase + sDatabase + DbRestoreCommand.cnsSingleUser + ";");
            m_builder.Append(DbRestoreCommand.cnsRestoreDatabase + sDatabase + " FROM DISK = '" + DbRestoreCommand.EscapeLiteral(m_sDevice) + "';");
            // Multi-user is set again in the same batch; if RESTORE fails first, the caller runs
            // PrepareMultiUserCommand separately.
            m_builder.Append(DbRestoreCommand.cnsAlterDatabase + sDatabase + " SET MULTI_USER" + ";");
            return m_builder.ToString();
        }
        
        /// <summary>
        /// Used to prepare the T-SQL-like text that is passed as a command string
        /// to reset to multi-user
        /// </summary>
        private string PrepareMultiUserCommand()
        {
            m_builder.Remove(0, m_builder.Length);
            m_builder.Append(DbRestoreCommand.cnsAlterDatabase + DbRestoreCommand.QuoteName(m_sDatabase) + DbRestoreCommand.cnsMultiUser);
            return m_builder.ToString();
        }
        #endregion

    }
}

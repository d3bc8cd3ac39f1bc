/*
 * Looks up the directory the database server uses for backups. Execute calls
 * [dbo].[SpGetBackupPath] when that procedure exists, reading the path from its first output
 * parameter and a return code from its second. When the procedure does not exist, GetPathDirect
 * rewrites the same command as a text query that reads the server's backup-directory registry
 * value; this is attempted only for a SQL Server provider. BackupPath stays empty if nothing was
 * read.
 */
using System;
using System.Data;
using System.Data.Common;

using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    // reads the backup path of the database server
    internal class DbGetBackupPathCommand : BaseDbCommand
    {
        public string ConnectionString
        {
            get { return m_sConnectionStr; }
            set { m_sConnectionStr = value; }
        }

        public string BackupPath
        {
            get { return m_sBackupPath; }
        }

        public int Result
        {
            get { return m_result; }
        }

        private string m_sConnectionStr = string.Empty;
        private string m_sBackupPath = string.Empty;
        private int m_result = -1;

        public DbGetBackupPathCommand()
            : base("[dbo].[SpGetBackupPath]")
        {
        }

        public override bool Execute()
        {
            using (DbStoredProcedure storedProc = new DbStoredProcedure(m_sConnectionStr, false, false))
            {
                InitializeProcedure(storedProc);

                // 1. see if sp exists. if not, read the path directly.
                if (storedProc.Exists() == false)
                {
                    // short-circuit, if we can.
                    return GetPathDirect(storedProc);
                }

                // 2. otherwise, use it.
                AddPathParam(storedProc);
                // Add the result parameter
                DbParameter paramResult = storedProc.CreateParameter(cnsResultParam, ParameterDirection.Output);
                paramResult.DbType = DbType.Int32;
                storedProc.Parameters.Add(paramResult);

                storedProc.Execute();

                // Get the path parameter value
                if ((storedProc.Parameters.Count > 0) && storedProc.Parameters[0].Value != null
                    && storedProc.Parameters[0].Value != DBNull.Value)
                {
                    // Index 0 is @BackupPath because AddPathParam ran before the return-code
                    // parameter was added, which puts @returncode at index 1.
                    m_sBackupPath = storedProc.Parameters[0].Value.ToString();
                }

                // Get the return code

                if ((storedProc.Parameters.Count > 1) && storedProc.Parameters[1].Value != null
                    && storedProc.Parameters[1].Value != DBNull.Value)
                {
                    m_result = int.Parse(storedProc.Parameters[1].Value.ToString());
                }
            }

            // Succeeds only on a positive @returncode; a path may still have been read when this
            // returns false.
            return m_result > 0;
        }

        /// <summary>
        /// Returns false for any provider other than SQL Server, and true after the query runs
        /// whether or not a path came back; Result is not set on this path.
        /// </summary>
        private bool GetPathDirect(DbStoredProcedure proc)
        {
            if (false == EntityFactory.IsSQLServerProvider) return false;

            // Reuses the procedure object as a plain text command; the path comes back through the
            // @BackupPath OUTPUT argument in the query text.
            proc.SqlCommandType = CommandType.Text;
            proc.Name = cnsSqlDirect;

            AddPathParam(proc);

            proc.Execute();

            // Get the path parameter value
            if ((proc.Parameters.Count > 0) && proc.Parameters[0].Value != null
                && proc.Parameters[0].Value != DBNull.Value)
            {
                m_sBackupPath = proc.Parameters[0].Value.ToString();
            }

            return true;
        }

        private void AddPathParam(DbStoredProcedure proc)
        {
            // Add the Path parameter
            DbParameter paramPath = proc.CreateParameter(cnsPathParam, ParameterDirection.Output);
            paramPath.DbType = DbType.String;
            // Leaves room for up to 300 characters of path.
            paramPath.Size = 300;
            proc.Parameters.Add(paramPath);
        }

        private static readonly string cnsPathParam = "@BackupPath";
        private static readonly string cnsResultParam = "@returncode";
        private static readonly string cnsSqlDirect = "EXEC master.dbo.xp_instance_regread N'hkey_local_machine',N'software\\microsoft\\mssqlserver\\mssqlserver',N'backupdirectory', "
             + cnsPathParam + " OUTPUT, 'no_output'";
    }
}

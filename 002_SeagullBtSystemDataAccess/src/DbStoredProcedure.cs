/*
 * Wraps one database command that runs a named stored procedure over an EntityConnection,
 * optionally inside a transaction. Callers construct it, build parameters through CreateParameter
 * and add them to Parameters, set Name, then call Execute or Exists, each of which opens the
 * connection for the length of the call. Exists temporarily switches the shared command to a text
 * query and restores stored procedure mode afterward, while Execute rewrites the command text from
 * Name on every call. Dispose releases both the command and the connection, including a connection
 * that was passed in.
 */
using System;
using System.Data;
using System.Data.Common;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    public class DbStoredProcedure : IDisposable
    {
        #region Constants
        private const string cnsSqlExistsFormat = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'P', N'PC')) SELECT 1 ELSE SELECT 0";
        #endregion

        #region Member vars
        private EntityConnection m_connection;
        private string m_sName = string.Empty;
        private DbCommand m_command;
        private bool m_bDisposed;
        private bool m_bTransactional;
        #endregion

        #region Public properties

        public EntityConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public DbParameterCollection Parameters
        {
            get
            {
                // With no command from the connection this returns null instead of throwing; the
                // other command-dependent members likewise fall back to 0, -1 or doing nothing.
                if (m_command == null)
                    return null;

                return m_command.Parameters;
            }
        }
        public int Timeout
        {
            get
            {
                if (m_command == null)
                    return 0;

                return m_command.CommandTimeout;
            }
            set
            {
                if (m_command == null)
                    return;

                m_command.CommandTimeout = value;
            }
        }

        public bool Transactional
        {
            get { return m_bTransactional; }
            set { m_bTransactional = value; }
        }

        public CommandType SqlCommandType
        {
            set
            {
                if (m_command != null)
                    m_command.CommandType = value;
            }
        }

        #endregion

        #region Public methods

        public DbStoredProcedure(EntityConnection connection, bool bTransactional)
        {
            m_bTransactional = bTransactional;

            Initialize(connection);
        }
        public DbStoredProcedure(string connectionString, bool bTestDbVersion, bool bTransactional)
        {
            if (string.IsNullOrEmpty(connectionString)) connectionString = EntityFactory.ConnectionString;

            m_connection = EntityFactory.CreateConnection(connectionString, bTestDbVersion);
            m_bTransactional = bTransactional;

            // Because this connection is not null, Initialize keeps it and takes its command.
            Initialize(m_connection);
        }

        /// <summary>
        /// The input/output/return directions are part of BINDING (visible in this class).
        /// The arg order is always Name/Direction/value since we do not support change order
        /// </summary>
        public DbParameter CreateParameter(string sName)
        {
            if (m_command == null)
                return null;

            // DbCommand.CreateParameter only builds the parameter; it is not added to Parameters,
            // so the caller must add it before Execute.
            DbParameter parm = m_command.CreateParameter();
            if (parm == null)
                return null;

            parm.ParameterName = sName;
            return parm;
        }

        public DbParameter CreateParameter(string sName, ParameterDirection dir)
        {
            DbParameter parm = CreateParameter(sName);
            if (parm == null)
                return null;
            parm.Direction = dir;
            return parm;
        }

        public DbParameter CreateParameter(string sName, ParameterDirection dir, object val)
        {
            // Each overload adds one setting on top of the shorter one, so a null from a missing
            // command passes straight back to the caller.
            DbParameter parm = CreateParameter(sName, dir);
            if (parm == null)
                return null;

            parm.Value = val;
            return parm;
        }

        public void ClearParameters()
        {
            if (m_command == null)
                return;

            if (m_command.Parameters != null)
                m_command.Parameters.Clear();
        }

        public int Execute()
        {
            // -1 marks a missing command, but ExecuteNonQuery can also return -1 when the
            // procedure reports no row counts, so -1 alone does not prove the command was absent.
            if (m_command == null)
                return -1;

            int iExecuteResult = 0;

            try
            {
                // CommandText is reset from Name on every call, which also replaces any text query
                // left behind by Exists.
                m_command.CommandText = m_sName;

                m_connection.Open();

                // The transaction starts only after the connection is open and is committed before
                // it closes; if the procedure fails, the commit is skipped and the error is
                // rethrown as EntityException with the original as its inner exception.
                if (m_bTransactional)
                    m_connection.BeginTransaction();

                iExecuteResult = m_command.ExecuteNonQuery();

                if (m_bTransactional)
                    m_connection.CommitTransaction();

                m_connection.Close();
            }
            catch (Exception e)
            {
                // we will rollback when the transaction is disposed, it must be supported by the provider
                throw new EntityException("Stored Procedure Failed", e);
            }
            finally
            {
                // Close runs again here so the connection ends up closed on the failure path as
                // well as on success.
                if (m_connection != null)
                    m_connection.Close();
            }

            return iExecuteResult;
        }

        public bool Exists()
        {
            /* Limited support in SQL CE */
            if (!EntityFactory.IsSQLServerProvider)
                return false;

            // Any provider other than SQL Server answers false without running a query.
            bool bResult = false;
            if (m_command == null)
                return false;

            try
            {
                m_command.CommandType = CommandType.Text;
                // The name is placed inside an N'...' literal of a catalog query that selects 1 or
                // 0; doubling single quotes keeps a quote in the name inside that literal, so a'b
                // becomes a''b.
                m_command.CommandText = string.Format(cnsSqlExistsFormat, (m_sName ?? string.Empty).Replace("'", "''"));

                m_connection.Open();
                object objCount = m_command.ExecuteScalar();
                m_connection.Close();

                if (objCount == null || objCount == DBNull.Value)
                    return false;

                // The scalar is unboxed directly to int, matching the 1 or 0 the query selects;
                // any exception in this block, including from this cast, is swallowed and reported
                // as false.
                int iCount = (int)objCount;
                bResult = (iCount > 0);
            }
            catch 
            {
            }
            finally
            {
                // Restoring stored procedure mode lets a later Execute reuse the same command even
                // when the check failed or returned early.
                m_command.CommandType = CommandType.StoredProcedure;
            }

            return bResult;
        }
        #endregion

        #region Implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~DbStoredProcedure()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool bCanDisposeManaged)
        {
            // The flag makes repeated calls harmless; managed objects are released only on the
            // Dispose path, not from the finalizer, where they may already have been finalized.
            if (m_bDisposed)
                return;

            if (bCanDisposeManaged)
            {
                if (m_command != null)
                {
                    m_command.Dispose();
                    m_command = null;
                }
                if (m_connection != null)
                {
                    // An open connection is closed before it is disposed.
                    if (EntityConnection.IsConnectionOpen(m_connection))
                        m_connection.Close();
                    m_connection.Dispose();
                    m_connection = null;
                }
            }
            m_bDisposed = true;
        }

        private void Initialize(EntityConnection connection)
        {
            // With no connection supplied, the factory creates one; its command is then shared for
            // this object's whole lifetime and set to stored procedure mode.
            if (connection == null)
                m_connection = EntityFactory.CreateConnection(true);
            else
                m_connection = connection;

            m_command = m_connection.Command;
            if (m_command != null)
                m_command.CommandType = CommandType.StoredProcedure;
        }
        #endregion
    }
}

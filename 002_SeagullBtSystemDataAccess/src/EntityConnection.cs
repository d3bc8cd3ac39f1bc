using System;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// One database connection with the command and the transaction that the entities share.
    /// Close leaves the connection open while a transaction runs, so the operations inside it stay
    /// on the transaction.
    /// </summary>
    public class EntityConnection : IDisposable
    {
        private DbConnection m_connection;
        private DbCommand m_command;
        private DbTransaction m_transaction;
        private bool m_bReusable;
        private bool m_bTestDbVersion;

        internal EntityConnection(DbConnection connection, bool bTestDbVersion, bool bReusable)
        {
            m_connection = connection;
            m_command = connection.CreateCommand();
            m_bTestDbVersion = bTestDbVersion;
            m_bReusable = bReusable;
        }

        public DbConnection Connection { get { return m_connection; } }

        public DbCommand Command { get { return m_command; } }

        public DbTransaction Transaction { get { return m_transaction; } }

        /// <summary>
        /// A reusable connection stays open between operations.
        /// </summary>
        public bool Reusable
        {
            get { return m_bReusable; }
            set { m_bReusable = value; }
        }

        public static bool IsConnectionOpen(EntityConnection connection)
        {
            return connection != null && connection.m_connection != null
                && connection.m_connection.State == ConnectionState.Open;
        }

        /// <summary>
        /// Opens the connection when closed; a failure to open is an EntityException that tells of
        /// a broken connection. The first open of a connection made to test the version checks the
        /// database's schema version.
        /// </summary>
        public void Open()
        {
            if (m_connection.State == ConnectionState.Open)
                return;

            try
            {
                m_connection.Open();
            }
            catch (Exception e)
            {
                EntityException broken = new EntityException(string.Empty, string.Empty,
                    string.Format(BtStringResources.BtStrings.IDS_CANNOT_CONNECT_TO, m_connection.Database), e);
                broken.ConnectionBroken = true;
                throw broken;
            }

            if (m_bTestDbVersion)
            {
                m_bTestDbVersion = false;
                DbSchemaVersion.CheckVersion(m_connection);
            }
        }

        public void Close()
        {
            if (m_transaction == null && m_connection.State != ConnectionState.Closed)
                m_connection.Close();
        }

        public void ChangeDatabase(string databaseName)
        {
            Open();
            m_connection.ChangeDatabase(databaseName);
        }

        public void BeginTransaction()
        {
            Open();
            m_transaction = m_connection.BeginTransaction();
            m_command.Transaction = m_transaction;
        }

        public void CommitTransaction()
        {
            if (m_transaction == null)
                return;
            try
            {
                m_transaction.Commit();
            }
            finally
            {
                EndTransaction();
            }
        }

        public void RollbackTransaction()
        {
            if (m_transaction == null)
                return;
            try
            {
                m_transaction.Rollback();
            }
            catch (Exception)
            {
                // The server may have rolled back already (a broken connection or a deadlock).
            }
            finally
            {
                EndTransaction();
            }
        }

        private void EndTransaction()
        {
            m_transaction.Dispose();
            m_transaction = null;
            m_command.Transaction = null;
            if (!m_bReusable)
                Close();
        }

        public void Dispose()
        {
            if (m_connection == null)
                return;

            RollbackTransaction();
            m_command.Dispose();
            m_connection.Dispose();
        }
    }
}

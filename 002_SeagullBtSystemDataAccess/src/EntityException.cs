using System;
using System.Data.SqlClient;
using Seagull.BtSystem.DataAccess.SqlClient;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// A failed database operation: the table and the SQL it ran, whether the connection is lost and
    /// whether the failure may be logged to the database.
    /// </summary>
    [Serializable]
    public class EntityException : Exception
    {
        private string m_sTable = string.Empty;
        private string m_sSql = string.Empty;
        private bool m_bConnectionBroken;
        private bool m_bLogToDb = true;

        public EntityException(string table, string sql, string message, Exception inner) : base(message, inner)
        {
            m_sTable = table;
            m_sSql = sql;
            m_bConnectionBroken = IsConnectionBroken(inner);
        }

        public EntityException(string message, Exception inner) : this(string.Empty, string.Empty, message, inner)
        {
        }

        public EntityException(bool bTraceToDb, string message, Exception inner) : this(message, inner)
        {
            m_bLogToDb = bTraceToDb;
        }

        protected EntityException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            m_sTable = info.GetString("Table");
            m_sSql = info.GetString("Sql");
            m_bConnectionBroken = info.GetBoolean("ConnectionBroken");
            m_bLogToDb = info.GetBoolean("LogToDb");
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Table", m_sTable);
            info.AddValue("Sql", m_sSql);
            info.AddValue("ConnectionBroken", m_bConnectionBroken);
            info.AddValue("LogToDb", m_bLogToDb);
        }

        public string Table { get { return m_sTable; } }

        public string Sql { get { return m_sSql; } }

        public bool ConnectionBroken
        {
            get { return m_bConnectionBroken; }
            set { m_bConnectionBroken = value; }
        }

        /// <summary>
        /// True when the exception or one it wraps tells of a lost or refused connection.
        /// </summary>
        public static bool IsConnectionBroken(Exception e)
        {
            for (; e != null; e = e.InnerException)
            {
                EntityException ee = e as EntityException;
                if (ee != null && ee.ConnectionBroken)
                    return true;

                SqlException se = e as SqlException;
                if (se != null && SQLServerError.IsNoConnectionError(se.Number))
                    return true;
            }
            return false;
        }

        public static bool IsSameSqlException(Exception e1, Exception e2)
        {
            SqlException s1 = FindSqlException(e1);
            SqlException s2 = FindSqlException(e2);

            if (s1 == null || s2 == null)
                return false;

            return s1.Number == s2.Number && s1.Message == s2.Message;
        }

        /// <summary>
        /// False when the exception or one it wraps was raised with bTraceToDb false.
        /// </summary>
        public static bool IsLogToDb(Exception e)
        {
            for (; e != null; e = e.InnerException)
            {
                EntityException ee = e as EntityException;
                if (ee != null && !ee.m_bLogToDb)
                    return false;
            }
            return true;
        }

        public static bool IsDuplicateRecord(Exception e)
        {
            SqlException se = FindSqlException(e);
            return se != null && SQLServerError.IsDuplicateError(se.Number);
        }

        internal static SqlException FindSqlException(Exception e)
        {
            for (; e != null; e = e.InnerException)
                if (e is SqlException)
                    return (SqlException)e;
            return null;
        }
    }

    /// <summary>
    /// The database's schema version is not the one this code expects.
    /// </summary>
    [Serializable]
    public class DbSchemaVersionException : Exception
    {
        public DbSchemaVersionException(string message) : base(message)
        {
        }

        protected DbSchemaVersionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}

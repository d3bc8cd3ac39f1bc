/*
 * Holds connection settings behind one lazily created provider object, with the connection string
 * read and written through the lock helpers of its base class. Derived providers supply the
 * database and instance names, build connection strings for a given database, and fill in their
 * defaults while being constructed.
 */
using System;
using Seagull.BtSystem.DataAccess.SqlClient;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Connection information for a provider
    /// </summary>
    public abstract class DbProviderProperties : RwLock
    {
        #region Member vars

        protected string m_connectionString = string.Empty;
        protected bool m_useDefaultDatabase = true;

        private static DbProviderProperties s_instance;

        #endregion

        #region Constructors
        protected DbProviderProperties()
        {
            // SetDefaultConnection runs from this base constructor, so a derived override runs
            // after the derived class's field initializers but before the body of its own
            // constructor.
            SetDefaultConnection();
        }
        #endregion

        #region Implementation
        public static DbProviderProperties Instance
        {
            get
            {
                // Created on first read by resolving the SQL Server subclass by its full name;
                // Type.GetType given no assembly name searches only the calling assembly and the
                // core library.
                if (s_instance == null)
                    s_instance = (DbProviderProperties)Activator.CreateInstance(
                        Type.GetType("Seagull.BtSystem.DataAccess.SqlClient.DbProviderPropertiesSQL"));

                return s_instance;
            }
        }
        #endregion

        #region Public properties

        public abstract string DatabaseName { get; }

        public abstract string InstanceName { get; }

        public string ConnectionString
        {
            get
            {
                return GetValueWithLock(m_connectionString);
            }
            set
            {
                SetValueWithLock(ref m_connectionString, value);
            }
        }

        #endregion

        #region Public methods

        public abstract string ConnectionStringForDatabase(string sDatabaseName);

        protected abstract void SetDefaultConnection();

        #endregion
    }
}

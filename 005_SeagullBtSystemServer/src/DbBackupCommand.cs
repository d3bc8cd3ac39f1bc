/*
 * Runs a database backup through the [dbo].[SpBackupDatabase] stored procedure and reports its
 * integer result. The caller sets the database, either directly or through AssignConnectionString,
 * which also stores the connection string used for the call. The caller also sets a device path
 * and the tape and differential flags, then calls Execute. Execute falls back to a provider-wide
 * database name when none is set, can stamp the device file name with the current time so each
 * backup gets a new file, and deletes any file already at the final path. It then passes four
 * inputs and one output to the procedure, and succeeds only when the @result output comes back
 * greater than zero.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;

using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
    internal class DbBackupCommand : BaseDbCommand
    {
        private bool m_bIsTape;
        private bool m_bIsDifferential;

        /// <summary>
        /// Read-only here; the value is filled by AssignConnectionString, and Execute opens the
        /// procedure with it.
        /// </summary>
        public string ConnectionString
        {
            get { return m_sConnectionStr; }
        }

        public string DatabaseName
        {
            get { return m_sDatabase; }
            set { m_sDatabase = value; }
        }

        public string DeviceName
        {
            get { return m_sDevice; }
            set { m_sDevice = value; }
        }

        public bool IsTape
        {
            get { return m_bIsTape; }
            set { m_bIsTape = value; }
        }

        public bool IsDifferential
        {
            get { return m_bIsDifferential; }
            set { m_bIsDifferential = value; }
        }

        /// <summary>
        /// When true, which is the default, Execute appends a time stamp to the device file name;
        /// when false the device path is used as given and any file already there is deleted first.
        /// </summary>
        public bool FileSerialized
        {
            get { return m_bFileSerialized; }
            set { m_bFileSerialized = value; }
        }

        public int Result
        {
            get { return m_result; }
        }

        private string m_sConnectionStr = string.Empty;
        private string m_sDatabase = string.Empty;
        private string m_sDevice = string.Empty;
        private bool m_bFileSerialized = true;
        private int m_result = -1;

        public DbBackupCommand()
            : base("[dbo].[SpBackupDatabase]")
        {
        }

        // implicit method param: m_sConnectionStr, m_sDatabase + m_sDevice
        public override bool Execute()
        {
            InitDefaultDatabaseName();
            // Execute fails without touching the database when no database name can be found
            // (property, connection string or provider default) or when no device path is set.
            if (string.IsNullOrEmpty(m_sDatabase))
                return false;
            if (string.IsNullOrEmpty(m_sDevice))
                return false;
            string sDevice = m_sDevice;

            // serialized file: append a time stamp to the file name
            if (m_bFileSerialized == true)
            {
                string sDir = Path.GetDirectoryName(m_sDevice);
                string sFileName = Path.GetFileNameWithoutExtension(m_sDevice);
                string sExtension = Path.GetExtension(m_sDevice);
                int iCount = 0;
                // At most seven names are tried. The first pass does not sleep; each later pass
                // waits one second so the seconds-resolution stamp changes. The loop stops once a
                // name is free or the count reaches seven. For a device path ending in db.bak, the
                // result is the same directory with db, then a yyyy.MM.dd.HH.mm.ss stamp in
                // invariant culture, then .bak.
                do
                {
                    if (iCount++ > 0)
                    {
                        // give the OS time to resolve - in this case
                        // more than 1 backup per second is sure mean backup failed
                        System.Threading.Thread.Sleep(1000);
                    }
                    sDevice = sDir + @"\" + sFileName
                        + DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss",
                        DateTimeFormatInfo.InvariantInfo) + sExtension;
                }
                while (File.Exists(sDevice) && iCount < 7);
            }
            // Runs in both naming modes: a stamped name still taken after seven tries, or a fixed
            // device path, is removed so the procedure writes a fresh file.
            if (File.Exists(sDevice))
            {
                File.Delete(sDevice);
            }

            // now, make the call.
            using (DbStoredProcedure dbpBackup = new DbStoredProcedure(m_sConnectionStr, false, false))
            {
                // The check after the procedure runs expects @result to be the fifth and last
                // parameter, so the order of the Add calls below matters.
                InitializeProcedure(dbpBackup);

                // Add the databaseName parameter
                DbParameter paramDbName = dbpBackup.CreateParameter(cnsDbNameParam,
                    ParameterDirection.Input);
                paramDbName.Value = m_sDatabase;
                dbpBackup.Parameters.Add(paramDbName);

                // Add the deviceName parameter
                DbParameter paramDeviceName = dbpBackup.CreateParameter(cnsDeviceNameParam,
                    ParameterDirection.Input);
                paramDeviceName.Value = sDevice;
                dbpBackup.Parameters.Add(paramDeviceName);

                // Add the tape parameter
                DbParameter paramUseTape = dbpBackup.CreateParameter(cnsUseTapeParam,
                    ParameterDirection.Input);
                paramUseTape.Value = m_bIsTape ? 1 : 0;
                dbpBackup.Parameters.Add(paramUseTape);

                // Add the differential parameter
                DbParameter paramDifferential = dbpBackup.CreateParameter(cnsDifferentialParam,
                    ParameterDirection.Input);
                paramDifferential.Value = m_bIsDifferential ? 1 : 0;
                dbpBackup.Parameters.Add(paramDifferential);

                // Add the result parameter
                DbParameter paramResult = dbpBackup.CreateParameter(cnsResultParam,
                    ParameterDirection.Output);
                paramResult.DbType = DbType.Int32;
                dbpBackup.Parameters.Add(paramResult);

                dbpBackup.Execute();

                // Reads the last parameter, which is taken as @result only when exactly five
                // parameters are present; a null or DBNull output leaves Result at its earlier
                // value.
                int param = dbpBackup.Parameters.Count - 1;
                if ((param == 4) && dbpBackup.Parameters[param].Value != null
                    && !Convert.IsDBNull(dbpBackup.Parameters[param].Value))
                {
                    m_result = int.Parse(dbpBackup.Parameters[param].Value.ToString());
                }
            }
            return m_result > 0;
        }

        /// <summary>
        /// Stores the connection string even when it is null or empty, then returns true only if it
        /// parses and names an initial catalog, which becomes the database to back up. A string
        /// that fails to parse or has no catalog leaves any earlier DatabaseName in place and
        /// returns false.
        /// </summary>
        public bool AssignConnectionString(string sConnection)
        {
            // store our connection string.
            m_sConnectionStr = sConnection;

            if (string.IsNullOrEmpty(sConnection))
                return false;

            // create a reusable reference for translating connection string parameters.
            DbConnectionStringBuilder dbcsb = new DbConnectionStringBuilder();
            bool bIsOK = false;

            // figure out what our configured database is.
            try
            {
                dbcsb.ConnectionString = sConnection;
                // DbConnectionStringBuilder matches keys without regard to case, so Initial
                // Catalog in any casing is found; a Database key is not looked for.
                if (dbcsb.ContainsKey(cnsDatabaseName))
                {
                    m_sDatabase = dbcsb[cnsDatabaseName] as string;
                    bIsOK = true;
                }
            }
            catch
            {
                // OK - just swallow if we can't get it.
            }

            return bIsOK;
        }

        // we need the actual database name specified in the connection string
        // this method will be deferred until we try to create the DB
        private bool InitDefaultDatabaseName()
        {
            // The provider-wide name is used only when nothing was set or read from the connection
            // string, so a non-empty DatabaseName is kept.
            if (string.IsNullOrEmpty(m_sDatabase))
            {
                m_sDatabase = DbProviderProperties.Instance.DatabaseName;
            }
            return !string.IsNullOrEmpty(m_sDatabase);
        }

        static readonly string cnsDbNameParam = "@databaseName";
        static readonly string cnsDeviceNameParam = "@deviceName";
        static readonly string cnsUseTapeParam = "@bUseTape";
        static readonly string cnsDifferentialParam = "@bDifferential";
        static readonly string cnsResultParam = "@result";

        static readonly string cnsDatabaseName = "initial catalog";
    }
}

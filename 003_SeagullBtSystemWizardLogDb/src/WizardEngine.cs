namespace Seagull.BtSystem.Wizard.LogDb
{
    #region Namespaces

    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;

    using Seagull.BtSystem;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Data.SqlClient;
    using Seagull.BtSystem.Client;
    using Seagull.BtSystem.Support;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.UI;
    using Seagull.BtSystem.Network;
    using System.Globalization;
    using Seagull.BtSystem.Wizard.LogDb.Common;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;


    #endregion

    /// <summary>
    /// WizardEngine, engine for wizard running
    /// </summary>
    internal class WizardEngine
    {
        #region Constants

        private const int cnDefaultRecordAge = 15;

		// Store the maintenance settings we get from the service. If not specified we use default values
		private int m_recordAgeDays = -1;

        #endregion

        #region Private Data Members

        private static WizardEngine m_Instance;

        private WizardConfiguration m_config;
        private Logger m_Logger;

        private ServiceClientHelper m_helper = null;
        private int m_expectedSchemaVersion = 0;
        private int m_currentSchemaVersion = 0;

        private List<string> m_sqlInstances = new List<string>();
        private MsSqlSearcher m_sqlSearcher = null;
        private DataSourceNameHelper m_nameHelper = new DataSourceNameHelper();

        // When this is set we will search the instances/databases even if we already have done so
        private bool m_bEnumerationNeeded = true;

        #endregion

        #region Constructors

        static WizardEngine()
        {
            m_Instance = new WizardEngine();
        }

        protected WizardEngine()
        {
            m_config = WizardConfiguration.Instance;
            m_Logger = Logger.Instance;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The single engine instance
        /// </summary>
        public static WizardEngine Instance
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Expected Schema Version reported by the service
        /// </summary>
        /// <value>The expected schema version.</value>
        public int ExpectedSchemaVersion
        {
            get
            {
                return m_expectedSchemaVersion;
            }
        }

        /// <summary>
        /// Current Schema Version of the selected database
        /// </summary>
        /// <value>The current schema version.</value>
        public int CurrentSchemaVersion
        {
            get
            {
                return m_currentSchemaVersion;
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Set up the UI culture of the wizard
        /// </summary>
        /// <param name="sName">Culture name, or empty to use the registry setting</param>
        public void InitializeLanguage(string sName)
        {
            try
            {
                CultureInfo culture = null;
                if (string.IsNullOrEmpty(sName))
                {
                    culture = UiHelper.ReadRegistryLanguagePath();
                }
                else
                {
                    culture = new CultureInfo(sName);
                }

                if (culture != null)
                {
                    m_config.UICulture = culture;
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
            }
            catch
            {
            }
            finally
            {
                if (m_config.UICulture == null)
                {
                    m_config.UICulture = Thread.CurrentThread.CurrentUICulture;
                }

                BtStrings.Culture = m_config.UICulture;
                Resources.Culture = m_config.UICulture;
            }
        }

        /// <summary>
        /// Set up the log file the wizard writes to
        /// </summary>
        /// <param name="sLogFileName">Log file name, or empty to use the default name</param>
        public void InitializeLogFileName(string sLogFileName)
        {
            if (string.IsNullOrEmpty(sLogFileName))
            {
                sLogFileName = BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME + "_" + Environment.UserDomainName + "_" + Environment.UserName;
            }

            // No folder given -> use the default log folder
            if (sLogFileName.IndexOf(Path.DirectorySeparatorChar) < 0)
            {
                sLogFileName = string.Concat(WizardConfiguration.DefaultLogPath, Path.DirectorySeparatorChar, sLogFileName);
            }

            string sLogDirectory = Path.GetDirectoryName(sLogFileName);
            if (!Directory.Exists(sLogDirectory))
            {
                Directory.CreateDirectory(sLogDirectory);
            }

            m_Logger.OnWriteEntry += m_Logger.GetLogFileDelegator(sLogFileName);
        }

        /// <summary>
        /// Release the service connection and the instance search
        /// </summary>
        public void Shutdown()
        {
            DisconnectFromBss();

            if (m_sqlSearcher != null)
            {
                m_sqlSearcher.Dispose();
                m_sqlSearcher = null;
            }
        }

        /// <summary>
        /// Find a string in a list
        /// </summary>
        /// <param name="items">The list to search</param>
        /// <param name="toFind">The string to find</param>
        /// <param name="bIgnoreCase">Whether to ignore the case</param>
        /// <returns>The matching item, or null if none matches</returns>
        public static string FindString(List<string> items, string toFind, bool bIgnoreCase)
        {
            if (items == null || items.Count == 0)
            {
                return null;
            }

            foreach (string item in items)
            {
                if (Utils.EqualInvariantCulture(item, toFind, bIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Connect to the service we are setting up
        /// Remark, it returns false if we can't connect to the service
        /// </summary>
        /// <returns>True if we connect to the service</returns>
        internal bool ConnectToBss()
        {
            bool bIsConnected = false;
            bool bIsConnectionSameTarget = false;

            string sLogBssErrors = string.Empty;

            m_Logger.Verbose(String.Format(LogStrings.IDS_CONNECTING, LogStrings.IDS_DATASERVICE_NAME));
            try
            {
                m_helper = new ServiceClientHelper();

                // Point the helper at the selected service host
                if (!m_helper.Host.Equals(m_config.BssHost))
                {
                    m_helper.Host = m_config.BssHost;
                    m_helper.DataServiceConnection = null;
                    bIsConnectionSameTarget = false;
                }

                // A connection is present here only if the constructor gave the helper one already
                // aimed at the selected host, because a host change cleared it above.
                if (!bIsConnectionSameTarget && m_helper.DataServiceConnection != null)
                {
                    bIsConnectionSameTarget = true;
                    m_Logger.Verbose(String.Format(LogStrings.IDS_CONNECTING, m_config.BssHost.GetFullName()));
                }

                bIsConnected = m_helper.Connect();
                // A connection counts only if the service also returns its options; a host that
                // accepts the connection but returns null options is treated as not connected.
                bIsConnected = bIsConnected && m_helper.DataServiceConnection.GetDataServiceOptions(false, -1, true) != null;
            }
            catch (System.Exception e)
            {
                bIsConnected = false;
                sLogBssErrors = e.Message;
            }

            if (bIsConnected)
            {
                m_Logger.Verbose(String.Format(LogStrings.IDS_IS_CONNECTED, LogStrings.IDS_DATASERVICE_NAME, m_config.BssHost.GetFullName()));
            }
            else
            {
                m_Logger.Verbose(String.Format(LogStrings.IDS_IS_NOT_CONNECTED, LogStrings.IDS_DATASERVICE_NAME, sLogBssErrors));
            }

            return bIsConnected;
        }

        /// <summary>
        /// Disconnect from the selected service host
        /// </summary>
        internal void DisconnectFromBss()
        {
            // Disconnect from the Data Service
            try
            {
                // Throws if ConnectToBss was never called, since the helper is then null; the
                // empty catch swallows that.
                if (m_helper.DataServiceConnection != null)
                {
					m_helper.DataServiceConnection.Disconnect();
				}

                m_Logger.Verbose(String.Format(LogStrings.IDS_SERVICE_CLIENT_IS_DISCONNECTED, LogStrings.IDS_DATASERVICE_NAME));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Load the current settings from the service
        /// </summary>
        internal bool LoadBssSettings()
        {
            bool bLoaded = false;

            try
            {
                // Keep the maintenance plan the service currently has
                DataServiceMaintenance maintenance = new DataServiceMaintenance();
                // Task 0 is the only maintenance task this wizard reads or writes.
                DataServiceMaintenanceTasksTask task = m_helper.GetTask(0) as DataServiceMaintenanceTasksTask;
                if (task != null)
                {
                    maintenance.Enable = m_helper.MaintenanceEnabled;
                    maintenance.Tasks = new DataServiceMaintenanceTasksTask[] { task };
                    m_config.BssMaintenance = maintenance;

                    // A fresh object is needed so the default plan set below does not overwrite
                    // the plan just stored as the service's current one.
                    maintenance = new DataServiceMaintenance();
                }

			    // Set up the default maintenance plan
                task = m_helper.GetDefaultMaintenanceTask();
                // The default plan is always enabled, whatever the service currently has.
                maintenance.Enable = true;
                maintenance.Tasks = new DataServiceMaintenanceTasksTask[] { task };
			    m_config.MaintenanceSettings = maintenance;

                if (m_helper.Settings != null)
                {
                    m_config.BssSystemDbIsSetup = m_helper.SystemDbIsSetup;
                }

                // No database set up on the service yet
                if (m_helper.Settings == null || !m_config.BssSystemDbIsSetup)
                {
                    m_Logger.Verbose(String.Format(LogStrings.IDS_NO_CONNECT_INFO));
                    // Having no database on the service yet is a normal first run, so it counts as
                    // loaded.
                    return true;
                }

                string sConnectionString = m_helper.GetConnectionString();
                if (string.IsNullOrEmpty(sConnectionString))
                {
                    return true;
                }

                if (m_config.ParseBssConnectionString(sConnectionString))
                {
                    // A database already set on the service means an existing SQL instance is
                    // used, so no new instance is installed.
                    m_config.InstallNewSqlInstance = false;
                }

                m_Logger.Verbose(String.Format(LogStrings.IDS_CONNECTION_STRING, SqlServerHelper.HidePassword(sConnectionString)));

                m_config.ExistingDataSourceName = m_config.BssDataSourceName;

                if (!string.IsNullOrEmpty(m_config.BssDatabase))
                {
                    if (!m_config.IsValidDatabaseName(m_config.BssDatabase))
                    {
                        // In passive mode this throws out of the try and is swallowed by the empty
                        // catch, so the method returns false.
                        InitializationError(SeagullMessage.MsgNum.InvalidDatabaseName, m_config.BssDatabase, BtStrings.IDS_DATASERVICE);
                    }
                    else
                    {
                        m_config.ExistingDatabaseName = m_config.BssDatabase;
                    }
                }

                bLoaded = true;
            }
            catch
            {
            }

            return bLoaded;
        }

        /// <summary>
        /// Check if we can connect to the selected database
        /// </summary>
        /// <returns>Returns true if the Data Service can connect to the database</returns>
        internal bool TestDatabaseConnection()
        {
            // Cleared first so a failed test never leaves an earlier success in place.
            m_config.DatabaseServerConnected = false;

            WizardFactory factory = WizardFactory.Instance;
            if (factory.Container != null)
            {
                factory.Container.EnableVisibleMessages(false);
            }

            string result = m_helper.TestDatabaseConnection(m_config.GetConnectionString(false));
            // The service returns "True" when it connects; any other text is the error message
            // logged below.
            m_config.DatabaseServerConnected = Utils.EqualInvariantCultureIgnoreCase(result, Boolean.TrueString);

            if (factory.Container != null)
            {
                factory.Container.EnableVisibleMessages(true);
            }

            if(m_config.DatabaseServerConnected)
            {
                    m_Logger.Verbose(String.Format(LogStrings.IDS_TESTDB_CONNECTED, m_config.ExistingDataSourceName));
            }
            else
            {
                m_Logger.Verbose(String.Format(LogStrings.IDS_IS_NOT_CONNECTED, m_config.ExistingDataSourceName, result));
            }

            return m_config.DatabaseServerConnected;
        }

        /// <summary>
        /// Check if the database has to be upgraded
        /// </summary>
        /// <returns>True if the database needs to be upgraded</returns>
        internal bool DatabaseUpgradeRequired()
        {
            bool bUpgradeRequired = false;

            // no connection with Data Service
            if (m_helper == null)
            {
                return false;
            }

            // No database provided to connect to
            
            string sConnectionString = m_config.GetConnectionString(true);
            if (string.IsNullOrEmpty(sConnectionString))
            {
                return false;
            }

            // Get the version of the edition
            m_expectedSchemaVersion = m_helper.ExpectedSchemaVersion();

            m_currentSchemaVersion = 0;
            try
            {
                // Forced, so the versions reflect the database now selected, not an earlier
                // search.
                EnumerateDatabases(true);

                if (m_config.DSDatabaseVersions != null && m_config.DSDatabaseVersions.Count > 0)
                {
                    // Indexing the dictionary throws if the selected database is not in it; the
                    // catch then keeps the version at 0.
                    m_currentSchemaVersion = m_config.DSDatabaseVersions[m_config.ExistingDatabaseName];
                }
            }
            catch
            {
            }

            // Whether to offer the upgrade wizard page?
            bUpgradeRequired = m_helper.IsDbUpgradeRequired(sConnectionString);

            if (bUpgradeRequired)
            {
                // Normal
                m_Logger.Verbose(String.Format(LogStrings.IDS_WIZARD_VERSION_IS_NEWER, m_expectedSchemaVersion, m_currentSchemaVersion));
            }
            else
            {
                // Remark, we log bizarre case here
                m_Logger.Verbose(String.Format(LogStrings.IDS_DATABASE_VERSION_IS_NEWER, m_currentSchemaVersion, m_expectedSchemaVersion));
            }

            return bUpgradeRequired;
        }

        /// <summary>
        /// Set SQL connection string on Service level and test it
        /// Remark: normally during the Wizard flow, the database connection or
        /// setup operations have been carried out, and we consider them a better logical point to
        /// carry the validation on the database.
        /// This function is supplemented to test database accessibility if such tests failed.
        /// </summary>
        /// <param name="bConnected">On return, whether the service could connect to the database server</param>
        /// <returns>True if the connection has been validated</returns>
        internal bool ValidateDatabase(out bool bConnected)
        {
            bool bValidated = true;
            bConnected = true;

            try
            {
                string sConnectionString = m_config.GetConnectionString(true);
                // Hands the string to the service before the access test, so the service holds the
                // new database even if the test fails.
                bValidated = m_helper.SetConnectionString(sConnectionString);

                m_Logger.Verbose(String.Format(LogStrings.IDS_CONNECTION_STRING, SqlServerHelper.HidePassword(sConnectionString)));

                if (bValidated)
                {
                    m_Logger.Verbose(LogStrings.IDS_SERVICE_IS_ACCESS);

                    /* server may be connected to a database other than those forwarded 
                         * for a sanity check so we call this function to reconnect */
                    bValidated = m_helper.TestDbAccess(sConnectionString, out bConnected);
                }
            }
            catch
            {
                bValidated = false;
            }

            if (bValidated)
            {
                m_Logger.Verbose(Resources.IDS_WIZARD_VALIDATED);
            }

            return bValidated;
        }

        /// <summary>
        /// Configure the system service (General Settings, Maintenance Plans)
        /// </summary>
        /// <returns>True if succeed</returns>
        internal bool ConfigureSystemService()
        {
            ProgressReporter progressReporter = ProgressReporter.Instance;
            bool bSuccess = true;

            m_Logger.Verbose(String.Format(LogStrings.IDS_SUBMITTING_TO_SERVICE, LogStrings.IDS_DATASERVICE_NAME));
            try
            {
                // Maintenance plans are only set up for local Sql servers
                if (DataSourceNameHelper.IsLocalSQLServer(m_config.FinalDataSourceServerName) && !m_config.UpgradeOnlyMode)
                {
                    DataServiceMaintenance maintenance = m_config.GetActiveMaintenance();
                    bool bMaintenanceEnabled = maintenance.Enable;
                    m_helper.MaintenanceEnabled = bMaintenanceEnabled;

                    if (bMaintenanceEnabled && maintenance.Tasks != null)
                    {
                        // Only the first task is sent, matching the single task read in
                        // LoadBssSettings.
                        bSuccess = m_helper.SetTask(0, maintenance.Tasks[0]);
                        m_Logger.Verbose(LogStrings.IDS_MAINTENANCE_ENABLED);
                    }
                    else
                    {
                        m_Logger.Verbose(LogStrings.IDS_MAINTENANCE_DISABLED);
                    }

                    if (maintenance.Tasks != null)
                    {
                        m_Logger.Verbose(String.Format(LogStrings.IDS_MAINTENANCE_HAS_TASKS, maintenance.Tasks.Length));
                        if (maintenance.Tasks[0].Actions != null)
                        {
                            m_Logger.Verbose(String.Format(LogStrings.IDS_MAINTENANCE_HAS_ACTIONS, maintenance.Tasks[0].Actions.Length));
                        }
                    }
                }

                // A failed task update stops here, before the database is marked as set up on the
                // service.
                if (!bSuccess)
                {
                    return bSuccess;
                }

                // Marked as set up before submitting, so the flag goes out with the properties
                // below.
                m_helper.Settings.SystemDbIsSetup = true;
                m_config.BssSystemDbIsSetup = true;

                bSuccess = m_helper.SubmitServiceProperties();
                if (bSuccess)
                {
                    // Let the service pick up the new maintenance plans
                    if (m_helper.MaintenanceEnabled && m_helper.DataServiceConnection != null)
                    {
                        Exception refreshError = null;
                        // Failure to refresh is logged but does not fail the setup, since the
                        // properties were already submitted.
                        m_helper.DataServiceConnection.RefreshMaintanancePlans(out refreshError);
                        if (refreshError != null)
                        {
                            m_Logger.Error(BtStrings.IDS_ERROR, refreshError.Message);
                        }
                    }

                    m_Logger.Verbose(String.Format(LogStrings.IDS_SERVICE_IS_CONFIGURED, LogStrings.IDS_DATASERVICE_NAME));
                }
            }
            catch (Exception e)
            {
                m_Logger.Error(BtStrings.IDS_ERROR, e.Message);
                progressReporter.IncreaseProgressBy(1, e.Message);
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Get the current record age in days
        /// </summary>
        /// <returns>Days</returns>
        internal int GetDefaultRecordAgeDays()
        {
            // First try to retrieve the last value we retrieved from the service
            if (m_recordAgeDays != -1)
            {
                return m_recordAgeDays;
            }

            // No helper -> return the default
            if (m_helper == null)
            {
                return cnDefaultRecordAge;
            }

            // If the service connection cannot be made -> return the default
            DataServiceMaintenanceTasksTask task = m_helper.GetDefaultMaintenanceTask();
            if (task == null)
            {
                return cnDefaultRecordAge;
            }

            // store the value
            m_recordAgeDays = task.OlderThan;

            return m_recordAgeDays;
        }

        /// <summary>
        /// Gets the Sql instances.
        /// </summary>
        /// <value>The Sql instances.</value>
        internal List<string> SqlInstances
        {
            get
            {
                // Copied under the lock because the search callback adds to this list from another
                // thread.
                lock (m_sqlInstances)
                {
                    List<string> instances = new List<string>(m_sqlInstances);
                    return instances;
                }
            }
        }

        /// <summary>
        /// Define whether the role of the the search is in high demand, 
        /// and the result need to be updated
        /// Remark, currently this is set to true when the current "selected" sql instance is changed 
        /// Calling StartSqlInstanceSearch can reset EnumerationNeeded
        /// </summary>
        internal bool EnumerationNeeded
        {
            set
            {
                m_bEnumerationNeeded = value;
            }
        }

        /// <summary>
        /// Download SQLExpress form MS website
        /// </summary>
        internal void DownloadSQLExpress()
        {
            string sUrl = string.Format(BtStrings.IDS_SQLEXPRESS_REDIRECT_URL,
                string.Format("{0}.{1}.{2}", BarTenderLicensingRegistryInfo.GetMajorVersion(), BarTenderLicensingRegistryInfo.GetMinorVersion(), BarTenderLicensingRegistryInfo.GetBuildNumber()),
                m_config.UICulture.Name);

            try
            {
                m_Logger.Verbose(String.Format(LogStrings.IDS_NAVIGATE_TO, sUrl));
                Process.Start(sUrl);
            }
            catch
            {
                // Hide this error, may not have available browser
            }
        }

        /// <summary>
        /// Pre install check for SQLExpress installation
        /// </summary>
        /// <returns>True if all prerequisities are ok for SQL installation</returns>
        internal bool TestSqlPrerequisites()
        {
            string errorMessage = string.Empty;

            m_Logger.Verbose(String.Format(LogStrings.IDS_INSTALLING_LOCAL_INSTANCE, m_config.BssHost.GetFullName()));

            if (!SqlServerHelper.IsOSCompatible(out errorMessage))
            {
				m_Logger.Error(SeagullMessage.MsgNum.SqlOsIncompatible, new string[] { errorMessage, BtStrings.IDS_SYSTEM_DATABASE_WIZARD_FULLNAME });
                return false;
            }

            // Major 5, minor 0 is the only version this extra check runs for.
            bool bTranscendOs = Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0;

            // This validation should be done to older Windows versions
            if (bTranscendOs && !SqlServerHelper.IsMdacCompatible())
            {
				m_Logger.Error(SeagullMessage.MsgNum.MdacIncompatible, new string[] { BtStrings.IDS_SYSTEM_DATABASE_WIZARD_FULLNAME });
                return false;
            }

            // Verify that we have a SqlInstaller (It could be missing from the release)
            if (!File.Exists(m_config.SqlInstallerPath))
            {
                m_Logger.Error(SeagullMessage.MsgNum.InstallerMissing, new string[] { BtStrings.IDS_SQLEXPRS, m_config.NewDataSourceInstanceName, m_config.SqlInstallerPath });
                return false;
            }

            return true;
        }

        /// <summary>
        /// Install SQLExpress
        /// </summary>
        internal void InstallSqlExpress()
        {
            // The instance name is quoted on the command line, so it must not contain quotes
            string sInstanceName = m_config.NewDataSourceInstanceName;
            if (sInstanceName != null)
            {
                // Quotes are removed because the name is placed in quotes on the installer's
                // command line.
                sInstanceName = sInstanceName.Replace("\"", string.Empty);
            }

            string sSqlCommand = string.Format("{0} INSTANCENAME=\"{1}\" ADDLOCAL=SQL_Engine,SQL_Data_Files,SQL_Replication ADDUSERASADMIN=1 DISABLENETWORKPROTOCOLS={2}",
                m_config.SilentMode ? "/qn" : "/qb",
                sInstanceName,
                m_config.AllowRemoteSqlConnections ? 0 : 1);

            ProcessStartInfo oSqlProcessInfo = new ProcessStartInfo(m_config.SqlInstallerPath, sSqlCommand);

            Exception failedReason = null;

            m_Logger.Verbose(String.Format(LogStrings.IDS_LAUNCHING, m_config.SqlInstallerPath, sSqlCommand));

            oSqlProcessInfo.UseShellExecute = false;    // So we don't have the minimize the wizard
            oSqlProcessInfo.CreateNoWindow = true;

            int nExitCode = AppLauncher.Start(oSqlProcessInfo, 0, out failedReason);

            // The log is copied only for a positive exit code; zero or a negative code skips it.
            if (nExitCode > 0)
            {
                // Extract the installation log and place it in the Wziard log (Even on success)
                CaptureSqlInstallLog();
            }
        }

        /// <summary>
        /// Checks whether a sql instance with a given name exists on the local machine
        /// </summary>
        /// <param name="sInstanceName"></param>
        /// <returns></returns>
        internal bool LocalSqlInstanceExists(string sInstanceName)
        {
            MsSqlSearcher sqlSearcher = new MsSqlSearcher();

            List<string> instanceList = sqlSearcher.SearchLocalInstances();
            if (instanceList == null || instanceList.Count == 0)
            {
                return false;
            }

            // The match ignores case, since instance names are compared without it everywhere else
            // here.
            return !string.IsNullOrEmpty(FindString(instanceList, sInstanceName, true));
        }

        /// <summary>
        /// Start Sql Server instance search
        /// </summary>
        internal void StartSqlInstanceSearch()
        {
            // Only one search runs; later calls keep the current search and its results.
            if (m_sqlSearcher != null)
            {
                return;
            }

            m_sqlSearcher = new MsSqlSearcher();
            m_sqlSearcher.OnServerDetected += new DelegateServerName(OnServerDetected);
            m_sqlSearcher.StartSearch();
        }

        /// <summary>
        /// Refresh Sql Server instance search
        /// </summary>
        internal void RefreshSqlInstanceSearch()
        {
            if (m_sqlSearcher == null)
            {
                StartSqlInstanceSearch();
                return;
            }

            // Clearing and restarting share the lock, so no detected server is added between the
            // two steps.
            lock (m_sqlInstances)
            {
                m_sqlInstances.Clear();
                m_sqlSearcher.RefreshSearch();
            }
        }

        /// <summary>
        /// Detect whether the Data Service has licensed remote databases
        /// </summary>
        /// <returns></returns>
        internal bool RemoteDatabasesSupported()
        {
            bool bSupported = true;            // Assume the best

            try
            {
                // Refresh the registry values to be certain we get the new license
                BarTenderLicensingRegistryInfo.Refresh();

                // We do not permit remote database usage (i.e. no setup) if we are using an
                // 'single trigger' license. This means we have a serial number and it has an expiration date.
                if (BarTenderLicensingRegistryInfo.HasExpirationDate() || !BarTenderLicensingRegistryInfo.IsEnterprisePrintServer())
                {
                    m_Logger.Verbose(String.Format(LogStrings.IDS_REMOTE_DATABASE_EDITION_CHECK));
                    bSupported = false;
                }

            }
            catch
            {
                // Let the config continue without remote databases
                bSupported = false;
            }

            return bSupported;
        }

        /// <summary>
        /// Enumerate and setup all databases on selected sql instance
        /// </summary>
        /// <param name="bForce">if set to <c>true</c> [b force].</param>
        internal void EnumerateDatabases(bool bForce)
        {
            WizardFactory factory = WizardFactory.Instance;
            if (factory.Container != null)
            {
                factory.Container.EnableVisibleMessages(false);
            }

            // Do we have already the results?
            if (!bForce && !m_bEnumerationNeeded)
            {
                if (m_config.AllDatabases != null && m_config.AllDatabases.Count > 0)
                {
                    if (factory.Container != null)
                    {
                        factory.Container.EnableVisibleMessages(true);
                    }

                    // No need to search the server again
                    return;
                }
            }

            m_Logger.Verbose(String.Format(LogStrings.IDS_SEARCHING_EXISTING_DATABASE, LogStrings.IDS_SYSTEM_DATABASE));

            Dictionary<string, int> localDSDatabaseVersions = null;
            List<string> localDSDatabases = null;
            Dictionary<string, bool> localAllDatabases = null;

            try
            {
                m_config.DatabaseServerLoginError = !SqlServerHelper.ListDatabases(m_config.GetConnectionString(false),
                    out localDSDatabaseVersions, out localDSDatabases, out localAllDatabases);
            }
            catch (DataException)
            {
                m_config.DatabaseServerLoginError = true;
            }

            // Messages are turned back on before any early return so the container is never left
            // muted.
            if (factory.Container != null)
            {
                factory.Container.EnableVisibleMessages(true);
            }

            // On login failure the earlier results stay in the configuration, and the flag stays
            // set so the next call retries.
            if (m_config.DatabaseServerLoginError)
            {
                return;
            }

            // Store the results
            m_config.DSDatabaseVersions = localDSDatabaseVersions;
            m_config.DSDatabaseNames = localDSDatabases;
            m_config.AllDatabases = localAllDatabases;

			
			
            // We have the latest information, we remove our event driven flag
            m_bEnumerationNeeded = false;

            // For local Sql servers, search in the Sql data directory for files which we don't recognize
            // as databases and hence are not listed
            if (DataSourceNameHelper.IsLocalSQLServer(m_config.ExistingDataSourceServerName))
            {
                string instanceName = m_config.ExistingDataSourceInstanceName;
                // An empty instance name means the default instance, which is searched under the
                // default service name.
                if (instanceName == string.Empty)
                {
                    instanceName = DataSourceNameHelper.MS_SQL_SERVER;
                }

                try
                {
                    string databaseName = string.Empty;

                    // This is MSSQL_SERVER. Check for database _Data files and _Log files. They have to have
                    // the instance name following the database name and before the _Data/_Log and the extension
                    string dataDir = SqlServerHelper.GetLocalInstanceDataPath(m_config.ExistingDataSourceInstanceName);
                    dataDir += "\\Data";
                    if (Directory.Exists(dataDir))
                    {
                        // The pattern only matches files named "<db>_<instance>.mdf" in the top
                        // folder; files named any other way are never picked up here.
                        string[] fileList = Directory.GetFiles(dataDir, string.Format("*_{0}.mdf", m_config.ExistingDataSourceInstanceName), SearchOption.TopDirectoryOnly);

                        foreach (string file in fileList)
                        {
                            databaseName = Path.GetFileName(file);
                            // Strips "_<instance>" plus the 4-character ".mdf" extension; e.g.
                            // "sales_SQLEXPRESS.mdf" with instance "SQLEXPRESS" (10 chars) has
                            // length 20, so 20 - 10 - 1 - 4 = 5 leaves "sales". The name is
                            // lowercased, so keys only match listed databases that are lowercase
                            // too.
                            databaseName = databaseName.Substring(0, databaseName.Length - m_config.ExistingDataSourceInstanceName.Length - 1 - 4).ToLowerInvariant();
                            // A database with both a data and a log file is added once, because
                            // the second loop skips names the first loop already added.
                            if (!localAllDatabases.ContainsKey(databaseName))
                            {
                                // Databases found only as files are added with false, so they are
                                // known by name for the wizard's checks but not flagged like the
                                // databases the server listed.
                                localAllDatabases.Add(databaseName, false);
                            }
                        }

                        fileList = Directory.GetFiles(dataDir, string.Format("*_{0}_log.ldf", m_config.ExistingDataSourceInstanceName), SearchOption.TopDirectoryOnly);

                        foreach (string file in fileList)
                        {
                            databaseName = Path.GetFileName(file);
                            // Same trimming for log files, where 8 covers "_log.ldf"; e.g.
                            // "sales_SQLEXPRESS_log.ldf" (24 chars) gives 24 - 10 - 1 - 8 = 5,
                            // "sales".
                            databaseName = databaseName.Substring(0, databaseName.Length - m_config.ExistingDataSourceInstanceName.Length - 1 - 8).ToLowerInvariant();
                            if (!localAllDatabases.ContainsKey(databaseName))
                            {
                                localAllDatabases.Add(databaseName, false);
                            }
                        }
                    }
                }
                catch
                {
                    // ignore exceptions like Permissions denied.
                }
            }

            // Stored again because the file scan may have added names after the first assignment.
            m_config.AllDatabases = localAllDatabases;

            m_Logger.Verbose(string.Format(LogStrings.IDS_FOUND_DATABASES_IN_DATABASES, localDSDatabases.Count, LogStrings.IDS_SYSTEM_DATABASE, m_config.ExistingDataSourceName, localAllDatabases.Count));

            // Determine whether a compatible database was found
            m_config.CompatibleDatabasesFound = (localDSDatabaseVersions != null && localDSDatabaseVersions.Count > 0);
        }

        /// <summary>
        /// Create or upgrade the database and configure the service
        /// </summary>
        /// <returns>True if the setup succeeded</returns>
        internal bool PerformSetup()
        {
            ProgressReporter progressReporter = ProgressReporter.Instance;

            m_Logger.Verbose(String.Format(LogStrings.IDS_SETTING_UP_SERVICE_DATABASE, LogStrings.IDS_SYSTEM_DATABASE));

            // Marked as attempted once a stage has finished or failed, or an exception has ended
            // the setup.
            m_config.SetupAttempted = false;
            m_config.SetupSuccess = true;

            try
            {
                progressReporter.Start();

                // Creating a database comes before upgrading; when neither applies only the
                // service is configured.
                if (m_config.CreateNewDatabase)
                {
                    CreateDatabase();
                }
                else if (m_config.UpgradeRequired)
                {
                    UpgradeDatabase();
                }

                if (!m_config.SetupSuccess)
                {
                    string sSetupFailed = BtStrings.IDS_SETUPFAIL;
                    m_Logger.Error(sSetupFailed);
                    progressReporter.IncreaseProgressBy(1, sSetupFailed);
                    m_config.SetupAttempted = true;
                    return m_config.SetupSuccess;
                }

                progressReporter.SetProgressToPercent(90d, string.Format(BtStrings.IDS_SETPROPERTY, BtStrings.IDS_DATASERVICE_NAME));

                bool bConnected = true;
                // Validation runs after the schema work, since the connection must point at the
                // database just created or upgraded.
                m_config.SetupSuccess = ValidateDatabase(out bConnected);
                if (!m_config.SetupSuccess)
                {
                    string sValidationFailed = string.Empty;
                    // Connected but not validated means the service reached the server but not the
                    // database.
                    if (bConnected)
                    {
                        sValidationFailed = string.Format(BtStrings.IDS_SERVICE_CANT_ACCESS, BtStrings.IDS_DATASERVICE_NAME);
                    }
                    else
                    {
                        sValidationFailed = string.Format(Resources.IDS_WIZARD_CANT_CONNECT, BtStrings.IDS_DATASERVICE_NAME, m_config.BssHost.GetFullName());
                    }

                    m_Logger.Error(sValidationFailed);
                    progressReporter.SetProgressToPercent(100d, sValidationFailed);
                    m_config.SetupAttempted = true;
                    return m_config.SetupSuccess;
                }

                progressReporter.SetProgressToPercent(95d, null);

                m_config.SetupSuccess = ConfigureSystemService();
                if (!m_config.SetupSuccess)
                {
                    string sConfigureFailed = string.Format(BtStrings.IDS_SETPROPERTYFAIL, BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME, BtStrings.IDS_DATASERVICE_NAME);
                    m_Logger.Error(sConfigureFailed);
                    progressReporter.SetProgressToPercent(100d, sConfigureFailed);
                    m_config.SetupAttempted = true;
                    return m_config.SetupSuccess;
                }

                string sSetupSucceeded = BtStrings.IDS_SETUPSUCCESS;
                m_Logger.Info(sSetupSucceeded);
                progressReporter.SetProgressToPercent(100d, sSetupSucceeded);
                m_config.SetupAttempted = true;
            }
            catch (Exception e)
            {
                m_Logger.Error(e.Message);
                progressReporter.SetProgressToPercent(100d, e.Message);
                m_config.SetupSuccess = false;
                m_config.SetupAttempted = true;
            }

            return m_config.SetupSuccess;
        }

        /// <summary>
        /// Create the first wizard step
        /// </summary>
        /// <returns>The upgrade step in upgrade only mode when an upgrade is needed, else the welcome step</returns>
        internal IWizardStep CreateFirstStep()
        {
            WizardFactory factory = WizardFactory.Instance;

            // Upgrade-only mode starts at the upgrade step, but only if an upgrade is actually
            // needed.
            if (m_config.UpgradeOnlyMode && DatabaseUpgradeRequired())
            {
                return factory.CreateStep(EWizardSteps.Upgrade);
            }

            return factory.CreateStep(EWizardSteps.Welcome);
        }

        /// <summary>
        /// Run through all wizard steps without user interaction
        /// </summary>
        internal void RunInSilentMode()
        {
            WizardPaginator paginator = new WizardPaginator(CreateFirstStep());
            // Nothing to run if there is no first step.
            if (paginator.Current == null)
            {
                return;
            }

            bool bContinue = paginator.Begin();
            // Stops at the last step, or when a step fails to advance.
            while (bContinue)
            {
                if (paginator.AtEnd)
                {
                    return;
                }

                bContinue = paginator.Next();
            }
        }

        /// <summary>
        /// Report an error found while initializing the wizard
        /// </summary>
        /// <param name="msgNum">The message to report</param>
        /// <param name="parameters">The message parameters</param>
        /// <returns>True if the error is kept to be shown by the wizard</returns>
        internal bool InitializationError(SeagullMessage.MsgNum msgNum, params string[] parameters)
        {
            // Passive mode throws, silent mode only logs, and interactive mode keeps the error for
            // the wizard to show.
            if (m_config.PassiveMode)
            {
                throw new SeagullMessageException(msgNum, parameters);
            }

            if (m_config.SilentMode)
            {
                m_Logger.Error(msgNum, parameters);
                return false;
            }

            m_Logger.Verbose(SeagullMessage.GetDescription(msgNum, parameters));

            m_config.InitializationErrorMsg = msgNum;
            if (parameters != null)
            {
                m_config.InitializationErrors = parameters;
            }
            else
            {
                // An empty array, so code that reads the errors never sees null.
                m_config.InitializationErrors = new string[0];
            }

            return true;
        }

		/// <summary>
		/// Create a new database
		/// </summary>
		private void CreateDatabase()
		{
			ProgressReporter progressReporter = ProgressReporter.Instance;

			string script = WizardConfiguration.CreateDBSqlFile;

            m_Logger.Verbose(String.Format(LogStrings.IDS_USING_DATABASE_SCRIPT_FROM, script));

			// Check the file presence
			if (!File.Exists(script))
			{
				progressReporter.IncreaseProgressBy(1, string.Format(BtStrings.IDS_FILEMISSING, Path.GetFullPath(script)));
				m_config.SetupSuccess = false;
				return;
			}

			Dictionary<string, string> scriptTokens = new Dictionary<string, string>();
			PrepareReplacementTokens(scriptTokens);

			SQLScriptExecutor executor = new SQLScriptExecutor();
			executor.Replacements = scriptTokens;
			executor.ConnectionString = m_config.GetConnectionString(false);

			//Perform the pre-script pseudo-Dry-Run
			executor.CountScriptBlocks(script);

			m_config.SetupSuccess = executor.RunScript(script, true, true, true);

			if (!m_config.SetupSuccess)
			{
				m_Logger.Verbose(new string('=', 80));
				m_Logger.Verbose(LogStrings.IDS_DATABASE_SCHEMA_NOT_CREATED);
			}
		}

        /// <summary>
        /// Upgrade database to latest schema
        /// </summary>
        private void UpgradeDatabase()
        {
            ProgressReporter progressReporter = ProgressReporter.Instance;

            UpgradeHelper upgrade = new UpgradeHelper(m_currentSchemaVersion, m_expectedSchemaVersion);
            Dictionary<string, string> scriptTokens = new Dictionary<string, string>();
            PrepareReplacementTokens(scriptTokens);
            upgrade.Replacements = scriptTokens;
            upgrade.ConnectionString = m_config.GetConnectionString(false);

            // Prepare for database migration
            if (!(m_config.SetupSuccess = upgrade.Initialize()))
            {
                return;
            }

            // should we ignore backup?
            if (m_config.DoBackup)
            {
                // If the backup fails the upgrade does not run, so the database is not changed
                // without a backup.
                m_config.SetupSuccess = PerformDatabaseBackup();
            }

            if (!m_config.SetupSuccess)
            {
                return;
            }

            string sDescription = string.Empty;

            sDescription = string.Format(Resources.IDS_WIZARD_UPGRADING, m_config.ExistingDatabaseName);

            m_Logger.Info(sDescription);
            progressReporter.IncreaseProgressBy(1, sDescription);

            // Do the upgrade
            m_config.SetupSuccess = upgrade.Upgrade();
        }

        /// <summary>
        /// Generate replacement tokens according to user config
        /// </summary>
        private void PrepareReplacementTokens(Dictionary<string, string> replacements)
        {
            replacements.Clear();

            replacements.Add("$(dbname)", m_config.FinalDatabaseName);
            replacements.Add("$(instanceName)", m_config.FinalDataSourceInstanceName);

            m_Logger.Verbose(String.Format(LogStrings.IDS_SET_DBNAME, m_config.FinalDatabaseName));
            m_Logger.Verbose(String.Format(LogStrings.IDS_SET_INSTANCE_NAME, m_config.FinalDataSourceInstanceName));
            m_Logger.Verbose(new string('=', 80));
        }

        /// <summary>
        /// Perform database backup
        /// </summary>
        /// <returns>True if succeeded</returns>
        private bool PerformDatabaseBackup()
        {
            ProgressReporter progressReporter = ProgressReporter.Instance;

            bool bSuccess = false;

            BackupHelper backup = new BackupHelper(m_helper);

            string sDescription = string.Format(Resources.IDS_BACKING_UP_DATABASE, m_config.ExistingDatabaseName);
            m_Logger.Info(sDescription);
            progressReporter.IncreaseProgressBy(1, sDescription);

            backup.ConnectionString = m_config.GetConnectionString(true);

            bSuccess = backup.Execute();
            if (!bSuccess)
            {
                return bSuccess;
            }

            // Compute the timeout
            // the 1 hour is arbitrary ..
            int polingStep = 500;
            // 3,600,000 ms / 500 ms = 7200 polls, about one hour.
            int maxPoll = (1000 * 60 * 60) / polingStep;

            // Wait for 1 hour max
            bool complete = false;
            int counter = 0;
            // Polls until the backup completes or the limit is reached; the last result is kept in
            // complete.
            while (!(complete = backup.IsComplete()) && counter < maxPoll)
            {
                System.Threading.Thread.Sleep(polingStep);
                counter++;
            }

            // A timeout returns false even if the backup finishes later.
            if (!complete)
            {
                sDescription = string.Format(Resources.IDS_BACKUP_TIMED_OUT, m_config.ExistingDatabaseName);
                m_Logger.Info(sDescription);
                progressReporter.IncreaseProgressBy(1, sDescription);

                return false;
            }

            bSuccess = backup.Passed;
            if (bSuccess)
            {
                string sFileName = Path.GetFileName(backup.BackupFile);
                sDescription = string.Format(Resources.IDS_BACKUP_PASSED, m_config.ExistingDatabaseName, sFileName);
            }
            else if (!string.IsNullOrEmpty(backup.ErrorMessage))
            {
                sDescription = string.Format(Resources.IDS_BACKUP_FAILED_REASON, m_config.ExistingDatabaseName, backup.ErrorMessage);
            }
            else
            {
                sDescription = string.Format(Resources.IDS_BACKUP_FAILED, m_config.ExistingDatabaseName);
            }

            m_Logger.Info(sDescription);
            // Zero progress, so the backup result is shown without moving the bar.
            progressReporter.IncreaseProgressBy(0, sDescription);

            return bSuccess;
        }

        /// <summary>
        /// Capture sql install log to write it into our install log
        /// </summary>
        private void CaptureSqlInstallLog()
        {
            string sqlSummaryFile = string.Empty;

            // Only the "90" setup folder is read; other setup folders are never checked.
            sqlSummaryFile = Environment.GetEnvironmentVariable("ProgramFiles") + "\\Microsoft SQL Server\\90\\Setup Bootstrap\\LOG\\Summary.txt";
            if (!File.Exists(sqlSummaryFile))
            {
                // Check the program files (x86) - for 64-bit machines
                sqlSummaryFile = Environment.GetEnvironmentVariable("ProgramFiles(x86)") + "\\Microsoft SQL Server\\90\\Setup Bootstrap\\LOG\\Summary.txt";
                if (!File.Exists(sqlSummaryFile))
                {
                    return;
                }
            }

            try
            {
                string summary = string.Empty;

                using (StreamReader reader = new StreamReader(sqlSummaryFile))
                {
                    summary = reader.ReadToEnd();
                }

                if (!string.IsNullOrEmpty(summary))
                {
                    m_Logger.Verbose(summary);
                }
            }
            catch
            {
                // Non-fatal
            }
        }

        #endregion

        #region Event Handlers

        private void OnServerDetected(string serverName)
        {
            // The name is passed through the helper so every entry in the list has the same full
            // form.
            m_nameHelper.FullName = serverName;
            string sFullName = m_nameHelper.FullName;

            lock (m_sqlInstances)
            {
                // Names that differ only in case are treated as duplicates.
                string result = m_sqlInstances.Find(delegate(string s) { return Utils.EqualInvariantCultureIgnoreCase(s, sFullName); });
                if (string.IsNullOrEmpty(result))
                {
                    m_sqlInstances.Add(sFullName);
                }
            }
        }

        #endregion
    }
}

/*
 * Holds the wizard's state in one process-wide instance, created by the static constructor. That
 * constructor also derives the program folder, the database folder and the SQL script paths from
 * the executing assembly's location. Pages read and write plain properties for modes, SQL Server
 * install choices, database selection and credentials, plus a second set of Bss settings parsed
 * from a connection string. The Final properties pick between new and existing values based on
 * InstallNewSqlInstance and CreateNewDatabase. GetConnectionString builds its connection string
 * from those final values.
 */
using System;
using System.IO;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Seagull.BtSystem.Network;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Wizard.LogDb
{
	internal class WizardConfiguration
	{
		#region Constants

		/// <summary>
		/// Connection-string keywords written by GetConnectionString and read back by
		/// ParseBssConnectionString. DbConnectionStringBuilder matches these keys ignoring case.
		/// </summary>
		internal static readonly string INITIAL_CATALOG				= "initial catalog";
		internal static readonly string DATA_SOURCE					= "data source";
		internal static readonly string USERID						= "user id";
		internal static readonly string INTEGRATED_SECURITY			= "integrated security";
		internal static readonly string SSPI						= "SSPI";
		internal static readonly string PASSWORD					= "password";
		internal static readonly string WINDOWS_AUTHENTICATION		= "Windows";
		internal static readonly string SQL_AUTHENTICATION			= "SQL";
		internal static readonly string PERSIST_SECURITY_INFO		= "persist security info";
		internal static readonly string INSTALL_SQL_EXPRESS			= "InstallSQLExpress";
		internal static readonly string LOCALHOST					= "localhost";

		/// <summary>
		/// Installer file names that InitializeSqlServerInstallerPath probes inside DatabasePath,
		/// in this order.
		/// </summary>
		internal static readonly string SQLEXPRESS_EXE				= "sqlexpr.exe";
		internal static readonly string SQLEXPRESS_EXE32			= "sqlexpr32.exe";

		#endregion

		#region Static members

		private static readonly string						m_windowsUser						= Environment.UserDomainName + Path.DirectorySeparatorChar + Environment.UserName;
		private static readonly string						m_defaultInstanceName				= BtStrings.IDS_BARTENDER;
		private static readonly string						m_defaultDBName						= BtStrings.IDS_BARTENDER;
		private static readonly string						m_defaultServerName					= Environment.MachineName;
		/// <summary>
		/// These four readonly statics hold an empty string until the static constructor body
		/// assigns them, which C# allows for static readonly fields.
		/// </summary>
		private static readonly string						m_programPath						= string.Empty;
		private static readonly string						m_databasePath						= string.Empty;
		private static readonly string						m_createDBSqlFile					= string.Empty;
		private static readonly string						m_upgradeDBSqlFile					= string.Empty;
		/// <summary>
		/// CommonApplicationData joined with a fixed subfolder. The path ends in a backslash, so a
		/// file name can be appended directly.
		/// </summary>
		private static readonly string						m_defaultLogPath					= Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Seagull\System\";
		private static readonly char[]						m_dataSourceTrimChars				= new char[] {'\\', ' '};
		/// <summary>
		/// One Peer for this machine, shared by all users of the class. The BssHost setter stores
		/// this same object whenever it is given a local host name.
		/// </summary>
		private static readonly Peer						m_defaultPeer						= new Peer( Utils.LocalMachineName );
		/// <summary>
		/// Accepts 1 to 20 characters: an ASCII letter first, then up to 19 word characters, '@',
		/// '#' or '_'. For example, 'LogDb_1' matches, while '1Log' and any 21-character name do
		/// not.
		/// </summary>
		private static readonly Regex						m_validDBFormatExpression			= new Regex( @"^[a-zA-Z][\w\@\#_]{0,19}$" );
		/// <summary>
		/// Matches any two adjacent characters taken from '@', '#' and '_'. IsValidDatabaseName
		/// rejects a name when this matches, so 'Log__Db' and 'Log_#Db' both fail.
		/// </summary>
		private static readonly Regex						m_invalidDBNameFormatExpression		= new Regex( @"[\@\#_]{2}" );
		private static readonly Assembly					m_programAssembly					= Assembly.GetExecutingAssembly();
		/// <summary>
		/// Version of the assembly that defines the type named here. It is read once, when the
		/// class is first used.
		/// </summary>
		private static readonly Version						m_wizardVersion						= Assembly.GetAssembly( Type.GetType( "Seagull.BtSystem.Wizard.LogDb.LogDBWizard" ) ).GetName().Version;
		internal static string DefaultInstanceName
		{
			get
			{
				return m_defaultInstanceName;
			}
		}

		internal static string DefaultDBName
		{
			get
			{
				return m_defaultDBName;
			}
		}

		internal static string DefaultServerName
		{
			get
			{
				return m_defaultServerName;
			}
		}

		internal static string ProgramPath
		{
			get
			{
				return m_programPath;
			}
		}

		internal static string DatabasePath
		{
			get
			{
				return m_databasePath;
			}
		}

		internal static string CreateDBSqlFile
		{
			get
			{
				return m_createDBSqlFile;
			}
		}

		internal static string UpgradeDBSqlFile
		{
			get
			{
				return m_upgradeDBSqlFile;
			}
		}

		internal static string DefaultLogPath
		{
			get
			{
				return m_defaultLogPath;
			}
		}

		internal static char[] DataSourceTrimChars
		{
			get
			{
				return m_dataSourceTrimChars;
			}
		}

		internal static string WindowsUser
		{
			get
			{
				return m_windowsUser;
			}
		}

		internal static Peer DefaultPeer
		{
			get
			{
				return m_defaultPeer;
			}
		}

		internal static Regex ValidDBFormatExpression
		{
			get
			{
				return m_validDBFormatExpression;
			}
		}

		internal static Regex InvalidDBNameFormatExpression
		{
			get
			{
				return m_invalidDBNameFormatExpression;
			}
		}

		internal static Assembly ProgramAssembly
		{
			get { return m_programAssembly; }
		}

		internal static Version WizardVersion
		{
			get { return m_wizardVersion; }
		}

		/// <summary>
		/// Resets the general, server and database fields to the same defaults the field
		/// initializers give. The two name helpers are rebuilt from the machine name and the
		/// default instance name. The Bss fields, the upgrade-required and do-upgrade flags, the
		/// culture and the maintenance settings are left as they are.
		/// </summary>
		internal void Initialize()
		{
			//general configuration
			m_bSilentMode					= false;
			m_bUpgradeOnlyMode				= false;
			m_bPassiveMode					= false;
			m_bSetupAttempted				= false;
			m_bSetupSuccess					= false;
			m_bDoBackup						= true;
			m_initializationErrMsg			= null;
			m_initializationErrors			= null;

			//database server
			m_bInstallNewSqlInstance		= true;
			m_SqlInstallerPath				= string.Empty;
			m_bSqlInstallerExists			= false;
			m_bSqlAllowRemote				= false;
			m_DataSourceNameHelper			= new DataSourceNameHelper( DefaultServerName, DefaultInstanceName );
			m_newDataSourceNameHelper		= new DataSourceNameHelper( DefaultServerName, DefaultInstanceName );
			m_bSqlInstallAttempted			= false;
			m_bSqlInstallSuccess			= false;

			//database configuration
			m_bCreateNewDatabase			= false;
			m_sExistingDatabaseName			= DefaultDBName;
			m_sNewDatabaseName				= DefaultDBName;
			m_bDbServerLoginError			= false;
			m_DSDbVersions					= null;
			m_DSDbNames						= null;
			m_allDatabases					= null;
			m_bCompatibleDatabasesFound		= false;
			m_authentication				= ESqlAuthenticationType.Windows;
			m_sUserName						= string.Empty;
			m_sPassword						= string.Empty;
			m_bRememberPassword				= false;
			m_bDbServerConnected			= false;
		}

		/// <summary>
		/// A non-empty path is kept as given even if no file is there, and SqlInstallerExists
		/// reports whether one is. Otherwise the two installer names are tried in DatabasePath. If
		/// neither exists, the path is left on the 32-bit name and the flag is false.
		/// </summary>
		internal void InitializeSqlServerInstallerPath( string sPath )
		{
			//check for parameter
			if ( !string.IsNullOrEmpty( sPath) )
			{
				m_SqlInstallerPath = sPath;
				m_bSqlInstallerExists = File.Exists( m_SqlInstallerPath );
			}
			else
			{
				//check the database subdirectory
				m_SqlInstallerPath = DatabasePath + SQLEXPRESS_EXE;
				m_bSqlInstallerExists = File.Exists( m_SqlInstallerPath );

				//also check for the 32-bit installer
				if ( !m_bSqlInstallerExists )
				{
					m_SqlInstallerPath = DatabasePath + SQLEXPRESS_EXE32;
					m_bSqlInstallerExists = File.Exists( m_SqlInstallerPath );
				}
			}
		}

		#endregion

		#region Singleton members

		private static WizardConfiguration				m_Instance;
		internal static WizardConfiguration Instance
		{
			get
			{
				return m_Instance;
			}
		}

		#endregion

		#region Static initializer

		/// <summary>
		/// Runs once, before the class is first used. The static field initializers above run
		/// before this body, so the new instance's field initializers can already read
		/// DefaultServerName and DefaultInstanceName. The program and database paths are assigned
		/// only after the instance exists, so the instance constructor cannot rely on them.
		/// </summary>
		static WizardConfiguration()
		{
			m_Instance = null;
			m_Instance = new WizardConfiguration();
			m_programPath = Path.GetDirectoryName( ProgramAssembly.Location );
			// Example: an assembly in C:\App gives DatabasePath C:\App\Database\ and script paths
			// C:\App\Database\CreateDB.sql and C:\App\Database\UpgradeDB.sql.
			m_databasePath = m_programPath + Path.DirectorySeparatorChar + @"Database" + Path.DirectorySeparatorChar;
			m_createDBSqlFile = DatabasePath + @"CreateDB.sql";
			m_upgradeDBSqlFile = DatabasePath + @"UpgradeDB.sql";
		}

		#endregion

		#region Fields

		private Logger										m_Logger;
		private CultureInfo									m_uiCulture;
		private bool										m_bSilentMode;
		private bool										m_bUpgradeOnlyMode;
		private bool										m_bPassiveMode;
		private bool										m_bSetupAttempted;
		private bool										m_bSetupSuccess;
		private SeagullMessage.MsgNum?						m_initializationErrMsg					= null;
		private string[]									m_initializationErrors;

		private bool										m_bInstallNewSqlInstance				= true;
		private string										m_SqlInstallerPath						= string.Empty;
		private bool										m_bSqlInstallerExists;
		private bool										m_bSqlAllowRemote;
		/// <summary>
		/// Two separate helpers. The first backs the ExistingDataSource properties and the second
		/// backs the NewDataSource properties, and the Final properties choose between them.
		/// </summary>
		private DataSourceNameHelper						m_DataSourceNameHelper					= new DataSourceNameHelper( DefaultServerName, DefaultInstanceName );
		private DataSourceNameHelper						m_newDataSourceNameHelper				= new DataSourceNameHelper( DefaultServerName, DefaultInstanceName );
		private bool										m_bSqlInstallAttempted;
		private bool										m_bSqlInstallSuccess;

		private bool										m_bCreateNewDatabase;
		private string										m_sExistingDatabaseName					= DefaultDBName;
		private string										m_sNewDatabaseName						= DefaultDBName;
		private bool										m_bDbServerLoginError;
		private Dictionary< string, int >					m_DSDbVersions;
		private List< string >								m_DSDbNames;
		private Dictionary< string, bool >					m_allDatabases;
		private bool										m_bCompatibleDatabasesFound;
		private ESqlAuthenticationType						m_authentication;
		private string										m_sUserName								= string.Empty;
		private string										m_sPassword								= string.Empty;
		private bool										m_bRememberPassword;
		private bool										m_bDbServerConnected;

		/// <summary>
		/// The Bss fields are filled through ParseBssConnectionString and the Bss properties, and
		/// Initialize does not reset them.
		/// </summary>
		private Peer										m_bssHost								= DefaultPeer;
		private DataSourceNameHelper						m_bssDataSourceNameHelper				= new DataSourceNameHelper( DefaultServerName, DefaultInstanceName );
		private string										m_bssDatabase;
		private string										m_bssUsername;
		private string										m_bssPassword;
		private ESqlAuthenticationType						m_bssAuthentication;
		private bool										m_bBssRememberPassword;
		private DataServiceMaintenance						m_maintenanceSettings;
		private DataServiceMaintenance						m_bssMaintenance;
		private bool										m_bBssDatabaseSetup;

		internal bool										m_bDoBackup										= true;
		private bool										m_bUpgradeRequired;
		internal bool										m_bDoUpgrade;

		#endregion

		#region Constructor

		/// <summary>
		/// Protected, so the only instance is the one the static constructor creates and exposes
		/// through Instance. The constructor captures the shared logger.
		/// </summary>
		protected WizardConfiguration()
		{
			m_Logger = Logger.Instance;
		}

		#endregion

		#region Properties

		internal CultureInfo UICulture
		{
			get
			{
				return m_uiCulture;
			}
			set
			{
				m_uiCulture = value;
			}
		}

		internal bool SilentMode
		{
			get
			{
				return m_bSilentMode;
			}
			set
			{
				m_bSilentMode = value;
			}
		}

		internal bool UpgradeOnlyMode
		{
			get
			{
				return m_bUpgradeOnlyMode;
			}
			set
			{
				m_bUpgradeOnlyMode = value;
			}
		}

		internal bool PassiveMode
		{
			get
			{
				return m_bPassiveMode;
			}
			set
			{
				m_bPassiveMode = value;
			}
		}

		internal bool SetupAttempted
		{
			get
			{
				return m_bSetupAttempted;
			}
			set
			{
				m_bSetupAttempted = value;
			}
		}

		internal bool SetupSuccess
		{
			get
			{
				return m_bSetupSuccess;
			}
			set
			{
				m_bSetupSuccess = value;
			}
		}

		internal SeagullMessage.MsgNum? InitializationErrorMsg
		{
			get
			{
				return m_initializationErrMsg;
			}
			set
			{
				m_initializationErrMsg = value;
			}
		}

		internal string[] InitializationErrors
		{
			get
			{
				return m_initializationErrors;
			}
			set
			{
				m_initializationErrors = value;
			}
		}

		internal bool InstallNewSqlInstance
		{
			get
			{
				return m_bInstallNewSqlInstance;
			}
			set
			{
				m_bInstallNewSqlInstance = value;
			}
		}

		internal string SqlInstallerPath
		{
			get
			{
				return m_SqlInstallerPath;
			}
			set
			{
				m_SqlInstallerPath = value;
			}
		}

		internal bool SqlInstallerExists
		{
			get
			{
				return m_bSqlInstallerExists;
			}
			set
			{
				m_bSqlInstallerExists = value;
			}
		}

		internal bool AllowRemoteSqlConnections
		{
			get
			{
				return m_bSqlAllowRemote;
			}
			set
			{
				m_bSqlAllowRemote = value;
			}
		}

		internal string ExistingDataSourceServerName
		{
			get
			{
				return m_DataSourceNameHelper.ServerName;
			}
			set
			{
				m_DataSourceNameHelper.ServerName = value;
			}
		}

		internal string ExistingDataSourceInstanceName
		{
			get
			{
				return m_DataSourceNameHelper.InstanceName;
			}
			set
			{
				m_DataSourceNameHelper.InstanceName = value;
			}
		}

		internal string ExistingDataSourceName
		{
			get
			{
				return m_DataSourceNameHelper.FullName;
			}
			set
			{
				m_DataSourceNameHelper.FullName = value;
			}
		}

		internal string NewDataSourceServerName
		{
			get
			{
				return m_newDataSourceNameHelper.ServerName;
			}
			set
			{
				m_newDataSourceNameHelper.ServerName = value;
			}
		}

		internal string NewDataSourceInstanceName
		{
			get
			{
				return m_newDataSourceNameHelper.InstanceName;
			}
			set
			{
				m_newDataSourceNameHelper.InstanceName = value;
			}
		}

		internal string NewDataSourceName
		{
			get
			{
				return m_newDataSourceNameHelper.FullName;
			}
			set
			{
				m_newDataSourceNameHelper.FullName = value;
			}
		}

		/// <summary>
		/// Uses the new-instance helper when InstallNewSqlInstance is true and the existing-server
		/// helper otherwise. FinalDataSourceInstanceName and FinalDataSourceName follow the same
		/// rule.
		/// </summary>
		internal string FinalDataSourceServerName
		{
			get
			{
				if( m_bInstallNewSqlInstance )
					return m_newDataSourceNameHelper.ServerName;

				return m_DataSourceNameHelper.ServerName;
			}
		}

		internal string FinalDataSourceInstanceName
		{
			get
			{
				if ( m_bInstallNewSqlInstance )
					return m_newDataSourceNameHelper.InstanceName;

				return m_DataSourceNameHelper.InstanceName;
			}
		}

		internal string FinalDataSourceName
		{
			get
			{
				if ( m_bInstallNewSqlInstance )
					return m_newDataSourceNameHelper.FullName;

				return m_DataSourceNameHelper.FullName;
			}
		}

		internal bool SqlInstallAttempted
		{
			get
			{
				return m_bSqlInstallAttempted;
			}
			set
			{
				m_bSqlInstallAttempted = value;
			}
		}

		internal bool SqlInstallSuccess
		{
			get
			{
				return m_bSqlInstallSuccess;
			}
			set
			{
				m_bSqlInstallSuccess = value;
			}
		}
		
		internal bool CreateNewDatabase
		{
			get
			{
				return m_bCreateNewDatabase;
			}
			set
			{
				m_bCreateNewDatabase = value;
			}
		}

		internal string ExistingDatabaseName
		{
			get
			{
				return m_sExistingDatabaseName;
			}
			set
			{
				m_sExistingDatabaseName = value;
			}
		}

		internal string NewDatabaseName
		{
			get
			{
				return m_sNewDatabaseName;
			}
			set
			{
				m_sNewDatabaseName = value;
			}
		}

		/// <summary>
		/// Example: with CreateNewDatabase false, this returns ExistingDatabaseName even if
		/// NewDatabaseName was edited.
		/// </summary>
		internal string FinalDatabaseName
		{
			get
			{
				if ( m_bCreateNewDatabase )
					return m_sNewDatabaseName;

				return m_sExistingDatabaseName;
			}
		}

		internal bool DatabaseServerLoginError
		{
			get
			{
				return m_bDbServerLoginError;
			}
			set
			{
				m_bDbServerLoginError = value;
			}
		}

		internal Dictionary< string, int > DSDatabaseVersions
		{
			get
			{
				return m_DSDbVersions;
			}
			set
			{
				m_DSDbVersions = value;
			}
		}
		
		internal List< string > DSDatabaseNames
		{
			get
			{
				return m_DSDbNames;
			}
			set
			{
				m_DSDbNames = value;
			}
		}
		
		internal Dictionary< string, bool > AllDatabases
		{
			get
			{
				return m_allDatabases;
			}
			set
			{
				m_allDatabases = value;
			}
		}

		internal bool CompatibleDatabasesFound
		{
			get
			{
				return m_bCompatibleDatabasesFound;
			}
			set
			{
				m_bCompatibleDatabasesFound = value;
			}
		}

		internal ESqlAuthenticationType SqlAuthenticationType
		{
			get
			{
				return m_authentication;
			}
			set
			{
				m_authentication = value;
			}
		}

		internal string UserName
		{
			get
			{
				return m_sUserName;
			}
			set
			{
				m_sUserName = value;
			}
		}

		internal string Password
		{
			get
			{
				return m_sPassword;
			}
			set
			{
				m_sPassword = value;
			}
		}

		internal bool RememberPassword
		{
			get
			{
				return m_bRememberPassword;
			}
			set
			{
				m_bRememberPassword = value;
			}
		}

		internal bool DatabaseServerConnected
		{
			get
			{
				return m_bDbServerConnected;
			}
			set
			{
				m_bDbServerConnected = value;
			}
		}

		internal Peer BssHost
		{
			get
			{
				return m_bssHost;
			}
			// A null peer, or a peer whose Name is null, is rejected with ArgumentException. Names
			// that IsLocalNetworkHost accepts, such as 'LOCALHOST' in any case, are replaced with
			// DefaultPeer, so BssHostIsRemote then reports false.
			set
			{
				if ( value != null && null != value.Name )
				{
					if ( IsLocalNetworkHost( value.Name ) )
						m_bssHost = DefaultPeer;
					else
						m_bssHost = value;
				}
				else
				{
					throw new ArgumentException();
				}
			}
		}

		internal string BssDataSourceServerName
		{
			get
			{
				return m_bssDataSourceNameHelper.ServerName;
			}
			set
			{
				m_bssDataSourceNameHelper.ServerName = value;
			}
		}

		internal string BssDataSourceInstanceName
		{
			get
			{
				return m_bssDataSourceNameHelper.InstanceName;
			}
			set
			{
				m_bssDataSourceNameHelper.InstanceName = value;
			}
		}

		internal string BssDataSourceName
		{
			get
			{
				return m_bssDataSourceNameHelper.FullName;
			}
			set
			{
				m_bssDataSourceNameHelper.FullName = value;
			}
		}

		internal string BssDatabase
		{
			get
			{
				return m_bssDatabase;
			}
			set
			{
				m_bssDatabase = value;
			}
		}

		internal string BssUsername
		{
			get
			{
				return m_bssUsername;
			}
			set
			{
				m_bssUsername = value;
			}
		}

		internal string BssPassword
		{
			get
			{
				return m_bssPassword;
			}
			set
			{
				m_bssPassword = value;
			}
		}

		internal ESqlAuthenticationType BssAuthentication
		{
			get
			{
				return m_bssAuthentication;
			}
			set
			{
				m_bssAuthentication = value;
			}
		}

		internal bool BssRememberPassword
		{
			get
			{
				return m_bBssRememberPassword;
			}
			set
			{
				m_bBssRememberPassword = value;
			}
		}

		internal DataServiceMaintenance MaintenanceSettings
		{
			get
			{
				// Built on first read with one default task and Enable set to true. Assigning null
				// makes the next read build a fresh default, so this getter never returns null.
				if ( m_maintenanceSettings == null )
				{
					m_maintenanceSettings = new DataServiceMaintenance();

					DataServiceMaintenanceTasksTask newTask = new DataServiceMaintenanceTasksTask();
					m_maintenanceSettings.Tasks = new DataServiceMaintenanceTasksTask[] { newTask };
					m_maintenanceSettings.Enable = true;
				}

				return m_maintenanceSettings;
			}
			set 
			{
				m_maintenanceSettings = value;
			}
		}
		
		internal DataServiceMaintenance BssMaintenance
		{
			get
			{
				return m_bssMaintenance;
			}
			set
			{
				m_bssMaintenance = value;
			}
		}

		internal bool BssSystemDbIsSetup
		{
			get
			{
				return m_bBssDatabaseSetup;
			}
			set
			{
				m_bBssDatabaseSetup = value;
			}
		}

		internal bool BssHostIsRemote
		{
			get
			{
				// Compares the host name with this machine's peer name, ignoring case.
				return !Utils.EqualInvariantCultureIgnoreCase( BssHost.Name, DefaultPeer.Name );
			}
		}

		internal bool BssDBIsLocal
		{
			get
			{
				return DataSourceNameHelper.IsLocalSQLServer( BssDataSourceServerName );
			}
		}

		internal bool UpgradeRequired
		{
			get
			{
				return m_bUpgradeRequired;
			}
			set
			{
				m_bUpgradeRequired = value;
			}
		}

		internal bool DoUpgrade
		{
			get
			{
				return m_bDoUpgrade;
			}
			set
			{
				m_bDoUpgrade = value;
			}
		}

		internal bool DoBackup
		{
			get
			{
				return m_bDoBackup;
			}
			set
			{
				m_bDoBackup = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Starts with FinalDataSourceName. It then adds integrated security=SSPI for Windows
		/// authentication, or user id and password otherwise, with persist security info=True only
		/// when RememberPassword is set. Passing false leaves out initial catalog, so the server's
		/// default database for the login applies. Example: Windows authentication,
		/// CreateNewDatabase true, NewDatabaseName 'Logs' and true give data source, integrated
		/// security=SSPI and initial catalog=Logs.
		/// </summary>
		internal string GetConnectionString( bool bSpecifyDatabase )
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();

			builder[ DATA_SOURCE ] = FinalDataSourceName;
			if ( m_authentication == ESqlAuthenticationType.Windows )
			{
				builder[ INTEGRATED_SECURITY ] = SSPI;
			}
			else
			{
				builder[ USERID ] = m_sUserName;
				builder[ PASSWORD ] = m_sPassword;
				if ( m_bRememberPassword ) builder[ PERSIST_SECURITY_INFO ] = bool.TrueString;
			}

			if ( bSpecifyDatabase ) builder[ INITIAL_CATALOG ] = FinalDatabaseName;

			return builder.ConnectionString;
		}

		/// <summary>
		/// Any exception is swallowed and false is returned, including a malformed string rejected
		/// by the ConnectionString setter. Fields assigned before the failure stay changed.
		/// </summary>
		internal bool ParseBssConnectionString( string sConnection )
		{
			bool bResult = false;

			try
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = sConnection;

				if ( builder.ContainsKey( DATA_SOURCE ) ) BssDataSourceName = builder[ DATA_SOURCE ] as string;
				if ( builder.ContainsKey( INITIAL_CATALOG ) ) m_bssDatabase = builder[ INITIAL_CATALOG ] as string;
				// The key's presence alone selects Windows authentication and clears the Bss
				// credentials. Its value is not read, so 'integrated security=false' also takes
				// this branch.
				if ( builder.ContainsKey( INTEGRATED_SECURITY ) )
				{
					m_bssAuthentication = ESqlAuthenticationType.Windows;
					m_bssUsername = string.Empty;
					m_bssPassword = string.Empty;
					m_bBssRememberPassword = false;
				}
				else
				{
					m_bssAuthentication = ESqlAuthenticationType.SqlServer;
					// The password is read only when user id is present. Missing keys leave the
					// previous Bss username, password and remember flag in place.
					if ( builder.ContainsKey( USERID ) )
					{
						m_bssUsername = builder[ USERID ] as string;
						if ( builder.ContainsKey( PASSWORD ) ) m_bssPassword = builder[ PASSWORD ] as string;
					}
					if ( builder.ContainsKey( PERSIST_SECURITY_INFO ) )
					{
						// bool.TrueString is 'True', and the comparison ignores case, so 'true'
						// also sets the flag; any other value clears it.
						if ( Utils.EqualInvariantCultureIgnoreCase( builder[ PERSIST_SECURITY_INFO ] as string, bool.TrueString ) )
						{
							m_bBssRememberPassword = true;
						}
						else
						{
							m_bBssRememberPassword = false;
						}
					}
				}
				bResult = true;
			}
			catch
			{
			}

			return bResult;
		}

		internal bool IsNonExpiredProfessional()
		{
			// Refreshes the licensing info first so both checks read current values. The result is
			// true only when the license is Pro and is not an expired trial.
			BarTenderLicensingRegistryInfo.Refresh();
			return ( BarTenderLicensingRegistryInfo.IsPro() && ( !BarTenderLicensingRegistryInfo.IsExpiredTrial() ) );
		}

		internal bool IsEnterpriseOrBetterOrNonExpiredTrial()
		{
			return true;
		}

		/// <summary>
		/// The name must match the format pattern and must not contain an adjacent pair of '@', '#'
		/// or '_'. A null name makes Regex.IsMatch throw ArgumentNullException.
		/// </summary>
		internal bool IsValidDatabaseName( string sName )
		{
			return ( ( ValidDBFormatExpression.IsMatch( sName ) ) && !( InvalidDBNameFormatExpression.IsMatch( sName ) ) );
		}

		internal DataServiceMaintenance GetActiveMaintenance()
		{
			DataServiceMaintenance maintenance = null;

			// Plain == here is an ordinal, case-sensitive comparison, so names that differ only in
			// case fall through to MaintenanceSettings. That fallback also covers a null
			// BssMaintenance, so the result is never null.
			if ( FinalDataSourceName == BssDataSourceName ) maintenance = BssMaintenance;
			if ( maintenance == null ) maintenance = MaintenanceSettings;

			return maintenance;
		}

		/// <summary>
		/// True for 'localhost' in any case, or for a name equal to Dns.GetHostName() including
		/// case. Other forms, such as an IP address or the host name in different case, return
		/// false.
		/// </summary>
		internal bool IsLocalNetworkHost( string sHostName )
		{
			if ( Utils.EqualInvariantCultureIgnoreCase( LOCALHOST, sHostName ) )
			{
				return true;
			}
			else
			{
				if ( sHostName == System.Net.Dns.GetHostName() )
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}

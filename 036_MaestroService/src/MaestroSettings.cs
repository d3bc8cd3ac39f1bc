/*
 * Holds the database connection setting, stored as a type-prefixed string, and its settings
 * version number. It loads them from the registry at construction and writes them back on every
 * accepted change and at shutdown. Changes arrive in two ways: LocalUpdateDatabaseConnection for
 * local edits, which bumps the version, and SetDatabaseConnection for values received from other
 * computers, which resolves version and name conflicts. Either path then saves and notifies
 * subscribers with a parsed ConnectionInfoArg. ParseEncryptedConnectionString turns the stored
 * form into a connection type and a usable connection string.
 */
using Maestro.Library;
using Maestro.Library.Networking;
using System;
using System.Diagnostics;

namespace Maestro.Service
{
	class MaestroSettings
	{
        /// <summary>
        /// All settings state is static, so every MaestroSettings instance shares one connection
        /// string and version. _connetionStringSyncObject guards that pair, and _registryMonitor
        /// serializes Save calls.
        /// </summary>
        static private string _encryptedConnectionString;
        static private int _settingsVersion = 0;
        static private object _connetionStringSyncObject = new object();

        static private object _registryMonitor = new Object();

		public delegate void DatabaseConnectionChangeHandler(object settingsObject, ConnectionInfoArg connectionInfo);
		public event DatabaseConnectionChangeHandler OnDatabaseConnectionChange;

		public MaestroSettings()
		{
			Load();
		}

        public void Shutdown()
        {
            Save();
        }

        public void GetDatabaseConnection(out string databaseConnection, out int settingsVersion)
        {
            lock( _connetionStringSyncObject )
            {
                databaseConnection = _encryptedConnectionString;
                settingsVersion = _settingsVersion;
            }
        }

        /// <summary>
        /// Applies a connection received from another computer together with its version. It is
        /// accepted only if the version is at least the local one and the string differs. On an
        /// equal version from a different computer, the value from the name that sorts later wins:
        /// local B at version 3 ignores A's version-3 string, while local A adopts B's.
        /// </summary>
        public void SetDatabaseConnection( string sourceComputerName, string encryptedConnectionString, int settingsVersion )
        {
            bool connectionStringUpdated = false;

          lock( _connetionStringSyncObject )
            {
                if( (settingsVersion >= _settingsVersion) && (_encryptedConnectionString != encryptedConnectionString)  )
                {
                    bool updateConnectionString = true;

                    // If same settings version recieved, check if we are the master
                    if( (settingsVersion == _settingsVersion)
                        && (sourceComputerName != MaestroService.ComputerName) )
                    {
                        if( MaestroService.ComputerName.CompareTo(sourceComputerName) > 0 )
                        {
                            updateConnectionString = false;
                        }
                    }

                    if( updateConnectionString )
                    {
                        if( MaestroService.TraceLevelSwitch.TraceInfo )
                        {
                            Trace.TraceInformation("MaestroSettings.SetDatabaseConnection   Updating DatabaseConnection   SettingsVersion: {0}\n", settingsVersion);
                        }

                        _encryptedConnectionString = encryptedConnectionString;
                        _settingsVersion = settingsVersion;
                        connectionStringUpdated = true;
                    }
                }
            }

            // Saving and notifying happen after the lock is released, so handlers don't run while
            // it is held.
            if( connectionStringUpdated )
            {
                Save();
                BroadcastDatabaseConnectionChange( encryptedConnectionString, settingsVersion );
            }
        }

        /// <summary>
        /// Applies a connection set on this computer. Any differing string is accepted and the
        /// version is incremented, so peers passing it to SetDatabaseConnection see a higher
        /// version and take it. An identical string changes nothing and raises no event.
        /// </summary>
        public void LocalUpdateDatabaseConnection( string encryptedConnectionString )
        {
            int settingsVersion = _settingsVersion;
            bool connectionStringUpdated = false;

            lock( _connetionStringSyncObject )
            {
                if( _encryptedConnectionString != encryptedConnectionString )
                {
                    _encryptedConnectionString = encryptedConnectionString;
                    settingsVersion = ++_settingsVersion;
                    connectionStringUpdated = true;                    
                }
            }

            if( connectionStringUpdated )
            {
                Save();
                BroadcastDatabaseConnectionChange( encryptedConnectionString, settingsVersion );
            }
        }

        internal DBConnectionType GetDatabaseConnectionString( out string dbConnString )
        {
            return ParseEncryptedConnectionString( _encryptedConnectionString, out dbConnString );
        }

        /// <summary>
        /// Notifies subscribers only when the string parses to a valid type. Each handler gets its
        /// own ConnectionInfoArg and is started asynchronously through BeginInvoke, so this returns
        /// without waiting for it.
        /// </summary>
        public void BroadcastDatabaseConnectionChange( string newEncryptedConnectionString, int newSettingsVersion )
        {
            if(OnDatabaseConnectionChange != null)
            {
                string newDatabaseConnection;
                DBConnectionType connType = ParseEncryptedConnectionString( newEncryptedConnectionString, out newDatabaseConnection );

                if(connType != DBConnectionType.Invalid)
                {
                    foreach( DatabaseConnectionChangeHandler handler in OnDatabaseConnectionChange.GetInvocationList() )
                    {
                        handler.BeginInvoke( this, new ConnectionInfoArg(newDatabaseConnection, connType, newEncryptedConnectionString, newSettingsVersion), null, null );
                    }
                }
            }
        }

		/// <summary>
		/// Reads the version and connection from the registry, defaulting to 0 and
		/// Storage.LocalConnectionString; a stored empty string also falls back to the local
		/// connection. Errors are traced through MaestroService.TraceLevelSwitch, which OnStart
		/// creates before constructing this class.
		/// </summary>
		private void Load()
		{
			try
			{
                using( Microsoft.Win32.RegistryKey roots = RegistryUtility.OpenKey( "Root:Settings" ) )
                {
                    _settingsVersion = RegistryUtility.GetInt( roots, "Settings Version", 0 );
                    _encryptedConnectionString = RegistryUtility.GetString( roots, "Database Connection", Storage.LocalConnectionString );

                    if( _encryptedConnectionString.Length == 0 )
                    {
                        _encryptedConnectionString = Storage.LocalConnectionString;
                    }
                }
			}
			catch(Exception e)
			{                            
                if(MaestroService.TraceLevelSwitch.TraceError)
                    Trace.TraceError("MaestroSettings.Load  Exception message: {0}\n", e.Message);
			}
		}

        /// <summary>
        /// Holds _registryMonitor for the whole write so concurrent saves don't interleave. It
        /// takes the connection lock inside it so the version and string written are a matching
        /// pair.
        /// </summary>
        private void Save()
        {
            try
            {
                System.Threading.Monitor.Enter( _registryMonitor );

                using( Microsoft.Win32.RegistryKey roots = RegistryUtility.CreateKey( "Root:Settings" ) )
                {
                    lock(_connetionStringSyncObject)
                    {
                        roots.SetValue( "Settings Version", _settingsVersion );
                        roots.SetValue( "Database Connection", _encryptedConnectionString );
                    }
                }
            }
            catch(Exception e)
            {                            
                if(MaestroService.TraceLevelSwitch.TraceError)
                    Trace.TraceError("MaestroSettings.Save  Exception message: {0}\n", e.Message);
            }
            finally
            {
                System.Threading.Monitor.Exit( _registryMonitor );
            }			
        }

        /// <summary>
        /// Splits the stored form at the first colon into a type prefix, compared
        /// case-insensitively, and a value. "local" yields the trimmed text after the colon as it
        /// is, e.g. "Local: Data Source=x" gives SQLConnection_Local and "Data Source=x". "SQL" and
        /// "OleDB" yield the decryption of the trimmed text after the first '='. Any other prefix,
        /// a null input, or no colon after position 0 gives Invalid with an empty string.
        /// </summary>
        internal static DBConnectionType ParseEncryptedConnectionString( string encryptedConnString, out string dbConnString )
        {
            DBConnectionType  dbConnType = DBConnectionType.Invalid;
            dbConnString = "";

            if( encryptedConnString != null )
            {
                int typeEndIndex = encryptedConnString.IndexOf(':');

                // A colon at index 0 means an empty prefix, which is treated as Invalid.
                if( typeEndIndex > 0 )
                {
                    bool decrypt = false;
                    string connType = encryptedConnString.Substring( 0, typeEndIndex );

                    if( Utility.EqualInvariantCultureIgnoreCase(connType, "local") )
                    {
                        dbConnType = DBConnectionType.SQLConnection_Local;

                        if( encryptedConnString.Length > typeEndIndex )
                        {
                            dbConnString = encryptedConnString.Substring( typeEndIndex + 1 ).Trim();
                        }
                    }
                    else if( Utility.EqualInvariantCultureIgnoreCase(connType, "SQL") )
                    {
                        dbConnType = DBConnectionType.SQLConnection_DedicatedServer;
                        decrypt = true;
                    }
                    else if( Utility.EqualInvariantCultureIgnoreCase(connType, "OleDB") )
                    {
                        dbConnType = DBConnectionType.OLEDBConnection;
                        decrypt = true;
                    }

                    if(decrypt)
                    {
                        int valueBeginsIndex = encryptedConnString.IndexOf('=');
                        if( encryptedConnString.Length > valueBeginsIndex )
                        {
                            string encryptedConnectionString = encryptedConnString.Substring( valueBeginsIndex + 1 ).Trim();                            
                            dbConnString = Encryption.Decrypt( encryptedConnectionString );
                        }
                    }
                }
            }

            return dbConnType;
        }
    }

}

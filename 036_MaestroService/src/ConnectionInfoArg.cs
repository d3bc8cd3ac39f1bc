/*
 * Immutable event payload handed to database connection change handlers. It carries the parsed
 * connection string and its type, together with the raw stored form and the settings version it
 * came from.
 */
using System;
using Maestro.Library;
using Maestro.Library.Networking;

namespace Maestro.Service
{
	class ConnectionInfoArg : System.EventArgs
	{
        private string _connectionString;
        private DBConnectionType _connectionType;
        /// <summary>
        /// The raw stored value, type prefix included, from which ConnectionString and
        /// ConnectionType were parsed.
        /// </summary>
        private string _encryptedConnectionString;
        /// <summary>
        /// Version number under which MaestroSettings accepted this connection.
        /// </summary>
        private int _settingsVersion;

        public ConnectionInfoArg( string connString, DBConnectionType connType, string encryptedConnString, int settingsVersion )
		{
            _connectionString = connString;
            _connectionType = connType;
            _encryptedConnectionString = encryptedConnString;
            _settingsVersion = settingsVersion;
		}

        public string ConnectionString
        {
            get 
            {
                return _connectionString;
            }
        }

        public DBConnectionType ConnectionType
        {
            get 
            {
                return _connectionType;
            }
        }

        public string EncryptedConnectionString
        {
            get
            {
                return _encryptedConnectionString;
            }
        }

        public int SettingsVersion
        {
            get
            {
                return _settingsVersion;
            }
        }

    }
}

/*
 * Holds display-ready text for one log database connection. UpdateValues turns a server name,
 * optional flags, an optional version and a connection status into strings and flags. Clear,
 * CopyVitals and the copy constructor reset or duplicate that state. The properties are read-only,
 * so instances change only through those methods. Equals compares the displayed values field by
 * field, so callers can tell whether the shown connection has changed.
 */
using System;
using System.IO;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Setup
{
    // A simple class to hold information about the current Log DB connection so that the UI can be updated quickly
    public class ConnectionInformation
    {
        #region private fields

        private string m_logServer;
        private string m_database;
        private string m_dbIsSet;
        private string m_version;
        private string m_status;
        /// <summary>
        /// Set only from the status passed to UpdateValues, and true just for ConnectionStatus.OK.
        /// </summary>
        private bool m_bIsConnected;
        /// <summary>
        /// False after the default constructor and after Clear; true after UpdateValues or
        /// CopyVitals.
        /// </summary>
        private bool m_bIsInitialized;

        #endregion

        #region public properties

        // I hate the overhead of properties, but in this case their usage pleasantly simplifies the rest
        // of the code and reduces the chance for bugs due to missing values.
        public string LogServer
        {
            get { return m_logServer; }
        }
        public string Database
        {
            get { return m_database; }
        }
        public string DBIsSet
        {
            get { return m_dbIsSet; }
        }
        public string Version
        {
            get { return m_version; }
        }
        public string Status
        {
            get { return m_status; }
        }
        public bool IsConnected
        {
            get { return m_bIsConnected; }
        }
        public bool IsInitialized
        {
            get { return m_bIsInitialized; }
        }

        internal const string cnsLocalHost = @"localhost";
        public static string LOCALHOST
        {
            get { return cnsLocalHost; }
        }
        #endregion

        #region constructors

        /// <summary>
        /// The string fields stay null here, not empty, until Clear or UpdateValues runs.
        /// </summary>
        public ConnectionInformation()
        {
            m_bIsInitialized = false;
        }

        public ConnectionInformation(string serverName, string dbName, bool? dbIsSet, float? dbVersion, ConnectionStatus connStatus)
        {
            UpdateValues(serverName, dbName, dbIsSet, dbVersion, connStatus);
        }

        public ConnectionInformation(ConnectionInformation rhs)
        {
            // rhs must not be null, since its fields are read directly.
            CopyVitals(rhs);
        }

        #endregion

        #region public methods

        public void Clear()
        {
            m_logServer = String.Empty;
            m_database = String.Empty;
            m_dbIsSet = String.Empty;
            m_version = String.Empty;
            m_status = String.Empty;
            m_bIsConnected = false;
            m_bIsInitialized = false;
        }

        /// <summary>
        /// Copies every displayed value from rhs and marks this instance initialized even when rhs
        /// was not; a null rhs throws NullReferenceException.
        /// </summary>
        public void CopyVitals(ConnectionInformation rhs)
        {
            m_logServer = rhs.m_logServer;
            m_database = rhs.m_database;
            m_dbIsSet = rhs.m_dbIsSet;
            m_version = rhs.m_version;
            m_status = rhs.m_status;
            m_bIsConnected = rhs.m_bIsConnected;
            m_bIsInitialized = true;
        }

        /// <summary>
        /// serverName must not be null, because IndexOf is called on it before anything else.
        /// </summary>
        public void UpdateValues(string serverName, string dbName, bool? dbIsSet, float? dbVersion, ConnectionStatus connStatus)
        {
            // while we could save just the name as given, we display the machine name for clarity
            int result = serverName.IndexOf('\\');
            // Worked example: "LOCALHOST" has no backslash and matches ignoring case, so it
            // becomes the local machine name; "localhost\SQLEXPRESS" becomes the machine name plus
            // "\SQLEXPRESS"; "db01\inst" is kept as given.
            if (result == -1 && Utils.EqualInvariantCultureIgnoreCase(serverName, LOCALHOST))
            {
                m_logServer = Utils.LocalMachineName;
            }
            else if (result != -1 && Utils.EqualInvariantCultureIgnoreCase(serverName.Substring(0, result), LOCALHOST))
            {
                // Only the part before the first backslash is replaced; everything after it,
                // including any further backslashes, is kept.
                m_logServer = Utils.LocalMachineName + '\\' +
                    serverName.Substring(result + 1);
            }
            else
            {
                m_logServer = serverName;
            }

            m_database = dbName;

            // have to take into consideration that these may be null, don't want the default string for null value to be displayed
            if (dbIsSet != null)
            {
                // Yields "True" or "False".
                m_dbIsSet = dbIsSet.Value.ToString();
            }
            else
            {
                m_dbIsSet = "";
            }
            if (dbVersion != null)
            {
                // For example, 3.5 gives "3.50" and 0.5 gives "0.50"; the decimal separator
                // follows the current culture.
                m_version = dbVersion.Value.ToString("#0.00");
            }
            else
            {
                m_version = "";
            }

            // Every status other than OK counts as not connected.
            if (connStatus == ConnectionStatus.OK)
            {
                m_status = BtStrings.IDS_CONNECTED;
                m_bIsConnected = true;
            }
            else
            {
                m_status = BtStrings.IDS_NOTCONNECTED;
                m_bIsConnected = false;
            }

            m_bIsInitialized = true;
        }

        // Override the Object.Equals(object o) method:
        public override bool Equals(object obj)
        {
            ConnectionInformation castObj = obj as ConnectionInformation;
            if (castObj == null)
            {
                return false;
            }
            else if (Object.ReferenceEquals(this, castObj))
            {
                return true;
            }
            else
            {
                // m_bIsInitialized is left out, so initialization state alone never makes two
                // instances unequal.
                return m_logServer == castObj.m_logServer
                    && m_database  == castObj.m_database
                    && m_dbIsSet == castObj.m_dbIsSet
                    && m_version == castObj.m_version
                    && m_status == castObj.m_status
                    && m_bIsConnected == castObj.m_bIsConnected;
            }
        }

        // for posterity, avoids compiler warning
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}

/*
 * Holds a SQL Server data source name as separate server and instance parts and converts between
 * them and the combined "server\instance" form. Both setters trim surrounding backslashes and
 * whitespace; the server setter maps localhost to this machine's name, and the instance setter
 * maps MSSQLServer to an empty instance, which FullName renders as the server alone. The FullName
 * setter and the single-argument constructor split the text on its backslash and send both parts
 * through those setters, so the same rules apply there. Static helpers check a proposed instance
 * name and test whether a server name refers to this machine.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Wizard.LogDb
{
    class DataSourceNameHelper
    {
        internal static readonly string LOCALHOST = "localhost";
        internal static readonly string MS_SQL_SERVER = "MSSQLServer";
        /// <summary>
        /// A letter first, then up to 15 word characters, so names are at most 16 characters long.
        /// </summary>
        private static readonly Regex m_rgxValidInstance = new Regex(@"^[a-zA-Z][\w]{0,15}$");
        /// <summary>
        /// The pattern is unanchored, so it matches any name that merely contains either word, for
        /// example "MyDefaultDb".
        /// </summary>
        private static readonly Regex m_rgxInvalidInstance = new Regex("(Default|" + MS_SQL_SERVER + ")", RegexOptions.IgnoreCase);
        private static readonly string m_sDefaultServer = System.Environment.MachineName;
        private static readonly string m_sDefaultInstance = BtStringResources.BtStrings.IDS_BARTENDER;

        private string m_sServer = m_sDefaultServer;
        private string m_sInstance = m_sDefaultInstance;

        public static string DefaultServerName
        {
            get { return m_sDefaultServer; }
        }
        public static string DefaultInstanceName
        {
            get { return m_sDefaultInstance; }
        }

        public string ServerName
        {
            get { return m_sServer; }

            set
            {
                // The raw value is compared with the stored value, which is already trimmed, so an
                // untrimmed copy of the current name still goes through normalization.
                if (m_sServer == value)
                {
                    return;
                }
                SafeAssign(value, out m_sServer);
                // Example: " LocalHost " trims to "LocalHost" and is then stored as the machine
                // name.
                if (Utils.EqualInvariantCultureIgnoreCase(m_sServer, LOCALHOST))
                {
                    m_sServer = m_sDefaultServer;
                }
            }
        }
        public string InstanceName
        {
            get { return m_sInstance; }
            
            set
            {
                if (m_sInstance == value)
                {
                    return;
                }
                SafeAssign(value, out m_sInstance);

                // Storing an empty instance makes FullName return the server name alone.
                if (Utils.EqualInvariantCultureIgnoreCase(m_sInstance, MS_SQL_SERVER))
                {
                    m_sInstance = string.Empty;
                }
            }
        }
        public string FullName
        {
            get
            {
                if (string.IsNullOrEmpty(m_sInstance))
                {
                    return m_sServer;
                }
                // Example: server "PC1" with instance "BARTENDER" gives "PC1\BARTENDER".
                return m_sServer + '\\' + m_sInstance;
            }
            set
            {
                ParseFullInstanceName(value);
            }
        }

        public DataSourceNameHelper()
        { }
        public DataSourceNameHelper(string sSqlInstance)
        {
            ParseFullInstanceName(sSqlInstance);
        }
        public DataSourceNameHelper(string sSqlServer, string sSqlInstance)
        {
            ServerName = sSqlServer;
            InstanceName = sSqlInstance;
        }

        public static bool ValidInstanceName(string sInstance)
        {
            if (string.IsNullOrEmpty(sInstance))
            {
                return false;
            }
            // Example: "Logs1" passes, "1Logs" fails the first pattern, and "MSSQLServer2" fails
            // the second.
            return m_rgxValidInstance.IsMatch(sInstance) && !m_rgxInvalidInstance.IsMatch(sInstance);
        }

        public static bool IsLocalSQLServer(string sServerName)
        {
            if (string.IsNullOrEmpty(sServerName))
            {
                return false;
            }
            if (Utils.EqualInvariantCultureIgnoreCase(sServerName, LOCALHOST))
            {
                return true;
            }
            return Utils.CompareNetBiosName(sServerName, m_sDefaultServer);
        }

        private void ParseFullInstanceName(string sSqlInstance)
        {
            string sTemp = string.Empty;
            SafeAssign(sSqlInstance, out sTemp);
            if (string.IsNullOrEmpty(sTemp))
            {
                m_sServer = string.Empty;
                m_sInstance = string.Empty;
                return;
            }

            // Trimming has removed outer backslashes, so any backslash left is internal and Split
            // gives at least two parts. Parts after the second are dropped, so "A\B\C" gives
            // server "A" and instance "B".
            if (sTemp.IndexOf('\\') >= 0)
            {
                string[] asParts = sTemp.Split('\\');
                ServerName = asParts[0];
                InstanceName = asParts[1];
                return;
            }

            ServerName = sTemp;
            // Assigned directly, bypassing the setter, so input without a backslash selects the
            // default instance.
            m_sInstance = string.Empty;
        }

        private void SafeAssign(string sInput, out string sOutput)
        {
            if (string.IsNullOrEmpty(sInput))
            {
                sOutput = string.Empty;
                return;
            }
            // Example: "\\PC1\ " becomes "PC1".
            sOutput = sInput.Trim(new char[] { '\\', ' ', '\t', '\r', '\n' });
        }
    }
}

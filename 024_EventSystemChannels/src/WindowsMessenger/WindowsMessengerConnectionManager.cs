/*
 * Shares one messenger connection among callers that pass the same user name, password and screen
 * name, and tracks how many callers hold it. OpenConnection reuses or creates a connection and
 * adds a reference to it. CloseConnection drops that reference and closes and forgets the
 * connection once none remain. Both run under one lock, so each OpenConnection should be matched
 * by one CloseConnection.
 */
using System.Collections.Generic;

namespace EventSystem.Channels.WindowsMessenger
{
    /// <summary>
    /// This class handles open windows messenger connections so that same
    /// connection can be shared among multiple message channel objects
    /// </summary>
    internal class WindowsMessengerConnectionManager
    {
        static private object dictionaryLock = new object();
        internal static Dictionary<string, WindowsMessengerConnection> _connections = new Dictionary<string, WindowsMessengerConnection>();

        public static WindowsMessengerConnection OpenConnection(string userName, string password, string screenName)
        {
            WindowsMessengerConnection result;
            
            // For example, "bob", "pw" and "Bob" give "bob;pw;Bob".
            string key = userName + ";" + password + ";" + screenName;

            lock (dictionaryLock)
            {
                if (!_connections.TryGetValue(key, out result))
                {
                    result = new WindowsMessengerConnection(userName, password, screenName);
                    _connections.Add(key, result);
                }
                // Runs for new and reused connections alike, so each caller counts once.
                result.AddReference();
            }

            return result;
        }

        public static void CloseConnection(WindowsMessengerConnection connection)
        {
            WindowsMessengerConnection conn = null;
            string key = string.Empty;
            WindowsMessengerConnection temp;
            lock (dictionaryLock)
            {
                //Find the connection to release
                foreach (string entryKey in _connections.Keys)
                {
                    temp = _connections[entryKey];
                    if (connection == temp)
                    {
                        conn = temp;
                        key = entryKey;
                        break;
                    }
                }

                // A connection that was not found is ignored.
                if (conn != null)
                {
                    conn.RemoveReference();
                    // Closing and removing inside the lock keeps a concurrent OpenConnection from
                    // getting a closing connection.
                    if (conn.ReferenceCount == 0)
                    {
                        conn.Close();
                        _connections.Remove(key);
                    }
                }
            }
        }
    }
}

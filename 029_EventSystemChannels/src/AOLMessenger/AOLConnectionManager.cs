/*
 * Shares one messenger connection per user name and password pair among callers, counting
 * references so it is closed only when the last caller releases it. OpenConnection finds or
 * creates the connection under a lock keyed by the joined credentials and adds a reference.
 * CloseConnection finds the entry by identity, drops a reference, and closes and removes it at
 * zero. Each connection runs the client's connect routine on its own STA thread and serializes
 * sends and shutdown through a lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EventSystem.Router;

namespace EventSystem.Channels.AOLMessenger
{
    internal static class AOLMessengerConnectionManager
    {
        #region private
        static Dictionary<string, AOLConnection> _connections = new Dictionary<string, AOLConnection>();
        static object dictionaryLock = new object();
        #endregion

        public static AOLConnection OpenConnection(string userName, string password)
        {
            AOLConnection _oConnection;
            // Joining with ";" means the same pair reuses one connection, e.g. "bob" and "pw" give
            // the key "bob;pw".
            string key = userName + ";" + password;
            lock (dictionaryLock)
            {
                if (!(_connections.TryGetValue(key, out _oConnection)))
                {
                    // The constructor blocks until connected and throws on failure, so a failed
                    // connection is never added to the dictionary.
                    _oConnection = new AOLConnection(userName, password);
                    _connections.Add(key, _oConnection);
                }
                _oConnection.AddReference();
            }

            return _oConnection;
        }

        public static void CloseConnection(AOLConnection connection)
        {
            AOLConnection _connection = null;
            string _key = String.Empty;

            lock (dictionaryLock)
            {
                // Callers hold only the connection, not its key, so the entry is found by a linear
                // scan comparing references.
                foreach (string key in _connections.Keys)
                {
                    AOLConnection xConn = _connections[key];

                    if (connection == xConn)
                    {
                        _connection = xConn;
                        _key = key;
                        break;
                    }
                }

                if (_connection != null)
                {
                    _connection.RemoveReference();

                    // A connection not found in the dictionary is ignored; a found one is closed
                    // and removed only when its count reaches zero.
                    if (_connection.ReferenceCount == 0)
                    {
                        _connection.Close();
                        _connections.Remove(_key);
                    }
                }
            }
        }
    }

    internal class AOLConnection
    {
        #region private
        /// <summary>
        /// These locks are static, so one lock of each kind is shared by every connection.
        /// </summary>
        static object refLock = new object();
        static object syncLock = new object();
        #endregion

        private int _referenceCount;
        private AOLMessenger _client;
        private Thread t;

        public AOLConnection(string userName, string password)
        {
            _client = new AOLMessenger(userName, password);
            Connect();
        }

        private void Connect()
        {
            t = new Thread(new ThreadStart(_client.Connect));
            t.SetApartmentState(ApartmentState.STA);
            t.Start();

            // Polls up to 10 times, 3 seconds apart, so the constructor waits about 30 seconds at
            // most.
            for (int i = 0; ((i < 10) && (!_client.isConnected)); i++)
            {
                Thread.Sleep(3000);
            }

            if (_client.isConnected == false)
            {
                // The client's recorded exception is preferred; the generic one is thrown only
                // when none was recorded.
                if (_client.ChannelException != null) { throw _client.ChannelException; }
                throw new ChannelsConnectionException("AIM", "Could not connect for an unknown reason.");
            }
        }

        public void Close()
        {
            lock (syncLock)
            {
                _client.Stop();

                // Waits up to 5 seconds for the connect thread to finish, then interrupts it if it
                // is still running.
                t.Join(5000);

                if (t.IsAlive == true) { t.Interrupt(); }

                System.Diagnostics.Trace.TraceError("Exiting from AOLChannel");
            }
        }

        public void AddReference()
        {
            lock (refLock) { _referenceCount++; }
        }

        public void RemoveReference()
        {
            lock (refLock)
            {
                if (_referenceCount > 0) { _referenceCount--; }
            }
        }

        public int ReferenceCount
        {
            get { return _referenceCount; }
        }

        public void SendInstantMessage(string contact, string message)
        {
            lock (syncLock) { _client.SendIM(contact, message); }
        }

        public void SendTextMessage(string contact, string message)
        {
            // Text messages go through the same SendIM call with "+" prefixed, e.g. contact "abc"
            // is sent to "+abc".
            string sendTo = "+" + contact;
            lock (syncLock) { _client.SendIM(sendTo, message); }
        }
    }
}

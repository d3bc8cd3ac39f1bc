/*
 * Wraps one WindowsMessenger sign-in with a reference count so several channels can share it, and
 * runs every send through one lock that first signs in again when the status is Offline or
 * Connecting. The constructor signs in at once and then sleeps five seconds, and each send also
 * sleeps five seconds before passing the text on. A failed sign-in becomes
 * ChannelsConnectionException, and an AuthenticationError becomes ChannelsConfigurationException.
 * WindowsMessengerConnectionManager raises and lowers the count and closes the connection when it
 * reaches zero.
 */
using System.Threading;
using EventSystem.Router;

namespace EventSystem.Channels.WindowsMessenger
{
    /// <summary>
    /// This class represents a reference to WindowsMessenger object.
    /// Windows Messenger object can be shared among many message channels
    /// </summary>
    internal class WindowsMessengerConnection
    {
        /// <summary>
        /// Number of channels holding this connection; RemoveReference never takes it below zero.
        /// </summary>
        private int _referenceCount;
        private WindowsMessenger _messenger;
        /// <summary>
        /// Both lock objects are static, so all connection instances share them: a send on one
        /// account's connection waits for sends on every other, and count updates are serialized
        /// across all connections.
        /// </summary>
        static private object refLock=new object();
        static private object syncLock = new object();

        public WindowsMessengerConnection(string userName, string password, string screenName)
        {
            // Sign-in runs during construction, and OpenConnection builds this object inside its
            // dictionary lock, so that lock is held through the sign-in wait and the sleep below.
            _messenger = new WindowsMessenger(userName, password, screenName);
            _messenger.Connect();
            
            //Give some time for the library to synchronize
            Thread.Sleep(5000);
        }

        public void AddReference()
        {
            lock (refLock)
            {
                _referenceCount++;
            }
        }

        public void RemoveReference()
        {
            lock (refLock)
            {
                if (_referenceCount > 0)
                {
                    _referenceCount--;
                }
            }
        }

        public int ReferenceCount
        {
            get
            {
                int result;

                lock (refLock)
                {
                    result = _referenceCount;
                }

                return result;
            }
        }

        public bool SendInstantMessage(string contactMail, string message)
        {
            bool result = false;

            lock (syncLock)
            {
                // Offline or Connecting (a sign-in that never completed) triggers a reconnect;
                // AuthenticationError falls through to the send, which then fails.
                if (_messenger.Status == WindowsMessenger.ConnectionStatus.Offline ||
                    _messenger.Status == WindowsMessenger.ConnectionStatus.Connecting)
                {
                    _messenger.Connect();
                    // After Connect, Offline or Connecting means the attempt failed; the exception lets
                    // the router retry later.
                    if (_messenger.Status == WindowsMessenger.ConnectionStatus.Offline ||
                        _messenger.Status == WindowsMessenger.ConnectionStatus.Connecting)
                    {
                        throw new ChannelsConnectionException("MSN", "Could not sign into the server");
                    }

                    // Reached only when this Connect ended in AuthenticationError; a status that
                    // was already AuthenticationError skips the whole block and the send simply
                    // returns false.
                    if (_messenger.Status == WindowsMessenger.ConnectionStatus.AuthenticationError)
                    {
                        throw new ChannelsConfigurationException("MSN", "Bad password or user name");
                    }
                }

                // The pause runs on every send, even when already Online, and inside syncLock, so
                // a channel with three contacts takes at least 15 seconds.
                Thread.Sleep(5000);
                    
                // SendMessage swallows its own exceptions and returns false for an unknown or
                // offline contact or an empty switchboard.
                result = _messenger.SendMessage(contactMail, message);
            }

            return result;
        }

        public bool SendTextMessage(string phoneNumber, string message)
        {
            bool result = false;

            lock (syncLock)
            {
                if (_messenger.Status == WindowsMessenger.ConnectionStatus.Offline ||
                    _messenger.Status == WindowsMessenger.ConnectionStatus.Connecting)
                {
                    _messenger.Connect();
                    if (_messenger.Status == WindowsMessenger.ConnectionStatus.Offline ||
                        _messenger.Status == WindowsMessenger.ConnectionStatus.Connecting)
                    {
                        throw new ChannelsConnectionException("MSN", "Could not sign into the server");
                    }

                    if (_messenger.Status == WindowsMessenger.ConnectionStatus.AuthenticationError)
                    {
                        throw new ChannelsConfigurationException("MSN", "Bad password or user name");
                    }
                }

                Thread.Sleep(5000);

                // The number is trimmed and prefixed with "tel:+" inside SendTextMessage.
                result = _messenger.SendTextMessage(phoneNumber, message);
            }
            
            return result;
        }

        public void Close()
        {
            lock (syncLock)
            {
                // Signs off whatever the reference count is; the manager calls this only once the
                // count has dropped to zero.
                _messenger.Close();
            }
        }
    }
}

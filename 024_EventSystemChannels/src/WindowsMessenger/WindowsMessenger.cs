using System;
using System.Linq;
using System.Text;
using System.Threading;
using MSNPSharp;
using MSNPSharp.Core;

namespace EventSystem.Channels.WindowsMessenger
{
    /// <summary>
    /// Wraps one MSNPSharp sign-in; every status change and send happens under a single lock shared
    /// by all instances.
    /// </summary>
    internal class WindowsMessenger
    {
        public enum ConnectionStatus
        { 
            Offline,
            Connecting,
            Online,
            AuthenticationError
        }

        //The MSNPSharp library
        private Messenger _messenger;

        //Username and password (to login on the MSN server)
        private string _userName;
        private string _password;
        private string _screenName;

        /// <summary>
        /// Static, so every account in the process serializes on this lock, and Connect's wait and
        /// the SignedIn pulse meet on it.
        /// </summary>
        static private object _messengerLock = new object();
        /// <summary>
        /// Written only under _messengerLock, except inside ConnectClient, which Connect calls
        /// while holding the lock.
        /// </summary>
        private ConnectionStatus _status;

        private WindowsMessengerConversationManager _convoManager;

        public ConnectionStatus Status
        {
            get
            {
                return _status;
            }
        }

        //Constructor takes a username, password and screen name.
        public WindowsMessenger(string userName, string password, string screenName)
        {
            _userName = userName;
            _password = password;
            _screenName = screenName;
            _messenger = new Messenger();
            _status = ConnectionStatus.Offline;
            // The conversation manager shares this client, so switchboards it opens belong to this
            // sign-in.
            _convoManager = new WindowsMessengerConversationManager(_messenger);

            if (_messenger != null)
            {
                _messenger.Nameserver.SignedIn += Nameserver_SignedIn;
                _messenger.Nameserver.SignedOff += Nameserver_SignedOff;
                _messenger.Nameserver.AuthenticationError += Nameserver_AuthenticationError;
            }
        }

        /// <summary>
        /// Marks bad credentials so callers can report a configuration error instead of a
        /// connection error.
        /// </summary>
        private void Nameserver_AuthenticationError(object sender, ExceptionEventArgs e)
        {
            lock (_messengerLock)
            {
                _status = ConnectionStatus.AuthenticationError;
            }
        }

        private void ConnectClient()
        {
            // An already online client is left alone; any other state, including
            // AuthenticationError, starts a fresh sign-in.
            if (_status != ConnectionStatus.Online)
            {
                _status = ConnectionStatus.Connecting;
                try
                {
                    //Create the client credentials with user and pass.
                    Credentials credentials = new Credentials(
                        _userName, _password,
                        "CLIENT_ID_PLACEHOLDER",   //the Client API username
                        "CLIENT_KEY_PLACEHOLDER"); //the Client API password

                    //Set the credentials and connect to MSN!
                    _messenger.Credentials = credentials;

                    _messenger.Connect();
                }
                catch (Exception)
                {
                    // A synchronous connect failure leaves the status Offline, which callers read
                    // as "could not sign in".
                    _status = ConnectionStatus.Offline;
                }
            }
        }


        /// <summary>
        /// Blocks up to 60 seconds for SignedIn to pulse. On timeout the status may still be
        /// Connecting, which callers treat as a failed sign-in, as they do Offline.
        /// </summary>
        public void Connect()
        {
            lock (_messengerLock)
            {
                ConnectClient();

                // Wait releases the lock while blocked, so the SignedIn handler can take it and
                // pulse.
                Monitor.Wait(_messengerLock, 60 * 1000);
            }
        }
                
        /// <summary>
        /// Returns true only when the contact is known, not offline, and the switchboard holds at
        /// least one contact after the invite.
        /// </summary>
        public bool SendMessage(string contactMail, string message)
        {
            bool result = false;

            // Looked up outside the lock; a null result makes the Status access throw, which the
            // catch turns into false.
            Contact contact = findContactbyEmail(contactMail);
            Conversation convo;

            lock (_messengerLock)
            {
                try
                {
                    if (_status == ConnectionStatus.Online)
                    {
                        if (contact.Status != PresenceStatus.Offline)
                        {
                            //Create a new conversation and open the switchboard
                            convo = _convoManager.OpenConversation(contact);

                            // An empty switchboard means the invite was not accepted within the
                            // conversation manager's wait, so nothing is sent.
                            if (convo.Switchboard.Contacts.Count > 0)
                            {
                                convo.Switchboard.SendTextMessage(new TextMessage(message));

                                result = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Sends a mobile text through the nameserver; true means the payload was handed to the
        /// message processor, not that it was delivered.
        /// </summary>
        public bool SendTextMessage(string phoneNumber, string textMessage)
        {
            bool result = false;

            lock (_messengerLock)
            {
                try
                {
                    MobileMessage mobileMessage = new MobileMessage();

                    // The number is expected without a leading plus, for example "15551234567"
                    // becomes "tel:+15551234567".
                    mobileMessage.Receiver = "tel:+" + phoneNumber.Trim();
                    mobileMessage.Text = textMessage;
                    mobileMessage.CallbackDeviceName = "";
                    mobileMessage.CallbackNumber = "";

                    NSPayLoadMessage payload =
                            new NSPayLoadMessage("PGD",
                                                 new string[] { mobileMessage.Receiver, "1" },
                                                 Encoding.UTF8.GetString(mobileMessage.GetBytes()));

                    _messenger.Nameserver.MessageProcessor.SendMessage(payload);

                    result = true;
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        //Find a contact that owns a specific email address
        //Returns null if the contact was not found.
        private Contact findContactbyEmail(string contactMail)
        {
            Contact result = null;

            try
            {
                //Loop through all known contacts
                foreach (Contact contact in _messenger.ContactList.All)
                {
                    //It found a contact with the specified email!
                    if (contact.Mail == contactMail)
                    {
                        //Save the contact and break out of the loop
                        result = contact;
                        break;
                    }
                }
            }
            catch (Exception) { }

            return result;
        }

       


        //When (and only when) we're signed in, go online on MSN
        private void Nameserver_SignedIn(object sender, EventArgs e)
        {
            lock (_messengerLock)
            {
                try
                {
                    // Setting presence to Online must come before the status flip; if it throws,
                    // the status stays Connecting.
                    _messenger.Owner.Status = PresenceStatus.Online;
                    _status = ConnectionStatus.Online;
                }
                catch (Exception) { }
                finally
                {
                    // Pulsing in finally wakes Connect even when going online failed, so it does
                    // not wait the full minute.
                    Monitor.Pulse(_messengerLock);
                }
            }
        }


        //Go offline (if we disconnect)
        private void Nameserver_SignedOff(object sender, SignedOffEventArgs e)
        {
            lock (_messengerLock)
            {
                // Cached conversations belong to the dropped session, so they are discarded before
                // any new sign-in can reuse them.
                _status = ConnectionStatus.Offline;
                //Reset the assoctiation table and remove the switchboards
                _convoManager.CloseAll();

                // Make sure we are online before disconnect
                try
                {
                    if (_messenger.Connected)
                    {
                        //Go offline and then disconnect.
                        _messenger.Owner.Status = PresenceStatus.Offline;
                        _messenger.Disconnect();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        //If the application is exiting, we should disconnect from the server.
        public void Close()
        {
            lock (_messengerLock)
            {
                // Marked Offline first, so a later send tries to sign in again rather than using a
                // closed client.
                _status = ConnectionStatus.Offline;
                // Make sure we are online before disconnect
                try
                {
                    if (_messenger.Connected)
                    {
                        //Go offline and then disconnect.
                        _messenger.Owner.Status = PresenceStatus.Offline;
                        _messenger.Disconnect();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

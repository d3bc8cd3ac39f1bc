/*
 * Implements an event channel that reads account settings and a message template from XML, takes a
 * pooled connection, and on each event sends the substituted text to every listed contact as an
 * instant message or SMS. UpdateMessage replaces the recipients, body and mode without signing in
 * again. ProcessEvent throws ChannelConnectionWaitException with a random delay when no send
 * succeeds. Close gives the connection back to the pool, which signs off once no channel holds it.
 */
using System;
using System.Collections.Generic;
using EventSystem.Router;
using System.Xml;
using EventSystem.Channels.WindowsMessenger;

namespace EventSystem.Channels
{
    public class WindowsMessengerChannel : EventSystem.Router.IEventChannel
    {
        private List<string> _contacts = new List<string>();

        private string _messageBody = "";

        private WindowsMessengerConnection _windowsMessengerConnection;

        /// <summary>
        /// Set from the SMS attribute, which counts as true when it equals "true" in any letter
        /// case.
        /// </summary>
        private bool _sms = false;

       
        
        private string _applicationName;

        public ChannelCapabilities Capabilities
        {
            get 
            {
                ChannelCapabilities capabilities = new ChannelCapabilities();            

                return capabilities;
            }
        }

        /// <summary>
        /// Static, so every channel instance shares it and events across all channels are processed
        /// one at a time.
        /// </summary>
        static private object _messengerChannelLock = new object();
        public void Open(string xmlConfig, string applicationName)
        {
            _applicationName = applicationName;

            XmlDocument settingsDoc = new XmlDocument();

            string user = string.Empty;
            string screenname = string.Empty;
            string password = string.Empty; ;
            string contact = string.Empty;


            settingsDoc.LoadXml(xmlConfig);
            // Each MSNIM element overwrites the previous values, so the last one wins; the same
            // holds for Message elements below.
            XmlNodeList nl1 = settingsDoc.GetElementsByTagName("MSNIM");
            foreach (XmlNode node in nl1)
            {
                user = node.Attributes["User"].Value;
                screenname = node.Attributes["Screenname"].Value;
                // The stored Password attribute goes through Encryption.Decrypt before use.
                password = Encryption.Decrypt(node.Attributes["Password"].Value);
            }

            XmlNodeList nl2 = settingsDoc.GetElementsByTagName("Message");
            foreach (XmlNode node in nl2)
            {
                contact = node.Attributes["To"].Value;
                _messageBody = node.Attributes["Body"].Value;
                _sms = node.Attributes["SMS"].Value.Equals("true", StringComparison.InvariantCultureIgnoreCase);
            }

            processContacts(contact);

            // The check tests the raw To string rather than the parsed list, and an empty To also
            // triggers this exception.
            if (user.Length <= 0 || password.Length <= 0 || contact.Length <= 0)
            {
                throw new ChannelsConfigurationException("MSN", "Invalid length of username or password");
            }


            // May block for the whole sign-in when no pooled connection matches.
            _windowsMessengerConnection = WindowsMessengerConnectionManager.OpenConnection(user, password, screenname);
        }


        public void UpdateMessage(string channelConfiguration)
        {
            lock (_messengerChannelLock)
            {
                string contact = string.Empty;

                XmlDocument settingsDoc = new XmlDocument();

                settingsDoc.LoadXml(channelConfiguration);

                XmlNodeList nl = settingsDoc.GetElementsByTagName("Message");
                foreach (XmlNode node in nl)
                {
                    contact = node.Attributes["To"].Value;
                    _messageBody = node.Attributes["Body"].Value;
                    _sms = node.Attributes["SMS"].Value.Equals("true", StringComparison.InvariantCultureIgnoreCase);
                }

                processContacts(contact);
            }


        }

        private void processContacts(string contacts)
        {
            _contacts.Clear();

            foreach (string contact in contacts.Split(';'))
            {
                if (!String.IsNullOrEmpty(contact))
                {
                    _contacts.Add(contact.Trim());
                }
            }
        }

        public void ProcessEvent(EventData eventData)
        {
            bool oneSent = false;
            lock (_messengerChannelLock)
            {
                // The body is read under the lock, so a concurrent UpdateMessage cannot swap it
                // during a send.
                string text = eventData.Substitute(_messageBody);
                if (!_sms)
                {
                    //Send the same message to all recipients
                    foreach (string contact in _contacts)
                    {
                        // The send is evaluated before oneSent so every contact gets a message
                        // even after one succeeds; a sign-in exception propagates and skips the
                        // remaining contacts.
                        oneSent = (_windowsMessengerConnection.SendInstantMessage(contact, text) || oneSent);
                    }
                }
                else
                {
                    foreach (string contact in _contacts)
                    {
                        // In SMS mode each To entry is treated as a phone number.
                        oneSent = (_windowsMessengerConnection.SendTextMessage(contact, text) || oneSent);
                    }
                }
            }

            if (!oneSent)
            {
                // Random.Next(8000) gives a wait of 0 to 7999 milliseconds.
                throw new ChannelConnectionWaitException("MSN", "Could not send the message to any contact", new Random().Next(8 * 1000));
            }
        }


        public void Close()
        {
            lock (_messengerChannelLock)
            {
                // Null when Open threw before the connection was taken.
                if (_windowsMessengerConnection != null)
                {
                    WindowsMessengerConnectionManager.CloseConnection(_windowsMessengerConnection);
                }
            }
        }
    }
}

/*
 * Implements an event channel that sends a templated message to a list of contacts, as IMs or,
 * when the SMS flag is set, as text messages. Open reads the credentials and message settings from
 * XML, builds the contact list and takes a shared connection from the manager. ProcessEvent fills
 * in the template from the event and sends one message per contact. UpdateMessage swaps the
 * message settings without reconnecting, and Close releases the reference. Open must run before
 * ProcessEvent, since the connection starts out null.
 */
using System;
using System.Collections.Generic;
using EventSystem.Router;
using EventSystem.Channels.AOLMessenger;
using System.Xml;

namespace EventSystem.Channels
{
    public class AOLMessengerChannel : IEventChannel
    {
        #region private

        private List<string> _contacts = new List<string>();
        private String _applicationName;
        private string _messageBody = String.Empty;
        private bool _sms = false;
        private AOLConnection _connection = null;

        /// <summary>
        /// Static, so sends, updates and closes are serialized across every instance of this
        /// channel, not only within one.
        /// </summary>
        private static object _channelLock = new object();

        #endregion

        public ChannelCapabilities Capabilities
        {
            get
            {
                // Returns a new default instance on each read.
                ChannelCapabilities _capability = new ChannelCapabilities();
                return _capability;
            }
        }

        public void Open(string xmlConfig, string applicationName)
        {
            _applicationName = applicationName;

            XmlDocument _xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            _xmlDocument.XmlResolver = null;

            string _user = String.Empty;
            string _password = String.Empty;
            string _to = String.Empty;

            _xmlDocument.LoadXml(xmlConfig);

            XmlNodeList _nodeList = _xmlDocument.GetElementsByTagName("AIM");
            // If several AIM elements exist, the last one's values are kept.
            foreach (XmlNode _node in _nodeList)
            {
                _user = _node.Attributes["User"].Value;
                _password = _node.Attributes["Password"].Value;
                // The configured password is stored encrypted; Encryption.Decrypt turns it back
                // into the one used to sign on.
                _password = Encryption.Decrypt(_password);
            }

            _nodeList = _xmlDocument.GetElementsByTagName("Message");

            foreach (XmlNode _node in _nodeList)
            {
                _messageBody = _node.Attributes["Body"].Value;
                _sms = _node.Attributes["SMS"].Value.Equals("true", StringComparison.InvariantCultureIgnoreCase);
                _to = _node.Attributes["To"].Value;
            }

            ProcessContacts(_to);

            // Both credentials must be non-empty; an empty contact list is not checked here.
            if ((_user.Length > 0) && (_password.Length > 0))
            {
                _connection = AOLMessengerConnectionManager.OpenConnection(_user, _password);
            }
            else
            {
                throw new ChannelsConfigurationException("AOL", "Invalid length of username, password, or receipent");
            }
        }

        public void Close()
        {
            lock (_channelLock)
            {
                // Drops this channel's reference; the manager closes the connection only when no
                // other holder remains.
                AOLMessengerConnectionManager.CloseConnection(_connection);
            }
        }

        public void ProcessEvent(EventData eventData)
        {
            // The template is filled in before the lock is taken, so only the sends are
            // serialized.
            string _messageToSend = eventData.Substitute(_messageBody);

            lock (_channelLock)
            {
                if (_sms == true)
                {
                    foreach (String _number in _contacts)
                    {
                        // Sends go one after another; each may block while the previous message
                        // still sits in the client's handoff slot.
                        _connection.SendTextMessage(_number, _messageToSend);
                    }
                }
                else
                {
                    foreach (String _screenname in _contacts)
                    {
                        _connection.SendInstantMessage(_screenname, _messageToSend);
                    }
                }
            }
        }

        private void ProcessContacts(String contacts)
        {
            _contacts.Clear();
            // For example, "alice; bob;;carol" gives alice, bob and carol: empty entries are
            // skipped and the rest are trimmed.
            String[] _contactArray = contacts.Split(';');

            foreach (String _contact in _contactArray)
            {
                if (!String.IsNullOrEmpty(_contact))
                {
                    _contacts.Add(_contact.Trim());
                }
            }
        }

        public void UpdateMessage(string channelConfiguration)
        {
            lock (_channelLock)
            {
                XmlDocument _xmlDocument = new XmlDocument();
                _xmlDocument.XmlResolver = null;
                // Only the message body, SMS flag and recipients change here; the credentials and
                // connection stay as Open set them.
                _xmlDocument.LoadXml(channelConfiguration);

                string _to = String.Empty;

                XmlNodeList _nodeList = _xmlDocument.GetElementsByTagName("Message");

                foreach (XmlNode _node in _nodeList)
                {
                    _messageBody = _node.Attributes["Body"].Value;
                    _sms = _node.Attributes["SMS"].Value.Equals("true", StringComparison.InvariantCultureIgnoreCase);
                    _to = _node.Attributes["To"].Value;
                }

                ProcessContacts(_to);
            }
        }
    }
}

/*
 * Caches one conversation per contact e-mail and blocks OpenConversation on a monitor until
 * switchboard events signal that the session is up and the contact has joined. The lock object is
 * static, so a pulse from any instance's handler can wake a waiter in any instance. ContactLeft
 * removes the entry and closes its switchboard, while SessionClosed only removes the entry.
 * CloseAll drops every cached conversation without closing switchboards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MSNPSharp;

namespace EventSystem.Channels.WindowsMessenger
{
    internal class WindowsMessengerConversationManager
    {
        private static object _dictionaryLock = new object();
        private static object _contactJoinedSignal = new object();

        private Dictionary<string, Conversation> _conversations;
        private Messenger _messenger;


        public WindowsMessengerConversationManager(Messenger messenger)
        {
            _messenger = messenger;
            _conversations = new Dictionary<string, Conversation>();
        }

        public Conversation OpenConversation(Contact contact)
        {
            Conversation convo;

            string key = contact.Mail;

            lock (_dictionaryLock)
            {
                if (!_conversations.TryGetValue(key, out convo))
                {
                    convo = _messenger.CreateConversation();
                    convo.Switchboard.ContactLeft += Switchboard_ContactLeft;
                    convo.Switchboard.ContactJoined += Switchboard_ContactJoined;
                    convo.Switchboard.SessionEstablished += Switchboard_SessionEstablished;
                    convo.Switchboard.SessionClosed += Switchboard_SessionClosed;
                    _conversations.Add(key, convo);
                    // Monitor.Wait releases the lock so the SessionEstablished handler can take it
                    // and pulse; after 5 seconds without a pulse the code continues anyway.
                    Monitor.Wait(_dictionaryLock, 5 * 1000);                    
                }

                //Invite a contact to the conversation
                if (convo.Switchboard.Contacts.Count < 1)
                {
                    convo.Invite(contact);
                    // Waits up to 30 seconds for ContactJoined; on timeout the conversation is
                    // returned with no contacts, and SendMessage then sends nothing.
                    Monitor.Wait(_dictionaryLock, 30 * 1000);
                }
            }
            return convo;
        }

        private void Switchboard_SessionClosed(object sender, EventArgs e)
        {
            SBMessageHandler switchBoard = sender as SBMessageHandler;
            CloseConversation(switchBoard);
        }

        void Switchboard_SessionEstablished(object sender, EventArgs e)
        {
            lock (_dictionaryLock)
            {
                // Pulse must be called while holding the lock and wakes one thread waiting in
                // OpenConversation.
                Monitor.Pulse(_dictionaryLock);
            }
        }

        void Switchboard_ContactJoined(object sender, ContactEventArgs e)
        {
            lock (_dictionaryLock)
            {
                Monitor.Pulse(_dictionaryLock);
            }
        }

        void Switchboard_ContactLeft(object sender, ContactEventArgs e)
        {
            // Removes the entry by the leaving contact's e-mail and closes its switchboard.
            CloseConversation(e.Contact.Mail);
        }

        public void CloseConversation(string contactMail)
        {
            Conversation convoToClose = null;

            lock (_dictionaryLock)
            {
                if (_conversations.ContainsKey(contactMail))
                {
                    convoToClose = _conversations[contactMail];
                    _conversations.Remove(contactMail);
                }
            }

            // The switchboard is closed after the lock is released, and any exception from Close
            // is swallowed.
            if (convoToClose != null)
            {
                try
                {
                    convoToClose.Switchboard.Close();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// This method closes conversation based on the switchboard object
        /// </summary>
        /// <param name="switchBoard"></param>
        private void CloseConversation(SBMessageHandler switchBoard)
        {
            string contactMail;
            lock (_dictionaryLock)
            {

                contactMail = null;

                // A linear search, since the handler only knows the switchboard and the dictionary
                // is keyed by e-mail.
                foreach (string key in _conversations.Keys)
                {
                    if (_conversations[key].Switchboard == switchBoard)
                    {
                        contactMail = key;
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(contactMail))
                {
                    // Unlike the string overload, this only removes the entry and does not call
                    // Switchboard.Close.
                    _conversations.Remove(contactMail);
                }
            }
        }

        public void CloseAll()
        {
            lock (_dictionaryLock)
            {
                // Called on sign-off; it empties the cache but leaves switchboards as they are.
                _conversations.Clear();
            }
        }
    }
}

// Stands in for MSNPSharp, whose messenger service is gone: signing in succeeds when an account is
// set and fails when none is, and what is sent goes nowhere. The account's contacts, all online, are
// the addresses in the appSettings key "MessengerContacts" (separated by ';').
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Threading;
using MSNPSharp.Core;

namespace MSNPSharp
{
    public enum PresenceStatus
    {
        Offline,
        Online
    }

    public class Credentials
    {
        public Credentials(string account, string password, string clientId, string clientCode)
        {
            Account = account;
        }

        internal string Account { get; private set; }
    }

    public class Messenger
    {
        public Messenger()
        {
            Nameserver = new NSMessageHandler(this);
            ContactList = new ContactList();
            Owner = new Owner();
        }

        public Credentials Credentials { get; set; }

        public NSMessageHandler Nameserver { get; private set; }

        public ContactList ContactList { get; private set; }

        public Owner Owner { get; private set; }

        public bool Connected { get; private set; }

        /// <summary>
        /// Fails at once when no account is set; otherwise SignedIn is raised on another thread, as
        /// the answer of a server would come.
        /// </summary>
        public void Connect()
        {
            if (Credentials == null || string.IsNullOrEmpty(Credentials.Account))
                throw new InvalidOperationException("No messenger account is set.");
            ContactList.Load();
            Connected = true;
            ThreadPool.QueueUserWorkItem(delegate { Nameserver.OnSignedIn(); });
        }

        public void Disconnect()
        {
            Connected = false;
        }

        public Conversation CreateConversation()
        {
            if (!Connected)
                throw new InvalidOperationException("Not signed in.");
            return new Conversation(new SBMessageHandler());
        }
    }

    public class NSMessageHandler
    {
        internal NSMessageHandler(Messenger messenger)
        {
            MessageProcessor = new NSMessageProcessor(messenger);
        }

        public NSMessageProcessor MessageProcessor { get; private set; }

        public event EventHandler<EventArgs> SignedIn;

        public event EventHandler<SignedOffEventArgs> SignedOff;

        public event EventHandler<ExceptionEventArgs> AuthenticationError;

        internal void OnSignedIn()
        {
            if (SignedIn != null)
                SignedIn(this, EventArgs.Empty);
        }
    }

    public class NSMessageProcessor
    {
        private readonly Messenger _messenger;

        internal NSMessageProcessor(Messenger messenger)
        {
            _messenger = messenger;
        }

        public void SendMessage(NSPayLoadMessage message)
        {
            if (!_messenger.Connected)
                throw new InvalidOperationException("Not signed in.");
        }
    }

    public class SignedOffEventArgs : EventArgs
    {
    }

    public class ExceptionEventArgs : EventArgs
    {
    }

    public class Contact
    {
        internal Contact(string mail)
        {
            Mail = mail;
        }

        public string Mail { get; private set; }

        public PresenceStatus Status { get; set; }
    }

    public class Owner : Contact
    {
        internal Owner()
            : base(null)
        {
        }
    }

    public class ContactList
    {
        private readonly List<Contact> _contacts = new List<Contact>();

        public IEnumerable<Contact> All
        {
            get { return _contacts; }
        }

        internal void Load()
        {
            _contacts.Clear();
            string contacts = ConfigurationManager.AppSettings["MessengerContacts"] ?? "";
            foreach (string mail in contacts.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                _contacts.Add(new Contact(mail.Trim()) { Status = PresenceStatus.Online });
        }
    }

    public class ContactEventArgs : EventArgs
    {
        internal ContactEventArgs(Contact contact)
        {
            Contact = contact;
        }

        public Contact Contact { get; private set; }
    }

    public class Conversation
    {
        internal Conversation(SBMessageHandler switchboard)
        {
            Switchboard = switchboard;
        }

        public SBMessageHandler Switchboard { get; private set; }

        /// <summary>
        /// The contact joins at once; ContactJoined is raised on another thread.
        /// </summary>
        public void Invite(Contact contact)
        {
            Switchboard.Contacts.Add(contact);
            ThreadPool.QueueUserWorkItem(delegate { Switchboard.OnContactJoined(contact); });
        }
    }

    public class SBMessageHandler
    {
        internal SBMessageHandler()
        {
            Contacts = new List<Contact>();
        }

        public List<Contact> Contacts { get; private set; }

        public event EventHandler<ContactEventArgs> ContactJoined;

        public event EventHandler<ContactEventArgs> ContactLeft;

        public event EventHandler<EventArgs> SessionClosed;

        /// <summary>
        /// The session is up as soon as the switchboard is, so each handler hears of it on another
        /// thread just after it subscribes.
        /// </summary>
        public event EventHandler<EventArgs> SessionEstablished
        {
            add { ThreadPool.QueueUserWorkItem(delegate { value(this, EventArgs.Empty); }); }
            remove { }
        }

        public void SendTextMessage(TextMessage message)
        {
        }

        public void Close()
        {
            Contacts.Clear();
            if (SessionClosed != null)
                SessionClosed(this, EventArgs.Empty);
        }

        internal void OnContactJoined(Contact contact)
        {
            if (ContactJoined != null)
                ContactJoined(this, new ContactEventArgs(contact));
        }
    }

    public class TextMessage
    {
        public TextMessage(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    public class MobileMessage
    {
        public string Receiver { get; set; }

        public string Text { get; set; }

        public string CallbackDeviceName { get; set; }

        public string CallbackNumber { get; set; }

        public byte[] GetBytes()
        {
            return Encoding.UTF8.GetBytes(Text ?? "");
        }
    }
}

namespace MSNPSharp.Core
{
    public class NSPayLoadMessage
    {
        public NSPayLoadMessage(string command, string[] arguments, string payload)
        {
        }
    }
}

/*
 * Runs a messenger session inside a Control so that sends reach the session on the thread that
 * owns it. SendIM packs recipient and text into one "recipient|text" string and puts it in an
 * AOLMessage slot; a pool thread waits on that slot, then marshals SendMessage onto the control's
 * thread with BeginInvoke, which sends the IM and starts the next wait, forming a loop. The loop
 * starts when the session reports sign-on and ends when Stop clears Active and wakes the waiting
 * reader. Offline state changes record an exception that callers read through ChannelException.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using AccCoreLib;
using EventSystem.Router;

namespace EventSystem.Channels.AOLMessenger
{
    partial class AOLMessenger : Control
    {
        /// <summary>
        /// A one-message handoff between the sending caller and the waiting reader: it holds at
        /// most one message, SetMessage waits while one is pending, GetMessage waits while none is,
        /// and each side pulses the other after changing the slot.
        /// </summary>
        class AOLMessage
        {
            private string message = string.Empty;
            private bool availableMessage;
            private bool stop;

            public void Stop()
            {
                lock (this)
                {
                    // Wakes a thread blocked in GetMessage or SetMessage so that it sees stop and
                    // leaves without touching the slot.
                    stop = true;
                    Monitor.Pulse(this);
                }
            }

            public string GetMessage()
            {
                string result = null;
                lock (this)
                {
                    // wait if there's no message available yet.
                    if (!availableMessage)
                    {
                        try
                        {
                            // An interrupt is only traced, so the method falls through and checks
                            // the stop flag.
                            Monitor.Wait(this);
                        }
                        catch (SynchronizationLockException e)
                        {
                            Trace.TraceError(e.Message);
                        }
                        catch (ThreadInterruptedException e)
                        {
                            Trace.TraceError(e.Message);
                        }
                    }

                    // The message has been received and the monitor notified.
                    if (!stop)
                    {
                        // retrieve the message
                        result = message;
                        // Clearing the flag and pulsing lets a SetMessage that was waiting on a
                        // full slot go ahead.
                        availableMessage = false;
                        Monitor.Pulse(this);
                    }
                }
                // keep running...
                if (!stop) { return result; }
                else { return null; }
            }

            public void SetMessage(string msg)
            {
                lock (this)
                {
                    // Wait if there already is a message, to sync the message communication.
                    if (availableMessage)
                    {
                        try
                        {
                            Monitor.Wait(this);
                        }
                        catch (SynchronizationLockException e)
                        {
                            Trace.TraceError(e.Message);
                        }
                        catch (ThreadInterruptedException e)
                        {
                            Trace.TraceError(e.Message);
                        }
                    }

                    // Once stopped, the new message is dropped rather than stored.
                    if (!stop)
                    {
                        // submit the message
                        message = msg;
                        availableMessage = true;
                        Monitor.Pulse(this);
                    }
                }
            }
        }

        /// <summary>
        /// SendMessage checks this for null before it sends anything.
        /// </summary>
        AccSession s = null;
        /// <summary>
        /// Set true on sign-on and false on going offline or on Stop; it gates SendIM and the wait
        /// loop.
        /// </summary>
        bool Active = false;
        /// <summary>
        /// The last offline error, kept so that Connect and SendIM can rethrow it.
        /// </summary>
        ChannelsConnectionException exception = null;

        AOLMessage aMessege = new AOLMessage();

        private string _messengerUser = string.Empty;
        private string _messengerPassword = string.Empty;

        #region "Constructor"

        public AOLMessenger(string user, string password)
        {
            _messengerUser = user;
            _messengerPassword = password;
            exception = null;
            Active = false;
        }

        #endregion

        /// <summary>
        /// Native factory that returns a new session object as IDispatch for the given interface
        /// id; PreserveSig false turns a failing HRESULT into an exception.
        /// </summary>
        [DllImport("acccore.dll", EntryPoint = "#111", PreserveSig = false)]
        static extern private void AccCreateSession([MarshalAs(UnmanagedType.LPStruct)] Guid riid,
                                                    [MarshalAs(UnmanagedType.IDispatch)]
                                                    out object session);

        #region "Public"

        public bool isConnected
        {
            get { return Active; }
        }

        public ChannelsConnectionException ChannelException
        {
            get { return exception; }
        }

        #endregion

        /// <summary>
        ///   SendIM method needs to know the recipient and message to send IM to that recipient.
        /// </summary>
        /// <param name = "recipient">Recipient</param>
        /// <param name = "msg">Message to be sent</param>
        public void SendIM(string recipient, string msg)
        {
            // SendMessage splits only on the first '|', so recipient "bob" and text "a|b" travel
            // as "bob|a|b" and arrive intact as "bob" and "a|b".
            string incommand = recipient + "|" + msg;

            if (Active)
            {
                // Blocks while an earlier message is still waiting to be picked up.
                aMessege.SetMessage(incommand);
            }
            else
            {
                // The recorded offline error explains why the messenger is inactive; without one,
                // a generic error is thrown.
                if (exception != null) { throw exception; }
                else { throw new ChannelsConnectionException("AOL", "AOL messenger is not active", ChannelsConnectionException.Status.Unknown); }
            }
        }

        public void Stop()
        {
            // Clearing Active before waking the reader sends the woken GetMessage path into
            // SendMessage's shutdown branch.
            Active = false;
            aMessege.Stop();
        }

        static private object sendingLock = new object();

        private void WaitForMessage()
        {
            // Delegate BeginInvoke runs GetMessage on a pool thread, so the control's thread is
            // not blocked while it waits.
            MethodInvoker inv = new MethodInvoker(GetMessage);
            inv.BeginInvoke(null, null);
        }

        private void GetMessage()
        {
            if (Active)
            {
                // Blocks until a message arrives or Stop is called; after Stop the command is
                // null, and SendMessage sees Active false and signs off.
                InputEvent e = new InputEvent(aMessege.GetMessage());
                object[] args = new object[2];
                args[0] = this;
                args[1] = e;
                // Control.BeginInvoke queues SendMessage to the thread that owns the control,
                // where the session is used.
                BeginInvoke(new InputHandler(SendMessage), args);
            }
        }

        private void SendMessage(object o, InputEvent e)
        {
            if (Active)
            {
                // A message taken while the session is not signed on is not sent, but the loop
                // still goes on.
                if (s != null && s.State == AccSessionState.ACCSESSIONSTATE_SIGNEDON)
                {
                    /* Attempt to send a message. */
                    lock (sendingLock)
                    {
                        string message = e.Command;
                        IAccImSession imSession;

                        // The limit of 2 keeps any '|' inside the text as part of the message.
                        String[] recipMess = message.Split(new char[] { '|' }, 2);

                        imSession = s.CreateImSession(recipMess[0],
                                                      AccImSessionType.ACCIMSESSIONTYPE_TOCONTACT);

                        IAccIm im = s.CreateIm(recipMess[1], null);

                        imSession.SendIm(im);
                    }
                }

                // Each handled message schedules exactly one more wait, which keeps the loop
                // running.
                WaitForMessage();
            }
            else
            {
                s.SignOff();
                // Ends the message loop running on this thread.
                Application.ExitThread();
                Trace.TraceInformation("EXITING AOLMessenger thread");
            }
        }

        void s_OnStateChange(AccSession session, AccSessionState state, AccResult hr)
        {
            switch (state)
            {
                case AccSessionState.ACCSESSIONSTATE_SIGNEDON:
                    System.Diagnostics.Trace.TraceInformation("Connected to AOL");
                    // Signing on is what starts the send loop; nothing is read from the handoff
                    // before this.
                    Active = true;
                    WaitForMessage();
                    break;
                case AccSessionState.ACCSESSIONSTATE_OFFLINE:
                    // Each offline result becomes a ChannelsConnectionException (a wait exception
                    // for throttling), so Connect and SendIM can report the cause.
                    Active = false;
                    switch (hr)
                    {
                        case AccResult.AR_E_THROTTLE_FORCE:
                            exception = new ChannelConnectionWaitException("AIM", "You have connected and disconnected to quickly.  You will not be able to log in for 10 minutes.  Please do not try to or this wait time will be even longer.", 600000);
                            break;
                        case AccResult.AR_E_BADNAME:
                            exception = new ChannelsConnectionException("AIM", "Invalid screen name", ChannelsConnectionException.Status.Invalid_User);
                            break;
                        case AccResult.AR_E_INCORRECTPASSWORD:
                            exception = new ChannelsConnectionException("AIM", "Ivalid password.", ChannelsConnectionException.Status.Incorrect_Password);
                            break;
                        case AccResult.AR_E_CLIENTEXPIRED:
                            exception = new ChannelsConnectionException("AIM", "You client has expired.  You will need to upgrade it before you can use this channel", ChannelsConnectionException.Status.Unknown);
                            break;
                        default:
                            exception = new ChannelsConnectionException("AIM", String.Format("An unknown error has occured: {0}.", hr.ToString()), ChannelsConnectionException.Status.Unknown);
                            break;
                    }
                    break;
            }
        }

        class InputEvent : EventArgs
        {
            private readonly string command;

            public InputEvent(string incommand)
            {
                command = incommand;
            }

            public string Command
            {
                get { return command; }
            }
        }

        delegate void InputHandler(object o, InputEvent e);
    }
}

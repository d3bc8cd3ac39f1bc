using System;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

namespace EventSystem.Router
{
    /// <summary>
    /// Runs one target on its own thread: opens its channel, queues the events the router hands
    /// over and passes them on in order, at most the channel's MessagesPerMinute in any minute when
    /// it throttles. Events past the channel's MessageQueueLimit are dropped. A channel that cannot
    /// connect is reopened after a wait (its TimeToWait, or RETRY_WAIT) and the event is sent again;
    /// an event that fails otherwise is dropped.
    /// </summary>
    internal class EventTargetController
    {
        private const int RETRY_WAIT = 60000;

        private EventTarget _target;
        private Thread _thread;
        private bool _opened;
        private ChannelCapabilities _capabilities = new ChannelCapabilities();
        private Queue<EventData> _events = new Queue<EventData>();
        private Queue<DateTime> _sentTimes = new Queue<DateTime>();
        private object _filterLock = new object();
        private string _pendingChannelXml;

        private ManualResetEvent _close = new ManualResetEvent(false);
        private AutoResetEvent _update = new AutoResetEvent(false);
        private AutoResetEvent _newEvent = new AutoResetEvent(false);

        /// <summary>
        /// Setting the target starts the controller's thread.
        /// </summary>
        public EventTarget Target
        {
            get { return _target; }
            set
            {
                _target = value;
                _thread = new Thread(new ThreadStart(Run));
                _thread.IsBackground = true;
                _thread.Start();
            }
        }

        public string Name
        {
            get { return _target.Name; }
        }

        public bool IsEventAllowed(EventData eventData)
        {
            lock (_filterLock)
            {
                return _target.IsEventAllowed(eventData);
            }
        }

        public void UpdateTargetFilter(string filterXml)
        {
            lock (_filterLock)
            {
                _target.UpdateFilter(filterXml);
            }
        }

        /// <summary>
        /// Handed to the controller's thread. The same channel gets the new configuration through
        /// UpdateMessage; another channel is loaded and opened in place of the old one.
        /// </summary>
        public void UpdateChannelConfiguration(string channelXml)
        {
            lock (_events)
            {
                _pendingChannelXml = channelXml;
            }
            _update.Set();
        }

        public void ProcessEvent(EventData eventData)
        {
            lock (_events)
            {
                if (_events.Count >= _capabilities.MessageQueueLimit)
                {
                    if (EventRouter.TraceLevelSwitch.TraceWarning)
                    {
                        Trace.TraceWarning("EventTargetController.ProcessEvent   {0}: queue full, message '{1}' dropped.\n", Name, eventData.Message);
                    }
                    return;
                }
                _events.Enqueue(eventData);
            }
            _newEvent.Set();
        }

        public void Close()
        {
            _close.Set();
        }

        public void WaitForClose()
        {
            _thread.Join();
        }

        private void Run()
        {
            while (!_close.WaitOne(0))
            {
                ApplyChannelUpdate();
                if (!_opened && !Open())
                {
                    continue;
                }
                EventData eventData = null;
                lock (_events)
                {
                    if (_events.Count > 0)
                    {
                        eventData = _events.Peek();
                    }
                }
                if (eventData == null)
                {
                    WaitHandle.WaitAny(new WaitHandle[] { _close, _update, _newEvent });
                    continue;
                }
                int throttleWait = GetThrottleWait();
                if (throttleWait > 0)
                {
                    Wait(throttleWait);
                    continue;
                }
                Send(eventData);
            }
            CloseChannel();
        }

        private void ApplyChannelUpdate()
        {
            string channelXml;
            lock (_events)
            {
                channelXml = _pendingChannelXml;
                _pendingChannelXml = null;
            }
            if (channelXml == null)
            {
                return;
            }
            try
            {
                if (GetChannelName(channelXml) == GetChannelName(_target.ChannelXml))
                {
                    _target.UpdateMessageBody(channelXml);
                }
                else
                {
                    CloseChannel();
                    _target.UpdateChannelConfiguration(channelXml);
                }
            }
            catch (Exception exception)
            {
                TraceError("ApplyChannelUpdate", exception);
            }
        }

        private static string GetChannelName(string channelXml)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(channelXml);
            return document["Channel"].GetAttribute("Name");
        }

        private bool Open()
        {
            try
            {
                _target.Open();
                _capabilities = _target.Capabilities ?? new ChannelCapabilities();
                _opened = true;
            }
            catch (ChannelConnectionWaitException exception)
            {
                TraceError("Open", exception);
                Wait(exception.TimeToWait);
            }
            catch (Exception exception)
            {
                TraceError("Open", exception);
                Wait(RETRY_WAIT);
            }
            return _opened;
        }

        private void Send(EventData eventData)
        {
            try
            {
                _target.ProcessEvent(eventData);
                _sentTimes.Enqueue(DateTime.UtcNow);
                Dequeue();
            }
            catch (ChannelConnectionWaitException exception)
            {
                TraceError("Send", exception);
                Wait(exception.TimeToWait);
            }
            catch (ChannelsConnectionException exception)
            {
                TraceError("Send", exception);
                CloseChannel();
                Wait(RETRY_WAIT);
            }
            catch (Exception exception)
            {
                TraceError("Send", exception);
                Dequeue();
            }
        }

        /// <summary>
        /// Milliseconds until the oldest send of the last minute leaves the window, when the
        /// channel throttles and has used up its messages per minute; else 0.
        /// </summary>
        private int GetThrottleWait()
        {
            DateTime windowStart = DateTime.UtcNow.AddMinutes(-1);
            while (_sentTimes.Count > 0 && _sentTimes.Peek() <= windowStart)
            {
                _sentTimes.Dequeue();
            }
            if (!_capabilities.ThrottleMessages || _sentTimes.Count == 0 || _sentTimes.Count < _capabilities.MessagesPerMinute)
            {
                return 0;
            }
            return (int)(_sentTimes.Peek() - windowStart).TotalMilliseconds + 1;
        }

        private void Dequeue()
        {
            lock (_events)
            {
                _events.Dequeue();
            }
        }

        private void Wait(int milliseconds)
        {
            WaitHandle.WaitAny(new WaitHandle[] { _close, _update }, milliseconds);
        }

        private void CloseChannel()
        {
            if (_opened)
            {
                _opened = false;
                try
                {
                    _target.Close();
                }
                catch (Exception exception)
                {
                    TraceError("Close", exception);
                }
            }
        }

        private void TraceError(string where, Exception exception)
        {
            if (EventRouter.TraceLevelSwitch.TraceError)
            {
                Trace.TraceError("EventTargetController.{0}   {1}   Exception message: {2}\n", where, Name, exception.Message);
            }
        }
    }
}

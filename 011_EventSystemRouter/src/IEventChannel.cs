/*
 * Declares the contract every channel plugin implements, plus the throttling settings it reports.
 * EventTarget finds implementations by the interface's full name and drives them through Open,
 * ProcessEvent, UpdateMessage and Close.
 */
namespace EventSystem.Router
{
    public interface IEventChannel
    { 
        void ProcessEvent(EventData eventData); 
        void Open(string configuration, string applicationName);
        void UpdateMessage(string configuration);
        void Close();
        ChannelCapabilities Capabilities { get; } 
    }

    public class ChannelCapabilities
    {
        private int _messageQueueLimit;
        private bool _throttleMessages = true;
        private int _messagesPerMinute = 5;

        public ChannelCapabilities()
        {
            // The queue limit starts at ten times the per-minute rate, 5 × 10 = 50. Changing
            // MessagesPerMinute later does not recompute it.
            _messageQueueLimit = _messagesPerMinute * 10;
        }

        public bool ThrottleMessages
        {
            get { return _throttleMessages; }
            set { _throttleMessages = value; }
        }

        public int MessagesPerMinute
        {
            get { return _messagesPerMinute; }
            set { _messagesPerMinute = value; }
        }

        public int MessageQueueLimit
        {
            get { return _messageQueueLimit; }
            set { _messageQueueLimit = value; }
        }
    } 
}

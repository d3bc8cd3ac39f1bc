using System;

namespace EventSystem.Router
{
    public class EventDataArgs : EventArgs
    {
        private EventData _eventData;

        public EventDataArgs(EventData eventData)
        {
            _eventData = eventData;
        }

        public EventData EventData
        {
            get { return _eventData; }
        }
    }
}

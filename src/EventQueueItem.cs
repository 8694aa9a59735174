using System;

namespace VoiceLibrary
{
    /// <summary>
    /// This class holds all of the data needed to process an event in the event surrogate queue.
    /// </summary>
    class EventQueueItem
    {
        /// <summary>
        /// Holds the raw event payload, read as a two-column table of key/value pairs by
        /// Utils.GetEventDataValue(s).
        /// </summary>
        private Array  eventData;
        public Array EventData
        {
            get { return eventData; }
            set { eventData = value; }
        }

        private ServerEventType ev;
        public ServerEventType Event
        {
            get { return ev; }
            set { ev = value; }
        }

    }
}

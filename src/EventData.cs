/*
 * Carries the call and device details that travel with a call-line event. VoiceCommandService
 * forwards one of these with each OnCallLineEvent, and VoiceEventListenerService hands it on to
 * the client event manager.
 */
namespace VoiceLibrary
{
    using System.Collections.Generic;

    public class EventData
    {
        public string PhoneNumber
        { get; set; }

        public string OrigPhoneNumber
        { get; set; }

        public string Device
        { get; set; }

        public string UCID
        { get; set; }

        public string Cause
        { get; set; }

        public string MonitorHandle
        { get; set; }

        public string CalledDevice
        { get; set; }

        public string CallType
        { get; set; }

        public string OrigUCID
        { get; set; }

        public string UUI
        { get; set; }

        public string OrigCalledDevice
        { get; set; }

        public string ConnectionHandle
        { get; set; }

        public string Queue
        { get; set; }

        public string CallID
        { get; set; }

        /// <summary>
        /// This property has no initializer, so it stays null until whoever builds the event
        /// assigns a list.
        /// </summary>
        public List<string> PartiesInConference
        { get; set; }
    }
}

/*
 * Models a line while a conference consultation call is being set up. It remembers the source and
 * destination connection handles and forwards call-initiated, originated and disconnect events to
 * the voice event manager under the line's ID. Cancel or complete requests go to the server
 * manager for that handle pair. Commands it does not override fall back to the base state's
 * defaults.
 */
using System;
using Logger;

namespace VoiceLibrary
{
    class CallLineConferenceInitDialingState : ICallLineState
    {
        private string destConnectionHandle;
        public string DestConnectionHandle
        {
            get { return destConnectionHandle; }
            set { destConnectionHandle = value; }
        }
        private string sourceConnectionHandle;
        public string SourceConnectionHandle
        {
            get { return sourceConnectionHandle; }
            set { sourceConnectionHandle = value; }
        }

        private Logger.Logger log = new Logger.Logger(typeof(CallLineConferenceInitDialingState));
        public CallLineConferenceInitDialingState(string connectionHandle, string lineID, string sourceConnectionHandle, string destConnectionHandle, VoiceEventManager vem, TServerManager tsm) : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineConferenceInitDialingState()");
            this.DestConnectionHandle = destConnectionHandle;
            this.SourceConnectionHandle = sourceConnectionHandle;
        }


        public override void OnCallInitiated(Array EventData)
        {
            log.Debug("OnCallInitiated()");
            voiceEventManager.OnConferenceInit(LineID, EventData);
        }
        public override void OnOriginated(Array EventData)
        {
            log.Debug("OnOriginated()");
            // CalledDevice is looked up case-insensitively in the event data; when it is absent
            // the lookup returns null, which is passed on as an empty string so the event manager
            // always receives a non-null device.
            string calledDevice = Utils.GetEventDataValue(EventData, "CalledDevice"); ;
            voiceEventManager.OnConferenceOrig(LineID, calledDevice == null ? "" : calledDevice, EventData);
        }

        public override void OnDisconnect(Array EventData)
        {
            log.Debug("OnDisconnect()");
            voiceEventManager.OnDisconnected(LineID, EventData);
        }



        public override int DisconnetCall()
        {
            log.Debug("DisconnetCall()");
            // Disconnects this line's own connection handle, not the source or destination pair,
            // with an empty second argument.
            return manager.DisconnetCall(ConnectionHandle, "");
        }

        public override int ConferenceCancel()
        {
            log.Debug("ConferenceCancel()");
            // Cancel and complete both act on the source and destination handles stored at
            // construction, not on ConnectionHandle.
            return manager.ConferenceCancel(SourceConnectionHandle, DestConnectionHandle);
        }

        public override int ConferenceComplete()
        {
            log.Debug("ConferenceComplete()");
            return manager.ConferenceComplete(SourceConnectionHandle, DestConnectionHandle);
        }


    }
}

/*
 * Models a held call line. Hold and disconnect events go to the voice event manager with the
 * line's ID, and a reconnect request goes to the server manager with the line's connection handle.
 * Conference-specific events are mapped onto hold-side notifications.
 */
using System;
using Logger;

namespace VoiceLibrary
{
    class CallLineHoldState : ICallLineState
    {
        private Logger.Logger log = new Logger.Logger(typeof(CallLineHoldState));
        public CallLineHoldState(string connectionHandle, string lineID, VoiceEventManager vem, TServerManager tsm) : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineHoldState()");
        }

        public override void OnHold(Array EventData)
        {
            log.Debug("OnHold()");
            voiceEventManager.OnHold(LineID, EventData);
        }

        public override void OnConferenceHoldPartyDropped(Array EventData)
        {
            log.Debug("OnConferenceHoldPartyDropped()");
            // A party dropping from a held conference is reported as a change from conference hold
            // to plain hold for this line.
            voiceEventManager.OnConferenceHoldToHold(LineID, EventData);
        }

        public override void OnDisconnect(Array EventData)
        {
            log.Debug("OnDisconnect()");
            voiceEventManager.OnDisconnected(LineID, EventData);
        }

        public override int HoldReconnectCall()
        {
            log.Debug("HoldReconnectCall()");
            return manager.HoldReconnect(ConnectionHandle);
        }

        public override void OnConferenceAsDiconnect(Array EventData)
        {
            log.Debug("OnConferenceAsDiconnect()");
         
            // A conference that ends this line's call is reported as an ordinary disconnect; the
            // base class does nothing here.
            voiceEventManager.OnDisconnected(LineID, EventData);


        }

    }
}

/*
 * Models a line whose conference call is on hold. It extends the plain hold state so that hold and
 * party-drop events reach the voice event manager as conference events under the line's ID.
 * Reconnecting, disconnect handling and the conference-as-disconnect case are inherited unchanged
 * from the hold state.
 */
using System;
using Logger;
using System.Collections;

namespace VoiceLibrary
{
    class CallLineConferenceHoldState : CallLineHoldState
    {
        /// <summary>
        /// Party list passed in at construction; this class stores it but does not read it itself.
        /// </summary>
        ArrayList parties;
        public ArrayList Parties
        {
            get { return parties; }
            set { parties = value; }
        }

        private Logger.Logger log = new Logger.Logger(typeof(CallLineConferenceHoldState));
        public CallLineConferenceHoldState(string connectionHandle, string lineID, ArrayList  parties, VoiceEventManager vem, TServerManager tsm) : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineConferenceHoldState()");
            this.Parties = parties;
          
        }

        public override void OnHold(Array EventData)
        {
            log.Debug("OnHold()");
            voiceEventManager.OnConferenceHold(LineID, EventData);
        }

        public override void OnConferencePartyDropped(Array EventData)
        {
            log.Debug("OnConferencePartyDropped()");
            voiceEventManager.OnConferencePartyDropped(LineID, EventData);
        }

        public override void OnConferenceHoldPartyDropped(Array EventData)
        {
            log.Debug("OnConferenceHoldPartyDropped()");
            voiceEventManager.OnConferenceHoldPartyDropped(LineID, EventData);
        }

    }
}

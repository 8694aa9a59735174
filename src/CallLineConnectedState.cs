/*
 * Represents a line with an active call. Switch events received while connected are passed to the
 * VoiceEventManager, tagged with this line's ID. Call-control commands are sent to the
 * TServerManager against this line's connection handle. Each method logs its name and makes one
 * forwarding call, and command methods return the manager's integer result unchanged. The
 * conference and remote-connected states derive from it and override the events whose meaning
 * differs.
 */
using System;
using Logger;

namespace VoiceLibrary
{
    internal class CallLineConnectedState : ICallLineState
    {
        private Logger.Logger log = new Logger.Logger(typeof(CallLineConnectedState));

        public CallLineConnectedState(string connectionHandle, string lineID, VoiceEventManager vem, TServerManager tsm)
            : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineConnectedState()");
        }

        public override void OnConnect(Array EventData)
        {
            log.Debug("OnConnect()");
            voiceEventManager.OnConnected(LineID, EventData);
        }

        public override void OnHoldReconnect(Array EventData)
        {
            log.Debug("OnHoldReconnect()");
            voiceEventManager.OnHoldReconnect(LineID, EventData);
        }

        public override void OnDisconnect(Array EventData)
        {
            log.Debug("OnDisconnect()");
            voiceEventManager.OnDisconnected(LineID, EventData);
        }

        /// <summary>
        /// A transfer event on this line is reported as the remote party having been transferred.
        /// </summary>
        public override void OnTransfer(Array EventData)
        {
            log.Debug("OnTransfer()");
            voiceEventManager.OnRemotePartyTransfered(LineID, EventData);
        }

        /// <summary>
        /// A party-dropped event seen in this state is reported as a move from conference back to
        /// connected; CallLineConferenceState overrides this to report the drop itself.
        /// </summary>
        public override void OnConferencePartyDropped(Array EventData)
        {
            log.Debug("OnConferencePartyDropped()");
            voiceEventManager.OnConferenceToConnected(LineID, EventData);
        }

        public override int HoldCall()
        {
            log.Debug("HoldCall()");
            return manager.HoldCall(this.ConnectionHandle);
        }

        /// <summary>
        /// DisconnetCall and DisconnetStation both pass an empty UUI; only DisconnetStationWithUUI
        /// forwards a caller-supplied UUI.
        /// </summary>
        public override int DisconnetCall()
        {
            log.Debug("DisconnetCall()");
            return manager.DisconnetCall(this.ConnectionHandle, "");
        }
        public override int DisconnetStation()
        {
            log.Debug("DisconnetStation()");
            return manager.DisconnetStation(this.ConnectionHandle, "");
        }
        public override int DisconnetStationWithUUI(string uui)
        {
            log.Debug("DisconnetStationWithUUI()");
            return manager.DisconnetStation(this.ConnectionHandle, uui);
        }

        public override int TransferInit(string Dest, string uui)
        {
            log.Debug("TransferInit()");
            return manager.TransferInit(this.ConnectionHandle, Dest, uui);
        }

        public override int TransferBlind(string Dest, string uui)
        {
            log.Debug("TransferBlind()");
            return manager.TransferBlind(this.ConnectionHandle, Dest, uui);
        }

        /// <summary>
        /// This one-argument overload sends an empty UUI, while the two-argument overload forwards
        /// the given UUI.
        /// </summary>
        public override int ConferenceBlind(string Dest)
        {
            log.Debug("ConferenceBlind()");
            return manager.ConferenceBlind(this.ConnectionHandle, Dest, "");
        }

        public override int ConferenceBlind(string Dest, string uui)
        {
            log.Debug("ConferenceBlind(uui)");
            return manager.ConferenceBlind(this.ConnectionHandle, Dest, uui);
        }

        public override int ConferenceInit(string Dest, string uui)
        {
            log.Debug("ConferenceInit()");
            return manager.ConferenceInit(this.ConnectionHandle, Dest, uui);
        }

        public override int SendDTMF(string dtmf)
        {
            log.Debug("SendDTMF()");
            return manager.SendDTMF(this.ConnectionHandle, dtmf);
        }

        /// <summary>
        /// Passes the number and the active flag unchanged to the manager.
        /// </summary>
        public override int SingleStepConference(string number, bool active)
        {
            log.Debug("SingleStepConference()");
            return manager.SingleStepConference(this.ConnectionHandle, number, active);
        }

    }
}

/*
 * Represents a line that is in a conference: it keeps the other parties' connection handles and
 * reuses the connected-state behaviour for everything it does not override. Conference events from
 * the switch are passed to the VoiceEventManager with the line ID. For completion events, a list
 * of party handles built from Parties goes with them. Commands such as DTMF and selective
 * listening pass straight to the TServerManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Logger;

namespace VoiceLibrary
{
    internal class CallLineConferenceState : CallLineConnectedState
    {
        /// <summary>
        /// Each element's ToString() is used as a connection handle when events are forwarded, and
        /// the list may be null.
        /// </summary>
        private ArrayList parties;
        public ArrayList Parties
        {
            get { return parties; }
            set { parties = value; }
        }

        private Logger.Logger log = new Logger.Logger(typeof(CallLineConferenceState));

        public CallLineConferenceState(string connectionHandle, string lineID
            , ArrayList parties, VoiceEventManager vem, TServerManager tsm):
            base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineConferenceState()");
            this.Parties = parties;
            if (this.Parties == null)
                log.Debug("Parties is null");
            else
                log.Debug("Parties:" + Parties.Count);
        }

        /// <summary>
        /// Unlike the connected state, ending the call here goes through DisconnetStation with an
        /// empty UUI.
        /// </summary>
        public override int DisconnetCall()
        {
            log.Debug("DisconnetCall()");
            return manager.DisconnetStation(this.ConnectionHandle, "");
        }


        public override void OnConnect(Array EventData)
        {
            log.Debug("OnConnect()");
            List<String> partyConnectionHandle = new List<string>();
            try
            {
                if (Parties == null)
                    log.Debug("Parties is null");
                else
                    log.Debug("Parties:" + Parties.Count);

                // The line's own handle leads the list only when there is at least one party; for
                // example, ConnectionHandle "h1" with Parties ["h2","h3"] gives ["h1","h2","h3"].
                if (Parties != null && Parties.Count > 0)
                    partyConnectionHandle.Add(ConnectionHandle);
                // If Parties is null, this loop throws, the empty catch swallows it, and the
                // completion event still fires with an empty list.
                foreach (object obj in Parties)
                {
                    partyConnectionHandle.Add(obj.ToString());
                }
            }
            catch (Exception)
            {

            }
            voiceEventManager.OnConferenceCompleted(LineID, EventData, partyConnectionHandle);
        }

        public override void OnRemoteConnectBlindConference(Array EventData)
        {
            log.Debug("OnRemoteConnectBlindConference()");
            voiceEventManager.OnRemoteConnectBlindConference(LineID, EventData);
        }

        public override void OnRemoteConference(Array EventData)
        {
            log.Debug("OnRemoteConference()");
            List<String> partyConnectionHandle = new List<string>();
            try
            {
                // Unlike OnConnect, the line's own handle is not added, so the list holds only the
                // entries of Parties.
                foreach (object obj in Parties)
                {
                    partyConnectionHandle.Add(obj.ToString());
                }
            }
            catch (Exception)
            {

            }
            voiceEventManager.OnRemoteConferenceCompleted(LineID, EventData, partyConnectionHandle);

        }

        public override void OnRemoteConferencedMe(Array EventData)
        {
            log.Debug("OnRemoteConferencedMe()");
            List<String> partyConnectionHandle = new List<string>();
            try
            {
                foreach (object obj in Parties)
                {
                    partyConnectionHandle.Add(obj.ToString());
                }
            }
            catch (Exception)
            {

            }
            // Raises the same remote-conference completion event as OnRemoteConference, with the
            // party list built the same way.
            voiceEventManager.OnRemoteConferenceCompleted(LineID, EventData, partyConnectionHandle);

        }


        public override void OnConferenceHoldReconnect(Array EventData)
        {
            log.Debug("OnConferenceHoldReconnect()");
            voiceEventManager.OnConferenceHoldReconnect(LineID, EventData);
        }

        /// <summary>
        /// The connected state reports a dropped party as a return to connected; this override
        /// reports it as a conference party drop instead.
        /// </summary>
        public override void OnConferencePartyDropped(Array EventData)
        {
            log.Debug("OnConferencePartyDropped()");
            voiceEventManager.OnConferencePartyDropped(LineID, EventData);
        }

        public override int SendDTMF(string dtmf)
        {
            log.Debug("SendDTMF()");
            return manager.SendDTMF(this.ConnectionHandle, dtmf);
        }

        /// <summary>
        /// Passes both arguments unchanged to the manager and returns its list of results.
        /// </summary>
        public override List<int> SelectiveListeningHold(string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            log.Debug("SelectiveListeningHold()");
            return manager.SelectiveListeningHold(muteConnectionHandle, muteToConnectionHandles);
        }

        public override List<int> SelectiveListeningReconnect(string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            log.Debug("SelectiveListeningReconnect()");
            return manager.SelectiveListeningReconnect(muteConnectionHandle, muteToConnectionHandles);
        }


    }
}

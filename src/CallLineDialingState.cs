/*
 * Represents the state of a call line while an outgoing call is being dialed. Each On* handler
 * pulls named fields from the event's name/value array and forwards them with this line's id to
 * the voice event manager. Disconnect and DTMF requests are passed to the TServer manager with
 * this leg's connection handle.
 */
using System;

namespace VoiceLibrary
{
    class CallLineDialingState : ICallLineState
    {
        Logger.Logger log = new Logger.Logger(typeof(CallLineDialingState));

        public CallLineDialingState(string connectionHandle, string lineID, VoiceEventManager vem, TServerManager tsm)
            : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineDialingState()");
        }

        public override void OnCallInitiated(System.Array EventData)
        {
            log.Debug("OnCallInitiated()");

            // Values are looked up by the key names in the event array, so a sender that omits a
            // key leaves that value unset.
            string monitorHanlde = Utils.GetEventDataValue(EventData, "MonitorHandle");
            string ucid = Utils.GetEventDataValue(EventData, "UCID");

            voiceEventManager.OnInitiated(LineID, monitorHanlde, ucid, EventData);
        }

        public override void OnOriginated(System.Array EventData)
        {
            log.Debug("OnOriginated()");

            string agentID = Utils.GetEventDataValue(EventData, "CalledDevice");
            string monitorHanlde = Utils.GetEventDataValue(EventData, "MonitorHandle");
            string ucid = Utils.GetEventDataValue(EventData, "UCID");

            // A missing CalledDevice becomes an empty string, but the monitor handle and UCID are
            // forwarded as they are, possibly null.
            voiceEventManager.OnOriginated(LineID, agentID == null ? "" : agentID, monitorHanlde, ucid, EventData);
        }

        public override void OnRinging(System.Array EventData)
        {
            log.Debug("OnRinging()");

            string device = Utils.GetEventDataValue(EventData, "Device");
            string ucid = Utils.GetEventDataValue(EventData, "UCID");
            string cause = Utils.GetEventDataValue(EventData, "Cause");

            voiceEventManager.OnRinging(LineID, device, ucid, cause, EventData);
        }

        public override void OnDisconnect(System.Array EventData)
        {
            log.Debug("OnDisconnect()");

            voiceEventManager.OnDisconnected(LineID, EventData);
        }

        public override int DisconnetCall()
        {
            log.Debug("DisconnetCall()");
            // The empty second argument goes with the disconnect request; the manager's result
            // code is returned unchanged.
            return base.manager.DisconnetCall(ConnectionHandle, "");
        }

        public override int SendDTMF(string dtmf)
        {
            log.Debug("SendDTMF()");

            // The DTMF string is forwarded as given, with no check for null, empty or allowed
            // digits.
            return base.manager.SendDTMF(ConnectionHandle, dtmf);
        }
    }
}

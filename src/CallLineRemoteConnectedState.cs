/*
 * Represents a line whose far end has connected; it overrides only the connect event, reporting
 * the remote party with fields taken from the event data.
 */
using System;
using Logger;

namespace VoiceLibrary
{
    internal class CallLineRemoteConnectedState : CallLineConnectedState
    {
        private Logger.Logger log = new Logger.Logger(typeof(CallLineRemoteConnectedState));

        public CallLineRemoteConnectedState(string connectionHandle, string lineID, VoiceEventManager vem, TServerManager tsm)
            : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineRemoteConnectedState()");
        }

        public override void OnConnect(Array EventData)
        {
            log.Debug("OnConnect()");

            // Device, UCID and Cause are passed on exactly as GetEventDataValue returns them, with
            // no substitution for missing values.
            String device = Utils.GetEventDataValue(EventData, "Device");
            String UCID = Utils.GetEventDataValue(EventData, "UCID");
            String cause = Utils.GetEventDataValue(EventData, "Cause");
            
            voiceEventManager.OnRemotePartyConnected(LineID, device, UCID, cause, EventData);
        }

    }
}

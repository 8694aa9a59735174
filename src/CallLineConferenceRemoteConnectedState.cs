/*
 * Represents a call leg in the connected state after a conference call has reached the remote
 * party. It stores the source and destination connection handles given at construction. Connect
 * events go to the voice event manager. Conference cancel and complete requests go to the TServer
 * manager with both handles.
 */
using System;

namespace VoiceLibrary
{
    class CallLineConferenceRemoteConnectedState : CallLineConnectedState
    {
        public string DestConnectionHandle { get; set; }
        public string SourceConnectionHandle { get; set; }

        Logger.Logger log = new Logger.Logger(typeof(CallLineConferenceRemoteConnectedState));
        public CallLineConferenceRemoteConnectedState(string connectionHandle, string lineID, string sourceConnectionHandle, string destConnectionHandle, VoiceEventManager vem, TServerManager tsm)
            : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineConferenceRemoteConnectedState()");
            DestConnectionHandle = destConnectionHandle;
            SourceConnectionHandle = sourceConnectionHandle;
        }

        public override void OnConnect(System.Array EventData)
        {
            log.Debug("OnConnect()");

            voiceEventManager.OnConferenceRemoteConnected(LineID, EventData);
        }

        public override int ConferenceCancel()
        {
            log.Debug("ConferenceCancel()");
            // Source is passed first and destination second; if either handle was never set, null
            // goes to the manager.
            return base.manager.ConferenceCancel(SourceConnectionHandle, DestConnectionHandle);
        }

        public override int ConferenceComplete()
        {
            log.Debug("ConferenceComplete()");

            // The result code from the manager is returned unchanged.
            return base.manager.ConferenceComplete(SourceConnectionHandle, DestConnectionHandle);
        }
    }
}

/*
 * Represents a line while a transfer is being set up, and holds the source and destination handles
 * used to complete or cancel it. Call-progress events are passed to the VoiceEventManager as
 * transfer events. Commands go to the TServerManager.
 */
using System;
using Logger;

namespace VoiceLibrary
{
    internal class CallLineTransferInitDialingState : ICallLineState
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

        private Logger.Logger log = new Logger.Logger(typeof(CallLineTransferInitDialingState));

        public CallLineTransferInitDialingState(string connectionHandle, string lineID, string sourceConnectionHandle, string destConnectionHandle, VoiceEventManager vem, TServerManager tsm)
            : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineTransferInitDialingState()");
            this.DestConnectionHandle = destConnectionHandle;
            this.SourceConnectionHandle = sourceConnectionHandle;
        }

        public override void OnCallInitiated(Array EventData)
        {
            log.Debug("OnCallInitiated()");
            voiceEventManager.OnTransferInit(LineID, EventData);
        }

        public override void OnOriginated(Array EventData)
        {
            log.Debug("OnOriginated()");
            string calledDevice = Utils.GetEventDataValue(EventData, "CalledDevice");
            // A missing CalledDevice is sent as an empty string rather than null.
            voiceEventManager.OnTransferOrig(LineID, calledDevice == null ? "" : calledDevice, EventData);
        }

        public override void OnDisconnect(Array EventData)
        {
            log.Debug("OnDisconnect()");
            // A disconnect in this state is reported as a transfer disconnect, not as the plain
            // OnDisconnected used by the connected state.
            voiceEventManager.OnTransferAsDiconnect(LineID, EventData);
        }

        public override int DisconnetCall()
        {
            log.Debug("DisconnetCall()");
            // Drops only this line's own ConnectionHandle, which need not match the source and
            // destination handles used by cancel and complete.
            return manager.DisconnetCall(this.ConnectionHandle, "");
        }

        public override int TransferCancel()
        {
            log.Debug("TransferCancel()");
            // Uses the source and destination handles given at construction, not ConnectionHandle.
            return manager.TransferCancel(SourceConnectionHandle, DestConnectionHandle);
        }

        public override int TransferComplete()
        {
            log.Debug("TransferComplete()");
            return manager.TransferComplete(SourceConnectionHandle, DestConnectionHandle);
        }

    }
}

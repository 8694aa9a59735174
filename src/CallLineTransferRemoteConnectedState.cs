/*
 * Represents a call line whose transfer has connected to the remote party. It keeps the transfer's
 * source and destination connection handles so that cancelling or completing the transfer can pass
 * both to the manager. Connect and transfer-as-disconnect events are reported to the voice event
 * manager under this line's ID.
 */
namespace VoiceLibrary
{
    using System;
    using Logger;

    internal class CallLineTransferRemoteConnectedState : CallLineConnectedState
    {

        private Logger log = new Logger(typeof(CallLineTransferRemoteConnectedState));

        public string DestConnectionHandle
        { get; set; }

        public string SourceConnectionHandle
        { get; set; }

        /// <summary>
        /// The base state receives the line's own connection handle. The two transfer handles are
        /// stored separately because TransferCancel and TransferComplete need both of them.
        /// </summary>
        public CallLineTransferRemoteConnectedState(
            string connectionHandle,
            string lineID,
            string sourceConnectionHandle,
            string destConnectionHandle,
            VoiceEventManager vem,
            TServerManager tsm)
            : base(connectionHandle, lineID, vem, tsm)
        {
            this.log.Debug("CallLineTransferRemoteConnectedState()");

            this.DestConnectionHandle = destConnectionHandle;
            this.SourceConnectionHandle = sourceConnectionHandle;
        }

        public override void OnConnect(Array EventData)
        {
            this.log.Debug("OnConnect()");
            this.voiceEventManager.OnTransferRemoteConnected(LineID, EventData);
        }

        public override void OnTransferAsDiconnect(Array EventData)
        {
            this.log.Debug("OnTransferAsDiconnect()");
            this.voiceEventManager.OnTransferAsDiconnect(LineID, EventData);
        }

        /// <summary>
        /// The manager's return code is passed through unchanged, so any error value comes from the
        /// manager.
        /// </summary>
        public override int TransferCancel()
        {
            this.log.Debug("TransferCancel()");
            return manager.TransferCancel(SourceConnectionHandle, DestConnectionHandle);
        }

        public override int TransferComplete()
        {
            this.log.Debug("TransferComplete()");
            return manager.TransferComplete(SourceConnectionHandle, DestConnectionHandle);
        }

    }
}

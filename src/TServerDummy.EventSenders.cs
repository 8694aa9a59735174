/*
 * Stands in for a telephony server by raising events for simulated devices. Each send helper takes
 * the MonitoredDevice carried by an EventThreadData and builds a string array of rows, each
 * holding a key name in column 0 and its value in column 1. It raises the matching event only when
 * a handler is attached. Originating a call also queues a Connected event for the same device
 * through invokeEvent. Conference events look up the original call in deviceList through the
 * consultation leg's SourceConnectionHanlde.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AXS_INPROCLib;
using Logger;

namespace VoiceLibrary
{
    public partial class TServerDummy : TServer, ITServer, _ITServerEvents_Event
    {
        /// <summary>
        /// Nothing is set up here; all state comes from the field initializers.
        /// </summary>
        public TServerDummy()
        {
        }

        /*
         * Helper function for sending Originated event
         */
        private void sendOriginatedEvent(EventThreadData data)
        {
            // The row count passed here must equal the number of key/value pairs written; an extra
            // row would reach consumers with null key and value.
            Array EventData = Array.CreateInstance(typeof(string), 7, 2);
            //connection handle
            EventData.SetValue("ConnectionHandle", 0, 0);
            EventData.SetValue(data.Device.ConnectionHanlde, 0, 1);
            //monitor handle
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(data.Device.Handle.ToString(), 1, 1);
            //CallID
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(data.Device.CallID, 2, 1);
            //Device
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(data.Device.DeviceName, 3, 1);
            //CalledDevice
            EventData.SetValue("CalledDevice", 4, 0);
            EventData.SetValue(data.Device.CalledDevice, 4, 1);
            //Cause
            EventData.SetValue("Cause", 5, 0);
            EventData.SetValue("22", 5, 1);
            //AgentID
            EventData.SetValue("AgentID", 6, 0);
            // The AgentID row carries the device name, not MonitoredDevice.AgentID.
            EventData.SetValue(data.Device.DeviceName, 6, 1);

            // The null check skips raising the event when no handler is attached; EventData is
            // passed by ref to match the event's delegate type.
            if (onOriginated != null)
                onOriginated(ref EventData);

            // The Connected event is queued even when no Originated handler is attached, because
            // this call is outside the null check.
            invokeEvent(EventType.Connected, data.Device, 5000);
        }

        private void sendRemoteConnectedEvent(EventThreadData data)
        {
            Array EventData = Array.CreateInstance(typeof(string), 10, 2);
            //connection handle
            EventData.SetValue("ConnectionHandle", 0, 0);
            // This event describes the far end's leg: the connection handle is the called party's,
            // and CallingDevice is this device's own name.
            EventData.SetValue(data.Device.CalledDeviceConHandle, 0, 1);
            //monitor handle
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(data.Device.Handle.ToString(), 1, 1);
            //CallID
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(data.Device.CallID, 2, 1);
            //Device
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(data.Device.DeviceName, 3, 1);
            //CalledDevice
            EventData.SetValue("CalledDevice", 4, 0);
            EventData.SetValue(data.Device.CalledDevice, 4, 1);
            //Cause
            EventData.SetValue("Cause", 5, 0);
            EventData.SetValue("22", 5, 1);
            //CallType
            EventData.SetValue("CallType", 6, 0);
            EventData.SetValue("1", 6, 1);
            //CallingDevice
            EventData.SetValue("CallingDevice", 7, 0);
            EventData.SetValue(data.Device.DeviceName, 7, 1);
            //UCID
            EventData.SetValue("UCID", 8, 0);
            EventData.SetValue(data.Device.UCID, 8, 1);
            //UUI
            EventData.SetValue("UUI", 9, 0);
            EventData.SetValue(data.Device.UUI, 9, 1);

            // Remote-connected is raised through onConnect, the same event as any other connect.
            if (onConnect != null)
                onConnect(ref EventData);
        }

        private void sendIncomingCallEvent(EventThreadData data)
        {
            Array EventData = Array.CreateInstance(typeof(string), 10, 2);
            //connection handle
            EventData.SetValue("ConnectionHandle", 0, 0);
            // Unlike the remote-connected event, an incoming call carries the device's own
            // connection handle and its stored CallingDevice.
            EventData.SetValue(data.Device.ConnectionHanlde, 0, 1);
            //monitor handle
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(data.Device.Handle.ToString(), 1, 1);
            //CallID
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(data.Device.CallID, 2, 1);
            //Device
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(data.Device.DeviceName, 3, 1);
            //CalledDevice
            EventData.SetValue("CalledDevice", 4, 0);
            EventData.SetValue(data.Device.CalledDevice, 4, 1);
            //Cause
            EventData.SetValue("Cause", 5, 0);
            EventData.SetValue("22", 5, 1);
            //CallType
            EventData.SetValue("CallType", 6, 0);
            EventData.SetValue("1", 6, 1);
            //CallingDevice
            EventData.SetValue("CallingDevice", 7, 0);
            EventData.SetValue(data.Device.CallingDevice, 7, 1);
            //UCID
            EventData.SetValue("UCID", 8, 0);
            EventData.SetValue(data.Device.UCID, 8, 1);
            //UUI
            EventData.SetValue("UUI", 9, 0);
            EventData.SetValue(data.Device.UUI, 9, 1);

            if (onIncomingCall != null)
                onIncomingCall(ref EventData);
        }

        private void sendDisconnectedEvent(EventThreadData data)
        {
            // Disconnect, hold and hold-reconnect use the same six rows and fixed Cause; they
            // differ only in the event they raise.
            Array EventData = Array.CreateInstance(typeof(string), 6, 2);
            //connection handle
            EventData.SetValue("ConnectionHandle", 0, 0);
            EventData.SetValue(data.Device.ConnectionHanlde, 0, 1);
            //monitor handle
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(data.Device.Handle.ToString(), 1, 1);
            //CallID
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(data.Device.CallID, 2, 1);
            //Device
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(data.Device.DeviceName, 3, 1);
            //Cause
            EventData.SetValue("Cause", 4, 0);
            EventData.SetValue("-1", 4, 1);
            //UCID
            EventData.SetValue("UCID", 5, 0);
            EventData.SetValue(data.Device.UCID, 5, 1);

            if (onDisconnect != null)
                onDisconnect(ref EventData);
        }

        private void sendHoldEvent(EventThreadData data)
        {
            Array EventData = Array.CreateInstance(typeof(string), 6, 2);
            //connection handle
            EventData.SetValue("ConnectionHandle", 0, 0);
            EventData.SetValue(data.Device.ConnectionHanlde, 0, 1);
            //monitor handle
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(data.Device.Handle.ToString(), 1, 1);
            //CallID
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(data.Device.CallID, 2, 1);
            //Device
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(data.Device.DeviceName, 3, 1);
            //Cause
            EventData.SetValue("Cause", 4, 0);
            EventData.SetValue("-1", 4, 1);
            //UCID
            EventData.SetValue("UCID", 5, 0);
            EventData.SetValue(data.Device.UCID, 5, 1);
            if (onHold != null)
                onHold(ref EventData);
        }

        private void sendHoldReconnectEvent(EventThreadData data)
        {
            Array EventData = Array.CreateInstance(typeof(string), 6, 2);
            //connection handle
            EventData.SetValue("ConnectionHandle", 0, 0);
            EventData.SetValue(data.Device.ConnectionHanlde, 0, 1);
            //monitor handle
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(data.Device.Handle.ToString(), 1, 1);
            //CallID
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(data.Device.CallID, 2, 1);
            //Device
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(data.Device.DeviceName, 3, 1);
            //Cause
            EventData.SetValue("Cause", 4, 0);
            EventData.SetValue("-1", 4, 1);            
            //UCID
            EventData.SetValue("UCID", 5, 0);
            EventData.SetValue(data.Device.UCID, 5, 1);

            if (onHoldReconnect != null)
                onHoldReconnect(ref EventData);
        }

        /*
         * Helper function for sending Transfer event: the consultation leg and the call it came
         * from leave this station
         */
        private void sendTransferEvent(EventThreadData data)
        {
            // The consultation leg reports its own handle. The old handle is the call it was made
            // from, and the new party is the consultation's called party.
            Array EventData = Array.CreateInstance(typeof(string), 7, 2);
            EventData.SetValue("ConnectionHandle", 0, 0);
            EventData.SetValue(data.Device.ConnectionHanlde, 0, 1);
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(data.Device.Handle.ToString(), 1, 1);
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(data.Device.CallID, 2, 1);
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(data.Device.DeviceName, 3, 1);
            EventData.SetValue("OldConnectionHandle1", 4, 0);
            EventData.SetValue(data.Device.SourceConnectionHanlde, 4, 1);
            EventData.SetValue("NewPartyConnectionHandle", 5, 0);
            EventData.SetValue(data.Device.CalledDeviceConHandle, 5, 1);
            EventData.SetValue("UCID", 6, 0);
            EventData.SetValue(data.Device.UCID, 6, 1);

            if (onTransfer != null)
                onTransfer(ref EventData);
        }

        /*
         * Helper function for sending Conference event: the call the consultation leg came from
         * now holds its own far party and the consultation's party
         */
        private void sendConferenceEvent(EventThreadData data)
        {
            // First throws InvalidOperationException when no device in deviceList has the source
            // handle, so the original call must still be listed. Consultation legs in
            // consultations are not searched.
            MonitoredDevice source = deviceList.Values.First(x => x.ConnectionHanlde == data.Device.SourceConnectionHanlde);
            Array EventData = Array.CreateInstance(typeof(string), 8, 2);
            EventData.SetValue("ConnectionHandle", 0, 0);
            // Unlike the other events, the connection, monitor, call id, device and UCID rows all
            // come from the original call, not the consultation leg.
            EventData.SetValue(source.ConnectionHanlde, 0, 1);
            EventData.SetValue("MonitorHandle", 1, 0);
            EventData.SetValue(source.Handle.ToString(), 1, 1);
            EventData.SetValue("CallID", 2, 0);
            EventData.SetValue(source.CallID, 2, 1);
            EventData.SetValue("Device", 3, 0);
            EventData.SetValue(source.DeviceName, 3, 1);
            EventData.SetValue("OldConnectionHandle1", 4, 0);
            EventData.SetValue(data.Device.ConnectionHanlde, 4, 1);
            EventData.SetValue("NewPartyConnectionHandle", 5, 0);
            EventData.SetValue(source.CalledDeviceConHandle, 5, 1);
            // The key "NewPartyConnectionHandle" appears twice on purpose: row 5 is the original
            // call's far party and row 6 is the consultation's party, so the two are told apart by
            // position only.
            EventData.SetValue("NewPartyConnectionHandle", 6, 0);
            EventData.SetValue(data.Device.CalledDeviceConHandle, 6, 1);
            EventData.SetValue("UCID", 7, 0);
            EventData.SetValue(source.UCID, 7, 1);

            if (onConference != null)
                onConference(ref EventData);
        }

        /*
         * Helper function for sending Drop event: a party leaves a conference
         */
        private void sendDropEvent(EventThreadData data)
        {
            // A drop event carries only the dropped connection's handle and a fixed Cause, with no
            // monitor handle or UCID.
            Array EventData = Array.CreateInstance(typeof(string), 2, 2);
            EventData.SetValue("ConnectionHandle", 0, 0);
            EventData.SetValue(data.Device.ConnectionHanlde, 0, 1);
            EventData.SetValue("Cause", 1, 0);
            EventData.SetValue("-1", 1, 1);

            if (onDrop != null)
                onDrop(ref EventData);
        }

        /// <summary>
        /// sendConferenceEvent searches the values here by connection handle.
        /// </summary>
        private Dictionary<string, MonitoredDevice> deviceList = new Dictionary<string, MonitoredDevice>();
        /// <summary>
        /// Consultation legs made by TransferInit, keyed by their connection handle.
        /// </summary>
        private Dictionary<string, MonitoredDevice> consultations = new Dictionary<string, MonitoredDevice>();
        /// <summary>
        /// These fields hold the starting values and limits for monitor handles and call ids.
        /// </summary>
        private int monitorHandle = 1;
        private int maxMonHanlde = 1000;

        private int callId = 1000;
        private int maxCallId = 9999;
    }

    /// <summary>
    /// Holds the state of one simulated call leg; the send helpers read all of its event data from
    /// here.
    /// </summary>
    class MonitoredDevice
    {
        public string DeviceName { get; set; }
        public int Handle { get; set; }
        public string ConnectionHanlde { get; set; }
        public string UUI { get; set; }
        public string UCID { get; set; }
        public string CallID { get; set; }
        public string CalledDevice { get; set; }
        /// <summary>
        /// Holds the connection handle of the party this leg called. Remote-connected, transfer and
        /// conference events report it as the far or new party.
        /// </summary>
        public string CalledDeviceConHandle { get; set; }
        public string AgentID { get; set; }
        public string CallingDevice { get; set; }
        /// <summary>
        /// Set on a consultation leg to the handle of the call it came from; transfer reports it as
        /// the old handle, and conference uses it to find that call.
        /// </summary>
        public string SourceConnectionHanlde { get; set; }
    }

    /// <summary>
    /// Bundles one pending event: its type, its delay value and the device it describes.
    /// </summary>
    class EventThreadData
    {
        public int SleepTime { get; set; }
        public EventType _EventType { get; set; }
        public MonitoredDevice Device { get; set; }
    }
}

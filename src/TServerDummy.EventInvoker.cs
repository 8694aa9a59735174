using System;
using System.Threading;
using AXS_INPROCLib;

namespace VoiceLibrary
{
    public partial class TServerDummy : AXS_INPROCLib.TServer
    {
        /// <summary>
        /// Each event below forwards to a same-named lower-case delegate field that the sender
        /// methods invoke directly; delegate += and -= work on a null field, so the fields need no
        /// initial value.
        /// </summary>
        public event _ITServerEvents_OnSetAgentStateConfEventHandler OnSetAgentStateConf
        {
            add { onSetAgentStateConf += value; }
            remove { onSetAgentStateConf -= value; }
        }
        public event _ITServerEvents_OnSetAgentStatePendingConfEventHandler OnSetAgentStatePendingConf
        {
            add { onSetAgentStatePendingConf += value; }
            remove { onSetAgentStatePendingConf -= value; }
        }
        public event _ITServerEvents_OnSetBillRateConfEventHandler OnSetBillRateConf
        {
            add { onSetBillRateConf += value; }
            remove { onSetBillRateConf -= value; }
        }
        public event _ITServerEvents_OnSetForwardingConfEventHandler OnSetForwardingConf
        {
            add { onSetForwardingConf += value; }
            remove { onSetForwardingConf -= value; }
        }
        public event _ITServerEvents_OnSetMessageWaitingLampConfEventHandler OnSetMessageWaitingLampConf
        {
            add { onSetMessageWaitingLampConf += value; }
            remove { onSetMessageWaitingLampConf -= value; }
        }
        public event _ITServerEvents_OnSetSendAllCallsConfEventHandler OnSetSendAllCallsConf
        {
            add { onSetSendAllCallsConf += value; }
            remove { onSetSendAllCallsConf -= value; }
        }
        public event _ITServerEvents_OnSingleStepConferenceConfEventHandler OnSingleStepConferenceConf
        {
            add { onSingleStepConferenceConf += value; }
            remove { onSingleStepConferenceConf -= value; }
        }
        public event _ITServerEvents_OnSnapShotCallConfEventHandler OnSnapShotCallConf
        {
            add { onSnapShotCallConf += value; }
            remove { onSnapShotCallConf -= value; }
        }
        public event _ITServerEvents_OnSnapShotDeviceConfEventHandler OnSnapShotDeviceConf
        {
            add { onSnapShotDeviceConf += value; }
            remove { onSnapShotDeviceConf -= value; }
        }
        public event _ITServerEvents_OnTransferEventHandler OnTransfer
        {
            add { onTransfer += value; }
            remove { onTransfer -= value; }
        }
        public event _ITServerEvents_OnTransferBlindConfEventHandler OnTransferBlindConf
        {
            add { onTransferBlindConf += value; }
            remove { onTransferBlindConf -= value; }
        }
        public event _ITServerEvents_OnTransferCancelConfEventHandler OnTransferCancelConf
        {
            add { onTransferCancelConf += value; }
            remove { onTransferCancelConf -= value; }
        }
        public event _ITServerEvents_OnTransferCompleteConfEventHandler OnTransferCompleteConf
        {
            add { onTransferCompleteConf += value; }
            remove { onTransferCompleteConf -= value; }
        }
        public event _ITServerEvents_OnTransferInitConfEventHandler OnTransferInitConf
        {
            add { onTransferInitConf += value; }
            remove { onTransferInitConf -= value; }
        }
        public event _ITServerEvents_OnUnMonitorDeviceConfEventHandler OnUnMonitorDeviceConf
        {
            add { onUnMonitorDeviceConf += value; }
            remove { onUnMonitorDeviceConf -= value; }
        }
        public event _ITServerEvents_OnUnMonitorForCallConfEventHandler OnUnMonitorForCallConf
        {
            add { onUnMonitorForCallConf += value; }
            remove { onUnMonitorForCallConf -= value; }
        }
        public event _ITServerEvents_OnUnRegisterRouteConfEventHandler OnUnRegisterRouteConf
        {
            add { onUnRegisterRouteConf += value; }
            remove { onUnRegisterRouteConf -= value; }
        }
        public event _ITServerEvents_PChallengeEventHandler PChallenge
        {
            add { pChallenge += value; }
            remove { pChallenge -= value; }
        }

        #region TServer

        #region Private Method
        /// <summary>
        /// Generate a monitor Handle, 
        /// and reset back to one if exceed max monitor handle.
        /// </summary>
        /// <returns>current monitor handle</returns>
        private int getMonitorHandle()
        {
            // The check runs before the post-increment, so maxMonHanlde itself is still handed
            // out: with a maximum of 5 the handles go 1, 2, 3, 4, 5, the counter then sits at 6,
            // and the next call resets it and returns 1.
            if (monitorHandle > maxMonHanlde)
            {
                this.monitorHandle = 1;
            }
            return this.monitorHandle++;
        }

        /// <summary>
        /// Generate a pseudo UCID
        /// </summary>
        /// <param name="callID">Id of call</param>
        /// <returns>Valid pseudo UCID</returns>
        private String getUCID(string callID)
        {
            // The result is the six-character prefix, then the call ID, then ten digits of local
            // time (month, day, hour, minute, second), so call ID "1000" gives a 20-character
            // string; the same call ID within the same second yields an identical value.
            return "000010" + callID + DateTime.Now.ToString("MMddHHmmss");
        }

        /// <summary>
        /// Generate a call Id
        /// Will reset back to 1000 if it exceed max call Id
        /// </summary>
        /// <returns></returns>
        private int getCallID()
        {
            // Same wrap rule as getMonitorHandle: the maximum is still returned once, after which
            // numbering restarts at 1000 rather than 1.
            if (this.callId > maxCallId)
            {
                this.callId = 1000;
            }
            return this.callId++;
        }

        /// <summary>
        /// Generate a pseudo connection Hanlde
        /// </summary>
        /// <param name="callid">Call id of callid</param>
        /// <param name="deviceId">extension of monitored device</param>
        /// <returns>valid pseudo connection handle</returns>
        private string getConnectionHanlde(string callid, String deviceId)
        {
            // Joins the parts with '!' and a fixed trailing "0", e.g. call "1000" on device "2001"
            // gives "1000!2001!0".
            return callid + "!" + deviceId + "!0";
        }

        /// <summary>
        /// To generate event which different interval
        /// </summary>
        /// <param name="eventType">Event Type which expected to happen</param>
        /// <param name="Device">monitored device which we want to send the event</param>
        /// <param name="after">sleep for [after] milliseconds before event is being invoked</param>
        private void invokeEvent(EventType eventType, MonitoredDevice Device, int after)
        {
            // Every event gets its own new thread (IsBackground left false, so it keeps the
            // process alive until it finishes), and subscribers are raised on that thread rather
            // than the caller's. Several pending events therefore run concurrently, and their
            // order follows their sleep times, not the order of the calls.
            Thread myThread = new Thread(new ParameterizedThreadStart(eventInvokerThread));
            myThread.Start(new EventThreadData() { _EventType = eventType, Device = Device, SleepTime = after });
        }

        /// <summary>
        /// event invoker thread
        /// This the main thread for generating event 
        /// </summary>
        /// <param name="data">Object of EventThreadData</param>
        private void eventInvokerThread(object data)
        {
            // invokeEvent always passes an EventThreadData, so this cast holds for every thread
            // started there.
            EventThreadData eventData = (EventThreadData)data;
            Thread.Sleep(eventData.SleepTime);
            switch (eventData._EventType)
            {
                // TransferInit is sent through the same sender as Initiated, so subscribers
                // receive an ordinary initiated event for the transfer leg; event types with no
                // case here raise nothing.
                case EventType.TransferInit:
                    sendInitiatedEvent(eventData);
                    break;

                case EventType.Initiated:
                    sendInitiatedEvent(eventData);
                    break;

                case EventType.Originated:
                    sendOriginatedEvent(eventData);
                    break;

                case EventType.Connected:
                    sendRemoteConnectedEvent(eventData);
                    break;

                case EventType.Disconnected:
                    sendDisconnectedEvent(eventData);
                    break;

                case EventType.Hold:
                    sendHoldEvent(eventData);
                    break;

                case EventType.HoldReconnect:
                    sendHoldReconnectEvent(eventData);
                    break;

                case EventType.IncomingCall:
                    sendIncomingCallEvent(eventData);
                    break;

                case EventType.TransferCompleted:
                    sendTransferEvent(eventData);
                    break;

                case EventType.ConferenceCompleted:
                    sendConferenceEvent(eventData);
                    break;

                case EventType.ConferencePartyDropped:
                    sendDropEvent(eventData);
                    break;
            }
        }
        #endregion
        #region Event Sender
        private void sendInitiatedEvent(EventThreadData data)
        {
            // A 6-by-2 string array: column 0 of each row holds the field name and column 1 its
            // value, which is how subscribers look up fields by name.
            Array arr = Array.CreateInstance(typeof(string), 6, 2);
            arr.SetValue("ConnectionHandle", 0, 0);
            arr.SetValue(data.Device.ConnectionHanlde, 0, 1);

            arr.SetValue("MonitorHandle", 1, 0);
            // The monitor handle is an int and is turned into a string here because every cell of
            // the array is typed string.
            arr.SetValue(data.Device.Handle.ToString(), 1, 1);

            arr.SetValue("CallID", 2, 0);
            arr.SetValue(data.Device.CallID, 2, 1);

            arr.SetValue("Device", 3, 0);
            arr.SetValue(data.Device.DeviceName, 3, 1);

            arr.SetValue("Cause", 4, 0);
            // Cause is always the literal "-1" for this event.
            arr.SetValue("-1", 4, 1);

            arr.SetValue("UCID", 5, 0);
            arr.SetValue(data.Device.UCID, 5, 1);

            // With no subscriber the raise is skipped, but the Originated follow-up below is still
            // scheduled.
            if (onCallInitiated != null)
            {
                // The array goes by ref as the handler delegate requires, so a handler may replace
                // arr with another array.
                onCallInitiated(ref arr);
            }

            // Chains the next step of an outgoing call: Originated fires 500 ms later on a further
            // thread, for the same device data that was passed in.
            invokeEvent(EventType.Originated, data.Device, 500);
        }
        #endregion 
        #endregion
    }
}

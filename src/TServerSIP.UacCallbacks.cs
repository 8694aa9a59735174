/*
 * Bridges SIP user-agent client callbacks to a set of telephony events, each exposed as a custom
 * event whose subscriber list is updated without locks. Each UAC_ handler trims the user name,
 * looks it up in deviceList and, if the device is known, calls one of the send methods. Each send
 * method sets the shared _talkState, packs name/value pairs into a two-column string array and
 * passes it by reference to the matching handler field when that field is not null. Small helpers
 * hand out rolling monitor handles and call ids and build the UCID and connection-handle strings.
 */
using System;
using System.Collections.Generic;
using AXS_INPROCLib;
using System.ServiceModel;
using Logger;
using SIPClientLIB;

namespace VoiceLibrary
{
    public partial class TServerSIP : TServer, ITServer, _ITServerEvents_Event
    {
        /// <summary>
        /// Each accessor updates its handler field with a compare-and-swap loop instead of a lock.
        /// It reads the field, builds the combined delegate, and writes it only if the field still
        /// holds the value it read. If another thread changed the field in between, the loop runs
        /// again from the newer value, so no concurrent subscription is lost. sendHoldEvent raises
        /// this event.
        /// </summary>
        public event _ITServerEvents_OnHoldEventHandler OnHold
        {
            add
            {
                _ITServerEvents_OnHoldEventHandler handler = this.onHoldHandler;
                _ITServerEvents_OnHoldEventHandler testValue;
                // testValue is the snapshot the new delegate is built from, and handler is what
                // the field actually held at the moment of the swap.
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnHoldEventHandler newValue = (_ITServerEvents_OnHoldEventHandler)Delegate.Combine(testValue, value);
                    // CompareExchange returns the field's previous value. That value equals
                    // testValue only when the swap took place; otherwise it becomes the next
                    // attempt's starting point.
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnHoldEventHandler>(ref this.onHoldHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            // Delegate.Remove returns null once the last handler is removed, so the field goes
            // back to null and sendHoldEvent skips raising. Removing a delegate that is not in the
            // list leaves the field's contents unchanged.
            remove
            {
                _ITServerEvents_OnHoldEventHandler handler = this.onHoldHandler;
                _ITServerEvents_OnHoldEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnHoldEventHandler newValue = (_ITServerEvents_OnHoldEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnHoldEventHandler>(ref this.onHoldHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same lock-free accessor pattern over onHoldReconnectHandler, which
        /// sendHoldReconnectEvent invokes.
        /// </summary>
        public event _ITServerEvents_OnHoldReconnectEventHandler OnHoldReconnect
        {
            add
            {
                _ITServerEvents_OnHoldReconnectEventHandler handler = this.onHoldReconnectHandler;
                _ITServerEvents_OnHoldReconnectEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnHoldReconnectEventHandler newValue = (_ITServerEvents_OnHoldReconnectEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnHoldReconnectEventHandler>(ref this.onHoldReconnectHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnHoldReconnectEventHandler handler = this.onHoldReconnectHandler;
                _ITServerEvents_OnHoldReconnectEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnHoldReconnectEventHandler newValue = (_ITServerEvents_OnHoldReconnectEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnHoldReconnectEventHandler>(ref this.onHoldReconnectHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same accessor pattern over onIncomingCallHandler, the field that
        /// sendIncomingCallEvent invokes with the ten-row incoming-call array.
        /// </summary>
        public event _ITServerEvents_OnIncomingCallEventHandler OnIncomingCall
        {
            add
            {
                _ITServerEvents_OnIncomingCallEventHandler handler = this.onIncomingCallHandler;
                _ITServerEvents_OnIncomingCallEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnIncomingCallEventHandler newValue = (_ITServerEvents_OnIncomingCallEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnIncomingCallEventHandler>(ref this.onIncomingCallHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnIncomingCallEventHandler handler = this.onIncomingCallHandler;
                _ITServerEvents_OnIncomingCallEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnIncomingCallEventHandler newValue = (_ITServerEvents_OnIncomingCallEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnIncomingCallEventHandler>(ref this.onIncomingCallHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same accessor pattern over onOriginatedHandler. sendOriginatedEvent raises it
        /// from the ringing or progress callback, at most once while the device's
        /// OriginatedEventSent flag stays set.
        /// </summary>
        public event _ITServerEvents_OnOriginatedEventHandler OnOriginated
        {
            add
            {
                _ITServerEvents_OnOriginatedEventHandler handler = this.onOriginatedHandler;
                _ITServerEvents_OnOriginatedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnOriginatedEventHandler newValue = (_ITServerEvents_OnOriginatedEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnOriginatedEventHandler>(ref this.onOriginatedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnOriginatedEventHandler handler = this.onOriginatedHandler;
                _ITServerEvents_OnOriginatedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnOriginatedEventHandler newValue = (_ITServerEvents_OnOriginatedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnOriginatedEventHandler>(ref this.onOriginatedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same compare-and-swap accessor pattern over onQueueHandler.
        /// </summary>
        public event _ITServerEvents_OnQueueEventHandler OnQueue
        {
            add
            {
                _ITServerEvents_OnQueueEventHandler handler = this.onQueueHandler;
                _ITServerEvents_OnQueueEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnQueueEventHandler newValue = (_ITServerEvents_OnQueueEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnQueueEventHandler>(ref this.onQueueHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnQueueEventHandler handler = this.onQueueHandler;
                _ITServerEvents_OnQueueEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnQueueEventHandler newValue = (_ITServerEvents_OnQueueEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnQueueEventHandler>(ref this.onQueueHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same compare-and-swap accessor pattern over onRingingHandler.
        /// </summary>
        public event _ITServerEvents_OnRingingEventHandler OnRinging
        {
            add
            {
                _ITServerEvents_OnRingingEventHandler handler = this.onRingingHandler;
                _ITServerEvents_OnRingingEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRingingEventHandler newValue = (_ITServerEvents_OnRingingEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnRingingEventHandler>(ref this.onRingingHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnRingingEventHandler handler = this.onRingingHandler;
                _ITServerEvents_OnRingingEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnRingingEventHandler newValue = (_ITServerEvents_OnRingingEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnRingingEventHandler>(ref this.onRingingHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same compare-and-swap accessor pattern over onServerFailedHandler.
        /// </summary>
        public event _ITServerEvents_OnServerFailedEventHandler OnServerFailed
        {
            add
            {
                _ITServerEvents_OnServerFailedEventHandler handler = this.onServerFailedHandler;
                _ITServerEvents_OnServerFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnServerFailedEventHandler newValue = (_ITServerEvents_OnServerFailedEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnServerFailedEventHandler>(ref this.onServerFailedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnServerFailedEventHandler handler = this.onServerFailedHandler;
                _ITServerEvents_OnServerFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnServerFailedEventHandler newValue = (_ITServerEvents_OnServerFailedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnServerFailedEventHandler>(ref this.onServerFailedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same compare-and-swap accessor pattern over onSessionFailedHandler.
        /// </summary>
        public event _ITServerEvents_OnSessionFailedEventHandler OnSessionFailed
        {
            add
            {
                _ITServerEvents_OnSessionFailedEventHandler handler = this.onSessionFailedHandler;
                _ITServerEvents_OnSessionFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSessionFailedEventHandler newValue = (_ITServerEvents_OnSessionFailedEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnSessionFailedEventHandler>(ref this.onSessionFailedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnSessionFailedEventHandler handler = this.onSessionFailedHandler;
                _ITServerEvents_OnSessionFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnSessionFailedEventHandler newValue = (_ITServerEvents_OnSessionFailedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnSessionFailedEventHandler>(ref this.onSessionFailedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Uses the same compare-and-swap accessor pattern over onTransferHandler.
        /// </summary>
        public event _ITServerEvents_OnTransferEventHandler OnTransfer
        {
            add
            {
                _ITServerEvents_OnTransferEventHandler handler = this.onTransferHandler;
                _ITServerEvents_OnTransferEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnTransferEventHandler newValue = (_ITServerEvents_OnTransferEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnTransferEventHandler>(ref this.onTransferHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnTransferEventHandler handler = this.onTransferHandler;
                _ITServerEvents_OnTransferEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnTransferEventHandler newValue = (_ITServerEvents_OnTransferEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<_ITServerEvents_OnTransferEventHandler>(ref this.onTransferHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }
        /// <summary>
        /// Unlike the other events, this one uses the delegate type nested in TServerSIP. Its
        /// field, onCallFailedHandler, is what sendCallFailedEvent invokes with the failure reason
        /// as Cause.
        /// </summary>
        public event TServerSIP._ITServerEvents_OnCallFailedEventHandler OnCallFailed
        {
            add
            {
                TServerSIP._ITServerEvents_OnCallFailedEventHandler handler = this.onCallFailedHandler;
                TServerSIP._ITServerEvents_OnCallFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    TServerSIP._ITServerEvents_OnCallFailedEventHandler newValue = (TServerSIP._ITServerEvents_OnCallFailedEventHandler)Delegate.Combine(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<TServerSIP._ITServerEvents_OnCallFailedEventHandler>(ref this.onCallFailedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                TServerSIP._ITServerEvents_OnCallFailedEventHandler handler = this.onCallFailedHandler;
                TServerSIP._ITServerEvents_OnCallFailedEventHandler testValue;
                do
                {
                    testValue = handler;
                    TServerSIP._ITServerEvents_OnCallFailedEventHandler newValue = (TServerSIP._ITServerEvents_OnCallFailedEventHandler)Delegate.Remove(testValue, value);
                    handler = System.Threading.Interlocked.CompareExchange<TServerSIP._ITServerEvents_OnCallFailedEventHandler>(ref this.onCallFailedHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }

        /// <summary>
        /// Returns the current counter and then increments it. The reset to 1 is checked before
        /// returning, so the counter can reach maxMonHanlde + 1 before it wraps. Example with
        /// maxMonHanlde = 3: the calls return 1, 2 and 3, leaving the field at 4. The next call
        /// sees 4 &gt; 3, resets to 1 and returns 1.
        /// </summary>
        private int getMonitorHandle()
        {
            if (this.monitorHandle > maxMonHanlde)
                this.monitorHandle = 1;
            return this.monitorHandle++;
        }


        /// <summary>
        /// The UCID is the fixed prefix "000010", then the call id, then ten digits of local time
        /// in month, day, hour, minute and second order. For call id "1005" the result starts with
        /// "0000101005" and is followed by those ten digits. Two calls with the same id in the same
        /// second produce the same UCID.
        /// </summary>
        private string getUCID(string callID)
        {
            return "000010" + callID + DateTime.Now.ToString("MMddHHmmss");
        }

        /// <summary>
        /// Works like getMonitorHandle but wraps to 1000 instead of 1. Example with maxCallId =
        /// 1002: the calls return 1000, 1001 and 1002, and the next call sees 1003 &gt; 1002 and
        /// returns 1000 again.
        /// </summary>
        private int getCallID()
        {
            if (this.callId > maxCallId)
                this.callId = 1000;
            return this.callId++;
        }
        /// <summary>
        /// Joins the call id and device id with "!" and appends "!0". For example, "1005" and
        /// "2001" give "1005!2001!0".
        /// </summary>
        private string getConnectionHanlde(string callid, string deviceId)
        {
            return callid + "!" + deviceId + "!0";
        }

        /// <summary>
        /// Builds a six-row array for the initiated event and invokes onCallInitiatedHandler. Each
        /// row is one pair: column 0 holds the field name and column 1 holds its string value.
        /// Cause is always "-1" here.
        /// </summary>
        private void sendInitiatedEvent(MonitoredDeviceSIP device)
        {
            _talkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_DIAL_TONE;
            // Array.CreateInstance with two lengths gives a string[6,2]. Adding a field means
            // raising the first length, otherwise the extra SetValue throws
            // IndexOutOfRangeException. The same applies to every send method below.
            Array Data = Array.CreateInstance(typeof(System.String), 6, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue(device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue(device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(device.DeviceName, 3, 1);
            Data.SetValue("Cause", 4, 0);
            Data.SetValue("-1", 4, 1);
            Data.SetValue("UCID", 5, 0);
            Data.SetValue(device.UCID, 5, 1);

            // When no subscriber is attached, the event is dropped and only _talkState has
            // changed. Data is passed by ref, so a handler may replace the array.
            if (this.onCallInitiatedHandler != null)
                this.onCallInitiatedHandler(ref Data);


        }

        /// <summary>
        /// Marks the device "Connected" before raising the event, so CallState is already updated
        /// when subscribers run. Device carries remoteDevice, while CallingDevice, CallingLength
        /// and CalledDevice all carry the local DeviceName. Cause, Reason and CallType are fixed
        /// strings. UAC_OnInviteConnected passes the device's CallingDevice as the remote side, and
        /// UAC_OnInviteAnswered passes the callee display name.
        /// </summary>
        private void sendConnectedEvent(MonitoredDeviceSIP device, string remoteDevice)
        {
            device.CallState = "Connected";
            _talkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_DIAL_TONE;
            Array Data = Array.CreateInstance(typeof(System.String), 11, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue(device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue(device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(remoteDevice, 3, 1);
            Data.SetValue("CallingDevice", 4, 0);
            Data.SetValue(device.DeviceName, 4, 1);
            Data.SetValue("CallingLength", 5, 0);
            Data.SetValue(device.DeviceName, 5, 1);
            Data.SetValue("CalledDevice", 6, 0);
            Data.SetValue(device.DeviceName, 6, 1);
            Data.SetValue("Cause", 7, 0);
            Data.SetValue("22", 7, 1);
            Data.SetValue("Reason", 8, 0);
            Data.SetValue("0", 8, 1);
            Data.SetValue("CallType", 9, 0);
            Data.SetValue("1", 9, 1);
            Data.SetValue("UCID", 10, 0);
            Data.SetValue(device.UCID, 10, 1);

            if (this.onConnectHandler != null)
                this.onConnectHandler(ref Data);


        }

        /// <summary>
        /// Seven rows: the common four (connection handle, monitor handle, call id, device), then
        /// the device's CalledDevice, a fixed Cause and AgentID. AgentID is filled from DeviceName,
        /// not from _agentId.
        /// </summary>
        private void sendOriginatedEvent(MonitoredDeviceSIP device)
        {
            _talkState = AXS_INPROCLib.AXCIS_TALK_STATE.AXCIS_TALK_STATE_DIAL_TONE;
            Array Data = Array.CreateInstance(typeof(System.String), 7, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue(device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue(device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(device.DeviceName, 3, 1);
            Data.SetValue("CalledDevice", 4, 0);
            Data.SetValue(device.CalledDevice, 4, 1);
            Data.SetValue("Cause", 5, 0);
            Data.SetValue("22", 5, 1);
            Data.SetValue("AgentID", 6, 0);
            Data.SetValue(device.DeviceName, 6, 1);

            if (this.onOriginatedHandler != null)
                this.onOriginatedHandler(ref Data);
        }

        /// <summary>
        /// Sets _talkState to hang-up and sends only the common four rows plus Cause "-1". It is
        /// called when an invite closes, and when an invite fails on the main session.
        /// </summary>
        private void sendDisconnectedEvent(MonitoredDeviceSIP device)
        {
            _talkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_HANG_UP;
            Array Data = Array.CreateInstance(typeof(System.String), 5, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue(device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue(device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(device.DeviceName, 3, 1);
            Data.SetValue("Cause", 4, 0);
            Data.SetValue("-1", 4, 1);

            if (this.onDisconnectHandler != null)
                this.onDisconnectHandler(ref Data);
        }

        /// <summary>
        /// Same five-row layout as the disconnect event, except that Cause carries the
        /// caller-supplied reason string as is, so a null reason becomes a null value in the array.
        /// </summary>
        private void sendCallFailedEvent(MonitoredDeviceSIP device, string reason)
        {
        _talkState = AXS_INPROCLib.AXCIS_TALK_STATE.AXCIS_TALK_STATE_HANG_UP;
            Array Data = Array.CreateInstance(typeof(System.String), 5, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue( device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue( device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(device.DeviceName, 3, 1);
            Data.SetValue("Cause", 4, 0);
            Data.SetValue(reason, 4, 1);

            if (onCallFailedHandler != null)
                onCallFailedHandler(ref Data);
        }


        /// <summary>
        /// Ten rows. CalledDevice is the local DeviceName, and CallingDevice, UCID and UUI are
        /// copied from the device. Cause and CallType are fixed strings, and _talkState is set to
        /// dial tone.
        /// </summary>
        private void sendIncomingCallEvent(MonitoredDeviceSIP device)
        {
            _talkState = AXS_INPROCLib.AXCIS_TALK_STATE.AXCIS_TALK_STATE_DIAL_TONE;
            Array Data = Array.CreateInstance(typeof(System.String), 10, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue(device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue(device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(device.DeviceName, 3, 1);
            Data.SetValue("CalledDevice", 4, 0);
            Data.SetValue(device.DeviceName, 4, 1);
            Data.SetValue("Cause", 5, 0);
            Data.SetValue("22", 5, 1);
            Data.SetValue("CallType", 6, 0);
            Data.SetValue("1", 6, 1);
            Data.SetValue("CallingDevice", 7, 0);
            Data.SetValue(device.CallingDevice, 7, 1);
            Data.SetValue("UCID", 8, 0);
            Data.SetValue(device.UCID, 8, 1);
            Data.SetValue("UUI", 9, 0);
            Data.SetValue(device.UUI, 9, 1);

            if (this.onIncomingCallHandler != null)
                this.onIncomingCallHandler(ref Data);
        }

        /// <summary>
        /// Hold and hold-reconnect send identical six-row arrays (common four, Cause "-1", UCID).
        /// They differ only in which handler field they invoke.
        /// </summary>
        private void sendHoldEvent(MonitoredDeviceSIP device)
        {
            _talkState = AXS_INPROCLib.AXCIS_TALK_STATE.AXCIS_TALK_STATE_DIAL_TONE;
            Array Data = Array.CreateInstance(typeof(System.String), 6, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue(device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue(device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(device.DeviceName, 3, 1);
            Data.SetValue("Cause", 4, 0);
            Data.SetValue("-1", 4, 1);
            Data.SetValue("UCID", 5, 0);
            Data.SetValue(device.UCID, 5, 1);

            if (this.onHoldHandler != null)
                this.onHoldHandler(ref Data);
        }

        /// <summary>
        /// Differs from sendHoldEvent only in raising onHoldReconnectHandler. Both leave _talkState
        /// at dial tone.
        /// </summary>
        private void sendHoldReconnectEvent(MonitoredDeviceSIP device)
        {
            _talkState = AXS_INPROCLib.AXCIS_TALK_STATE.AXCIS_TALK_STATE_DIAL_TONE;
            Array Data = Array.CreateInstance(typeof(System.String), 6, 2);
            Data.SetValue("ConnectionHandle", 0, 0);
            Data.SetValue(device.ConnectionHanlde, 0, 1);
            Data.SetValue("MonitorHandle", 1, 0);
            Data.SetValue(device.Handle.ToString(), 1, 1);
            Data.SetValue("CallID", 2, 0);
            Data.SetValue(device.CallID, 2, 1);
            Data.SetValue("Device", 3, 0);
            Data.SetValue(device.DeviceName, 3, 1);
            Data.SetValue("Cause", 4, 0);
            Data.SetValue("-1", 4, 1);
            Data.SetValue("UCID", 5, 0);
            Data.SetValue(device.UCID, 5, 1);

            if (this.onHoldReconnectHandler != null)
                this.onHoldReconnectHandler(ref Data);
        }

        /// <summary>
        /// Progress and ringing share the OriginatedEventSent flag, so whichever arrives first
        /// raises the originated event and later ones for the same device are skipped. Nothing here
        /// clears the flag. The session id is not consulted.
        /// </summary>
        private void UAC_OnInviteSessionProgress(string userName,  int sessionid)
        {
            
            // The user name is trimmed once, so the lookup and the indexers below use the same
            // key. Each UAC handler does the same.
            userName = userName.Trim();
            // A user name with no entry in deviceList is ignored, so callbacks for unmonitored
            // lines raise nothing.
            if (deviceList.ContainsKey(userName))
            {
                if (!deviceList[userName].OriginatedEventSent)
                    {
                        deviceList[userName].OriginatedEventSent = true;
                        sendOriginatedEvent(deviceList[userName]);
                    }

            }

        }

        /// <summary>
        /// Raises the connected event first, then optionally plays a wave file, then optionally
        /// conferences in the agent. Each step checks its own conditions, so a failure in one does
        /// not stop the next.
        /// </summary>
        private void UAC_OnInviteConnected(string userName,  int sessionid)
        {
            userName = userName.Trim();
            if (deviceList.ContainsKey(userName))
            {
                // The device's own CallingDevice is passed as the remote side, so the Device field
                // of the connected event shows the caller number stored on the device.
                sendConnectedEvent(deviceList[userName], deviceList[userName].CallingDevice);
            }

            // This block runs even when the device lookup above failed. The indexer then throws
            // KeyNotFoundException, which the empty catch swallows along with any failure from a
            // null UAC or from PlayFile.
            try{
                // The setting must equal "1" exactly. A missing key reads as null and skips
                // playback, and the file path is read from a second setting.
                if (System.Configuration.ConfigurationManager.AppSettings["SIPTMAC_PlayWaveOnConnectEnabled"] == "1")
                   deviceList[userName].UAC.PlayFile(System.Configuration.ConfigurationManager.AppSettings["SIPTMAC_PlayWaveOnConnect"], true);
                }catch (Exception)
                {
                    //do nothing
                }


            // The conference to the agent needs the device and its UAC, which a device monitored
            // in web-socket mode does not have.
            if (System.Configuration.ConfigurationManager.AppSettings["Sip_ConferenceToAgentId"] == "1"
                && deviceList.ContainsKey(userName) && deviceList[userName].UAC != null)
                deviceList[userName].UAC.CreateConference(_agentId, "");
 
        }

        /// <summary>
        /// Only userName and calleeDisplayName are read. The callee display name becomes the Device
        /// field of the connected event, and the OriginatedEventSent flag is not touched.
        /// </summary>
        private void UAC_OnInviteAnswered(string userName,
            int callbackIndex,
            int callbackObject,
            int sessionId,
            string callerDisplayName,
            string caller,
            string calleeDisplayName,
            string callee,
            string audioCodecNames,
            string videoCodecNames,
            bool existsAudio,
            bool existsVideo)
        {
            userName = userName.Trim();
            if (deviceList.ContainsKey(userName))
            {
                sendConnectedEvent(deviceList[userName], calleeDisplayName);
            }
        }


        /// <summary>
        /// Behaves exactly like UAC_OnInviteProgress. Whichever of the two arrives first sends the
        /// single originated event for the device.
        /// </summary>
        private void UAC_OnInviteRinging(string userName,  int sessionid)
        {
            userName = userName.Trim();
            if (deviceList.ContainsKey(userName))
            {
                if (!deviceList[userName].OriginatedEventSent)
                {
                    deviceList[userName].OriginatedEventSent = true;
                    sendOriginatedEvent(deviceList[userName]);
                }
          }

        }

        /// <summary>
        /// Only trims and looks up the name, and raises no event.
        /// </summary>
        private void UAC_OnInviteTrying(string userName,  int sessionid)
        {
            userName = userName.Trim();
            if (deviceList.ContainsKey(userName))
            {
            }
        }


        /// <summary>
        /// Raises the disconnect event for any known device regardless of the session id, unlike
        /// UAC_OnInviteFailure.
        /// </summary>
        private void UAC_OnInviteClosed(string userName,  int sessionid)
        {
            userName = userName.Trim();
            if (deviceList.ContainsKey(userName))
            {
                sendDisconnectedEvent(deviceList[userName]);
            }

         }

        /// <summary>
        /// The reason and SIP code are logged before any filtering, so every failure shows in the
        /// debug log. Only a failure on _mainSessionId raises the event, and it raises the
        /// disconnect event rather than the call-failed event. Failures on other sessions are only
        /// logged. The user name is trimmed only inside the main-session branch.
        /// </summary>
        private void UAC_OnInviteFailure(string userName,string reason,int code,  int sessionid)
        {
            log.Debug("UAC_OnInviteFailure:" + reason + ":"  + code);

            // sessionid is compared with _mainSessionId, so the outcome depends on that field
            // having been set for the current call before the failure arrives.
            if (_mainSessionId == sessionid)
            {
                log.Debug("Main session disconnected");
                userName = userName.Trim();
                if (deviceList.ContainsKey(userName))
                {
                        sendDisconnectedEvent(deviceList[userName]);
                }
            }
            else
            {
                log.Debug("Other session disconnected");
            }
        }
        
    }
}

/*
 * Simulates call transfer for a dummy TServer and lets clients subscribe to its events.
 * TransferInit finds the calling device by connection handle and builds a consultation record. It
 * stores that record in consultations under a new destination connection handle, then raises
 * TransferInit. TransferComplete later looks that record up by the same handle, so it only finds
 * one after TransferInit has returned that handle. It then raises TransferCompleted, followed by
 * Disconnected for the original device. Each method swallows every exception and returns 0, and
 * each event accessor adds or removes handlers on the matching lowercase delegate field.
 */
using System;
using System.Net.Sockets;
using System.Resources;
using System.ServiceModel;
using System.Threading;
using AXS_INPROCLib;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Timer = System.Timers.Timer;

namespace VoiceLibrary
{
    public partial class TServerDummy : TServer
    {
        /// <summary>
        /// Returns without touching consultations, so the record TransferInit stored under
        /// DestConnectionHandle is left in place.
        /// </summary>
        public int TransferCancel(string ConnectionHandle, string DestConnectionHandle)
        {
            // noneed to do anything
            return 0;
        }

        public int TransferComplete(string ConnectionHandle, string DestConnectionHandle, out string NewConnectionHandle)
        {
            // The out value is set before the try block because the method must assign it on every
            // path, and nothing later changes it, so callers always get "".
            NewConnectionHandle = "";

            try
            {
                // The device is looked up before any event is raised, so an unknown
                // ConnectionHandle makes First throw and neither event is raised.
                MonitoredDevice md = deviceList.Values.First(m => m.ConnectionHanlde == ConnectionHandle);
                // The consultation record goes out with TransferCompleted, and only then does the
                // original device get Disconnected.
                invokeEvent(EventType.TransferCompleted, consultations[DestConnectionHandle], 500);
                invokeEvent(EventType.Disconnected, md, 1000);

                
            }
            catch (Exception ex)
            {
            }
            

            // Returns 0 on success and on a swallowed exception alike, so the result says nothing
            // about whether the events were raised.
            return 0;
        }

        public int TransferInit(string ConnectionHandle, string Dest, out string DestConnectionHandle, string UserUserInfo = "")
        {
            DestConnectionHandle = "";

            try
            {
                // One call ID feeds both connection handles and the UCID below, so every id on the
                // consultation record belongs to the same call.
                string callID = getCallID().ToString();
                // The device is found by the call's connection handle, as in TransferComplete. An
                // unknown handle makes First throw, and DestConnectionHandle stays "".
                MonitoredDevice md = deviceList.Values.First(d => d.ConnectionHanlde == ConnectionHandle);
                // The handle is assigned to the out parameter before the record is built, so if a
                // later step throws, the caller still receives a non-empty handle that may have no
                // entry in consultations.
                DestConnectionHandle = getConnectionHanlde(callID, md.DeviceName);
                // A new MonitoredDevice describes the consultation leg. It is kept in consultations,
                // not in deviceList, so the stored entry for the device keeps its old fields.
                MonitoredDevice m = new MonitoredDevice();
                consultations[DestConnectionHandle] = m;
                // Links the consultation back to the call it was started from, the handle
                // TransferComplete receives as ConnectionHandle.
                m.SourceConnectionHanlde = ConnectionHandle;

                m.CalledDevice = Dest;
                // The called party gets its own connection handle from the same call ID but keyed
                // by Dest instead of the device name.
                m.CalledDeviceConHandle = getConnectionHanlde(callID, Dest);
                m.CallID = callID;
                m.ConnectionHanlde = DestConnectionHandle;
                m.DeviceName = md.DeviceName;
                m.Handle = md.Handle;
                m.UCID = getUCID(callID);
                m.UUI = UserUserInfo;
                
                // Raised only after every field is set, so handlers see a complete consultation
                // record.
                invokeEvent(EventType.TransferInit, m, 1000);

            }
            catch (Exception ex)
            {
            }

            return 0;
        }

        /// <summary>
        /// Finds the first device whose Handle equals MonitorHandle and removes it using its
        /// DeviceName as the key. If nothing matches, First throws, the exception is swallowed, and
        /// the list is unchanged.
        /// </summary>
        public int UnMonitorDevice(int MonitorHandle)
        {
            try
            {
                MonitoredDevice mDevice = deviceList.First(v=>v.Value.Handle == MonitorHandle).Value;
                deviceList.Remove(mDevice.DeviceName);

            }
            catch (Exception ex)
            {
            }
            // Returns 0 whether or not a device was removed.
            return 0;
        }

        /// <summary>
        /// Each event below forwards add and remove to a private delegate field, so subscribing
        /// twice adds the handler twice and removing takes off one instance.
        /// </summary>
        public event _ITServerEvents_OnAgentLoginEventHandler OnAgentLogin
        {
            add
            {
                onAgentLogin += value;
            }
            remove
            {
                onAgentLogin -= value;
            }
        }

        public event _ITServerEvents_OnAgentLoginConfEventHandler OnAgentLoginConf
        {
            add
            {
                onAgentLoginConf += value;
            }
            remove
            {
                onAgentLoginConf -= value;
            }
        }

        public event _ITServerEvents_OnAgentLogoutEventHandler OnAgentLogout
        {
            add
            {
                onAgentLogout += value;
            }
            remove
            {
                onAgentLogout -= value;
            }
        }

        public event _ITServerEvents_OnAgentLogoutConfEventHandler OnAgentLogoutConf
        {
            add
            {
                onAgentLogoutConf += value;
            }
            remove
            {
                onAgentLogoutConf -= value;
            }
        }

        public event _ITServerEvents_OnAgentStateChangeEventHandler OnAgentStateChange
        {
            add
            {
                onAgentStateChange += value;
            }
            remove
            {
                onAgentStateChange -= value;
            }
        }

        public event _ITServerEvents_OnAlternateCallConfEventHandler OnAlternateCallConf
        {
            add
            {
                onAlternateCallConf += value;
            }
            remove
            {
                onAlternateCallConf -= value;
            }
        }

        public event _ITServerEvents_OnAnswerConfEventHandler OnAnswerConf
        {
            add
            {
                onAnswerConf += value;
            }
            remove
            {
                onAnswerConf -= value;
            }
        }

        public event _ITServerEvents_OnCallEndedEventHandler OnCallEnded
        {
            add
            {
                onCallEnded += value;
            }
            remove
            {
                onCallEnded -= value;
            }
        }

        public event _ITServerEvents_OnCallInitiatedEventHandler OnCallInitiated
        {
            add
            {
                onCallInitiated += value;
            }
            remove
            {
                onCallInitiated -= value;
            }
        }

        public event _ITServerEvents_OnChargeAdviceEventHandler OnChargeAdvice
        {
            add
            {
                onChargeAdvice += value;
            }
            remove
            {
                onChargeAdvice -= value;
            }
        }

        public event _ITServerEvents_OnCompleteCallConfEventHandler OnCompleteCallConf
        {
            add
            {
                onCompleteCallConf += value;
            }
            remove
            {
                onCompleteCallConf -= value;
            }
        }

        public event _ITServerEvents_OnConferenceEventHandler OnConference
        {
            add
            {
                onConference += value;
            }
            remove
            {
                onConference -= value;
            }
        }

        public event _ITServerEvents_OnConferenceBlindConfEventHandler OnConferenceBlindConf
        {
            add
            {
                onConferenceBlindConf += value;
            }
            remove
            {
                onConferenceBlindConf -= value;
            }
        }

        public event _ITServerEvents_OnConferenceCancelConfEventHandler OnConferenceCancelConf
        {
            add
            {
                onConferenceCancelConf += value;
            }
            remove
            {
                onConferenceCancelConf -= value;
            }
        }

        public event _ITServerEvents_OnConferenceCompleteConfEventHandler OnConferenceCompleteConf
        {
            add
            {
                onConferenceCompleteConf += value;
            }
            remove
            {
                onConferenceCompleteConf -= value;
            }
        }

        public event _ITServerEvents_OnConferenceInitConfEventHandler OnConferenceInitConf
        {
            add
            {
                onConferenceInitConf += value;
            }
            remove
            {
                onConferenceInitConf -= value;
            }
        }

        /// <summary>
        /// Same forwarding pattern as the events above, here for the onConnect field.
        /// </summary>
        public event _ITServerEvents_OnConnectEventHandler OnConnect
        {
            add
            {
                onConnect += value;
            }
            remove
            {
                onConnect -= value;
            }
        }
    }
}

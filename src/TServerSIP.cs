/*
 * Adapts a SIP phone to the TServer call-control API. It runs in one of two modes, chosen once in
 * the constructor. When the VoiceWebSockEnabled app setting is "1", commands go out as JSON over a
 * WebSocket, and incoming JSON events are turned into UAC_On… callbacks. Otherwise, call-control
 * methods act on the UAC of the first monitored device whose SourceCti is set. Agent and talk
 * state are kept in fields that AgentLogin sets and GetAgentState reports; in WebSocket mode,
 * GetAgentState first polls for a station-status reply that OnMessage records. Many query methods
 * return 0 with fixed out values, and the fields at the end hold AXS event delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AXS_INPROCLib;
using log4net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;


namespace VoiceLibrary
{
    public partial class TServerSIP : TServer

    {
        /// <summary>
        /// Writes the WebSocket connection trace and the exceptions caught in OnMessage,
        /// ConnectToHost and SetSipIncomingCallData.
        /// </summary>
        Logger.Logger log = new Logger.Logger(typeof(TServerSIP));

        /// <summary>
        /// Monitored devices keyed by device string. SendSockCommand and SetSipIncomingCallData
        /// read the first key as the target device, so the map needs at least one entry before any
        /// WebSocket command succeeds. Answer, DisconnectCall, DisconnectStation and Hold use the
        /// first value whose SourceCti is not null.
        /// </summary>
        Dictionary<string, MonitoredDeviceSIP> deviceList = new Dictionary<string, MonitoredDeviceSIP>();

        int monitorHandle = 1;
        int maxMonHanlde = 1000;

        string userName;
        string password;
        string userDomain;
        String localIp = "192.168.43.19";
        int SIPServerPort = 5060;
        string SIPServer;
        string displayName;
        string authName;

        /// <summary>
        /// Both start as NULL_STATE and AgentLogin sets them to LOGIN and AVAILABLE; GetAgentState
        /// returns them, together with _reasonCode, as the cached state.
        /// </summary>
        AXCIS_AGENT_STATE _agentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_NULL_STATE;
        AXCIS_TALK_STATE _talkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_NULL_STATE;
        int _reasonCode = 0;

        /// <summary>
        /// Agent ID from the last AgentLogin; GetDeviceInfo uses it to map between a monitored
        /// device and the agent.
        /// </summary>
        string _agentId;

        /*WebSocket*/
        bool _voiceWebSockEnabled = false;
        /// <summary>
        /// Stays null unless WebSocket mode is on. Each ConnectToHost call replaces it with a new
        /// client.
        /// </summary>
        WebSocketSharp.WebSocket _connectedSocket = null;
        /// <summary>
        /// When true, device names differ by a "cti" part between the two sides. For example,
        /// device "CTI2001" is sent as "2001", and an event for "2001" is handed on as "2001cti".
        /// </summary>
        bool _stationHadCti = false;
        /// <summary>
        /// OnMessage fills the result from a MonitorDeviceResult event (EventData[1]) and raises
        /// the flag to tell a waiting caller it has arrived.
        /// </summary>
        bool _monitorResultReceived = false;
        string _monitorResult = "";
        /// <summary>
        /// OnMessage fills these from a GetStationStatusResult event; GetAgentState clears them
        /// before each query and polls the flag.
        /// </summary>
        string _agentStatResult = "";
        bool _agentStatResultReceived = false;
        /// <summary>
        /// Serialises GetAgentState queries so that two callers cannot reset and read the shared
        /// station-status fields at the same time.
        /// </summary>
        object _agentStateLock = new object();

        /// <summary>
        /// Holds the last value given to SetSipIncomingCallData, stored before it is sent to the
        /// peer.
        /// </summary>
        string nextIncomingCallData;

        #region AXS

        private int callId = 1000;
        private int maxCallId = 9999;
        private int _mainSessionId = -1;

        /// <summary>
        /// Only the exact setting value "1" enables WebSocket mode. Any exception in the
        /// constructor is swallowed, so construction itself does not fail.
        /// </summary>
        public TServerSIP()
        {
            try
            {
                _voiceWebSockEnabled = System.Configuration.ConfigurationManager.AppSettings["VoiceWebSockEnabled"] == "1";
                if (_voiceWebSockEnabled)
                {
                    // Connects at once. ConnectToHost catches its own errors, so a failed connect
                    // leaves the mode on with a socket that is not alive, and SendSockCommand then
                    // tries to reconnect.
                    ConnectToHost(System.Configuration.ConfigurationManager.AppSettings["VoiceWebSockUrl"]);
                }

            }
            catch (Exception ex)
            {
            }
        }

        /*start websocket*/
        private bool SendSockCommand(VoiceWebSockCommand command)
        {
            try
            {
                // Sends only when the socket is open. Otherwise it starts a reconnect and returns
                // false without resending, so the command is reported as failed even if the
                // reconnect succeeds.
                if (_connectedSocket.IsAlive)
                {
                    // Whatever Device the caller set is overwritten with the first deviceList key.
                    // An empty map throws here, and the method returns false.
                    command.Device = deviceList.Keys.ElementAt(0);
                    // Lower-cases the name and removes every "cti", so "Cti2001" is sent as
                    // "2001".
                    if (_stationHadCti) command.Device = command.Device.ToLower().Replace("cti", "");
                    string sendString = Newtonsoft.Json.JsonConvert.SerializeObject(command);
                    _connectedSocket.Send(sendString);
                    return true;
                }
                else
                {
                    ConnectToHost(System.Configuration.ConfigurationManager.AppSettings["VoiceWebSockUrl"]);
                }
            }
            catch (Exception ex)
            {
            }
            // Reached after a reconnect attempt or after any exception, including the one raised
            // when no socket was ever created.
            return false;
        }

        /// <summary>
        /// Builds a new WebSocketSharp client for the URL, attaches the handlers, and calls Connect
        /// on the calling thread. Exceptions are logged and not rethrown. The "success" line only
        /// means Connect returned; OnOpen is where the open is logged.
        /// </summary>
        private void ConnectToHost(string hostName)
        {
            log.Debug("ConnectToHost:" + hostName);
            try
            {
                _connectedSocket = new WebSocketSharp.WebSocket(hostName);
                // Only OnMessage acts on data; the open, error and close handlers write debug
                // lines, and the error details in the event args are not logged.
                _connectedSocket.OnOpen += (ss,ee) => OnOpen(hostName);
                _connectedSocket.OnError += (ss,ee) => OnError(ee, hostName);
                _connectedSocket.OnMessage += (ss, ee) => OnMessage(ee);
                _connectedSocket.OnClose += (ss,ee) => OnClose(hostName);

                _connectedSocket.Connect();
                log.Debug("ConnectToHost success");

            }
            catch (Exception ex)
            {
                log.Error("Exception in ConnectToHost:", ex);

            }
        }
        private void OnError(WebSocketSharp.ErrorEventArgs ee, string hostName)
        {
            log.Debug("OnError");
        }

        private void OnOpen(string hostName)
        {
            log.Debug("OnOpen");
        }

        /// <summary>
        /// Deserialises each frame into a VoiceWebSockEvent and dispatches on EventName. EventData
        /// is a positional string list: integers go through Convert.ToInt32 and flags through
        /// Convert.ToBoolean. A short list or an unparsable value therefore throws, is logged, and
        /// that event is dropped. Unknown event names are ignored.
        /// </summary>
        private void OnMessage(WebSocketSharp.MessageEventArgs ee)
        {
            try
            {
                log.Debug("OnMessage:" + ee.Data);
                VoiceWebSockEvent websockEvent = Newtonsoft.Json.JsonConvert.DeserializeObject<VoiceWebSockEvent>(ee.Data);
                try
                {
                    // The suffix is added before dispatch, so the UAC_ handlers and result fields
                    // see the local device spelling. The inner catch keeps a failure here from
                    // dropping the event.
                    if (_stationHadCti)
                    {
                        if (websockEvent.EventData != null && websockEvent.EventData.Count > 0) 
                        {
                            websockEvent.EventData[0] = websockEvent.EventData[0] + "cti";
                        }

                    }

                }
                catch (Exception ex) { }
                switch (websockEvent.EventName)
                {
                    // The result text is stored before the flag is raised, the same order in which
                    // GetAgentState checks the flag and then reads the text.
                    case "GetStationStatusResult":
                        _agentStatResult = websockEvent.EventData[1];
                        _agentStatResultReceived = true;
                        break;
                    // Stored through the same pattern as the station status result, in
                    // _monitorResult and _monitorResultReceived.
                    case "MonitorDeviceResult":
                        _monitorResult = websockEvent.EventData[1];
                        _monitorResultReceived = true;
                        break;

                    // Needs twelve entries: device, three integers, six strings, two booleans.
                    case "OnInviteAnswered":
                        UAC_OnInviteAnswered(
                            websockEvent.EventData[0],
                            Convert.ToInt32(websockEvent.EventData[1]),
                            Convert.ToInt32(websockEvent.EventData[2]),
                            Convert.ToInt32(websockEvent.EventData[3]),
                            websockEvent.EventData[4],
                            websockEvent.EventData[5],
                            websockEvent.EventData[6],
                            websockEvent.EventData[7],
                            websockEvent.EventData[8],
                            websockEvent.EventData[9],
                            Convert.ToBoolean(websockEvent.EventData[10]),
                            Convert.ToBoolean(websockEvent.EventData[11])
                        );
                        break;
                    // Ringing, trying, closed, connected and session-progress events each carry a
                    // device and one integer.
                    case "OnInviteRinging":
                        UAC_OnInviteRinging(
                            websockEvent.EventData[0],
                            Convert.ToInt32(websockEvent.EventData[1])
                        );
                        break;
                    case "OnInviteTrying":
                        UAC_OnInviteTrying(
                            websockEvent.EventData[0],
                            Convert.ToInt32(websockEvent.EventData[1])
                        );
                        break;
                    case "OnInviteClosed":
                        UAC_OnInviteClosed(
                            websockEvent.EventData[0],
                            Convert.ToInt32(websockEvent.EventData[1])
                        );
                        break;
                    // Failure carries two strings followed by two integers.
                    case "OnInviteFailure":
                        UAC_OnInviteFailure(
                            websockEvent.EventData[0],
                            websockEvent.EventData[1],
                            Convert.ToInt32(websockEvent.EventData[2]),
                            Convert.ToInt32(websockEvent.EventData[3])
                        );
                        break;
                    // Needs thirteen entries; entries 13 and 14 are optional. With a Count of 14,
                    // entry 13 is passed and the last argument becomes "".
                    case "OnInviteIncoming":
                        UAC_OnInviteIncoming(
                            websockEvent.EventData[0],
                            Convert.ToInt32(websockEvent.EventData[1]),
                            Convert.ToInt32(websockEvent.EventData[2]),
                            Convert.ToInt32(websockEvent.EventData[3]),
                            websockEvent.EventData[4],
                            websockEvent.EventData[5],
                            websockEvent.EventData[6],
                            websockEvent.EventData[7],
                            websockEvent.EventData[8],
                            websockEvent.EventData[9],
                            Convert.ToBoolean(websockEvent.EventData[10]),
                            Convert.ToBoolean(websockEvent.EventData[11]),
                            Convert.ToBoolean(websockEvent.EventData[12]),
                            websockEvent.EventData.Count > 13 ? websockEvent.EventData[13] : "",
                            websockEvent.EventData.Count > 14 ? websockEvent.EventData[14] : ""
                        );
                        break;
                    case "OnInviteConnected":
                        UAC_OnInviteConnected(
                            websockEvent.EventData[0],
                            Convert.ToInt32(websockEvent.EventData[1])
                        );

                        break;
                    case "OnInviteSessionProgress":
                        UAC_OnInviteSessionProgress(
                            websockEvent.EventData[0],
                            Convert.ToInt32(websockEvent.EventData[1])
                        );
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in OnMessage", ex);
            }
        }
        private void OnClose(string hostName)
        {
            log.Debug("OnClose");
        }
        /// <summary>
        /// Does not check _voiceWebSockEnabled. The Device set here is replaced inside
        /// SendSockCommand. Returns "OK" when the command was sent, and "Fail" when SendSockCommand
        /// returns false (closed socket, no socket, or an exception while sending). Returns null
        /// when building the command throws, as it does with an empty deviceList.
        /// </summary>
        public string SetSipIncomingCallData(string data)
        {
            log.Debug("SetSipIncomingCallData:" + data);
            try
            {
                nextIncomingCallData = data;
                VoiceWebSockCommand command = new VoiceWebSockCommand()
                {
                    Device = deviceList.Keys.ElementAt(0),
                    Arguments = new List<String>() { data },
                    CommandName = "SetSipIncomingCallData"
                };
                if (SendSockCommand(command))
                {
                    return "OK";
                }
                else
                {
                    return "Fail";
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in SetSipIncomingCallData", ex);
            }
            return null;
        }
        /*end websocket*/

        public int AgentLogin(string AgentID, string AgentPasswd, string DeviceNum, string Queue = "")
        {
            // Records the agent ID and sets the local state only. Password, DeviceNum and Queue
            // are not used, nothing is sent to the phone or socket, and the result is always 0.
            _agentId = AgentID;
            _talkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_AVAILABLE;
            _agentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_LOGIN;
            return 0;

        }
        /// <summary>
        /// Returns 0 without touching the state fields, so GetAgentState still reports LOGIN after
        /// a logout.
        /// </summary>
        public int AgentLogout(string AgentID, string DeviceNum, string Queue = "", int ReasonCode = 0)
        {
            return 0;

        }
        /// <summary>
        /// Reports success without doing anything.
        /// </summary>
        public int AlternateCall(string ConnectionHandle, string HeldConnectionHandle)
        {
            return 0;
        }
        /// <summary>
        /// In WebSocket mode, sends the caller's handle unchanged; the result is 0 or -1 depending
        /// only on whether the send went out, and no event is raised. Otherwise, answers on the UAC
        /// of the first device with SourceCti, returning its code, or -1 when there is no such
        /// device.
        /// </summary>
        public int Answer(string ConnectionHandle)
        {
            if (_voiceWebSockEnabled)
            {
                VoiceWebSockCommand command = new VoiceWebSockCommand()
                {
                    CommandName = "Answer",
                    Arguments = new List<String>() { ConnectionHandle }
                };
                if (SendSockCommand(command))
                    return 0;
                else return -1;
            }
            else
            {
                if (deviceList.Values.Count(t => t.SourceCti != null) > 0)
                {
                    MonitoredDeviceSIP tmpDevice = deviceList.Values.Where(t => t.SourceCti != null).First();
                    if (tmpDevice != null)
                    {
                        int result = tmpDevice.UAC.AnswerCall();
                        return result;
                    }
                }
                return -1;
            }
        }
        /// <summary>
        /// The caller's ConnectionHandle is replaced by one built from getCallID() and the device
        /// name before anything is sent. sendDisconnectedEvent fires after a successful send, or
        /// after DropCall returns 0. In WebSocket mode, success only means the command went out,
        /// not that the call ended.
        /// </summary>
        public int DisconnectCall(string ConnectionHandle, string UserUserInfo = "")
        {
            if (deviceList.Values.Count(t => t.SourceCti != null) > 0)
            {
                MonitoredDeviceSIP tmpDevice = deviceList.Values.Where(t => t.SourceCti != null).First();
                string PBXCallid = getCallID().ToString();
                ConnectionHandle = getConnectionHanlde(PBXCallid, tmpDevice.DeviceName);
                if (tmpDevice != null)
                {
                    if (_voiceWebSockEnabled)
                    {
                        VoiceWebSockCommand command = new VoiceWebSockCommand()
                        {
                            CommandName = "DisconnectCall",
                            Arguments = new List<String>() { ConnectionHandle, UserUserInfo }
                        };
                        if (SendSockCommand(command))
                        {
                            sendDisconnectedEvent(tmpDevice);
                            return 0;
                        }
                        else return -1;
                    }
                    else
                    {
                        int result = tmpDevice.UAC.DropCall();
                        if(result == 0) sendDisconnectedEvent(tmpDevice);
                        return result;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Follows the same steps as DisconnectCall; only the WebSocket command name differs, and
        /// locally both end the call with UAC.DropCall.
        /// </summary>
        public int DisconnectStation(string ConnectionHandle, string UserUserInfo = "")
        {
            if (deviceList.Values.Count(t => t.SourceCti != null) > 0)
            {
                MonitoredDeviceSIP tmpDevice = deviceList.Values.Where(t => t.SourceCti != null).First();
                string PBXCallid = getCallID().ToString();

                ConnectionHandle = getConnectionHanlde(PBXCallid, tmpDevice.DeviceName);

                if (tmpDevice != null)
                {
                    if (_voiceWebSockEnabled)
                    {
                        VoiceWebSockCommand command = new VoiceWebSockCommand()
                        {
                            CommandName = "DisconnectStation",
                            Arguments = new List<String>() { ConnectionHandle, UserUserInfo }
                        };
                        if (SendSockCommand(command))
                        {
                            sendDisconnectedEvent(tmpDevice);
                            return 0;
                        }
                        else return -1;
                    }
                    else
                    {
                        int result = tmpDevice.UAC.DropCall();
                        if (result == 0) sendDisconnectedEvent(tmpDevice);
                        return result;
                    }
                }
            }
            return -1;
        }
       /// <summary>
       /// Always returns 0. Without WebSocket mode, returns the cached fields. With it, under
       /// _agentStateLock, sends GetStationStatus for DeviceNum and polls every 100 ms. A reply of
       /// "1", or no reply at all, returns the cached fields. Any other reply returns NULL_STATE
       /// for both states with the cached reason code.
       /// </summary>
       public int GetAgentState(string AgentID, [Optional, DefaultParameterValue("")] string DeviceNum, [Optional, DefaultParameterValue("")] string Queue, out AXCIS_AGENT_STATE AgentState, out AXCIS_TALK_STATE TalkState, out int ReasonCode)
        {
          
            if (!_voiceWebSockEnabled)
            {
                AgentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_NULL_STATE;
                AgentState = _agentState;
                TalkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_NULL_STATE;
                TalkState = _talkState;
                ReasonCode = _reasonCode;
                return 0;
            }
            else
            {
                lock (_agentStateLock)
                {
                    // Cleared before sending so that a result left from an earlier query is not
                    // read as the answer to this one.
                    _agentStatResult = "";
                    _agentStatResultReceived = false;
                    // The send runs on its own thread, so the polling limit below still applies
                    // when sending blocks, for example during a reconnect.
                    Thread queryThread = new Thread(() =>
                    {
                        VoiceWebSockCommand command = new VoiceWebSockCommand()
                        {
                            CommandName = "GetStationStatus",
                            Arguments = new List<string>() { DeviceNum }
                        };
                        SendSockCommand(command);

                    });
                    queryThread.Start();

                    // waitTimes passes 30 on the 31st pass, so with no reply the loop sleeps 31
                    // times, about 3.1 seconds, before giving up.
                    int waitTimes = 0;
                    while (!_agentStatResultReceived)
                    {
                        waitTimes++;
                        Thread.Sleep(100);
                        if (waitTimes > 30)
                        {
                            break;
                        }
                    }
                    log.Debug("GetStationStatus result:" + _agentStatResult);
                    if (_agentStatResultReceived)
                    {
                        if (_agentStatResult == "1")
                        {//in-service


                            AgentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_NULL_STATE;
                            AgentState = _agentState;
                            TalkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_NULL_STATE;
                            TalkState = _talkState;
                            ReasonCode = _reasonCode;
                            return 0;
                        }
                        else
                        {//out of service
                            AgentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_NULL_STATE;
                            TalkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_NULL_STATE;
                            ReasonCode = _reasonCode;
                            return 0;
                        }
                    }
                    else
                    {
                        AgentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_NULL_STATE;
                        AgentState = _agentState;
                        TalkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_NULL_STATE;
                        TalkState = _talkState;
                        ReasonCode = _reasonCode;
                        return 0;
                    }
                }
            }
         }
        /// <summary>
        /// Ignores the cached state and returns NULL_STATE and zero for every output.
        /// </summary>
        public int GetAgentStatePending(string AgentID, [Optional, DefaultParameterValue("")] string DeviceNum, [Optional, DefaultParameterValue("")] string Queue, out AXCIS_AGENT_STATE AgentState, out AXCIS_TALK_STATE TalkState, out int ReasonCode, out AXCIS_AGENT_STATE PendingAgentState, out int PendingReasonCode)
        {
            AgentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_NULL_STATE;
            TalkState = AXCIS_TALK_STATE.AXCIS_TALK_STATE_NULL_STATE;
            ReasonCode = 0;
            PendingAgentState = AXCIS_AGENT_STATE.AXCIS_AGENT_STATE_NULL_STATE;
            PendingReasonCode = 0;
            return 0;
        }
        /// <summary>
        /// Type and class outputs are fixed. For a monitored device, AssociatedDevice is the agent
        /// ID. For the agent ID, it is the DeviceName of the first monitored device, or "" if none.
        /// Example: after AgentLogin("5001") with "2001" monitored, "2001" maps to "5001".
        /// </summary>
        public int GetDeviceInfo(string Device, out AXCIS_DEVICE_TYPE DeviceType, out AXCIS_DEVICE_CLASS DeviceClass, out AXCIS_EXTENSION_CLASS ExtensionClass, out AXCIS_EXTENSION_CLASS AssociatedClass, out string AssociatedDevice)
        {
            DeviceType = AXCIS_DEVICE_TYPE.AXCIS_DEVICE_TYPE_NULL_TYPE; ;
            DeviceClass = AXCIS_DEVICE_CLASS.AXCIS_DEVICE_CLASS_NULL;
            ExtensionClass = AXCIS_EXTENSION_CLASS.AXCIS_EXTENSION_CLASS_PRIMARY;
            AssociatedClass = AXCIS_EXTENSION_CLASS.AXCIS_EXTENSION_CLASS_PRIMARY;
            AssociatedDevice = "";
            if (deviceList.ContainsKey(Device))
            {
                AssociatedDevice = _agentId;
            }
            else if (Device == _agentId)
            {
                if(deviceList.Count > 0) AssociatedDevice = deviceList.ElementAt(0).Value.DeviceName;
            }
            return 0;
        }
        /// <summary>
        /// Returns an empty name and NULL_TYPE for any device.
        /// </summary>
        public int GetDeviceName(string DeviceNum, out AXCIS_DEVICE_TYPE DevType, out string DeviceName)
        {
            DevType = AXCIS_DEVICE_TYPE.AXCIS_DEVICE_TYPE_NULL_TYPE;
            DeviceName = "";
           
            return 0;
        }
        /// <summary>
        /// Always reports no error.
        /// </summary>
        public int GetLastError()
        {
            return 0;
        }
        /// <summary>
        /// Returns this machine's local clock, formatted by the current culture, rather than a time
        /// read from the phone system.
        /// </summary>
        public int GetPBXTime(out string Time)
        {

            Time = DateTime.Now.ToString();
            return 0;
        }
        public int GetPBXVersion(out string versionString)
        {
            versionString = "";
            return 0;
        }
        /// <summary>
        /// Fixed answer for any queue: no agents available, no calls queued, one agent logged in.
        /// </summary>
        public int GetQueueStatus(string Queue, out int AvailAgents, out int CallsQueued, out int AgentsLoggedIn)
        {
           
            AvailAgents = 0;
            CallsQueued = 0;
            AgentsLoggedIn = 1;

            return 0;
        }
        /// <summary>
        /// Always NULL_STATE; the cached _talkState is not used here.
        /// </summary>
        public int GetStationState(string DeviceNum, out AXCIS_TALK_STATE State)
        {
            State = AXCIS_TALK_STATE.AXCIS_TALK_STATE_NULL_STATE;
           
            return 0;
        }
        /// <summary>
        /// Always reports zero idle and zero busy trunks.
        /// </summary>
        public int GetTrunkStatus(string TrunkNum, out int TrunksIdle, out int TrunksInUse)
        {
            TrunksIdle = 0;
            TrunksInUse = 0;
            return 0;
        }
        /// <summary>
        /// Needs a device with SourceCti even in WebSocket mode. The caller's handle is sent
        /// unchanged, unlike DisconnectCall. sendHoldEvent fires after a successful send, or after
        /// HoldCall returns 0.
        /// </summary>
        public int Hold(string ConnectionHandle)
        {
            if (deviceList.Values.Count(t => t.SourceCti != null) > 0)
            {
                MonitoredDeviceSIP tmpDevice = deviceList.Values.Where(t => t.SourceCti != null).First();
                if (tmpDevice != null)
                {
                    if (_voiceWebSockEnabled)
                    {
                        VoiceWebSockCommand command = new VoiceWebSockCommand()
                        {
                            CommandName = "Hold",
                            Arguments = new List<String>() { ConnectionHandle }
                        };
                        if (SendSockCommand(command))
                        {
                            sendHoldEvent(tmpDevice);
                            return 0;
                        }
                        else return -1;
                    }
                    else
                    {
                        int result = tmpDevice.UAC.HoldCall();
                        if (result == 0) sendHoldEvent(tmpDevice);
                        return result;
                    }
                }
            }
            return -1;
        }
        #region VecNet
        #endregion
        #endregion
        #region events
        /// <summary>
        /// Delegate fields typed by the AXS_INPROCLib _ITServerEvents handler types, one per call
        /// event.
        /// </summary>
        AXS_INPROCLib._ITServerEvents_OnCallEndedEventHandler onCallEndedHandler;
        AXS_INPROCLib._ITServerEvents_OnCallInitiatedEventHandler onCallInitiatedHandler;
        AXS_INPROCLib._ITServerEvents_OnConferenceEventHandler onConferenceHandler;
        AXS_INPROCLib._ITServerEvents_OnConnectEventHandler onConnectHandler;
        AXS_INPROCLib._ITServerEvents_OnDeliveredEventHandler onDeliveredHandler;
        AXS_INPROCLib._ITServerEvents_OnDisconnectEventHandler onDisconnectHandler;
        AXS_INPROCLib._ITServerEvents_OnDivertedEventHandler onDivertedHandler;
        AXS_INPROCLib._ITServerEvents_OnDropEventHandler onDropHandler;
        AXS_INPROCLib._ITServerEvents_OnEnteredDigitsEventHandler onEnteredDigitsHandler;
        AXS_INPROCLib._ITServerEvents_OnHoldEventHandler onHoldHandler;
        AXS_INPROCLib._ITServerEvents_OnHoldReconnectEventHandler onHoldReconnectHandler;
        AXS_INPROCLib._ITServerEvents_OnIncomingCallEventHandler onIncomingCallHandler;
        AXS_INPROCLib._ITServerEvents_OnOriginatedEventHandler onOriginatedHandler;
        AXS_INPROCLib._ITServerEvents_OnQueueEventHandler onQueueHandler;
        AXS_INPROCLib._ITServerEvents_OnRingingEventHandler onRingingHandler;
        AXS_INPROCLib._ITServerEvents_OnServerFailedEventHandler onServerFailedHandler;
        AXS_INPROCLib._ITServerEvents_OnSessionFailedEventHandler onSessionFailedHandler;
        AXS_INPROCLib._ITServerEvents_OnTransferEventHandler onTransferHandler;
        private _ITServerEvents_OnCallFailedEventHandler onCallFailedHandler;
        #region other
        /// <summary>
        /// Delegate fields for the agent, confirmation, routing and security events of the same
        /// event interface.
        /// </summary>
        AXS_INPROCLib._ITServerEvents_OnAgentLoginEventHandler onAgentLoginHandler;
        AXS_INPROCLib._ITServerEvents_OnAgentLoginConfEventHandler onAgentLoginConfHandler;
        AXS_INPROCLib._ITServerEvents_OnAgentLogoutEventHandler onAgentLogoutHandler;
        AXS_INPROCLib._ITServerEvents_OnAgentLogoutConfEventHandler onAgentLogoutConfHandler;
        AXS_INPROCLib._ITServerEvents_OnAgentStateChangeEventHandler onAgentStateChangeHandler;
        AXS_INPROCLib._ITServerEvents_OnAlternateCallConfEventHandler onAlternateCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnAnswerConfEventHandler onAnswerConfHandler;
        AXS_INPROCLib._ITServerEvents_OnChargeAdviceEventHandler onChargeAdviceHandler;
        AXS_INPROCLib._ITServerEvents_OnCompleteCallConfEventHandler onCompleteCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnConferenceBlindConfEventHandler onConferenceBlindConfHandler;
        AXS_INPROCLib._ITServerEvents_OnConferenceCancelConfEventHandler onConferenceCancelConfHandler;
        AXS_INPROCLib._ITServerEvents_OnConferenceCompleteConfEventHandler onConferenceCompleteConfHandler;
        AXS_INPROCLib._ITServerEvents_OnConferenceInitConfEventHandler onConferenceInitConfHandler;
        AXS_INPROCLib._ITServerEvents_OnDeflectCallConfEventHandler onDeflectCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnDisconnectCallConfEventHandler onDisconnectCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnDisconnectStationConfEventHandler onDisconnectStationConfHandler;
        AXS_INPROCLib._ITServerEvents_OnDropAndConnectConfEventHandler onDropAndConnectConfHandler;
        AXS_INPROCLib._ITServerEvents_OnFailedEventHandler onFailedHandler;
        AXS_INPROCLib._ITServerEvents_OnFailureConfEventHandler onFailureConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetAgentStateConfEventHandler onGetAgentStateConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetAgentStatePendingConfEventHandler onGetAgentStatePendingConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetCallClassifierConfEventHandler onGetCallClassifierConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetCallMonitorConfEventHandler onGetCallMonitorConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetDeviceInfoConfEventHandler onGetDeviceInfoConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetDeviceNameConfEventHandler onGetDeviceNameConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetDirectoryConfEventHandler onGetDirectoryConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetForwardingConfEventHandler onGetForwardingConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetLastNumberConfEventHandler onGetLastNumberConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler onGetMessageWaitingLampStatusConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetPBXTimeConfEventHandler onGetPBXTimeConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetPBXVersionConfEventHandler onGetPBXVersionConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetQueueStatusConfEventHandler onGetQueueStatusConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetSendAllCallsStatusConfEventHandler onGetSendAllCallsStatusConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetStationStateConfEventHandler onGetStationStateConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetTrunkStatusConfEventHandler onGetTrunkStatusConfHandler;
        AXS_INPROCLib._ITServerEvents_OnGetUCIDConfEventHandler onGetUCIDConfHandler;
        AXS_INPROCLib._ITServerEvents_OnHoldAndConnectConfEventHandler onHoldAndConnectConfHandler;
        AXS_INPROCLib._ITServerEvents_OnHoldConfEventHandler onHoldConfHandler;
        AXS_INPROCLib._ITServerEvents_OnHoldReconnectConfEventHandler onHoldReconnectConfHandler;
        AXS_INPROCLib._ITServerEvents_OnMakeAgentCallConfEventHandler onMakeAgentCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnMakeCallConfEventHandler onMakeCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnMakeCallWithDataConfEventHandler onMakeCallWithDataConfHandler;
        AXS_INPROCLib._ITServerEvents_OnMakePredictiveCallConfEventHandler onMakePredictiveCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnMakeSupervisorCallConfEventHandler onMakeSupervisorCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnMonitorCallConfEventHandler onMonitorCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnMonitorDeviceConfEventHandler onMonitorDeviceConfHandler;
        AXS_INPROCLib._ITServerEvents_OnNetworkReachedEventHandler onNetworkReachedHandler;
        AXS_INPROCLib._ITServerEvents_OnPickupCallConfEventHandler onPickupCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnRegisterRouteConfEventHandler onRegisterRouteConfHandler;
        AXS_INPROCLib._ITServerEvents_OnRouteAbortEventHandler onRouteAbortHandler;
        AXS_INPROCLib._ITServerEvents_OnRouteEndEventHandler onRouteEndHandler;
        AXS_INPROCLib._ITServerEvents_OnRouteEndConfEventHandler onRouteEndConfHandler;
        AXS_INPROCLib._ITServerEvents_OnRouteRequestEventHandler onRouteRequestHandler;
        AXS_INPROCLib._ITServerEvents_OnSecurityLoginConfEventHandler onSecurityLoginConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSecurityLogoutConfEventHandler onSecurityLogoutConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSelectiveListeningHoldConfEventHandler onSelectiveListeningHoldConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSelectiveListeningReconnectConfEventHandler onSelectiveListeningReconnectConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSendDTMFConfEventHandler onSendDTMFConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetActiveServerConfEventHandler onSetActiveServerConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetAdviceOfChargeConfEventHandler onSetAdviceOfChargeConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetAgentStateConfEventHandler onSetAgentStateConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetAgentStatePendingConfEventHandler onSetAgentStatePendingConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetBillRateConfEventHandler onSetBillRateConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetForwardingConfEventHandler onSetForwardingConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetMessageWaitingLampConfEventHandler onSetMessageWaitingLampConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSetSendAllCallsConfEventHandler onSetSendAllCallsConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSingleStepConferenceConfEventHandler onSingleStepConferenceConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSnapShotCallConfEventHandler onSnapShotCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnSnapShotDeviceConfEventHandler onSnapShotDeviceConfHandler;
        AXS_INPROCLib._ITServerEvents_OnTransferBlindConfEventHandler onTransferBlindConfHandler;
        AXS_INPROCLib._ITServerEvents_OnTransferCancelConfEventHandler onTransferCancelConfHandler;
        AXS_INPROCLib._ITServerEvents_OnTransferCompleteConfEventHandler onTransferCompleteConfHandler;
        AXS_INPROCLib._ITServerEvents_OnTransferInitConfEventHandler onTransferInitConfHandler;
        AXS_INPROCLib._ITServerEvents_OnUnMonitorDeviceConfEventHandler onUnMonitorDeviceConfHandler;
        AXS_INPROCLib._ITServerEvents_OnUnMonitorForCallConfEventHandler onUnMonitorForCallConfHandler;
        AXS_INPROCLib._ITServerEvents_OnUnRegisterRouteConfEventHandler onUnRegisterRouteConfHandler;
        AXS_INPROCLib._ITServerEvents_PChallengeEventHandler pChallengeHandler;
        #endregion
        #endregion

    }
}

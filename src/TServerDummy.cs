namespace VoiceLibrary
{
    using AXS_INPROCLib;
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;

    public partial class TServerDummy : TServer
    {
        private _ITServerEvents_OnAgentLoginEventHandler onAgentLogin;

        private _ITServerEvents_OnAgentLoginConfEventHandler onAgentLoginConf;

        private _ITServerEvents_OnAgentLogoutEventHandler onAgentLogout;

        private _ITServerEvents_OnAgentLogoutConfEventHandler onAgentLogoutConf;

        private _ITServerEvents_OnAgentStateChangeEventHandler onAgentStateChange;

        private _ITServerEvents_OnAlternateCallConfEventHandler onAlternateCallConf;

        private _ITServerEvents_OnAnswerConfEventHandler onAnswerConf;

        private _ITServerEvents_OnCallEndedEventHandler onCallEnded;

        private _ITServerEvents_OnCallInitiatedEventHandler onCallInitiated;

        private _ITServerEvents_OnChargeAdviceEventHandler onChargeAdvice;

        private _ITServerEvents_OnCompleteCallConfEventHandler onCompleteCallConf;

        private _ITServerEvents_OnConferenceEventHandler onConference;

        private _ITServerEvents_OnConferenceBlindConfEventHandler onConferenceBlindConf;

        private _ITServerEvents_OnConferenceCancelConfEventHandler onConferenceCancelConf;

        private _ITServerEvents_OnConferenceCompleteConfEventHandler onConferenceCompleteConf;

        private _ITServerEvents_OnConferenceInitConfEventHandler onConferenceInitConf;

        private _ITServerEvents_OnConnectEventHandler onConnect;

        private _ITServerEvents_OnDeflectCallConfEventHandler onDeflectCallConf;

        private _ITServerEvents_OnDeliveredEventHandler onDelivered;

        private _ITServerEvents_OnDisconnectEventHandler onDisconnect;

        private _ITServerEvents_OnDisconnectCallConfEventHandler onDisconnectCallConf;

        private _ITServerEvents_OnDisconnectStationConfEventHandler onDisconnectStationConf;

        private _ITServerEvents_OnDivertedEventHandler onDiverted;

        private _ITServerEvents_OnDropEventHandler onDrop;

        private _ITServerEvents_OnDropAndConnectConfEventHandler onDropAndConnectConf;

        private _ITServerEvents_OnEnteredDigitsEventHandler onEnteredDigits;

        private _ITServerEvents_OnFailedEventHandler onFailed;

        private _ITServerEvents_OnFailureConfEventHandler onFailureConf;

        private _ITServerEvents_OnGetAgentStateConfEventHandler onGetAgentStateConf;

        private _ITServerEvents_OnGetAgentStatePendingConfEventHandler onGetAgentStatePendingConf;

        private _ITServerEvents_OnGetCallClassifierConfEventHandler onGetCallClassifierConf;

        private _ITServerEvents_OnGetCallMonitorConfEventHandler onGetCallMonitorConf;

        private _ITServerEvents_OnGetDeviceInfoConfEventHandler onGetDeviceInfoConf;

        private _ITServerEvents_OnGetDeviceNameConfEventHandler onGetDeviceNameConf;

        private _ITServerEvents_OnGetDirectoryConfEventHandler onGetDirectoryConf;

        private _ITServerEvents_OnGetForwardingConfEventHandler onGetForwardingConf;

        private _ITServerEvents_OnGetLastNumberConfEventHandler onGetLastNumberConf;

        private _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler onGetMessageWaitingLampStatusConf;

        private _ITServerEvents_OnGetPBXTimeConfEventHandler onGetPBXTimeConf;

        private _ITServerEvents_OnGetPBXVersionConfEventHandler onGetPBXVersionConf;

        private _ITServerEvents_OnGetQueueStatusConfEventHandler onGetQueueStatusConf;

        private _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler onGetSendAllCallsStatusConf;

        private _ITServerEvents_OnGetStationStateConfEventHandler onGetStationStateConf;

        private _ITServerEvents_OnGetTrunkStatusConfEventHandler onGetTrunkStatusConf;

        private _ITServerEvents_OnGetUCIDConfEventHandler onGetUCIDConf;

        private _ITServerEvents_OnHoldEventHandler onHold;

        private _ITServerEvents_OnHoldAndConnectConfEventHandler onHoldAndConnectConf;

        private _ITServerEvents_OnHoldConfEventHandler onHoldConf;

        private _ITServerEvents_OnHoldReconnectEventHandler onHoldReconnect;

        private _ITServerEvents_OnHoldReconnectConfEventHandler onHoldReconnectConf;

        private _ITServerEvents_OnIncomingCallEventHandler onIncomingCall;

        private _ITServerEvents_OnMakeAgentCallConfEventHandler onMakeAgentCallConf;

        private _ITServerEvents_OnMakeCallConfEventHandler onMakeCallConf;

        private _ITServerEvents_OnMakeCallWithDataConfEventHandler onMakeCallWithDataConf;

        private _ITServerEvents_OnMakePredictiveCallConfEventHandler onMakePredictiveCallConf;

        private _ITServerEvents_OnMakeSupervisorCallConfEventHandler onMakeSupervisorCallConf;

        private _ITServerEvents_OnMonitorCallConfEventHandler onMonitorCallConf;

        private _ITServerEvents_OnMonitorDeviceConfEventHandler onMonitorDeviceConf;

        private _ITServerEvents_OnNetworkReachedEventHandler onNetworkReached;

        private _ITServerEvents_OnOriginatedEventHandler onOriginated;

        private _ITServerEvents_OnPickupCallConfEventHandler onPickupCallConf;

        private _ITServerEvents_OnQueueEventHandler onQueue;

        private _ITServerEvents_OnRegisterRouteConfEventHandler onRegisterRouteConf;

        private _ITServerEvents_OnRingingEventHandler onRinging;

        private _ITServerEvents_OnRouteAbortEventHandler onRouteAbort;

        private _ITServerEvents_OnRouteEndEventHandler onRouteEnd;

        private _ITServerEvents_OnRouteEndConfEventHandler onRouteEndConf;

        private _ITServerEvents_OnRouteRequestEventHandler onRouteRequest;

        private _ITServerEvents_OnSecurityLoginConfEventHandler onSecurityLoginConf;

        private _ITServerEvents_OnSecurityLogoutConfEventHandler onSecurityLogoutConf;

        private _ITServerEvents_OnSelectiveListeningHoldConfEventHandler onSelectiveListeningHoldConf;

        private _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler onSelectiveListeningReconnectConf;

        private _ITServerEvents_OnSendDTMFConfEventHandler onSendDTMFConf;

        private _ITServerEvents_OnServerFailedEventHandler onServerFailed;

        private _ITServerEvents_OnSessionFailedEventHandler onSessionFailed;

        private _ITServerEvents_OnSetActiveServerConfEventHandler onSetActiveServerConf;

        private _ITServerEvents_OnSetAdviceOfChargeConfEventHandler onSetAdviceOfChargeConf;

        private _ITServerEvents_OnSetAgentStateConfEventHandler onSetAgentStateConf;

        private _ITServerEvents_OnSetAgentStatePendingConfEventHandler onSetAgentStatePendingConf;

        private _ITServerEvents_OnSetBillRateConfEventHandler onSetBillRateConf;

        private _ITServerEvents_OnSetForwardingConfEventHandler onSetForwardingConf;

        private _ITServerEvents_OnSetMessageWaitingLampConfEventHandler onSetMessageWaitingLampConf;

        private _ITServerEvents_OnSetSendAllCallsConfEventHandler onSetSendAllCallsConf;

        private _ITServerEvents_OnSingleStepConferenceConfEventHandler onSingleStepConferenceConf;

        private _ITServerEvents_OnSnapShotCallConfEventHandler onSnapShotCallConf;

        private _ITServerEvents_OnSnapShotDeviceConfEventHandler onSnapShotDeviceConf;

        private _ITServerEvents_OnTransferEventHandler onTransfer;

        private _ITServerEvents_OnTransferBlindConfEventHandler onTransferBlindConf;

        private _ITServerEvents_OnTransferCancelConfEventHandler onTransferCancelConf;

        private _ITServerEvents_OnTransferCompleteConfEventHandler onTransferCompleteConf;

        private _ITServerEvents_OnTransferInitConfEventHandler onTransferInitConf;

        private _ITServerEvents_OnUnMonitorDeviceConfEventHandler onUnMonitorDeviceConf;

        private _ITServerEvents_OnUnMonitorForCallConfEventHandler onUnMonitorForCallConf;

        private _ITServerEvents_OnUnRegisterRouteConfEventHandler onUnRegisterRouteConf;

        private _ITServerEvents_PChallengeEventHandler pChallenge;

        /// <summary>
        /// Allows agent to log into a skill group and/or  associates a UserID with a particular skill group. The recommended behavior for associating a UserID with  a device is to use the chaining phone logins event.ReleaseCall function to logout.  This also logs the agent out of any skill groups.  If the AgentLogin query is directed to a Logical Agent, then a skill  group is specified by the Queue parameter.  If the AgentLogin query is directed to a Physical Agent  then the Physical Agent is logged into each skill group associated  with the specific login ID.  If only a UserID is specified then the AgentLogin query simply  associates a UserID with the device and no logins to skill groups  are performed
        /// </summary>
        /// <param name="AgentID">
        /// Specifies a logical UserID to be associated  with the specified device number. This value may be any any 16  character ASCII string, customers are required to enter at least  3 characters.
        /// </param>
        /// <param name="DeviceNum">
        /// Specifies a type of device that provides an avenue for the agent to  log-in and log-out. In many instances the final string of   characters is the extension number.
        /// </param>
        /// <param name="Queue">
        /// Specifies a list of skill groups that the agent should be  automatically logged into.
        /// </param>
        /// <param name="AgentPasswd">
        /// Specifies the password required (if any)  The value is a maximum of 16 ASCII characters (uppercase or lowercase)  or an empty string if no password can be specified.
        /// </param>
        public int AgentLogin(string AgentID, string AgentPasswd, string DeviceNum, string Queue = "")
        {
            try{
                // Logging in only stamps AgentID on a device that is already monitored. For an
                // unknown DeviceNum the indexer throws and the catch swallows it, so the call
                // still reports 0, and AgentPasswd and Queue are ignored.
                deviceList[DeviceNum].AgentID = AgentID;
            }
            catch (Exception e){
            }
            // Always 0, so callers cannot tell from the result whether the login took effect.
            return 0;
        }

        /// <summary>
        /// Allows an agent to log out of a skill group and perform any orderly termination processes required.  This query requires that the UserID be provided and that the UserID be logged into one or more skill groups.
        /// </summary>
        /// <param name="AgentID">
        /// Specifies a logical UserID to be associated  with the specified device number. This value may be any any 16  character ASCII string, customers are required to enter at least  3 characters.
        /// </param>
        /// <param name="DeviceNum">
        /// Specifies a type of device that provides an avenue for the agent to  log-in and log-out. In many instances the final string of   characters is the extension number.
        /// </param>
        /// <param name="Queue">
        /// Specifies a list of skill groups that the agent should be  automatically logged into.
        /// </param>
        public int AgentLogout(string AgentID, string DeviceNum, string Queue = "", int ReasonCode = 0)
        {
            // Logout leaves the AgentID on the device untouched, so GetDeviceInfo keeps reporting
            // it after logout.
            return 0;
        }

        /// <summary>
        /// Answers an ringing call on a device.
        /// </summary>
        /// <param name="ConnectionHandle">
        /// The identifier for the CallID.
        /// </param>
        public int Answer(string ConnectionHandle)
        {
            // A handle that no monitored device holds gets -1. Only the first matching device gets
            // the Connected event.
            MonitoredDevice d = deviceList.Values.Where(x => x.ConnectionHanlde == ConnectionHandle).FirstOrDefault();
            if (d == null)
                return -1;
            invokeEvent(EventType.Connected, d, 1000);
            return 0;
        }

        /// <summary>
        /// Clears a call on a device.
        /// </summary>
        /// <param name="ConnectionHandle">
        /// The id of the call to clear.
        /// </param>
        /// <param name="UserUserInfo">
        /// An empty string.
        /// </param>
        public int DisconnectCall(string ConnectionHandle, string UserUserInfo = "")
        {
            try{
                // The device is matched by its own ConnectionHanlde only, so a handle made for the
                // called side in MakeCall finds nothing. That lookup fails silently here and still
                // returns 0.
                MonitoredDevice d = deviceList.Values.Where(x => x.ConnectionHanlde == ConnectionHandle).First();
                invokeEvent(EventType.Disconnected, d, 1000);
            }
            catch (Exception e){
                // Not a monitored device's call: a consultation leg is disconnected, and any other
                // handle is a party that drops out of a conference.
                if (consultations.ContainsKey(ConnectionHandle))
                    invokeEvent(EventType.Disconnected, consultations[ConnectionHandle], 1000);
                else
                    invokeEvent(EventType.ConferencePartyDropped, new MonitoredDevice() { ConnectionHanlde = ConnectionHandle }, 1000);
            }
            return 0;
        }

        /// <summary>
        /// Gets the agent status for a specified UserID.
        /// </summary>
        /// <param name="AgentID">
        /// The UserID to get the agent status.
        /// </param>
        /// <param name="DeviceNum">
        /// The device number of the agent associated with the UserID.
        /// </param>
        /// <param name="Queue">
        /// The skill group associated with the UserID.
        /// </param>
        /// <param name="AgentState">
        /// The state of the device.
        /// </param>
        /// <param name="TalkState">
        /// The state of the agent associated with the UserID.
        /// </param>
        /// <param name="ReasonCode">
        /// The situation code descriptor.
        /// </param>
        public int GetAgentState(string AgentID, [Optional] [DefaultParameterValue("")] string DeviceNum, [Optional] [DefaultParameterValue("")] string Queue, out AXCIS_AGENT_STATE AgentState, out AXCIS_TALK_STATE TalkState, out int ReasonCode)
        {
            // Fixed answer whatever the agent or device: always logged in and idle, with reason
            // code 0.
            AgentState = AXCIS_AGENT_STATE.AXCIS_AGENT_LOGGED_IN;
            TalkState = AXCIS_TALK_STATE.AXCIS_TALK_IDLE;
            ReasonCode = 0;
            return 0;
        }

        /// <summary>
        /// Gets additional properties of a device.
        /// </summary>
        /// <param name="Device">
        /// The device number.
        /// </param>
        /// <param name="DeviceType">
        /// If Device is a number, about whether it is an extension, trunk, or agent ID.
        /// </param>
        /// <param name="DeviceClass">
        /// Why the extension operates the way it does.
        /// </param>
        /// <param name="ExtensionClass">
        /// Describes the specific extension capabilities of Device.
        /// </param>
        /// <param name="AssociatedClass">
        /// Describes the associated extension s capabilities (if any).
        /// </param>
        /// <param name="AssociatedDevice">
        /// The associated device number (if any).
        /// </param>
        public int GetDeviceInfo(string Device, out AXCIS_DEVICE_TYPE DeviceType, out AXCIS_DEVICE_CLASS DeviceClass, out AXCIS_EXTENSION_CLASS ExtensionClass, out AXCIS_EXTENSION_CLASS AssociatedClass, out string AssociatedDevice)
        {
            DeviceType = AXCIS_DEVICE_TYPE.AXCIS_DEV_EXTENSION;
            DeviceClass = AXCIS_DEVICE_CLASS.AXCIS_DC_STATION;
            ExtensionClass = AXCIS_EXTENSION_CLASS.AXCIS_EC_PROPRIETARY;
            AssociatedClass = AXCIS_EXTENSION_CLASS.AXCIS_EC_PROPRIETARY;
            AssociatedDevice = "";
            try{
                // For a monitored device number, the associated device is reported as the agent ID
                // logged in there, or null if no login was made. Otherwise the lookup falls back
                // to the device where that agent ID is logged in. The catch leaves the empty string
                // when nothing matches.
                if (deviceList.ContainsKey(Device))
                    AssociatedDevice = deviceList[Device].AgentID;
                else
                    AssociatedDevice = deviceList.Values.Where(x => x.AgentID == Device).First().DeviceName;

            }
            catch (Exception e){
            }
            return 0;
        }

        /// <summary>
        /// Gets the status for a specified agent skill group.
        /// </summary>
        /// <param name="Queue">
        /// The skill group for the query.
        /// </param>
        /// <param name="AvailAgents">
        /// The number of available agents for the query.
        /// </param>
        /// <param name="CallsQueued">
        /// The number of calls waiting.
        /// </param>
        /// <param name="AgentsLoggedIn">
        /// The number of logged-in agents for the query.
        /// </param>
        public int GetQueueStatus(string Queue, out int AvailAgents, out int CallsQueued, out int AgentsLoggedIn)
        {
            // The counts come from the clock, so they change between calls but stay in range. At
            // 14:37:52 the result is 37 available, 52 queued and 14 logged in, with 0–59, 0–59 and
            // 0–23 as the limits. AvailAgents can therefore exceed AgentsLoggedIn.
            AvailAgents = DateTime.Now.Minute;
            CallsQueued = DateTime.Now.Second;
            AgentsLoggedIn = DateTime.Now.Hour;
            return 0;
        }

        /// <summary>
        /// Places an active call on hold.  This action does not cause a change in the selected call or the display.  Usually, another event.Connected or event.HoldReconnect is sent to this device when the hold operation originated by our device successfully completes.  In a conventional telephone environment, an analog subscriber (singleline set) can be on only one call and can have only one call on hold.
        /// </summary>
        /// <param name="ConnectionHandle">
        /// This value is the connection handle of the connection to be held.
        /// </param>
        public int Hold(string ConnectionHandle)
        {
            
            try{
                MonitoredDevice d = deviceList.Values.Where(x => x.ConnectionHanlde == ConnectionHandle).First();
                // The Hold event is raised even if the call is already held or not connected. No
                // state is kept on the device to check against.
                invokeEvent(EventType.Hold, d, 1000);  
            }
            catch (Exception e){
            }
            return 0;
            
        }

        /// <summary>
        /// Places an active call on hold and reconnect the previously held call.
        /// The call transitions into the Connected state and goes off hold if the call is held. The HoldReconnect function can also be performed on an audible ringback call that can be held.
        /// </summary>
        /// <param name="ConnectionHandle">
        /// This value is the connection handle of the connection to be held in CSTACall form.
        /// </param>
        public int HoldReconnect(string ConnectionHandle)
        {
            try{
                MonitoredDevice d = deviceList.Values.Where(x => x.ConnectionHanlde == ConnectionHandle).First();
                // Reconnect raises HoldReconnect on the device owning the handle. It never looks
                // for or changes any other held call.
                invokeEvent(EventType.HoldReconnect, d, 1000);
            }
            catch (Exception e){
            }
            return 0;
        }

        /// <summary>
        /// Makes a telephone call on the telephone system.
        /// </summary>
        /// <param name="Dest">
        /// Destination of the call.
        /// </param>
        /// <param name="ConnectionHandle">
        /// Receives the connection handle for the call.
        /// </param>
        /// <param name="UserUserInfo">
        /// An empty string.
        /// </param>
        /// <param name="Orig">
        /// Origination of the call.
        /// </param>
        public int MakeCall(string Dest, out string ConnectionHandle, string UserUserInfo = "", string Orig = "")
        {
			// A destination starting with "in" is treated as an inbound call to Orig. The rest of
			// Dest becomes the calling number, so "in5551234" rings Orig as a call from "5551234"
			// and raises IncomingCall instead of Initiated. An unmonitored Orig takes the outbound
			// branch, which returns -1 for it.
			if (Dest.StartsWith("in") && deviceList.ContainsKey(Orig)){
                MonitoredDevice d = deviceList[Orig];
                var cid = getCallID().ToString();
                // ConnectionHandle is assigned before the null check because an out parameter must
                // be set on every path that returns. The fallback at the bottom covers the paths
                // that skip both branches.
                ConnectionHandle = getConnectionHanlde(cid,d.DeviceName);
                if (d != null){
                    d.UUI = UserUserInfo;
                    d.CallID = cid;
                    d.UCID =  getUCID(cid);
                    d.ConnectionHanlde = ConnectionHandle;
                    d.CalledDevice = Dest;
                    // Replace removes every "in", not only the leading one, so a destination that
                    // contains "in" again further on loses that part as well.
                    d.CallingDevice = Dest.Replace("in", "");
                    // Both ends get a handle derived from the same call ID, so later lookups by
                    // ConnectionHandle in Answer, Hold, HoldReconnect and DisconnectCall find this
                    // device through the originating side's handle.
                    d.CalledDeviceConHandle = getConnectionHanlde(cid, Dest);
                    // The event is raised with a 500 delay, while the answer, hold, reconnect and
                    // disconnect events use 1000.
                    invokeEvent(EventType.IncomingCall, d, 500);
                    return 0;
                }
			}
			else{
                if (deviceList.ContainsKey(Orig)){
                    MonitoredDevice d = deviceList[Orig];
                    var cid = getCallID().ToString();
                    ConnectionHandle = getConnectionHanlde(cid, d.DeviceName);
                    if (d != null){
                        d.UUI = UserUserInfo;
                        d.CallID = cid;
                        d.UCID = getUCID(cid);
                        d.ConnectionHanlde = ConnectionHandle;
                        d.CalledDevice = Dest;
                        d.CalledDeviceConHandle = getConnectionHanlde(cid, Dest);
                        invokeEvent(EventType.Initiated, d, 500);
                        return 0;
                    }
                }
			}
            // This is reached when Orig is not monitored on the outbound path, or when the device
            // entry is null. The caller sees -1 and an empty handle.
            ConnectionHandle = "";
            return -1;
        }

        /// <summary>
        /// Allows an agent to monitor a specified device.
        /// </summary>
        /// <param name="DeviceNum">
        /// The device number to monitor.
        /// </param>
        /// <param name="MonitorHandle">
        /// Will receive a reference ID for the monitor, stored as the object s DeviceMonitorReferenceIdentifier.
        /// </param>
        /// <param name="DevType">
        /// The type of device to be monitored.
        /// </param>
        public int MonitorDevice(string DeviceNum, AXCIS_DEVICE_TYPE DevType, out int MonitorHandle)
        {
            // The Add is needed only to create the key, because the assignment below overwrites
            // whatever it put there.
            if(!deviceList.ContainsKey(DeviceNum))
            {
                deviceList.Add(DeviceNum,new MonitoredDevice());
            }
            // The entry is replaced with a fresh MonitoredDevice even when one already exists, so
            // monitoring a device again clears its AgentID and any call fields and hands out a new
            // monitor handle. The Add just above only guarantees the key exists before this
            // assignment.
            deviceList[DeviceNum] = new MonitoredDevice()
                {
                    DeviceName = DeviceNum,
                    Handle = getMonitorHandle()
                };
            // The handle is read back from the new entry so the caller gets the same value that
            // was stored on the device.
            MonitorHandle = deviceList[DeviceNum].Handle;
            return 0;
        }

        /// <summary>
        /// Authenticate the UserID by verifying that the Telephone Server exists in the security database and that the UserID has the licenses and permissions to  establish a connection with AE Services.
        /// </summary>
        /// <param name="UserID">
        /// User Identification.
        /// </param>
        /// <param name="Passwd">
        /// Valid password for the selected UserID.
        /// </param>
        /// <param name="ServerName">
        /// Name of the  server to which you are connecting.
        /// </param>
        public int SecurityLogin(string UserID, string Passwd = "", string ServerName = "")
        {
            // Any user, password and server are accepted. Nothing is checked and the result is
            // always 0.
            return 0;
        }

        /// <summary>
        /// Change an agent s state either to active, auxiliary work or available.  Possible enumerated States are:    NOT_READY  READY  WORK_NOT_READY  WORK_READY  LOGGED_OUT  Change an agent's login state.  Returns OK or error.
        /// </summary>
        /// <param name="AgentID">
        /// Specifies a logical UserID to be associated  with the specified device number. This value may be any any 16  character ASCII string, customers are required to enter at least  3 characters.
        /// </param>
        /// <param name="State">
        /// The new state of the agent.
        /// </param>
        /// <param name="DeviceNum">
        /// Specifies a type of device that provides an avenue for the agent to  log-in and log-out. In many instances the final string of   characters is the extension number.
        /// </param>
        /// <param name="Queue">
        /// Specifies a skill group that the agent state is being changed.
        /// </param>
        /// <param name="ReasonCode">
        /// Currently TSAPI does not support agent reason codes.
        /// </param>
        public int SetAgentState(string AgentID, AXCIS_AGENT_STATE State, string DeviceNum = "", string Queue = "", int ReasonCode = 0)
        {
            // The requested state is not stored, so GetAgentState keeps returning logged in and
            // idle afterwards.
            return 0;
        }

        public int SecurityLogout(string ServerName = "")
        {
            return 0;
        }

        public int SetAgentStatePending(string AgentID, AXCIS_AGENT_STATE State, string DeviceNum = "", string Queue = "", int ReasonCode = 0)
        {
            return 0;
        }

        public int GetPBXVersion(out string versionString)
        {
            versionString = "TServerDummy";
            return 0;
        }

        public int GetTServers(out object TServers)
        {
            TServers = new string[] { "TServerDummy" };
            return 0;
        }

        public int GetDeviceName(string DeviceNum, out AXCIS_DEVICE_TYPE DevType, out string DeviceName)
        {
            DevType = AXCIS_DEVICE_TYPE.AXCIS_DEV_EXTENSION;
            DeviceName = DeviceNum;
            return 0;
        }

        public int GetUCID(string ConnectionHandle, out string UCID)
        {
            UCID = "";
            try{
                UCID = deviceList.Values.First(x => x.ConnectionHanlde == ConnectionHandle).UCID;
            }
            catch (Exception e){
            }
            return 0;
        }

        /// <summary>
        /// Reports the device's call as [call, field, 0 = name / 1 = value] with the fields
        /// ConnectionHandle, State and CallID.
        /// </summary>
        public int SnapShotDevice(string DeviceNum, out int CallCount, out object DeviceConnections, out object PartyConnectionData)
        {
            CallCount = 0;
            DeviceConnections = null;
            PartyConnectionData = null;
            if (deviceList.ContainsKey(DeviceNum) && !string.IsNullOrEmpty(deviceList[DeviceNum].ConnectionHanlde))
            {
                MonitoredDevice d = deviceList[DeviceNum];
                Array arr = Array.CreateInstance(typeof(string), 1, 3, 2);
                arr.SetValue("ConnectionHandle", 0, 0, 0);
                arr.SetValue(d.ConnectionHanlde, 0, 0, 1);
                arr.SetValue("State", 0, 1, 0);
                arr.SetValue("connected", 0, 1, 1);
                arr.SetValue("CallID", 0, 2, 0);
                arr.SetValue(d.CallID, 0, 2, 1);
                CallCount = 1;
                DeviceConnections = arr;
            }
            return 0;
        }

        public int DisconnectStation(string ConnectionHandle, string UserUserInfo = "")
        {
            return DisconnectCall(ConnectionHandle, UserUserInfo);
        }

        /// <summary>
        /// A ringing call deflected elsewhere leaves this device, so it is disconnected here.
        /// </summary>
        public int DeflectCall(string ConnectionHandle, string Dest)
        {
            return DisconnectCall(ConnectionHandle);
        }

        public int PickupCall(string ConnectionHandle, string DeviceNum)
        {
            return 0;
        }

        public int SendDTMF(string ConnectionHandle, string Tones)
        {
            return 0;
        }

        public int SelectiveListeningHold(string SubjectConnectionHandle, int AllParties, string SelectedConnectionHandle = "")
        {
            return 0;
        }

        public int SelectiveListeningReconnect(string SubjectConnectionHandle, int AllParties, string SelectedConnectionHandle = "")
        {
            return 0;
        }

        /// <summary>
        /// The consultation leg of a blind transfer or conference is set up as in TransferInit.
        /// </summary>
        public int TransferBlind(string ConnectionHandle, string Dest, out string NewConnectionHandle, string UserUserInfo = "")
        {
            return TransferInit(ConnectionHandle, Dest, out NewConnectionHandle, UserUserInfo);
        }

        public int ConferenceInit(string ConnectionHandle, string Dest, out string DestConnectionHandle, string UserUserInfo = "")
        {
            return TransferInit(ConnectionHandle, Dest, out DestConnectionHandle, UserUserInfo);
        }

        public int ConferenceBlind(string ConnectionHandle, string Dest, out string NewConnectionHandle, string UserUserInfo = "")
        {
            return TransferInit(ConnectionHandle, Dest, out NewConnectionHandle, UserUserInfo);
        }

        public int ConferenceCancel(string ConnectionHandle, string DestConnectionHandle)
        {
            return DisconnectCall(DestConnectionHandle);
        }

        /// <summary>
        /// Joins the consultation leg's party to the call: the switch's Conference event.
        /// </summary>
        public int ConferenceComplete(string ConnectionHandle, string DestConnectionHandle, out string NewConnectionHandle)
        {
            NewConnectionHandle = ConnectionHandle;
            try{
                invokeEvent(EventType.ConferenceCompleted, consultations[DestConnectionHandle], 1000);
            }
            catch (Exception e){
            }
            return 0;
        }

        public int SingleStepConference(string ConnectionHandle, string DeviceNum, [Optional] [DefaultParameterValue(default(AXCIS_PARTICIPATION_TYPE))] AXCIS_PARTICIPATION_TYPE ParticipationType, int AlertDest, out string ConnectionDestHandle)
        {
            ConnectionDestHandle = getConnectionHanlde(getCallID().ToString(), DeviceNum);
            return 0;
        }
    }
}

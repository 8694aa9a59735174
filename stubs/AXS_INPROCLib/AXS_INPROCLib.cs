// Stand-in for AXS_INPROCLib, the interop library of the switch's CTI client (a COM server that
// is not available here). It holds only the types that this project names: the ITServer methods
// that TServerManager calls, the _ITServerEvents_Event events that TServerManager subscribes to,
// TServer as both, the event delegates and the AXCIS_* enums. There is no class: TServerDummy and
// TServerSIP are the implementations.
using System;
using System.Runtime.InteropServices;

namespace AXS_INPROCLib
{
    public enum AXCIS_AGENT_STATE
    {
        AXCIS_AGENT_STATE_NULL_STATE = 0,
        AXCIS_AGENT_STATE_LOGIN = 1,
        AXCIS_AGENT_LOGGED_IN = 2,
        AXCIS_AG_LOGOUT = 3,
        AXCIS_AG_AUX_WORK = 4,
        AXCIS_AG_AVAILABLE = 5,
        AXCIS_AG_MANUAL_IN = 6,
        AXCIS_AG_AFTER_CALL_WORK = 7
    }

    public enum AXCIS_TALK_STATE
    {
        AXCIS_TALK_STATE_NULL_STATE = 0,
        AXCIS_TALK_IDLE = 1,
        AXCIS_TALK_STATE_AVAILABLE = 2,
        AXCIS_TALK_STATE_DIAL_TONE = 3,
        AXCIS_TALK_STATE_HANG_UP = 4,
        AXS_TALKING = 5,
        AXS_UNKNOWN = 6
    }

    public enum AXCIS_DEVICE_TYPE
    {
        AXCIS_DEVICE_TYPE_NULL_TYPE = 0,
        AXCIS_DEV_EXTENSION = 1,
        STATION = 2,
        AGENT = 3,
        QUEUE = 4,
        VDN = 5,
        TRUNK = 6,
        ANNOUNCEMENT = 7
    }

    public enum AXCIS_DEVICE_CLASS
    {
        AXCIS_DEVICE_CLASS_NULL = 0,
        AXCIS_DC_STATION = 1
    }

    public enum AXCIS_EXTENSION_CLASS
    {
        AXCIS_EXTENSION_CLASS_PRIMARY = 0,
        AXCIS_EC_PROPRIETARY = 1
    }

    public enum AXCIS_PARTICIPATION_TYPE
    {
        AXCIS_PT_ACTIVE = 0,
        AXCIS_PT_SILENT = 1
    }

    public delegate void _ITServerEvents_PChallengeEventHandler(int InvokeID, object Value);
    public delegate void _ITServerEvents_OnAgentLoginConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnAgentLoginEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnAgentLogoutConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnAgentLogoutEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnAgentStateChangeEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnAlternateCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnAnswerConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnCallEndedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnCallInitiatedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnChargeAdviceEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnCompleteCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnConferenceBlindConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnConferenceCancelConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnConferenceCompleteConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnConferenceEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnConferenceInitConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnConnectEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDeflectCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDeliveredEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDisconnectCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDisconnectEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDisconnectStationConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDivertedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDropAndConnectConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnDropEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnEnteredDigitsEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnFailedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnFailureConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetAgentStateConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetAgentStatePendingConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetCallClassifierConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetCallMonitorConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetDeviceInfoConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetDeviceNameConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetDirectoryConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetForwardingConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetLastNumberConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetPBXTimeConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetPBXVersionConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetQueueStatusConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetStationStateConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetTrunkStatusConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnGetUCIDConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnHoldAndConnectConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnHoldConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnHoldEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnHoldReconnectConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnHoldReconnectEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnIncomingCallEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnMakeAgentCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnMakeCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnMakeCallWithDataConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnMakePredictiveCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnMakeSupervisorCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnMonitorCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnMonitorDeviceConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnNetworkReachedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnOriginatedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnPickupCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnQueueEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnRegisterRouteConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnRingingEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnRouteAbortEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnRouteEndConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnRouteEndEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnRouteRequestEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSecurityLoginConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSecurityLogoutConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSelectiveListeningHoldConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSelectiveListeningReconnectConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSendDTMFConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnServerFailedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSessionFailedEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetActiveServerConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetAdviceOfChargeConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetAgentStateConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetAgentStatePendingConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetBillRateConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetForwardingConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetMessageWaitingLampConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSetSendAllCallsConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSingleStepConferenceConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSnapShotCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnSnapShotDeviceConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnTransferBlindConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnTransferCancelConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnTransferCompleteConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnTransferEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnTransferInitConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnUnMonitorDeviceConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnUnMonitorForCallConfEventHandler(ref Array EventData);
    public delegate void _ITServerEvents_OnUnRegisterRouteConfEventHandler(ref Array EventData);

    public interface ITServer
    {
        int AgentLogin(string AgentID, string AgentPasswd, string DeviceNum, string Queue = "");
        int AgentLogout(string AgentID, string DeviceNum, string Queue = "", int ReasonCode = 0);
        int Answer(string ConnectionHandle);
        int ConferenceBlind(string ConnectionHandle, string Dest, out string NewConnectionHandle, string UserUserInfo = "");
        int ConferenceCancel(string ConnectionHandle, string DestConnectionHandle);
        int ConferenceComplete(string ConnectionHandle, string DestConnectionHandle, out string NewConnectionHandle);
        int ConferenceInit(string ConnectionHandle, string Dest, out string DestConnectionHandle, string UserUserInfo = "");
        int DeflectCall(string ConnectionHandle, string Dest);
        int DisconnectCall(string ConnectionHandle, string UserUserInfo = "");
        int DisconnectStation(string ConnectionHandle, string UserUserInfo = "");
        int GetAgentState(string AgentID, [Optional, DefaultParameterValue("")] string DeviceNum, [Optional, DefaultParameterValue("")] string Queue, out AXCIS_AGENT_STATE AgentState, out AXCIS_TALK_STATE TalkState, out int ReasonCode);
        int GetDeviceInfo(string Device, out AXCIS_DEVICE_TYPE DeviceType, out AXCIS_DEVICE_CLASS DeviceClass, out AXCIS_EXTENSION_CLASS ExtensionClass, out AXCIS_EXTENSION_CLASS AssociatedClass, out string AssociatedDevice);
        int GetDeviceName(string DeviceNum, out AXCIS_DEVICE_TYPE DevType, out string DeviceName);
        int GetPBXVersion(out string versionString);
        int GetQueueStatus(string Queue, out int AvailAgents, out int CallsQueued, out int AgentsLoggedIn);
        int GetTServers(out object TServers);
        int GetUCID(string ConnectionHandle, out string UCID);
        int Hold(string ConnectionHandle);
        int HoldReconnect(string ConnectionHandle);
        int MakeCall(string Dest, out string ConnectionHandle, string UserUserInfo = "", string Orig = "");
        int MonitorDevice(string DeviceNum, AXCIS_DEVICE_TYPE DevType, out int MonitorHandle);
        int PickupCall(string ConnectionHandle, string DeviceNum);
        int SecurityLogin(string UserID, string Passwd = "", string ServerName = "");
        int SecurityLogout(string ServerName = "");
        int SelectiveListeningHold(string SubjectConnectionHandle, int AllParties, string SelectedConnectionHandle = "");
        int SelectiveListeningReconnect(string SubjectConnectionHandle, int AllParties, string SelectedConnectionHandle = "");
        int SendDTMF(string ConnectionHandle, string Tones);
        int SetAgentState(string AgentID, AXCIS_AGENT_STATE State, string DeviceNum = "", string Queue = "", int ReasonCode = 0);
        int SetAgentStatePending(string AgentID, AXCIS_AGENT_STATE State, string DeviceNum = "", string Queue = "", int ReasonCode = 0);
        int SingleStepConference(string ConnectionHandle, string DeviceNum, [Optional, DefaultParameterValue(default(AXCIS_PARTICIPATION_TYPE))] AXCIS_PARTICIPATION_TYPE ParticipationType, int AlertDest, out string ConnectionDestHandle);
        int SnapShotDevice(string DeviceNum, out int CallCount, out object DeviceConnections, out object PartyConnectionData);
        int TransferBlind(string ConnectionHandle, string Dest, out string NewConnectionHandle, string UserUserInfo = "");
        int TransferComplete(string ConnectionHandle, string DestConnectionHandle, out string NewConnectionHandle);
        int TransferInit(string ConnectionHandle, string Dest, out string DestConnectionHandle, string UserUserInfo = "");
        int UnMonitorDevice(int MonitorHandle);
    }

    public interface _ITServerEvents_Event
    {
        event _ITServerEvents_OnRouteRequestEventHandler OnRouteRequest;
        event _ITServerEvents_OnRouteEndEventHandler OnRouteEnd;
        event _ITServerEvents_OnRouteAbortEventHandler OnRouteAbort;
        event _ITServerEvents_OnNetworkReachedEventHandler OnNetworkReached;
        event _ITServerEvents_OnFailedEventHandler OnFailed;
        event _ITServerEvents_OnEnteredDigitsEventHandler OnEnteredDigits;
        event _ITServerEvents_OnDeliveredEventHandler OnDelivered;
        event _ITServerEvents_OnCallEndedEventHandler OnCallEnded;
        event _ITServerEvents_OnQueueEventHandler OnQueue;
        event _ITServerEvents_OnAgentStateChangeEventHandler OnAgentStateChange;
        event _ITServerEvents_OnAgentLogoutEventHandler OnAgentLogout;
        event _ITServerEvents_OnAgentLoginEventHandler OnAgentLogin;
        event _ITServerEvents_OnSessionFailedEventHandler OnSessionFailed;
        event _ITServerEvents_OnServerFailedEventHandler OnServerFailed;
        event _ITServerEvents_OnIncomingCallEventHandler OnIncomingCall;
        event _ITServerEvents_OnTransferEventHandler OnTransfer;
        event _ITServerEvents_OnRingingEventHandler OnRinging;
        event _ITServerEvents_OnOriginatedEventHandler OnOriginated;
        event _ITServerEvents_OnHoldReconnectEventHandler OnHoldReconnect;
        event _ITServerEvents_OnHoldEventHandler OnHold;
        event _ITServerEvents_OnDropEventHandler OnDrop;
        event _ITServerEvents_OnDivertedEventHandler OnDiverted;
        event _ITServerEvents_OnDisconnectEventHandler OnDisconnect;
        event _ITServerEvents_OnConnectEventHandler OnConnect;
        event _ITServerEvents_OnConferenceEventHandler OnConference;
        event _ITServerEvents_OnCallInitiatedEventHandler OnCallInitiated;
        event _ITServerEvents_PChallengeEventHandler PChallenge;
    }

    /// <summary>
    /// In this stub TServer has no CoClass attribute, so new TServer() does not compile, unlike the
    /// imported interop library, where it creates the COM object. Instances here come from
    /// TServerDummy or TServerSIP.
    /// </summary>
    public interface TServer : ITServer, _ITServerEvents_Event
    {
    }
}

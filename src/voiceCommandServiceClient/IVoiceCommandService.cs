namespace VoiceLibrary.voiceCommandServiceClient {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="voiceCommandServiceClient.IVoiceCommandService")]
    public interface IVoiceCommandService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/CreateInstance", ReplyAction="http://tempuri.org/IVoiceCommandService/CreateInstanceResponse")]
        string CreateInstance();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/Answer", ReplyAction="http://tempuri.org/IVoiceCommandService/AnswerResponse")]
        int Answer(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/Hold", ReplyAction="http://tempuri.org/IVoiceCommandService/HoldResponse")]
        int Hold(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/HoldReconnet", ReplyAction="http://tempuri.org/IVoiceCommandService/HoldReconnetResponse")]
        int HoldReconnet(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/Disconnect", ReplyAction="http://tempuri.org/IVoiceCommandService/DisconnectResponse")]
        int Disconnect(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IVoiceCommandService/DisconnetStation", ReplyAction = "http://tempuri.org/IVoiceCommandService/DisconnetStationResponse")]
        int DisconnetStation(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/DisconnetStationWithUUI", ReplyAction="http://tempuri.org/IVoiceCommandService/DisconnetStationWithUUIResponse")]
        int DisconnetStationWithUUI(string cmid, string lineID, string uui);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/DisconnetCall", ReplyAction="http://tempuri.org/IVoiceCommandService/DisconnetCallResponse")]
        int DisconnetCall(string cmid, string connectionHandle, string uui);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/TransferInit", ReplyAction="http://tempuri.org/IVoiceCommandService/TransferInitResponse")]
        int TransferInit(string cmid, string lineID, string Dest, string uui);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/TransferBlind", ReplyAction="http://tempuri.org/IVoiceCommandService/TransferBlindResponse")]
        int TransferBlind(string cmid, string lineID, string Dest, string uui);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/TransferCancel", ReplyAction="http://tempuri.org/IVoiceCommandService/TransferCancelResponse")]
        int TransferCancel(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/TransferComplete", ReplyAction="http://tempuri.org/IVoiceCommandService/TransferCompleteResponse")]
        int TransferComplete(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ConferenceInit", ReplyAction="http://tempuri.org/IVoiceCommandService/ConferenceInitResponse")]
        int ConferenceInit(string cmid, string lineID, string Dest, string uui);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ConferenceCancel", ReplyAction="http://tempuri.org/IVoiceCommandService/ConferenceCancelResponse")]
        int ConferenceCancel(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ConferenceComplete", ReplyAction="http://tempuri.org/IVoiceCommandService/ConferenceCompleteResponse")]
        int ConferenceComplete(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ConferenceBlind", ReplyAction="http://tempuri.org/IVoiceCommandService/ConferenceBlindResponse")]
        int ConferenceBlind(string cmid, string lineID, string dest);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ConferenceBlindWithUUI", ReplyAction="http://tempuri.org/IVoiceCommandService/ConferenceBlindWithUUIResponse")]
        int ConferenceBlindWithUUI(string cmid, string lineID, string dest, string uui);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SecurityLogin", ReplyAction="http://tempuri.org/IVoiceCommandService/SecurityLoginResponse")]
        int SecurityLogin(string cmid, string user, string pwd, string link);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/MonitorStation", ReplyAction="http://tempuri.org/IVoiceCommandService/MonitorStationResponse")]
        int MonitorStation(string cmid, string station);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/MonitorTrunk", ReplyAction="http://tempuri.org/IVoiceCommandService/MonitorTrunkResponse")]
        int MonitorTrunk(string cmid, string trunk);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/MonitorAgent", ReplyAction="http://tempuri.org/IVoiceCommandService/MonitorAgentResponse")]
        int MonitorAgent(string cmid, string agent);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/MonitorQueue", ReplyAction="http://tempuri.org/IVoiceCommandService/MonitorQueueResponse")]
        int MonitorQueue(string cmid, string queue);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/MonitorVDN", ReplyAction="http://tempuri.org/IVoiceCommandService/MonitorVDNResponse")]
        int MonitorVDN(string cmid, string vdn);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/MonitorAnnouncement", ReplyAction="http://tempuri.org/IVoiceCommandService/MonitorAnnouncementResponse")]
        int MonitorAnnouncement(string cmid, string announcement);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SecurityLogout", ReplyAction="http://tempuri.org/IVoiceCommandService/SecurityLogoutResponse")]
        int SecurityLogout(string cmid, string link);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/UnMonitorStation", ReplyAction="http://tempuri.org/IVoiceCommandService/UnMonitorStationResponse")]
        int UnMonitorStation(string cmid, int handle);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/AgentLogin", ReplyAction="http://tempuri.org/IVoiceCommandService/AgentLoginResponse")]
        int AgentLogin(string cmid, string agentID, string password, string device, string queue);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/AgentLogout", ReplyAction="http://tempuri.org/IVoiceCommandService/AgentLogoutResponse")]
        int AgentLogout(string cmid, string agentID, string device, string queue, int reasonCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/MakeCall", ReplyAction="http://tempuri.org/IVoiceCommandService/MakeCallResponse")]
        int MakeCall(string cmid, string number, string from, string uui);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetAgentID", ReplyAction="http://tempuri.org/IVoiceCommandService/GetAgentIDResponse")]
        string GetAgentID(string cmid, string deviceID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetLineState", ReplyAction="http://tempuri.org/IVoiceCommandService/GetLineStateResponse")]
        string GetLineState(string cmid, string lineID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetNumberOfStaffedAgents", ReplyAction="http://tempuri.org/IVoiceCommandService/GetNumberOfStaffedAgentsResponse")]
        int GetNumberOfStaffedAgents(string cmid, string skillID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/IsAgentIdle", ReplyAction="http://tempuri.org/IVoiceCommandService/IsAgentIdleResponse")]
        bool IsAgentIdle(string cmid, string agentID, string devID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ChangeStateToAUX", ReplyAction="http://tempuri.org/IVoiceCommandService/ChangeStateToAUXResponse")]
        int ChangeStateToAUX(string cmid, string agentID, string devID, string queue, int reasonCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ChangeStateToAutoIn", ReplyAction="http://tempuri.org/IVoiceCommandService/ChangeStateToAutoInResponse")]
        int ChangeStateToAutoIn(string cmid, string agentID, string devID, string queue, int reasonCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ChangeStateToManualIn", ReplyAction="http://tempuri.org/IVoiceCommandService/ChangeStateToManualInResponse")]
        int ChangeStateToManualIn(string cmid, string agentID, string devID, string queue, int reasonCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/ChangeStateToACW", ReplyAction="http://tempuri.org/IVoiceCommandService/ChangeStateToACWResponse")]
        int ChangeStateToACW(string cmid, string agentID, string devID, string queue, int reasonCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetAgentState", ReplyAction="http://tempuri.org/IVoiceCommandService/GetAgentStateResponse")]
        string GetAgentState(string cmid, string agentID, string devID, string queue);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetAgentStateFull", ReplyAction="http://tempuri.org/IVoiceCommandService/GetAgentStateFullResponse")]
        AgentStatusModel GetAgentStateFull(string cmid, string agentID, string devID, string queue);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetDeviceID", ReplyAction="http://tempuri.org/IVoiceCommandService/GetDeviceIDResponse")]
        string GetDeviceID(string cmid, string agentID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetQueueStatus", ReplyAction="http://tempuri.org/IVoiceCommandService/GetQueueStatusResponse")]
        QueueStatusModel GetQueueStatus(string cmid, string queueID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/GetDeviceName", ReplyAction="http://tempuri.org/IVoiceCommandService/GetDeviceNameResponse")]
        string GetDeviceName(string cmid, string deviceID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SnapShotDevice", ReplyAction="http://tempuri.org/IVoiceCommandService/SnapShotDeviceResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgentStatusModel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QueueStatusModel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        void SnapShotDevice(string cmid, string deviceNum, ref int callCount, ref object connections, ref object connectionData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SendDTMF", ReplyAction="http://tempuri.org/IVoiceCommandService/SendDTMFResponse")]
        int SendDTMF(string cmid, string lineID, string dtmf);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SendCommand", ReplyAction="http://tempuri.org/IVoiceCommandService/SendCommandResponse")]
        string SendCommand(string cmid, string command, string jsonData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/DeflectCall", ReplyAction="http://tempuri.org/IVoiceCommandService/DeflectCallResponse")]
        int DeflectCall(string cmid, string lineID, string number);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SingleStepConference", ReplyAction="http://tempuri.org/IVoiceCommandService/SingleStepConferenceResponse")]
        int SingleStepConference(string cmid, string lineID, string number, bool active);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SelectiveListeningHold", ReplyAction="http://tempuri.org/IVoiceCommandService/SelectiveListeningHoldResponse")]
        int[] SelectiveListeningHold(string cmid, string lineID, string muteConnectionHandle, string[] muteToConnectionHandles);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceCommandService/SelectiveListeningReconnect", ReplyAction="http://tempuri.org/IVoiceCommandService/SelectiveListeningReconnectResponse")]
        int[] SelectiveListeningReconnect(string cmid, string lineID, string muteConnectionHandle, string[] muteToConnectionHandles);
    }
}

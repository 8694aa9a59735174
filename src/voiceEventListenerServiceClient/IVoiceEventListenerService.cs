namespace VoiceLibrary.voiceEventListenerServiceClient {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EventType", Namespace="http://schemas.datacontract.org/2004/07/VoiceLibrary")]
    public enum EventType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncomingCall = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HoldReconnect = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Initiated = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Originated = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ringing = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemotePartyConnected = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hold = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TransferInit = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TransferOrig = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TransferRemoteConnected = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TransferCompleted = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemotePartyTransfered = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceInit = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceOrig = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceRemoteConnected = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceCompleted = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoteConferenceCompleted = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceHold = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceHoldReconnect = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoteConnectBlindConference = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceToConnected = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferencePartyDropped = 23,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceHoldPartyDropped = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConferenceHoldToHold = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AgentLogin = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AgentLogout = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AgentStateChange = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecorderConferenced = 29,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="voiceEventListenerServiceClient.IVoiceEventListenerService")]
    public interface IVoiceEventListenerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceEventListenerService/EventManager_TSEvent", ReplyAction="http://tempuri.org/IVoiceEventListenerService/EventManager_TSEventResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgentLogin[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgentLogin))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        void EventManager_TSEvent(string eventName, object[] eventData, string cmid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceEventListenerService/EventManager_OnCallLineEvent", ReplyAction="http://tempuri.org/IVoiceEventListenerService/EventManager_OnCallLineEventResponse")]
        void EventManager_OnCallLineEvent(string lineID, EventType type, EventData data, string cmid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceEventListenerService/EventManager_OnAgentEvent", ReplyAction="http://tempuri.org/IVoiceEventListenerService/EventManager_OnAgentEventResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgentLogin[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgentLogin))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void EventManager_OnAgentEvent(EventType type, object[] eventData, string cmid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceEventListenerService/GetAgentLogins", ReplyAction="http://tempuri.org/IVoiceEventListenerService/GetAgentLoginsResponse")]
        AgentLogin[] GetAgentLogins();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceEventListenerService/ReloadAgentLogins", ReplyAction="http://tempuri.org/IVoiceEventListenerService/ReloadAgentLoginsResponse")]
        void ReloadAgentLogins();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVoiceEventListenerService/IsAgentSessionAvailable", ReplyAction="http://tempuri.org/IVoiceEventListenerService/IsAgentSessionAvailableResponse")]
        bool IsAgentSessionAvailable(string agentid, string stationid);
    }
}

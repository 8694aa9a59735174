/*
 * Declares the WCF contract through which raw TS events, call-line events and agent events are
 * delivered, each tagged with a cmid. It also carries the operations that read or reload agent
 * logins.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using SIPClientLIB.models;

namespace VoiceLibrary
{
    [ServiceContract]
    public interface IVoiceEventListenerService
    {
        /// <summary>
        /// The generated client types eventData as object[] and lists its allowed element types as
        /// known types.
        /// </summary>
        [OperationContract]
        void EventManager_TSEvent(string eventName, Array eventData, string cmid);

        [OperationContract]
        void EventManager_OnCallLineEvent(string lineID, EventType type, EventData data, string cmid);

        [OperationContract]
        void EventManager_OnAgentEvent(EventType type, Array eventData, string cmid);

        [OperationContract]
        List<AgentLogin> GetAgentLogins();

        [OperationContract]
        void ReloadAgentLogins();

        [OperationContract]
        bool IsAgentSessionAvailable(string agentid, string stationid);
    }
}

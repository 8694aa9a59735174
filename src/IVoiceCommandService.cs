/*
 * Declares the WCF command contract that clients call to control telephony: answering, holding,
 * transferring and conferencing calls, monitoring devices, logging agents in and out, changing
 * agent state, and querying status. Every operation except CreateInstance takes a cmid string as
 * its first argument, and most of them return an int. The generated client interface in
 * voiceCommandServiceClient repeats each operation under the same name, so the two declarations
 * have to change together.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace VoiceLibrary
{
    /// <summary>
    /// The attributes set no namespace or names, so WCF builds each operation's action from the
    /// interface and method names. The generated client hard-codes those actions.
    /// </summary>
    [ServiceContract]
    public interface IVoiceCommandService
    {
        /// <summary>
        /// This is the only operation without a cmid parameter, and it returns a string instead of
        /// an int.
        /// </summary>
        [OperationContract]
        string CreateInstance();
 
        [OperationContract]
        int Answer(string cmid, string lineID);

        [OperationContract]
        int Hold(string cmid, string lineID);

        /// <summary>
        /// The spelling HoldReconnet, like DisconnetStation and DisconnetCall below, is part of the
        /// action name the client sends. Renaming it here alone would stop client calls from
        /// matching.
        /// </summary>
        [OperationContract]
        int HoldReconnet(string cmid, string lineID);

        [OperationContract]
        int Disconnect(string cmid, string lineID);

        [OperationContract]
        int DisconnetStation(string cmid, string lineID);

        [OperationContract]
        int DisconnetStationWithUUI(string cmid, string lineID, string uui);

        /// <summary>
        /// Unlike the other Disconnet operations, this one takes a connection handle instead of a
        /// line ID.
        /// </summary>
        [OperationContract]
        int DisconnetCall(string cmid, string connectionHandle, string uui);

        [OperationContract]
        int TransferInit(string cmid, string lineID, string Dest, string uui);

        [OperationContract]
        int TransferBlind(string cmid, string lineID, string Dest, string uui);

        [OperationContract]
        int TransferCancel(string cmid, string lineID);

        [OperationContract]
        int TransferComplete(string cmid, string lineID);

        [OperationContract]
        int ConferenceInit(string cmid, string lineID, string Dest, string uui);

        [OperationContract]
        int ConferenceCancel(string cmid, string lineID);

        [OperationContract]
        int ConferenceComplete(string cmid, string lineID);

        [OperationContract]
        int ConferenceBlind(string cmid, string lineID, string dest);

        [OperationContract]
        int ConferenceBlindWithUUI(string cmid, string lineID, string dest, string uui);

        [OperationContract]
        int SecurityLogin(string cmid, string user, string pwd, string link);

        [OperationContract]
        int MonitorStation(string cmid, string station);

        [OperationContract]
        int MonitorTrunk(string cmid, string trunk);

        [OperationContract]
        int MonitorAgent(string cmid, string agent);

        [OperationContract]
        int MonitorQueue(string cmid, string queue);

        [OperationContract]
        int MonitorVDN(string cmid, string vdn);

        [OperationContract]
        int MonitorAnnouncement(string cmid, string announcement);

        [OperationContract]
        int SecurityLogout(string cmid, string link);

        [OperationContract]
        int UnMonitorStation(string cmid, int handle);

        [OperationContract]
        int AgentLogin(string cmid, string agentID, string password, string device, string queue);

        [OperationContract]
        int AgentLogout(string cmid, string agentID, string device, string queue, int reasonCode);

        [OperationContract]
        int MakeCall(string cmid, string number, string from, string uui);

        [OperationContract]
        string GetAgentID(string cmid, string deviceID);

        [OperationContract]
        string GetLineState(string cmid, string lineID);

        [OperationContract]
        int GetNumberOfStaffedAgents(string cmid, string skillID);

        [OperationContract]
        bool IsAgentIdle(string cmid, string agentID, string devID);

        [OperationContract]
        int ChangeStateToAUX(string cmid, string agentID, string devID, string queue, int reasonCode);

        [OperationContract]
        int ChangeStateToAutoIn(string cmid, string agentID, string devID, string queue, int reasonCode);

        [OperationContract]
        int ChangeStateToManualIn(string cmid, string agentID, string devID, string queue, int reasonCode);

        [OperationContract]
        int ChangeStateToACW(string cmid, string agentID, string devID, string queue, int reasonCode);

        [OperationContract]
        string GetAgentState(string cmid, string agentID, string devID, string queue);

        [OperationContract]
        AgentStatusModel GetAgentStateFull(string cmid, string agentID, string devID, string queue);

        [OperationContract]
        string GetDeviceID(string cmid, string agentID);

        [OperationContract]
        QueueStatusModel GetQueueStatus(string cmid, string queueID);

        [OperationContract]
        string GetDeviceName(string cmid, string deviceID);

        /// <summary>
        /// The ref parameters travel in the request and come back in the reply. The generated
        /// client registers int[], string[], AgentStatusModel and QueueStatusModel as known types,
        /// so the object values must be of types the serializer recognises.
        /// </summary>
        [OperationContract]
        void SnapShotDevice(string cmid, string deviceNum, ref int callCount, ref object connections, ref object connectionData);

        [OperationContract]
        int SendDTMF(string cmid, string lineID, string dtmf);

        /// <summary>
        /// A generic entry point: the command name and the JSON text pass through as plain strings,
        /// and this contract does not fix their shape.
        /// </summary>
        [OperationContract]
        string SendCommand(string cmid, string command, string jsonData);

        [OperationContract]
        int DeflectCall(string cmid, string lineID, string number);

        [OperationContract]
        int SingleStepConference(string cmid, string lineID, string number, bool active);

        /// <summary>
        /// The List&lt;T&gt; parameter and result travel as arrays, and the generated client
        /// declares them as string[] and int[].
        /// </summary>
        [OperationContract]
        List<int> SelectiveListeningHold(string cmid, string lineID, string muteConnectionHandle, List<string> muteToConnectionHandles);

        [OperationContract]
        List<int> SelectiveListeningReconnect(string cmid, string lineID, string muteConnectionHandle, List<string> muteToConnectionHandles);
    }
}

/*
 * Gives one entry point for telephony commands, sending each either to the state object of a call
 * line found by ID or straight to the server manager. There are two ways to build it. GetInstance
 * returns one shared object whose constructor runs the static setup of TServerManager,
 * CallLineManager and VoiceEventManager and then takes their shared instances. CreateInstance
 * builds a separate object with its own TServerManager, takes the event and line managers from
 * that server manager, and stamps a fresh GUID into CMID. Line commands return -1, null or an
 * empty string when the line or its state is missing; server commands return whatever the server
 * manager returns.
 */
using Logger;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VoiceLibrary
{
    public class VoiceCommandManager
    {
        #region PROPERTIES
        /// <summary>
        /// Looks up CallLine objects by line ID for every line-based command; which line manager
        /// this is depends on the construction path.
        /// </summary>
        CallLineManager callLineManager;
        /// <summary>
        /// Receives every command that is not tied to a line; on the CreateInstance path it also
        /// supplies the line and event managers.
        /// </summary>
        TServerManager serverManager;
        /// <summary>
        /// Shared object handed out by GetInstance; it is created on the first call and then
        /// reused.
        /// </summary>
        private static VoiceCommandManager instance;
        /// <summary>
        /// Lock object for GetInstance, so that two threads calling it at the same moment cannot
        /// each build an instance.
        /// </summary>
        private static readonly object instanceLock = new object();
        /// <summary>
        /// Holds a new GUID only on the CreateInstance path; on the GetInstance path nothing here
        /// sets it, so it stays null unless a caller assigns it.
        /// </summary>
        public string CMID { get; set; }
        /// <summary>
        /// UnMonitorStation resets this to 0; nothing else in this class writes it.
        /// </summary>
        public int LastMonitorHandle { get; set; }

        public delegate Boolean AgentSessionValidityCheckDelegate(string agentid, string stationid);
        /// <summary>
        /// Optional hook that lets the host decide whether an agent and station pair still has a
        /// live session.
        /// </summary>
        public event AgentSessionValidityCheckDelegate IsAgentSessionValid;

        /// <summary>
        /// Returns true when no handler is attached and false when a handler throws. With several
        /// handlers attached, C# returns the result of the last one invoked, so a false from an
        /// earlier handler is lost.
        /// </summary>
        public Boolean CheckIsAgentSessionValid(String agentid, String stationid)
        {
            try
            {
                if (IsAgentSessionValid != null)
                {
                    return IsAgentSessionValid(agentid, stationid);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Set only in InitializeNewInstances from the new server manager; on the GetInstance path
        /// it is never assigned here.
        /// </summary>
        public VoiceEventManager voiceEventManager;
        #endregion

        #region FACTORY METHODS

        /// <summary>
        /// Protected so that derived classes can build on the shared setup path while outside code
        /// must go through GetInstance or CreateInstance.
        /// </summary>
        protected VoiceCommandManager() 
        {
            Initialize();
        }

        /// <summary>
        /// The null check sits inside the lock, so the slower Initialize runs once even under
        /// concurrent first calls.
        /// </summary>
        public static VoiceCommandManager GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new VoiceCommandManager();
                return instance;
            }
        }


        /// <summary>
        /// Each manager's shared instance is fetched only after its static Initalize has run, so
        /// the fields point at set-up objects.
        /// </summary>
        void Initialize()
        {
            //It is mandatory to call each call in order to set the ApplicationContext
            TServerManager.Initalize();
            CallLineManager.Initalize() ;
            VoiceEventManager.Initialize();
            serverManager = TServerManager.GetInstance();
            callLineManager = CallLineManager.GetInstance();
        }
        /// <summary>
        /// Create a new instance of VoiceCommandManager to avoid singleton pattern
        /// </summary>
        /// <returns></returns>
        public static VoiceCommandManager CreateInstance()
        {
            // Calls the private overload; the true argument only selects that constructor and its
            // value is never read.
            return new VoiceCommandManager(true);
        }

        /// <summary>
        /// Function to delete a new instance of VoiceCommandManager
        /// </summary>
        public virtual void DeleteInstance()
        {

        }
        /// <summary>
        /// Function to exit process. This function is mendatory while using new instances from 
        /// CreateInstance function. 
        /// Reason : At the time of destruction of new instances, CTI objects are not able to release connection properly   
        /// </summary>
        /// <returns></returns>
        public virtual void ExitVoiceProcess()
        {

        }

        /// <summary>
        /// Does not call Initialize, so the shared static managers are left alone and this object
        /// works only through its own server manager.
        /// </summary>
        private VoiceCommandManager(Boolean newInstance)
        {
            CMID = Guid.NewGuid().ToString();
            InitializeNewInstances();
        }

        /// <summary>
        /// The server manager must be created first, because the event manager and line manager are
        /// read from its fields.
        /// </summary>
        void InitializeNewInstances()
        {
            serverManager = TServerManager.CreateInstance();
            voiceEventManager = serverManager.voiceEventManager;
            callLineManager = serverManager.lineManager;
        }

        #endregion

        #region COMMON 

        /// <summary>
        /// Looks the line up by ID and gives the command to that line's current State object,
        /// returning its result. An unknown ID or a line without a state yields -1 and no command
        /// is sent.
        /// </summary>
        public virtual int Answer(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State !=null)
                return line.State.AnswerCall();
            else
                return -1;
        }

        /// <summary>
        /// Same lookup and -1 rule as Answer, here asking the line state to put the call on hold.
        /// </summary>
        public virtual int Hold(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.HoldCall();
            else
                return -1;
        }

        /// <summary>
        /// Takes a held call back through the line state; -1 when the line or its state is missing.
        /// </summary>
        public virtual int HoldReconnet(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.HoldReconnectCall();
            else
                return -1;
        }




        /// <summary>
        /// Disconnects through the line state, which decides what is released; -1 for an unknown
        /// line.
        /// </summary>
        public virtual int Disconnect(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.DisconnetCall();
            else
                return -1;
        }

        public virtual int DisconnetStation(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.DisconnetStation();
            else
                return -1;
        }

        /// <summary>
        /// Same as DisconnetStation but also passes user-to-user information through to the line
        /// state.
        /// </summary>
        public virtual int DisconnetStationWithUUI(string lineID, string uui)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.DisconnetStationWithUUI(uui);
            else
                return -1;
        }

        /// <summary>
        /// Works on a raw connection handle, not a line ID, so it skips the line lookup and can act
        /// on a call that has no CallLine entry.
        /// </summary>
        public virtual int DisconnetCall(string connectionHandle, string uui)
        {
            return serverManager.DisconnetCall(connectionHandle, uui);
        }

        /// <summary>
        /// Starts a consultative transfer to dest; it is finished or abandoned later on the same
        /// line ID with TransferComplete or TransferCancel.
        /// </summary>
        public virtual int TransferInit(string lineID, string dest, string uui)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.TransferInit(dest, uui);
            else
                return -1;
        }

        /// <summary>
        /// One-step transfer with no later complete or cancel step; -1 if the line is unknown.
        /// </summary>
        public virtual int TransferBlind(string lineID, string dest, string uui)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.TransferBlind(dest, uui);
            else
                return -1;
        }

        public virtual int TransferCancel(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.TransferCancel();
            else
                return -1;
        }

        public virtual int TransferComplete(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.TransferComplete();
            else
                return -1;
        }

        /// <summary>
        /// Starts a consultative conference; ConferenceComplete or ConferenceCancel on the same
        /// line ID finishes or abandons it.
        /// </summary>
        public virtual int ConferenceInit(string lineID, string dest, string uui)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.ConferenceInit(dest, uui);
            else
                return -1;
        }

        public virtual int ConferenceCancel(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.ConferenceCancel();
            else
                return -1;
        }

        public virtual int ConferenceComplete(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.ConferenceComplete();
            else
                return -1;
        }

        public virtual int ConferenceBlind(string lineID, string dest)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.ConferenceBlind(dest);
            else
                return -1;
        }
        /// <summary>
        /// Calls the two-argument ConferenceBlind overload on the line state, so the UUI travels
        /// with the blind conference.
        /// </summary>
        public virtual int ConferenceBlindWithUUI(string lineID, string dest, string uui)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.ConferenceBlind(dest, uui);
            else
                return -1;
        }


        /// <summary>
        /// Passes the credentials and link name straight to the server manager; the result code
        /// comes from there.
        /// </summary>
        public virtual int SecurityLogin(string user, string pwd,string link)
        {
            return serverManager.SecurityLogin(user, pwd, link);
        }

        /// <summary>
        /// The returned value is the handle that UnMonitorStation later takes.
        /// </summary>
        public virtual int MonitorStation(string station)
        {
            return serverManager.MonitorStation(station);
        }

        /// <summary>
        /// Monitor a particular trunk of its busy
        /// </summary>
        /// <param name="trunk">PCE TRUNK Monitoring as eg "DInA1" or "CIP3A17T1"</param>
        /// <returns>monitor reference id to be used in UnMonitorStation</returns>
        public virtual int MonitorTrunk(string trunk)
        {
            return serverManager.MonitorTrunk(trunk);
        }

        /// <summary>
        /// The remaining Monitor methods pass their argument straight through and return the server
        /// manager's result unchanged.
        /// </summary>
        public virtual int MonitorAgent(string agent)
        {
            return serverManager.MonitorAgent(agent);
        }

        public virtual int MonitorQueue(string queue)
        {
            return serverManager.MonitorQueue(queue);
        }

        public virtual int MonitorVDN(string vdn)
        {
            return serverManager.MonitorVDN(vdn);
        }

        public virtual int MonitorAnnouncement(string announcement)
        {
            return serverManager.MonitorAnnouncement(announcement);
        }

        public virtual int SecurityLogout(string link)
        {
            return serverManager.SecurityLogout(link);
        }

        /// <summary>
        /// LastMonitorHandle is cleared before the request and whatever handle is passed, so it
        /// reads 0 even if unmonitoring fails.
        /// </summary>
        public virtual int UnMonitorStation(int handle)
        {
            LastMonitorHandle = 0;
            return serverManager.UnMonitorStation(handle);    
        }

        #endregion

        #region AGENT FUNCTIONS
        /// <summary>
        /// Login and logout pass every argument through unchanged; reasonCode on logout is handed
        /// to the server manager.
        /// </summary>
        public virtual int AgentLogin(string agentID, string password, string device, string queue)
        {
            return serverManager.AgentLogin(agentID, password, device, queue);
        }

        public virtual int AgentLogout(string agentID, string device, string queue, int reasonCode)
        {
            return serverManager.AgentLogout(agentID, device, queue, reasonCode);
        }
        #endregion

        #region CALL Functions
        /// <summary>
        /// Places an outgoing call through the server manager rather than a line state, since no
        /// line exists before the call.
        /// </summary>
        public virtual int MakeCall(string number, string from, string uui)
        {
            return serverManager.MakeCall(number, from, uui);
        }
        #endregion

        #region STATION

        public virtual string GetAgentID(string deviceID)
        {
           return serverManager.GetAgentID(deviceID);
        }

        /// <summary>
        /// Reports the state by the runtime type of the line's State object, as Type.ToString gives
        /// it (namespace and class name). A missing line or state gives an empty string, not null.
        /// </summary>
        public virtual string GetLineState(string lineID)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.GetType().ToString();
            else
                return "";
        }

        public virtual int GetNumberOfStaffedAgents(string skillID)
        {
            return serverManager.GetNumberOfStaffedAgents(skillID);
        }

        public virtual bool IsAgentIdle(string agentID, string devID)
        {
            return serverManager.IsAgentIdle(agentID, devID);
        }

        #endregion

        #region AGENT STATE FUNCTIONS
        /// <summary>
        /// The four ChangeStateTo methods differ only in the server manager method they call; each
        /// returns that method's result.
        /// </summary>
        public virtual int ChangeStateToAUX(string agentID, string devID, string queue, int reasonCode)
        {
            return serverManager.ChangeStateToAUX(agentID, devID, queue, reasonCode);
        }

        public virtual int ChangeStateToAutoIn(string agentID, string devID, string queue, int reasonCode)
        {
            return serverManager.ChangeStateToAutoIn(agentID, devID, queue, reasonCode);
        }

        public virtual int ChangeStateToManualIn(string agentID, string devID, string queue, int reasonCode)
        {
            return serverManager.ChangeStateToManualIn(agentID, devID, queue, reasonCode);
        }

        public virtual int ChangeStateToACW(string agentID, string devID, string queue, int reasonCode)
        {
            return serverManager.ChangeStateToACW(agentID, devID, queue, reasonCode);
        }

        public virtual string GetAgentState(string agentID, string devID, string queue)
        {
            return serverManager.GetAgentState(agentID, devID, queue);
        }

        /// <summary>
        /// Same arguments as GetAgentState but returns the server manager's AgentStatusModel
        /// instead of a string.
        /// </summary>
        public virtual AgentStatusModel GetAgentStateFull(string agentID, string devID, string queue)
        {
            return serverManager.GetAgentStateFull(agentID, devID, queue);
        }


        public virtual string GetDeviceID(string agentID)
        {
            return serverManager.GetDeviceID(agentID);
        }


        public virtual QueueStatusModel GetQueueStatus(string queueID)
        {
            return serverManager.GetQueueStatus(queueID);
        }

        public virtual string GetDeviceName(string deviceID)
        {
            return serverManager.GetDeviceName(deviceID);
        }

        /// <summary>
        /// Call count, connections and connection data come back through the ref parameters, which
        /// the server manager fills.
        /// </summary>
        public virtual void SnapShotDevice(string deviceNum, ref int callCount, ref Object connections, ref Object connectionData)
        {
             serverManager.SnapShotDevice(deviceNum, ref callCount, ref connections, ref connectionData);
        }
        #endregion

        #region SENDING DTMF & CALL RECORDING

        /// <summary>
        /// Sends the digits through the line's state object; -1 when the line or its state is
        /// missing.
        /// </summary>
        public virtual int SendDTMF(string lineID, string dtmf)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.SendDTMF(dtmf);
            else
                return -1;
        }

        /// <summary>
        /// Here it ignores both arguments and returns an empty string; derived classes can override
        /// it.
        /// </summary>
        public virtual string SendCommand(string command, string jsonData)
        {
            return "";
        }
        /// <summary>
        /// Records through the server manager's SIP recording call; no line lookup is made.
        /// </summary>
        public virtual int RecordCall(string filename)
        {
            return serverManager.RecordSIPCall(filename);
        }

        #endregion

        #region NEW FUNCTIONS 
        /// <summary>
        /// Deflects the call on the line to number through the line state; -1 for an unknown line.
        /// </summary>
        public virtual int DeflectCall(string lineID, string number)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.DeflectCall(number);
            else
                return -1;
        }
        /// <summary>
        /// active is passed through to the line state unchanged alongside the number.
        /// </summary>
        public virtual int SingleStepConference(string lineID, string number, bool active)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.SingleStepConference(number, active);
            else
                return -1;
        }

        /// <summary>
        /// Unlike most line commands, a missing line or state returns null here rather than -1, so
        /// callers must check for null before using the list.
        /// </summary>
        public virtual List<int> SelectiveListeningHold(string lineID, string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.SelectiveListeningHold(muteConnectionHandle, muteToConnectionHandles);
            else
                return null;
        }
        /// <summary>
        /// Same null rule as SelectiveListeningHold, for the reconnect request.
        /// </summary>
        public virtual List<int> SelectiveListeningReconnect(string lineID, string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            CallLine line = callLineManager.GetCallLineUsingLineID(lineID);
            if (line != null && line.State != null)
                return line.State.SelectiveListeningReconnect(muteConnectionHandle, muteToConnectionHandles);
            else
                return null;
        }
        /// <summary>
        /// Passes a connection handle and a state string to the server manager and returns its
        /// string result; no line lookup is made here.
        /// </summary>
        public string RecreateLine(string connectionHandle, string state)
        {
           return serverManager.RecreateLine(connectionHandle, state);
        }

        public string GetStationCallsAndState(string station)
        {
            return serverManager.GetStationCallsAndState(station);
        }

        /// <summary>
        /// Takes number first but passes connectionHandle first to the server manager, and skips
        /// the line lookup used by SingleStepConference.
        /// </summary>
        public int SingleStepConferencetest(string number, string connectionHandle, bool active)
        {
            return serverManager.SingleStepConference(connectionHandle, number, active);
        }

        /// <summary>
        /// Transfers by connection handle through the server manager, without the line lookup that
        /// TransferBlind uses.
        /// </summary>
        public int BlindTransfer(string connectionHandle, string destination, string uui)
        {
           return serverManager.BlindTransfer(connectionHandle,destination,uui);
        }

        /// <summary>
        /// Hands the data string to the server manager and returns its reply unchanged.
        /// </summary>
        public string SetSipIncomingCallData(string data)
        {
            return serverManager.SetSipIncomingCallData(data);
        }


        #endregion

    }
}

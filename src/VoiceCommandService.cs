/*
 * Hosts one shared WCF service object through which clients drive voice sessions, each session
 * held by a VoiceCommandManager keyed by its CMID. CreateInstance builds a manager, registers it,
 * and wires its three event sources so that every event is forwarded to
 * VoiceEventListenerClientProxy tagged with that CMID. Every later command passes the CMID, is
 * looked up in _instanceList and is delegated to that manager. Failures, including an unknown
 * CMID, come back as -1, "", false or null rather than as faults. SecurityLogout and
 * DeleteInstance remove entries.
 */
namespace VoiceLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using VoiceLibrary.Managers;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class VoiceCommandService : IVoiceCommandService
    {
        private readonly static Logger.Logger Log = new Logger.Logger(typeof(VoiceCommandService));
        // Several clients call this single instance at once, so the list is a concurrent one.
        readonly IDictionary<string, VoiceCommandManager> _instanceList = new System.Collections.Concurrent.ConcurrentDictionary<string, VoiceCommandManager>();

        /// <summary>
        /// Returns the new manager's CMID, which callers must keep and pass to every other
        /// operation.
        /// </summary>
        public string CreateInstance()
        {
            Log.Debug("CreateInstance");
            try
            {
                VoiceCommandManager cm = VoiceCommandManager.CreateInstance();
                Log.Debug("CreateInstance:VoiceCommandManager created:" + cm.CMID);
                /*
                 * add CM to CM list
                 */
                _instanceList.Add(cm.CMID, cm);

                // Each handler captures this particular cm, so every event carries its own
                // manager's CMID. The listener side relies on that CMID to find the right client
                // event manager.
                cm.voiceEventManager.OnAgentEvent += delegate(EventType type, Array eventData)
                {
                    voiceEventManager_OnAgentEvent(type, eventData, cm.CMID);
                };

                // Call-line events carry a typed EventData object, while agent and TS events carry
                // a raw Array.
                cm.voiceEventManager.OnCallLineEvent += delegate(String lineID, EventType type, EventData eventData)
                {
                    voiceEventManager_OnCallLineEvent(lineID, type, eventData, cm.CMID);
                };

                cm.voiceEventManager.TSEvent += delegate(String evenName, Array eventData)
                {
                    voiceEventManager_TSEvent(evenName, eventData, cm.CMID);
                };

                return cm.CMID;
            }
            catch (Exception e)
            {
                Log.Error("Exception in CreateInstance", e);
            }
            // An empty string is the only failure signal here, and the exception has already been
            // logged.
            return "";
        }

        /// <summary>
        /// An unknown CMID is silently ignored here.
        /// </summary>
        public void DeleteInstance(string cmid)
        {
            if (_instanceList.ContainsKey(cmid))
                _instanceList.Remove(cmid);
        }

        /// <summary>
        /// The pattern shared by the delegating methods works like this: the dictionary indexer
        /// throws for an unknown or null CMID, the catch turns that into -1, and otherwise the
        /// manager's own code is returned. Answer logs the exception.
        /// </summary>
        public int Answer(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].Answer(lineID);
            }
            catch (Exception e)
            {
                Log.Error("Exception in Answer:" + cmid, e);
            }
            return -1;
        }

        /// <summary>
        /// Unlike Answer, this method and most of those below discard the exception without logging
        /// it. A returned -1 therefore cannot be told apart from a -1 that the manager itself
        /// returned.
        /// </summary>
        public int Hold(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].Hold(lineID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int HoldReconnet(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].HoldReconnet(lineID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int Disconnect(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].Disconnect(lineID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int DisconnetStation(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].DisconnetStation(lineID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int DisconnetStationWithUUI(string cmid, string lineID, string uui)
        {
            try
            {
                return _instanceList[cmid].DisconnetStationWithUUI(lineID, uui);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// This method addresses a call by connection handle rather than by line ID.
        /// </summary>
        public int DisconnetCall(string cmid, string connectionHandle, string uui)
        {
            try
            {
                return _instanceList[cmid].DisconnetCall(connectionHandle, uui);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int TransferInit(string cmid, string lineID, string Dest, string uui)
        {
            try
            {
                return _instanceList[cmid].TransferInit(lineID, Dest, uui);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int TransferBlind(string cmid, string lineID, string Dest, string uui)
        {
            try
            {
                return _instanceList[cmid].TransferBlind(lineID, Dest, uui);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int TransferCancel(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].TransferCancel(lineID);
            }
            catch (Exception)
            {
            }
            return -1;

        }

        public int TransferComplete(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].TransferComplete(lineID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ConferenceInit(string cmid, string lineID, string Dest, string uui)
        {
            try
            {
                return _instanceList[cmid].ConferenceInit(lineID, Dest, uui);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ConferenceCancel(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].ConferenceCancel(lineID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ConferenceComplete(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].ConferenceComplete(lineID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ConferenceBlind(string cmid, string lineID, string dest)
        {
            try
            {
                return _instanceList[cmid].ConferenceBlind(lineID, dest);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ConferenceBlindWithUUI(string cmid, string lineID, string dest, string uui)
        {
            try
            {
                return _instanceList[cmid].ConferenceBlindWithUUI(lineID, dest, uui);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int SecurityLogin(string cmid, string user, string pwd, string link)
        {
            try
            {
                return _instanceList[cmid].SecurityLogin(user, pwd, link);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// Keeps at most one remembered station monitor per manager. Before monitoring the new
        /// station, it unmonitors the previous handle if that handle is positive. A failed
        /// unmonitor is ignored, so the new monitor is still attempted.
        /// </summary>
        public int MonitorStation(string cmid, string station)
        {
            try
            {
                try
                {
                    // For an unknown CMID this lookup throws and the inner catch swallows it. The
                    // lookup at 423 then throws again, and the outer catch returns -1.
                    if (_instanceList[cmid].LastMonitorHandle > 0)
                        _instanceList[cmid].UnMonitorStation(_instanceList[cmid].LastMonitorHandle);
                }
                catch(Exception ex) { }

                int handle = _instanceList[cmid].MonitorStation(station);
                try
                {
                    // The handle is only recorded when positive. Example: LastMonitorHandle is 5
                    // and the new monitor returns 7, so 5 is released and 7 stored. If it returns
                    // -1 instead, 5 is released but still stored, and the next call unmonitors 5
                    // again.
                    if (handle > 0)
                        _instanceList[cmid].LastMonitorHandle = handle;
                }
                catch (Exception ex) {}
               // The manager's handle is returned as is, including values of zero or below.
               return handle;
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int MonitorTrunk(string cmid, string trunk)
        {
            try
            {
                return _instanceList[cmid].MonitorTrunk(trunk);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int MonitorAgent(string cmid, string agent)
        {
            try
            {
                return _instanceList[cmid].MonitorAgent(agent);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int MonitorQueue(string cmid, string queue)
        {
            try
            {
                return _instanceList[cmid].MonitorQueue(queue);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int MonitorVDN(string cmid, string vdn)
        {
            try
            {
                return _instanceList[cmid].MonitorVDN(vdn);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int MonitorAnnouncement(string cmid, string announcement)
        {
            try
            {
                return _instanceList[cmid].MonitorAnnouncement(announcement);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// The entry is removed whatever r holds, so the CMID is unusable after any logout that
        /// returns. If SecurityLogout throws, Remove is skipped, the entry stays and -1 is
        /// returned.
        /// </summary>
        public int SecurityLogout(string cmid, string link)
        {
            try
            {
                var r = _instanceList[cmid].SecurityLogout(link);
                _instanceList.Remove(cmid);
                return r;
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// This does not reset LastMonitorHandle, so a later MonitorStation will try to unmonitor
        /// this handle again.
        /// </summary>
        public int UnMonitorStation(string cmid, int handle)
        {
            try
            {
                return _instanceList[cmid].UnMonitorStation(handle);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int AgentLogin(string cmid, string agentID, string password, string device, string queue)
        {
            try
            {
                return _instanceList[cmid].AgentLogin(agentID, password, device, queue);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int AgentLogout(string cmid, string agentID, string device, string queue, int reasonCode)
        {
            try
            {
                return _instanceList[cmid].AgentLogout(agentID, device, queue, reasonCode);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int MakeCall(string cmid, string number, string from, string uui)
        {
            try
            {
                return _instanceList[cmid].MakeCall(number, from, uui);
            }
            catch (Exception e)
            {
                Log.Error("Exception in MakeCall:" + cmid, e);
            }
            return -1;
        }

        /// <summary>
        /// The ContainsKey check returns "" for an unknown CMID without going through an exception.
        /// </summary>
        public string GetAgentID(string cmid, string deviceID)
        {
            try
            {
                if (_instanceList.ContainsKey(cmid))
                    return _instanceList[cmid].GetAgentID(deviceID);
            }
            catch (Exception)
            {
            }
            return "";
        }

        public string GetLineState(string cmid, string lineID)
        {
            try
            {
                return _instanceList[cmid].GetLineState(lineID);
            }
            catch (Exception)
            {
            }
            return "";
        }

        public int GetNumberOfStaffedAgents(string cmid, string skillID)
        {
            try
            {
                return _instanceList[cmid].GetNumberOfStaffedAgents(skillID);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public bool IsAgentIdle(string cmid, string agentID, string devID)
        {
            try
            {
                return _instanceList[cmid].IsAgentIdle(agentID, devID);
            }
            catch (Exception)
            {
            }
            return false;
        }

        public int ChangeStateToAUX(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            try
            {
                return _instanceList[cmid].ChangeStateToAUX(agentID, devID, queue, reasonCode);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ChangeStateToAutoIn(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            try
            {
                return _instanceList[cmid].ChangeStateToAutoIn(agentID, devID, queue, reasonCode);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ChangeStateToManualIn(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            try
            {
                return _instanceList[cmid].ChangeStateToManualIn(agentID, devID, queue, reasonCode);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int ChangeStateToACW(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            try
            {
                return _instanceList[cmid].ChangeStateToACW(agentID, devID, queue, reasonCode);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public string GetAgentState(string cmid, string agentID, string devID, string queue)
        {
            try
            {
                return _instanceList[cmid].GetAgentState(agentID, devID, queue);
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Null means either an unknown CMID or a failure inside the manager.
        /// </summary>
        public AgentStatusModel GetAgentStateFull(string cmid, string agentID, string devID, string queue)
        {
            try
            {
                if (_instanceList.ContainsKey(cmid))
                {
                    return _instanceList[cmid].GetAgentStateFull(agentID, devID, queue);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public String GetDeviceID(string cmid, string agentID)
        {
            try
            {
                return _instanceList[cmid].GetDeviceID(agentID);
            }
            catch (Exception)
            {
            }
            return "";
        }

        public QueueStatusModel GetQueueStatus(string cmid, string queueID)
        {
            try
            {
                if (_instanceList.ContainsKey(cmid))
                {
                    return _instanceList[cmid].GetQueueStatus(queueID);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public String GetDeviceName(string cmid, string deviceID)
        {
            try
            {
                return _instanceList[cmid].GetDeviceName(deviceID);
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// The method returns nothing and swallows exceptions, so the caller can only judge the
        /// outcome from the ref values it passed in.
        /// </summary>
        public void SnapShotDevice(
            string cmid,
            String deviceNum,
            ref int callCount,
            ref Object connections,
            ref Object connectionData)
        {
            try
            {
                _instanceList[cmid].SnapShotDevice(deviceNum, 
                    ref callCount, ref connections, ref connectionData);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// These three forwarders run on whatever thread the manager's event manager raises on.
        /// They have no try/catch, so an exception from the proxy propagates back to the code that
        /// raised the event.
        /// </summary>
        private void voiceEventManager_TSEvent(string eventName, Array eventData, string cmid)
        {
            VoiceEventListenerClientProxy.GetInstance().EventManager_TSEvent(eventName, eventData, cmid);
        }

        private void voiceEventManager_OnCallLineEvent(string lineID, EventType type, EventData data, string cmid)
        {
            VoiceEventListenerClientProxy.GetInstance().EventManager_OnCallLineEvent(lineID, type, data, cmid);
        }

        private void voiceEventManager_OnAgentEvent(EventType type, Array eventData, string cmid)
        {
            VoiceEventListenerClientProxy.GetInstance().EventManager_OnAgentEvent(type, eventData, cmid);
        }

         public int SendDTMF(string cmid, string lineID, string dtmf)
        {
            try
            {
                return _instanceList[cmid].SendDTMF(lineID, dtmf);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// Dispatches on exact, case-sensitive command strings. An unknown command, or one whose
        /// branch does not return, echoes jsonData back from the final line.
        /// </summary>
        public String SendCommand(string cmid, string command, string jsonData)
        {
            Log.Debug("SendCommand:" + cmid + "," + command);
            if (command == "RaiseFault")
            {
                // The exception leaves the service operation, so the client receives a fault
                // instead of a reply.
                throw new Exception();
            }
            if (command == "AddAgentSession")
            {
                // This sets a process-wide flag and falls through to the final return, which
                // echoes jsonData.
                Program.AgentSessionAdded = true;
            }
            if (command == "RecordSIPCall")
            {
                try
                {
                    // The reply is jsonData whether or not recording succeeded.
                    _instanceList[cmid].RecordCall(jsonData);
                    return jsonData;
                }
                catch (Exception)
                {
                }
                return jsonData;

            }
            if (command == "RecreateLine")
            {
                try
                {

                    // jsonData is expected as two comma-separated values. "L1,,5001" becomes
                    // ["L1","5001"] because empty entries are dropped. A single value throws
                    // IndexOutOfRangeException, which is caught, and the input is echoed.
                    String[] parameters = jsonData.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    return _instanceList[cmid].RecreateLine(parameters[0], parameters[1]);
                }
                catch (Exception)
                {
                }
                return jsonData;
            }
            if (command == "GetStationCallsAndState")
            {
                try
                {
                    return _instanceList[cmid].GetStationCallsAndState(jsonData);
                }
                catch (Exception)
                {
                }
                return jsonData;
            }
            if (command == "terminateprocess")
            {
                Log.Debug("terminateprocess command received. Exit(0)");
                // The exit runs on a separate foreground thread after 3 seconds. This lets the
                // current call return "ok" to the client before the process ends.
                Thread t = new Thread(() =>
                {
                    Thread.Sleep(3000);
                    Environment.Exit(0);
                });
                t.Start();
                // Reassigning jsonData makes the final return send "ok".
                jsonData = "ok";
            }
            if (command == "voicewebsockevent")
            {

            }
            if (command == "SetSipIncomingCallData")
            {
                try
                {
                    return _instanceList[cmid].SetSipIncomingCallData(jsonData);
                }
                catch (Exception)
                {
                }
                return jsonData;
            }
            return jsonData;
        }

        public int DeflectCall(string cmid, string lineID, String number)
        {
            try
            {
                return _instanceList[cmid].DeflectCall(lineID, number);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int SingleStepConference(string cmid, string lineID, string number, bool active)
        {
            try
            {
                return _instanceList[cmid].SingleStepConference(lineID, number, active);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// Null signals an unknown CMID or an exception, which is distinct from any list the
        /// manager returns.
        /// </summary>
        public List<int> SelectiveListeningHold(string cmid,
            string lineID, string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            try
            {
                return _instanceList[cmid].SelectiveListeningHold(lineID, muteConnectionHandle, muteToConnectionHandles);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public List<int> SelectiveListeningReconnect(string cmid,
            string lineID, string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            try
            {
                return _instanceList[cmid].SelectiveListeningReconnect(lineID, muteConnectionHandle, muteToConnectionHandles);
            }
            catch (Exception)
            {
            }
            return null;
        }

    }
}

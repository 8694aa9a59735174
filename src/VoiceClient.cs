#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Logger;

#endregion

namespace VoiceLibrary
{
    /// <summary> 
    /// This class is proxy which can be used by the client application to
    /// make the voice API calls. The client application can call the 
    /// methods to do the voice operations.
    /// This is the singleton class. 
    /// Only one instance of this class can be present. To get the instance of
    /// this object client needs to call the static method GetInstance();
    /// </summary>
    public class VoiceClient
    {
        private static readonly Logger.Logger Log = new Logger.Logger(typeof(VoiceClient));

        /// <summary>
        /// Gets the instance.
        /// This is the singleton class. 
        /// Only one instance of this class can be present. To get the instance of
        /// this object client needs to call the static method GetInstance();
        /// </summary>
        /// <returns></returns>
        public static VoiceClient GetInstance()
        {
            if (_instance == null)
                _instance = new VoiceClient();
            return _instance;
        }

        private static VoiceClient _instance = null;

        /// <summary>
        /// _eventManagers holds the list of event managers for each agent.
        /// </summary>
        private Dictionary<string, VoiceEventManager> _eventManagers = new Dictionary<string, VoiceEventManager>();
        private Dictionary<string, AgentLogin> _agentLogins = new Dictionary<string, AgentLogin>();
        private Dictionary<string, VoiceCommandManager_Remote> _cmList = new Dictionary<string, VoiceCommandManager_Remote>();

        public delegate bool AgentSessionValidityCheckDelegate(string agentid, string stationid);
        public event AgentSessionValidityCheckDelegate IsAgentSessionValid;

        /// <summary>
        /// "maindevice" is always valid. With no handler, or with a handler that throws, the
        /// session also counts as valid. Only an explicit false from a handler marks it invalid.
        /// </summary>
        public bool CheckIsAgentSessionValid(string agentid, string stationid)
        {
            if (stationid == "maindevice")
                return true;

            try
            {
                if (IsAgentSessionValid != null)
                {
                    return IsAgentSessionValid(agentid, stationid);
                }
            }
            catch (Exception)
            {
            }
            return true;
        }
        /// <summary>
        /// Constructor  of VoiceClient class. This is the singleton class
        /// client can not create a instance of this class 
        /// client needs to call the static method GetInstance() to get the instance
        /// of VoiceClient class
        /// </summary>
        private VoiceClient()
        {
        }


        /// <summary>
        /// Starts WCF Service(VoiceEventListenerService). 
        /// Client should call this method at the time of initialization
        /// </summary>
        public void Start()
        {
            Log.Debug("Start()");
            // No endpoint is added here, so endpoints come from the service's configuration. The
            // host is not stored, and an open failure is only logged, so Start never throws.
            System.ServiceModel.ServiceHost VoiceEventListenerClient =
                new System.ServiceModel.ServiceHost(typeof(VoiceEventListenerService));
            try
            {
                VoiceEventListenerClient.Open();
                Log.Debug("VoiceEventListenerService Started");
            }
            catch (System.Exception e)
            {
                Log.Error("Exception in Start", e);
            }
        }

        /// <summary>
        /// Adds the event manager to the VoiceClient class.
        /// when client wants to register the call back functions, client needs to create the 
        /// instance of VoiceEventManager and register all the calls back functions.
        /// </summary>
        /// <param name="cmid">unique id for each agent.</param>
        /// <param name="eventManager">instance of VoiceEventManager object for a particular agent</param>
        public void AddEventManager(string cmid, VoiceEventManager eventManager)
        {
            Log.Debug("AddEventManager:" + cmid);
            try
            {
                // The later registration always replaces an existing manager for the same cmid.
                if (!_eventManagers.ContainsKey(cmid))
                    _eventManagers.Add(cmid, eventManager);

                _eventManagers[cmid] = eventManager;
            }
            catch (Exception e)
            {
                Log.Error("Exception in AddEventManager", e);
            }
        }

        /// <summary>
        /// Gets the event manager.
        /// gets the event manager for the particular agent
        /// this method is used by webservice to get the event manager of each agent
        /// and route the events to be routed
        /// </summary>
        /// <param name="cmid"></param>
        /// <returns></returns>
        public VoiceEventManager GetEventManager(string cmid)
        {
            // An unknown cmid gives null.
            try
            {
                if (_eventManagers.ContainsKey(cmid))
                    return _eventManagers[cmid];
            }
            catch (Exception e)
            {
                Log.Error("Exception in GetEventManager:" + cmid, e);
            }

            return null;
        }

        /// <summary>
        /// Removes the event manager.
        /// removed event manager from list of event managers
        /// </summary>
        /// <param name="cmid"></param>
        public void RemoveEventManager(string cmid)
        {
            Log.Debug("RemoveEventManager:" + cmid);
            try
            {
                if (_eventManagers.ContainsKey(cmid))
                    _eventManagers.Remove(cmid);

            }
            catch (Exception e)
            {
                Log.Error("Exception RemoveEventManager", e);
            }

        }

        /// <summary>
        /// Adds the agent login.
        /// Adds the agent login to the list of Agents
        /// </summary>
        /// <param name="cmid"></param>
        /// <param name="station"></param>
        /// <param name="agent"></param>
        /// <param name="link"></param>
        /// <param name="aesUser"></param>
        /// <param name="aesPass"></param>
        public void AddAgentLogin(string cmid, string station, string agent, string link, string aesUser, string aesPass, VoiceCommandManager_Remote commandManager)
        {
            try
            {
                // Logins are keyed by agent ID and command managers by cmid. A repeat login of the
                // same agent replaces its entry. If that login uses a new cmid, the old cmid's
                // command manager stays in _cmList.
                if (!_agentLogins.ContainsKey(agent))
                {
                    _agentLogins.Add(agent, null);
                }

                _agentLogins[agent] = new AgentLogin()
                {
                    AESLink = link,
                    AESPassword = aesPass,
                    AESUser = aesUser,
                    CMID = cmid,
                    AgentID = agent,
                    StationID = station
                };
            }
            catch (Exception)
            {
            }

            // This is a separate try, so a failure while storing the login still lets the command
            // manager be stored.
            try
            {
                if (!_cmList.ContainsKey(cmid))
                {
                    _cmList.Add(cmid, null);
                }

                _cmList[cmid] = commandManager;
            }
            catch (Exception)
            {
            }
        }

        public void RemoveAgentLogin(string agent, string cmid)
        {

            try
            {
                // Removing a key that is absent is not an error. A null key throws, and the catch
                // swallows it.
                _agentLogins.Remove(agent);
            }
            catch (Exception)
            {     
            }

            try
            {
                _cmList.Remove(cmid);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the list of currently logged in agents.
        /// Logged in agents meens agents successfully logged in TServer(AES)
        /// </summary>
        /// <returns></returns>
        public List<AgentLogin> GetAgentLogins()
        {
            try
            {
                // Returns a copy of the logins. Null is returned only if building the copy throws.
                return _agentLogins.Values.ToList();
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Redoes security login, station monitoring and agent login for every stored command
        /// manager. A failure is logged and does not stop the others.
        /// </summary>
        public void ReloadAgentLogins()
        {
            try
            {
                if (_cmList != null)
                {
                    // The loop iterates over a copy because entries are removed from _cmList
                    // inside it. Changing the live dictionary during enumeration would throw
                    // InvalidOperationException.
                    Dictionary<string, VoiceCommandManager_Remote> localCMList = new Dictionary<string, VoiceCommandManager_Remote>(_cmList);
                    foreach (KeyValuePair<string, VoiceCommandManager_Remote> pair in localCMList)
                    {
                        // One login that fails is logged and the others are still reloaded.
                        try
                        {
                            Log.Debug("Redo TSAPI create for:" + pair.Key);

                            // This method removes the entry before re-login and never adds it
                            // back, whether the re-login succeeds or fails.
                            _cmList.Remove(pair.Key);

                            pair.Value.ReloadInstance();

                            // Zero means success. Station monitoring and agent login are redone
                            // only after a successful security login.
                            if (pair.Value.ReSecurityLogin() == 0)
                            {
                                pair.Value.ReMonitorStation();
                                pair.Value.ReAgentLogin();

                                Log.Debug("Redo TSAPI create success for:" + pair.Key);
                            }
                            else
                            {
                                Log.Debug("Redo TSAPI create. ReSecurityLogin failed for :" + pair.Key);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error("Exception in ReloadAgentLogins:" + pair.Key, e);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// One stored login. VoiceClient keys it by AgentID.
    /// </summary>
    public class AgentLogin
    {
        public string StationID { get; set; }
        public string AgentID { get; set; }
        public string AESLink { get; set; }
        public string AESUser { get; set; }
        public string AESPassword { get; set; }
        public string CMID { get; set; }
    }
}

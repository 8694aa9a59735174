/*
 * Receives events forwarded by VoiceCommandService and raises them on the client-side event
 * manager registered for the event's CMID, found through the VoiceClient singleton. The three
 * EventManager_ methods log and swallow any exception from the lookup or the handlers, so the
 * sender does not get a fault. The agent-login methods pass straight through to VoiceClient.
 */
namespace VoiceLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class VoiceEventListenerService : IVoiceEventListenerService
    {
        private readonly static Logger.Logger Log = new Logger.Logger(typeof(VoiceEventListenerService));

        public void EventManager_TSEvent(string eventName, Array eventData, string cmid)
        {
            Log.Debug("EventManager_TSEvent:" + cmid + "," + eventName);
            try
            {
                // The CMID tag added by VoiceCommandService is what selects the target event
                // manager here.
                VoiceClient.GetInstance().GetEventManager(cmid).OnTSEvent(eventName, eventData);
            }
            catch (Exception e)
            {
                Log.Error("Exception in EventManager_TSEvent", e);
            }
        }

        public void EventManager_OnCallLineEvent(string lineID, EventType type, EventData data,string cmid)
        {
            Log.Debug("EventManager_OnCallLineEvent:" + cmid + "," + type);
            try
            {
                VoiceClient.GetInstance().GetEventManager(cmid).InvokeCallLineEvent(lineID, type, data);
            }
            catch (Exception e)
            {
                Log.Error("Exception in EventManager_OnCallLineEvent", e);
            }
        }

        public void EventManager_OnAgentEvent(EventType type, Array eventData, string cmid)
        {
            Log.Debug("EventManager_OnAgentEvent:" + cmid + "," + type);
            try
            {
                VoiceClient.GetInstance().GetEventManager(cmid).InvokeAgentEvent(type, eventData);
            }
            catch (Exception e)
            {
                Log.Error("Exception in EventManager_OnAgentEvent", e);
            }
        }

        /// <summary>
        /// This method has no try/catch, so unlike the event methods an exception from VoiceClient
        /// reaches the caller as a fault.
        /// </summary>
        public List<AgentLogin> GetAgentLogins()
        {
           return VoiceClient.GetInstance().GetAgentLogins();
        }

        public void ReloadAgentLogins()
        {
            VoiceClient.GetInstance().ReloadAgentLogins();
        }
        /// <summary>
        /// The method returns VoiceClient's check of the agent and station pair unchanged.
        /// </summary>
        public bool IsAgentSessionAvailable(String agentid, String stationid)
        {
            return VoiceClient.GetInstance().CheckIsAgentSessionValid(agentid, stationid);
        }

    }
}

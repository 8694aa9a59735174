/*
 * Sends call-line events, agent events and raw switch events, plus agent-session queries, to a
 * voice event listener service through one shared generated service client. Each method converts
 * its arguments to the service client's types and makes the call. On any exception it logs the
 * error and renews the client if its channel has faulted, so the failed call is dropped rather
 * than retried. Callers reach the proxy only through GetInstance.
 */
using Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using VoiceLibrary.voiceEventListenerServiceClient;

namespace VoiceLibrary
{
    public class VoiceEventListenerClientProxy
    {
        private static readonly Logger.Logger Log = new Logger.Logger(typeof(VoiceEventListenerClientProxy));
        private static VoiceEventListenerClientProxy _instance;

        /// <summary>
        /// Return singleton instance of the VEL client proxy.
        /// </summary>
        /// <returns>VEL client proxy.</returns>
        public static VoiceEventListenerClientProxy GetInstance()
        {
            // The instance is created on the first call and returned unchanged afterwards.
            if (_instance == null)
                _instance = new VoiceEventListenerClientProxy();
            
            return _instance;
        }

        /// <summary>
        /// One service client is shared by all callers; a call that leaves it faulted replaces it.
        /// </summary>
        private VoiceEventListenerServiceClient _client = new VoiceEventListenerServiceClient();
        private VoiceEventListenerClientProxy()
        {
        }

        /// <summary>
        /// A faulted channel fails every later call, so it is aborted and a new client is built.
        /// </summary>
        private void RenewFaultedClient()
        {
            // Other exceptions leave the client in place, because a channel that has not faulted
            // can still carry later calls.
            if (_client.State == System.ServiceModel.CommunicationState.Faulted)
            {
                _client.Abort();
                _client = new VoiceEventListenerServiceClient();
            }
        }

        public void EventManager_TSEvent(string eventName, Array eventData, string cmid)
        {
            Log.Debug("EventManager_TSEvent:," + cmid + eventName);
            try
            {
                // Cast<object>().ToArray() copies an array of any element type, including value
                // types, into the object[] the service contract takes.
                _client.EventManager_TSEvent(eventName, eventData.Cast<object>().ToArray(), cmid);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in EventManager_TSEvent", ex);
                RenewFaultedClient();
            }
        }

        public void EventManager_OnCallLineEvent(string lineID, EventType type, EventData data, string cmid)
        {
            Log.Debug("EventManager_OnCallLineEvent:," + lineID + "," + cmid + "," + type.ToString());
            try
            {
                // Copies field by field into the service's own EventData type; a null
                // PartiesInConference stays null instead of becoming an empty array.
                var eData = new VoiceLibrary.voiceEventListenerServiceClient.EventData()
                {
                    CallID = data.CallID,
                    CallType = data.CallType,
                    CalledDevice = data.CalledDevice,
                    Cause = data.Cause,
                    ConnectionHandle = data.ConnectionHandle,
                    PhoneNumber = data.PhoneNumber,
                    Device = data.Device,
                    UCID = data.UCID,
                    MonitorHandle = data.MonitorHandle,
                    OrigCalledDevice = data.OrigCalledDevice,
                    OrigPhoneNumber = data.OrigPhoneNumber,
                    OrigUCID = data.OrigUCID,
                    Queue = data.Queue,
                    UUI = data.UUI,
                    PartiesInConference = (data.PartiesInConference == null) ? null : data.PartiesInConference.ToArray()
                };
                // The enum is converted by its numeric value, so both EventType definitions must
                // keep matching values.
                _client.EventManager_OnCallLineEvent(lineID, (VoiceLibrary.voiceEventListenerServiceClient.EventType)type, eData, cmid);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in EventManager_OnCallLineEvent", ex);
                RenewFaultedClient();
            }
        }

        public void EventManager_OnAgentEvent(EventType type, Array eventData, string cmid)
        {
            Log.Debug("EventManager_OnAgentEvent:," + cmid + "," + type.ToString());
            try
            {
                // Unlike EventManager_TSEvent, the array is cast rather than copied, so it must
                // already be an object[]; any other array type throws here and the catch logs it.
                _client.EventManager_OnAgentEvent((VoiceLibrary.voiceEventListenerServiceClient.EventType)type, (object[])eventData, cmid);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in EventManager_OnAgentEvent", ex);
                RenewFaultedClient();
            }
        }

        public bool IsAgentSessionAvailable(string agentid, string stationid)
        {
            try
            {
                return _client.IsAgentSessionAvailable(agentid, stationid);
            }
            catch (Exception ex)
            {
                Log.Error("Exception IsAgentSessionAvailable", ex);
                RenewFaultedClient();
                // Any failure, including a faulted channel, is reported as no session available.
                return false;
            }
        }
    }
}

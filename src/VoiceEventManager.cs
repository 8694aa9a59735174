/*
 * Passes telephony events to subscribers through three multicast events: named raw server events,
 * call-line events keyed by line ID and EventType, and agent events. Call-line states hand in raw
 * event arrays. Each call-line OnXxx method reads the keys it needs with Utils.GetEventDataValue,
 * builds a fresh EventData and raises the event, while agent methods pass the array on untouched.
 * Subscriptions change through compare-and-swap loops. One shared instance comes from GetInstance;
 * other instances come from CreateInstance or from the remote subclass.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Logger;

namespace VoiceLibrary 
{       
    public class VoiceEventManager
    {
        #region singleton
        /// <summary>
        /// Holds the shared instance. It is created lazily and read and written only while syncRoot
        /// is held.
        /// </summary>
        private static VoiceEventManager instance = null;        
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Protected so the remote subclass can build its own instances; each of those is separate
        /// from the shared one.
        /// </summary>
        protected VoiceEventManager()
        {
           
        }
        /// <summary>
        /// The lock makes concurrent first calls agree on a single instance; later calls return the
        /// same object.
        /// </summary>
        public static VoiceEventManager GetInstance()
        {
            lock (syncRoot)
            {
                if (instance == null)
                    instance = new VoiceEventManager();
                return instance;
            }
        }

        /// <summary>
        /// Creates the shared instance up front without returning it. Calling it again, or after
        /// GetInstance, changes nothing.
        /// </summary>
        public static void Initialize()
        {
            lock (syncRoot)
            {
                if (instance == null)
                    instance = new VoiceEventManager();
            }
        }
        
        /// <summary>
        /// Builds a separate object that is never stored in instance, so subscribers on the shared
        /// manager don't receive its events.
        /// </summary>
        public static VoiceEventManager CreateInstance()
        {
            return new VoiceEventManager(true);
        }

        private VoiceEventManager(bool newInstance)
        {
           
        }
        #endregion

        private Logger.Logger log = new Logger.Logger(typeof(VoiceEventManager));
        public delegate void OnTSAPIEvent(string eventName, Array eventData);
        /// <summary>
        /// Backing delegate for TSEvent. It is replaced, never changed in place, by the accessors
        /// below.
        /// </summary>
        private OnTSAPIEvent tsEvent;
        public event OnTSAPIEvent TSEvent
        {
            // Lock-free subscribe. It reads the current delegate, builds a new combined one and
            // swaps it in only if the field still holds what was read. If another thread swapped
            // first, CompareExchange returns that other value, the comparison fails and the loop
            // retries, so neither handler is lost.
            add
            {
                OnTSAPIEvent startCopy;
                OnTSAPIEvent configureEventHandler;
                do
                {
                    startCopy = tsEvent;
                    OnTSAPIEvent newConfigureEventHandler;
                    newConfigureEventHandler = (OnTSAPIEvent)Delegate.Combine(startCopy, value);
                    configureEventHandler = System.Threading.Interlocked.CompareExchange<OnTSAPIEvent>(
                                             ref tsEvent, newConfigureEventHandler, startCopy);
                } while (startCopy != configureEventHandler);
            }
            // Same retry loop as add, using Delegate.Remove. Removing a handler that was never
            // added leaves the list unchanged, and removing the last one sets the field to null.
            remove
            {
                OnTSAPIEvent startCopy;
                OnTSAPIEvent configureEventHandler;
                do
                {
                    startCopy = tsEvent;
                    OnTSAPIEvent newConfigureEventHandler;
                    newConfigureEventHandler = (OnTSAPIEvent)Delegate.Remove(startCopy, value);
                    configureEventHandler = System.Threading.Interlocked.CompareExchange<OnTSAPIEvent>(
                                             ref tsEvent, newConfigureEventHandler, startCopy);
                } while (startCopy != configureEventHandler);
            }
        }

        /// <summary>
        /// Raises TSEvent with the name and array as given. An exception from any handler is caught
        /// and logged with an empty message. Handlers after the one that threw don't run for this
        /// event.
        /// </summary>
        public void OnTSEvent(string name, Array eventData)
        {
            try
            {
                if (tsEvent != null)
                    tsEvent(name, eventData);
            }
            catch(Exception e)
            {
                log.Error("", e);
            }
        }
        /// <summary>
        /// Raised for events on a call line.
        /// </summary>
        /// <param name="lineID"> Device </param>
        /// <param name="type"> Type of call line event, such incoming call, connected etc </param>
        /// <param name="data"> event data, refer to EventData class for detail </param>
        public delegate void CallLineEvent(string lineID, EventType type, EventData data);
        /// <summary>
        /// Backing delegate for OnCallLineEvent. Every call-line method below raises it directly.
        /// </summary>
        private CallLineEvent callLineEvent;
        public event CallLineEvent OnCallLineEvent
        {
            // Uses the same compare-and-swap retry as TSEvent, so concurrent subscribes and
            // unsubscribes don't overwrite each other.
            add
            {
                CallLineEvent startCopy;
                CallLineEvent configureEventHandler;
                    do
                    {
                        startCopy = callLineEvent;
                        CallLineEvent newConfigureEventHandler;
                        newConfigureEventHandler = (CallLineEvent)Delegate.Combine(startCopy, value);
                        configureEventHandler = System.Threading.Interlocked.CompareExchange<CallLineEvent>(
                                                 ref callLineEvent, newConfigureEventHandler, startCopy);
                    } while (startCopy != configureEventHandler);
                }
              remove
              {
                  CallLineEvent startCopy;
                  CallLineEvent configureEventHandler;
                  do
                  {
                      startCopy = callLineEvent;
                      CallLineEvent newConfigureEventHandler;
                      newConfigureEventHandler = (CallLineEvent)Delegate.Remove(startCopy, value);
                      configureEventHandler = System.Threading.Interlocked.CompareExchange<CallLineEvent>(
                                               ref callLineEvent, newConfigureEventHandler, startCopy);
                  } while (startCopy != configureEventHandler);
              }
       }

        /// <summary>
        /// Raises the call-line event and catches anything a handler throws. The OnXxx methods
        /// below call the delegate themselves without this catch, so their handler exceptions reach
        /// the caller; the one exception is OnRecorderConferenced.
        /// </summary>
        public void InvokeCallLineEvent(string lineID, EventType type, EventData data)
        {
            try
            {
                if (callLineEvent != null)
                    callLineEvent(lineID, type, data);
            }
            catch (Exception e)
            {
                log.Error("", e);
            }
        }
        public delegate void AgentEvent(EventType type, Array eventData);
        private AgentEvent agentEvent;
        /// <summary>
        /// Agent subscriptions use the same compare-and-swap loop as the other two events.
        /// </summary>
        public event AgentEvent OnAgentEvent
        {
            add
            {
                AgentEvent startCopy;
                AgentEvent configureEventHandler;
                do
                {
                    startCopy = this.agentEvent;
                    AgentEvent newConfigureEventHandler;
                    newConfigureEventHandler = (AgentEvent)Delegate.Combine(startCopy, value);
                    configureEventHandler = System.Threading.Interlocked.CompareExchange<AgentEvent>(
                                             ref this.agentEvent, newConfigureEventHandler, startCopy);
                } while (startCopy != configureEventHandler);
            }
            remove
            {
                AgentEvent startCopy;
                AgentEvent configureEventHandler;
                do
                {
                    startCopy = this.agentEvent;
                    AgentEvent newConfigureEventHandler;
                    newConfigureEventHandler = (AgentEvent)Delegate.Remove(startCopy, value);
                    configureEventHandler = System.Threading.Interlocked.CompareExchange<AgentEvent>(
                                             ref this.agentEvent, newConfigureEventHandler, startCopy);
                } while (startCopy != configureEventHandler);
            }
        }

        /// <summary>
        /// Passes the raw array on unparsed and logs any handler exception.
        /// </summary>
        public void InvokeAgentEvent(EventType type, Array eventData)
        {
            try
            {
                if (agentEvent != null)
                    agentEvent(type, eventData);
            }
            catch (Exception e)
            {
                log.Error("", e);
            }
        }

        /// <summary>
        /// The EventData is built by the caller, such as CallLineIncomingState, and is passed on
        /// without being copied or changed.
        /// </summary>
        public void OnIncomingCall(string lineID, EventData data)
        {
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.IncomingCall, data);
        }

        /// <summary>
        /// Only MonitorHandle is read. Every other EventData field keeps its default, and the
        /// methods that follow this pattern do the same.
        /// </summary>
        public void OnConnected(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.Connected, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnHoldReconnect(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.HoldReconnect, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnDisconnected(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.Disconnected, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        /// <summary>
        /// MonitorHandle and UCID come from the arguments, not from the array. Only
        /// ConnectionHandle is read from the array.
        /// </summary>
        public void OnInitiated(string lineID, string monitorHandle, string ucid, Array eventData)
        {
            EventData data = new EventData();
            data.MonitorHandle = monitorHandle;
            data.UCID = ucid;
            data.ConnectionHandle = Utils.GetEventDataValue(eventData, "ConnectionHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.Initiated, 
                    data
                );
        }

        /// <summary>
        /// Same as OnInitiated, but it also carries the dialled phone as PhoneNumber.
        /// </summary>
        public void OnOriginated(string lineID, string phone, string monitorHandle, string ucid, Array eventData)
        {
            EventData data = new EventData();
            data.PhoneNumber = phone;
            data.MonitorHandle = monitorHandle;
            data.UCID = ucid;
            data.ConnectionHandle = Utils.GetEventDataValue(eventData, "ConnectionHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.Originated, data);
        }

        /// <summary>
        /// Device, UCID and Cause come from the arguments; only MonitorHandle is read from the
        /// array.
        /// </summary>
        public void OnRinging(string lineID, string Device, string UCID, string Cause, Array eventData)
        {
            EventData data = new EventData();
            data.Cause = Cause;
            data.Device = Device;
            data.UCID = UCID;
            data.MonitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.Ringing,
                    data
                );
        }

        /// <summary>
        /// Carries the most data of any method here. Three fields come from the arguments and nine
        /// are read from the array, with PhoneNumber taken from the "CallingDevice" key.
        /// </summary>
        public void OnRemotePartyConnected(string lineID, string Device, string UCID, string Cause, Array eventData)
        {
            EventData data = new EventData();
            data.Cause = Cause;
            data.Device = Device;
            data.UCID = UCID;
            data.MonitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            data.CalledDevice = Utils.GetEventDataValue(eventData, "CalledDevice");
            data.CallType = Utils.GetEventDataValue(eventData, "CallType");
            data.ConnectionHandle = Utils.GetEventDataValue(eventData, "ConnectionHandle");
            data.OrigCalledDevice = Utils.GetEventDataValue(eventData, "OrigCalledDevice");
            data.OrigPhoneNumber = Utils.GetEventDataValue(eventData, "OrigPhoneNumber");
            data.OrigUCID = Utils.GetEventDataValue(eventData, "OrigUCID");
            data.PhoneNumber = Utils.GetEventDataValue(eventData, "CallingDevice");
            data.UUI = Utils.GetEventDataValue(eventData, "UUI");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.RemotePartyConnected,
                    data);
        }

        public void OnHold(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.Hold, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnTransferInit(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.TransferInit, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        /// <summary>
        /// The phone argument isn't put into the EventData, so subscribers get only MonitorHandle.
        /// </summary>
        public void OnTransferOrig(string lineID, string phone, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.TransferOrig, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnTransferRemoteConnected(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.TransferRemoteConnected, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        /// <summary>
        /// Unlike the other transfer methods, it also forwards the "Cause" value from the array.
        /// </summary>
        public void OnRemotePartyTransfered(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            string cause = Utils.GetEventDataValue(eventData, "Cause");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.RemotePartyTransfered,
                    new EventData() { MonitorHandle = monitorHandle, Cause = cause }
                );
        }

        /// <summary>
        /// Raised to subscribers as EventType.TransferCompleted.
        /// </summary>
        public void OnTransferAsDiconnect(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.TransferCompleted, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnConferenceInit(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceInit, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        /// <summary>
        /// Unlike OnTransferOrig, the phone argument is forwarded here as PhoneNumber.
        /// </summary>
        public void OnConferenceOrig(string lineID, string phone, Array eventData)
        {
            EventData data = new EventData();
            data.PhoneNumber = phone;
            data.MonitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceOrig, data);
        }

        public void OnConferenceRemoteConnected(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceRemoteConnected, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        /// <summary>
        /// The caller's list is assigned by reference, so the caller and every subscriber share one
        /// List object. Changes made after the call are seen by anyone who kept it.
        /// </summary>
        public void OnConferenceCompleted(string lineID, Array eventData, List<string> partiesInConference)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceCompleted, 
                    new EventData() { MonitorHandle = monitorHandle, PartiesInConference=partiesInConference }
                );
        }

        /// <summary>
        /// Same shape as OnConferenceCompleted, including the shared list reference, but raised as
        /// RemoteConferenceCompleted.
        /// </summary>
        public void OnRemoteConferenceCompleted(string lineID, Array eventData, List<string> partiesInConference)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.RemoteConferenceCompleted, 
                    new EventData() { MonitorHandle = monitorHandle, PartiesInConference=partiesInConference }
                );
        } 

        public void OnConferenceHold(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceHold, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnConferenceHoldReconnect(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceHoldReconnect, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnRemoteConnectBlindConference(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.RemoteConnectBlindConference, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnConferenceToConnected(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceToConnected, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnConferencePartyDropped(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferencePartyDropped, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnConferenceHoldPartyDropped(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceHoldPartyDropped, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        public void OnConferenceHoldToHold(string lineID, Array eventData)
        {
            string monitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle");
            if (callLineEvent != null)
                callLineEvent(lineID, EventType.ConferenceHoldToHold, 
                    new EventData() { MonitorHandle = monitorHandle }
                );
        }

        /// <summary>
        /// The three agent methods pass the raw array with a fixed EventType and have no catch,
        /// unlike InvokeAgentEvent.
        /// </summary>
        public void OnAgentLogin(Array eventData)
        {
            if (agentEvent != null)
                agentEvent(EventType.AgentLogin, eventData);
        }

        public void OnAgentLogout(Array eventData)
        {
            if (agentEvent != null)
                agentEvent(EventType.AgentLogout, eventData);
        }

        public void OnAgentStateChange(Array eventData)
        {
            if (agentEvent != null)
                agentEvent(EventType.AgentStateChange, eventData);
        }

        /// <summary>
        /// Raised with an empty line ID, so the call can be matched only by the MonitorHandle,
        /// ConnectionHandle or UCID read from the array.
        /// </summary>
        public void OnRecorderConferenced(Array eventData)
        {
            try
            {
                // Any exception, including from subscribers, is logged.
                if (callLineEvent != null)
                    callLineEvent("", EventType.RecorderConferenced,
                        new EventData()
                        {
                            MonitorHandle = Utils.GetEventDataValue(eventData, "MonitorHandle"),
                            ConnectionHandle = Utils.GetEventDataValue(eventData, "ConnectionHandle"),
                            UCID = Utils.GetEventDataValue(eventData, "UCID")
                        });
            }
            catch (Exception e)
            {
                log.Error("", e);
            }
        }
    }

    //Event manager for remote machine. registers itself with the voice client
    public class VoiceEventManager_Remote : VoiceEventManager
    {
        /// <summary>
        /// Static, so every remote manager shares one logger.
        /// </summary>
        private static readonly Logger.Logger Log = new Logger.Logger(typeof(VoiceEventManager_Remote));
        /// <summary>
        /// The protected base constructor runs first, so this object has its own subscriber lists,
        /// separate from the shared instance. If registering under cmid fails, the error is logged
        /// and the object is still built, but it is left unregistered.
        /// </summary>
        public VoiceEventManager_Remote(string cmid)
        {
            Log.Debug("VoiceEventManager_Remote:" + cmid);
            try
            {
                VoiceClient.GetInstance().AddEventManager(cmid, this);
            }
            catch (Exception e)
            {
                Log.Error("Exception in VoiceEventManager_Remote",e);
            }
        }

        /// <summary>
        /// Unregisters by cmid only. This object's own subscribers stay attached, and a failure is
        /// logged instead of thrown.
        /// </summary>
        public void RemoveEventManager(string cmid)
        {
            Log.Debug("RemoveEventManager:" + cmid);
            try
            {
                VoiceClient.GetInstance().RemoveEventManager(cmid);
            }
            catch (Exception e)
            {
                Log.Error("Exception in RemoveEventManager",e);
            }
        }
    }    
}

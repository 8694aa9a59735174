using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AXS_INPROCLib;

namespace VoiceLibrary
{
    partial class TServerManager
    {
        /// <summary>
        /// Static, so the shared instance and every instance made by CreateInstance write through
        /// this one logger.
        /// </summary>
        static Logger.Logger log = new Logger.Logger(typeof(TServerManager));

        /// <summary>
        /// Hand-off point between the switch event handlers, which enqueue, and the
        /// ProcessEventQueue thread, which dequeues. Every enqueue, count and dequeue in this class
        /// locks the queue object itself.
        /// </summary>
        private Queue<EventQueueItem> ServerEventQueue;
        /// <summary>
        /// Either the shared voice event manager or a private one, depending on which constructor
        /// ran. Every event handler reports to it before touching lines.
        /// </summary>
        public VoiceEventManager voiceEventManager;
        /// <summary>
        /// Lazily created shared instance returned by GetInstance. Instances from CreateInstance
        /// are never stored here.
        /// </summary>
        private static TServerManager instance = null;
        private static readonly object instanceLock = new object();
        /// <summary>
        /// The switch connection that every action and query goes through. InitializeServer chooses
        /// TServerSIP or TServerDummy from the TServerType setting.
        /// </summary>
        private TServer server;
        /// <summary>
        /// Holds the CallLine objects, keyed by connection handle. The queue handlers look lines up
        /// here, add them, remove them and re-key them.
        /// </summary>
        public CallLineManager lineManager;

        /// <summary>
        /// The last device passed to any Monitor method. Transfer and conference handling look for
        /// it as a substring of new-party handles, and TransferBlind writes it into a destination
        /// handle.
        /// </summary>
        private string myStation = null;
        /// <summary>
        /// Trimmed station numbers, filled only by MonitorStation. server_OnConnect checks an
        /// event's Device value against this list before it treats an unknown connect as an
        /// incoming call.
        /// </summary>
        private List<string> myStationList = null;
        /// <summary>
        /// Keys are the destination handles returned by TransferInit or TransferBlind; values are
        /// the source handle of the call being transferred. An entry is removed when the initiated
        /// or originated event for that destination builds its state, and all access holds
        /// _transferConferenceLock.
        /// </summary>
        private Dictionary<string, string> TransferDestinationConnectionHandles = null; //handles simulteneous blind transfers by adding both calls to this dictionary
        /// <summary>
        /// Filled by ConferenceInit and ConferenceBlind in the same way. The event handlers check
        /// the transfer map first, so a handle present in both maps is treated as a transfer.
        /// </summary>
        private Dictionary<string, string> ConferenceDestinationConnectionHandles = null; //handles simulteneous blind conferences by adding both calls to this dictionary
        /// <summary>
        /// Loop condition for both background threads. It is set true whenever a queue thread is
        /// started and false by SecurityLogout.
        /// </summary>
        private bool IsStarted = false;
        /// <summary>
        /// The current queue thread. A ProcessEventQueue loop whose own thread no longer matches
        /// this field stops, so starting a new thread retires the old one on its next pass.
        /// </summary>
        private Thread evenqueueThread = null;
        /// <summary>
        /// The current keep-alive thread, used in the same way: a sendKeepAlive loop stops once a
        /// newer thread has replaced it here.
        /// </summary>
        private Thread keepAliveThread = null;
        /// <summary>
        /// Extension prefix from configuration. When null or empty, IsCallRecorderEvent returns
        /// false at once and no call event is filtered.
        /// </summary>
        private string Recorder_Ext_StartsWith = null;

        /// <summary>
        /// Returns the shared instance and creates it on the first call. The lock ensures that
        /// concurrent first calls build only one instance, and so only one switch connection with
        /// its subscriptions.
        /// </summary>
        public static TServerManager GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new TServerManager();
                return instance;
            }
        }

        /// <summary>
        /// Creates the shared instance without returning it, so the switch object and its handlers
        /// can be set up before first use. Once the instance exists, a further call does nothing.
        /// </summary>
        public static void Initalize()
        {
            lock(instanceLock)
            {
                if (instance == null)
                    instance = new TServerManager();
            }
        }

        private object tserverlock = new object();
        /// <summary>
        /// Guards both destination-handle maps. The Init and Blind actions hold it across the
        /// switch call and the map insert, so an initiated event for the new handle that reaches
        /// the queue thread meanwhile waits here and then finds its entry.
        /// </summary>
        private object _transferConferenceLock = new object();
        /// <summary>
        /// Taken by the queue thread around CallInitiated and Originated handling, so those two
        /// outgoing-call handlers never overlap with anything else that holds it.
        /// </summary>
        private object outCallCreateLock = new object();
        private void server_PChallenge(int InvokeID, object Value)
        {
        }

        /// <summary>
        /// Route requests are not queued. They are logged and forwarded on the thread that raised
        /// them, and exceptions from either step are discarded so they never reach the switch
        /// object.
        /// </summary>
        private void server_OnRouteRequest(ref Array EventData)
        {
            logTSAPIEvent("server_OnRouteRequest", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnRouteRequest", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnRouteRequest", EventData);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Route end follows the same immediate path as server_OnRouteRequest and leaves the
        /// CallLines untouched.
        /// </summary>
        private void server_OnRouteEnd(ref Array EventData)
        {
            logTSAPIEvent("server_OnRouteEnd", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnRouteEnd", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnRouteEnd", EventData);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Route abort is only logged and forwarded; any exception is dropped.
        /// </summary>
        private void server_OnRouteAbort(ref Array EventData)
        {
            logTSAPIEvent("server_OnRouteAbort", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnRouteAbort", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnRouteAbort", EventData);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Network-reached events are only reported to listeners; no line state changes here.
        /// </summary>
        private void server_OnNetworkReached(ref Array EventData)
        {
            logTSAPIEvent("server_OnNetworkReached", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnNetworkReached", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnNetworkReached", EventData);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// A failed call is only reported here. No CallLine is touched, unlike the queued
        /// Disconnect and Diverted paths, which remove the line.
        /// </summary>
        private void server_OnFailed(ref Array EventData)
        {
            logTSAPIEvent("server_OnFailed", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnFailed", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnFailed", EventData);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Collected digits are forwarded as raw event data; any parsing is left to the voice event
        /// manager.
        /// </summary>
        private void server_OnEnteredDigits(ref Array EventData)
        {
            logTSAPIEvent("server_OnEnteredDigits", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnEnteredDigits", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnEnteredDigits", EventData);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Delivered events are forwarded immediately, not queued, so listeners can see them before
        /// queued call events that arrived earlier.
        /// </summary>
        private void server_OnDelivered(ref Array EventData)
        {
            logTSAPIEvent("server_OnDelivered", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnDelivered", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnDelivered", EventData);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Call-ended events leave the CallLines alone. Lines are removed only by the queued
        /// Disconnect, Diverted, Transfer and Conference handling.
        /// </summary>
        private void server_OnCallEnded(ref Array EventData)
        {
            logTSAPIEvent("server_OnCallEnded", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnCallEnded", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnCallEnded", EventData);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// The shared instance, on the shared event and line managers.
        /// </summary>
        private TServerManager()
        {
            // The shared managers are used, so the lines and listeners seen here are the same ones
            // other users of GetInstance see.
            voiceEventManager = VoiceEventManager.GetInstance();
            lineManager = CallLineManager.GetInstance();
            // Runs after both managers are set, because the handlers it subscribes use them as
            // soon as the switch raises an event.
            InitializeServer();
        }

        /// <summary>
        /// A separate instance with its own event and line managers.
        /// </summary>
        private TServerManager(bool newInstance)
        {
            // Fresh managers keep this instance's lines and listeners apart from the shared
            // instance's, as each CreateInstance caller gets its own.
            voiceEventManager = VoiceEventManager.CreateInstance();
            lineManager = CallLineManager.CreateInstance();
            InitializeServer();
        }

        /// <summary>
        /// Creates the queue, the transfer and conference maps and the station list, reads the
        /// recorder prefix, creates the server named by TServerType (SIP, else the simulated
        /// switch) and subscribes to its events.
        /// </summary>
        private void InitializeServer()
        {
            // All collections exist before the switch object is created and subscribed, so no
            // handler can find them null.
            ServerEventQueue = new Queue<EventQueueItem>();
            TransferDestinationConnectionHandles = new Dictionary<string, string>();
            ConferenceDestinationConnectionHandles = new Dictionary<string, string>();
            myStationList = new List<string>();
            // Read once for each instance; the field is not assigned anywhere else.
            Recorder_Ext_StartsWith = System.Configuration.ConfigurationManager.AppSettings["Recorder_Ext_StartsWith"];
            // An exact, case-sensitive match on "SIP". Any other value, or a missing key, selects
            // TServerDummy.
            if (System.Configuration.ConfigurationManager.AppSettings["TServerType"] == "SIP")
                server = new TServerSIP();
            else
                server = new TServerDummy();
            // Route, delivery, failure and queue events are forwarded immediately. Agent events go
            // to dedicated voice event manager methods, and the handlers from
            // server_OnIncomingCallEvent down only feed ServerEventQueue.
            server.OnRouteRequest += server_OnRouteRequest;
            server.OnRouteEnd += server_OnRouteEnd;
            server.OnRouteAbort += server_OnRouteAbort;
            server.OnNetworkReached += server_OnNetworkReached;
            server.OnFailed += server_OnFailed;
            server.OnEnteredDigits += server_OnEnteredDigits;
            server.OnDelivered += server_OnDelivered;
            server.OnCallEnded += server_OnCallEnded;
            server.OnQueue += server_OnQueue;
            server.OnAgentStateChange += server_OnAgentStateChange;
            server.OnAgentLogout += server_OnAgentLogout;
            server.OnAgentLogin += server_OnAgentLogin;
            server.OnSessionFailed += server_OnSessionFailed;
            server.OnServerFailed += server_OnServerFailed;
            server.OnIncomingCall += server_OnIncomingCallEvent;
            server.OnTransfer += server_OnTransferEvent;
            server.OnRinging += server_OnRingingEvent;
            server.OnOriginated += server_OnOriginatedEvent;
            server.OnHoldReconnect += server_OnHoldReconnectEvent;
            server.OnHold += server_OnHoldEvent;
            server.OnDrop += server_OnDropEvent;
            server.OnDiverted += server_OnDivertedEvent;
            server.OnDisconnect += server_OnDisconnectEvent;
            server.OnConnect += server_OnConnectEvent;
            server.OnConference += server_OnConferenceEvent;
            server.OnCallInitiated += server_OnCallInitiatedEvent;
            server.PChallenge += server_PChallenge;
        }

        public static TServerManager CreateInstance()
        {
            // Every call builds a new, unshared manager with its own switch object and
            // subscriptions. The instance field is not set, so the caller owns the result.
            return new TServerManager(true); //for call monitoring separate instance
        }


        /// <summary>
        /// Writes one debug line such as "TSAPI_EVENT:server_OnDelivered:1234!5001!0", using the
        /// event's named ConnectionHandle value. Any exception is swallowed so that logging cannot
        /// stop the handler that called it.
        /// </summary>
        private void logTSAPIEvent(string eventName, Array EventData)
        {
            try
            {
            string conHandle = Utils.GetEventDataValue(EventData, "ConnectionHandle");
                log.Debug("TSAPI_EVENT:"+eventName+":"+conHandle);
            }
            catch (Exception ex)
            { }

        }
        /// <summary>
        /// Queue events take the immediate path, like route events, and do not enter
        /// ServerEventQueue.
        /// </summary>
        private void server_OnQueue(ref Array EventData)
        {
            logTSAPIEvent("server_OnQueue", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnQueue", EventData);
            }
            catch (Exception ex)
            { }
            try
            {
                voiceEventManager.OnTSEvent("OnQueue", EventData);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Agent events go to their own voice event manager method instead of OnTSEvent. Failures
        /// are logged as errors rather than dropped silently as in the route handlers.
        /// </summary>
        private void server_OnAgentStateChange(ref Array EventData)
        {
            logTSAPIEvent("server_OnAgentStateChange", EventData);
            try
            {
                voiceEventManager.OnAgentStateChange(EventData);
            }
            catch (Exception ex)
            {
                log.Error("Exception in server_OnAgentStateChange",ex);
            }

        }

        /// <summary>
        /// Agent logout is forwarded at once. An exception is logged and the switch's thread
        /// continues.
        /// </summary>
        private void server_OnAgentLogout(ref Array EventData)
        {
            logTSAPIEvent("server_OnAgentLogout", EventData);

            try
            {
                voiceEventManager.OnAgentLogout(EventData);
            }
            catch (Exception ex)
            {
                log.Error("Exception in server_OnAgentLogout", ex);
            }
        }

        /// <summary>
        /// Agent login is forwarded at once, in the same way as logout.
        /// </summary>
        private void server_OnAgentLogin(ref Array EventData)
        {
            logTSAPIEvent("server_OnAgentLogin", EventData);

            try
            {
                voiceEventManager.OnAgentLogin(EventData);
            }
            catch (Exception ex)
            {
                log.Error("Exception in server_OnAgentLogin", ex);
            }
        }

        /// <summary>
        /// A session failure is both forwarded immediately and queued. Unlike the other handlers,
        /// an exception from OnTSEvent here is not caught, so it propagates to the switch object
        /// and the queue item is not added.
        /// </summary>
        private void server_OnSessionFailed(ref Array EventData)
        {
            logTSAPIEvent("server_OnSessionFailed", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnSessionFailed", EventData);
            }
            catch(Exception ex) { }
            voiceEventManager.OnTSEvent("OnSessionFailed", EventData);
            // ProcessEventQueue has no SessionFail case, so the dequeued item is only logged
            // there.
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.SessionFail, EventData = EventData });
            }

        }

        /// <summary>
        /// Same forwarding and queueing as server_OnSessionFailed, for a failure of the server. An
        /// exception from OnTSEvent likewise skips the enqueue.
        /// </summary>
        private void server_OnServerFailed(ref Array EventData)
        {
            logTSAPIEvent("server_OnServerFailed", EventData);
            try
            {
                log.LogTSAPIEventData("server_OnServerFailed", EventData);
            }
            catch (Exception ex) { }
            voiceEventManager.OnTSEvent("OnServerFailed", EventData);
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.ServerFail, EventData = EventData });
            }
        }

        /// <summary>
        /// Decides whether a call event belongs to a recorder extension, so that the calling
        /// handler drops it before queueing. The method takes element (0,1), which the code treats
        /// as the connection handle, splits it on '!' and tests the second part against the
        /// configured prefix.
        /// </summary>
        private bool IsCallRecorderEvent(Array eventData, string eventName)
        {
            try
            {

                if (!string.IsNullOrEmpty(this.Recorder_Ext_StartsWith))
                {
                    if (eventData != null)
                    {
                        // For example, with the prefix "79" the handle "1234!7901!0" gives the
                        // extension "7901" and the method returns true, while "1234!5001!0"
                        // returns false.
                        string crossRefID = eventData.GetValue(0, 1).ToString();
                        char[] delimiterChars = {'!'};
                        string[] crossRefIDarr = crossRefID.Trim().Split(delimiterChars);
                        // For a handle without '!', this index throws. The empty catch then yields
                        // false, so the event is queued as usual.
                        string extension = crossRefIDarr[1].Trim();
                        if (extension.StartsWith(this.Recorder_Ext_StartsWith.Trim()))
                        {
                            log.Debug("Recorder event received():" + eventName);
                            // Only recorder conference events are reported, through
                            // OnRecorderConferenced. Other recorder events are dropped without
                            // notifying anyone.
                            if(eventName=="OnConference")
                                this.voiceEventManager.OnRecorderConferenced(eventData);

                            return true;
                        }
                    }
                }

            }
            catch(Exception ex){}
            return false;
        }

        /// <summary>
        /// Runs on its own thread after a successful SecurityLogin. When AESKeepAliveEnabled is "1"
        /// and AESKeepAliveTime is a positive number of seconds, it calls GetPBXVersion every
        /// interval until IsStarted is false or a later login has started another keep-alive
        /// thread. For example, "30" gives one call every 30 seconds. A
        /// non-numeric time throws in Convert.ToInt32 and is logged, and no keep-alive runs.
        /// </summary>
        private void sendKeepAlive()
        {
            log.Debug("sendKeepAlive()");
            try
            {
                string keepAliveEnabled = System.Configuration.ConfigurationManager.AppSettings["AESKeepAliveEnabled"];
                string keepAliveTimer = System.Configuration.ConfigurationManager.AppSettings["AESKeepAliveTime"];
                if (keepAliveEnabled == "1") //sending keep alive message to maintain SSL connection with AES
                {
                    // Convert.ToInt32 returns 0 for a missing (null) setting, which leads to the
                    // "Invalid timer" warning below rather than an exception.
                    int aesKeepAliveMessagetimer = Convert.ToInt32(keepAliveTimer);
                    log.Debug("AES Keep alive is enabled. timer = "+ aesKeepAliveMessagetimer.ToString()+" seconds");
                    if (aesKeepAliveMessagetimer > 0)
                    {
                        log.Debug("Valid timer for AES Keep alive");
                        string version = "";
                        // Checked once per interval, so after a logout or a newer login this
                        // thread can still sleep up to one full interval before it exits.
                        while (IsStarted && keepAliveThread == Thread.CurrentThread)
                        {
                            // A non-zero result only logs a warning, and the loop keeps trying at
                            // the same interval; the version text is used only for the log.
                            if (this.server.GetPBXVersion(out version) != 0)
                            {
                                log.Warn("Keep alive message failed");
                            }
                            else
                            {
                                log.Debug("Keep alive message success:"+version);
                            }
                            // Converts seconds to milliseconds; for example, 30 becomes 30000.
                            System.Threading.Thread.Sleep(aesKeepAliveMessagetimer * 1000);
                        }
                    }
                    else
                    {
                        log.Warn("Invalid timer for AES Keep alive. Keep alive will not start");
                    }
                }
                else
                {
                    log.Debug("AES Keep alive is not enabled");
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in sendKeepAlive", ex);
            }
            

        }

        /// <summary>
        /// Runs on its own thread and drains ServerEventQueue one item at a time, sleeping 100 ms
        /// before each check. So at most about ten events per second are handled. Queued call
        /// events are processed strictly in arrival order on this one thread. The loop ends once
        /// IsStarted is false or a later login has started another queue thread.
        /// </summary>
        private void ProcessEventQueue()
        {
            log.Debug("ProcessEventQueue()");
            EventQueueItem eqi = null;
            while (IsStarted && evenqueueThread == Thread.CurrentThread)
            {
                // The sleep comes before the check, so even a waiting item is delayed by 100 ms,
                // and an empty queue is polled about ten times a second.
                Thread.Sleep(100);
                eqi = null;
                // The lock covers only the count and the dequeue. Handling runs outside it, so the
                // switch's thread can keep enqueueing while a slow handler runs.
                lock (ServerEventQueue)
                {
                    if (ServerEventQueue.Count > 0)
                    {
                        eqi = ServerEventQueue.Dequeue();
                    }
                }
                if (eqi != null)
                {
                    // Logged before dispatch, so every dequeued item appears in the log, including
                    // kinds that the switch below does not handle.
                    log.LogTSAPIEventData(eqi.Event.ToString(), eqi.EventData);
                    log.Debug("ProcessEventQueue:switch:"+eqi.Event.ToString());
                    // Each case passes the raw event data to a private handler. SessionFail and
                    // ServerFail have no case and end after the logging above.
                    switch (eqi.Event)
                    {
                        case ServerEventType.IncommingCall: server_OnIncomingCall(eqi.EventData); break;
                        case ServerEventType.CallInitiated:
                            lock (outCallCreateLock) //this is to prevent race condition in outgoing call events
                            {
                                log.Debug("ProcessEventQueue:CallInitiated start");
                                // Creates the CallLine and its dialing state for an outgoing or
                                // consultation call; see server_OnCallInitiated.
                                server_OnCallInitiated(eqi.EventData);
                                log.Debug("ProcessEventQueue:CallInitiated end");
                            }

                            break;
                        case ServerEventType.Conference: server_OnConference(eqi.EventData); break;
                        // False marks a first pass. server_OnConnect uses the flag only in its log
                        // line, and passes true when it calls itself.
                        case ServerEventType.Connect: server_OnConnect(eqi.EventData,false); break;
                        case ServerEventType.Disconnect: server_OnDisconnect(eqi.EventData); break;
                        case ServerEventType.Diverted: server_OnDiverted(eqi.EventData); break;
                        case ServerEventType.Drop: server_OnDrop(eqi.EventData); break;
                        case ServerEventType.Hold: server_OnHold(eqi.EventData); break;
                        case ServerEventType.HoldReconnect: server_OnHoldReconnect(eqi.EventData); break;
                        case ServerEventType.Originated:
                            lock (outCallCreateLock) //this is to prevent race condition in outgoing call events
                            {
                                server_OnOriginated(eqi.EventData);
                            }
                            break;
                        case ServerEventType.Ringing: server_OnRinging(eqi.EventData); break;
                        case ServerEventType.Transfer: server_OnTransfer(eqi.EventData); break;
                    }
                }

            }
        }

        /// <summary>
        /// Handlers from here down run on the switch's event thread and only filter and enqueue.
        /// Every change to a call's state therefore happens later, on the queue thread, in arrival
        /// order.
        /// </summary>
        private void server_OnIncomingCallEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnIncomingCallEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnIncomingCall"))
                                        return;
            lock (ServerEventQueue)
            {
                // Queued by reference: the array object itself is stored and read later on the
                // queue thread.
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.IncommingCall, EventData = EventData });
            }
        }

        /// <summary>
        /// Transfer events for recorder extensions are dropped; the rest are queued for
        /// server_OnTransfer.
        /// </summary>
        private void server_OnTransferEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnTransferEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnTransfer"))
                                        return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Transfer, EventData = EventData });
            }
        }

        /// <summary>
        /// Ringing is filtered and queued like the other call events, for server_OnRinging.
        /// </summary>
        private void server_OnRingingEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnRingingEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnRinging"))
                return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Ringing, EventData = EventData });
            }
        }

        /// <summary>
        /// Queued for server_OnOriginated, which runs under outCallCreateLock on the queue thread.
        /// </summary>
        private void server_OnOriginatedEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnOriginatedEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnOriginated"))
                return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Originated, EventData = EventData });
            }
        }

        /// <summary>
        /// Retrieval from hold is queued for server_OnHoldReconnect.
        /// </summary>
        private void server_OnHoldReconnectEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnHoldReconnectEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnHoldReconnect"))
                return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.HoldReconnect, EventData = EventData });
            }
        }

        /// <summary>
        /// Queued for server_OnHold, which picks a plain or a conference hold state.
        /// </summary>
        private void server_OnHoldEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnHoldEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnHold"))
                return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Hold, EventData = EventData });
            }
        }

        /// <summary>
        /// Queued for server_OnDrop, which looks for the dropped party in conference party lists.
        /// </summary>
        private void server_OnDropEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnDropEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnDrop"))
                                        return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Drop, EventData = EventData });
            }
        }

        /// <summary>
        /// Queued for server_OnDiverted, which handles a diversion like a disconnect.
        /// </summary>
        private void server_OnDivertedEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnDivertedEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnDiverted"))
                                        return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Diverted, EventData = EventData });
            }
        }

        /// <summary>
        /// Queued for server_OnDisconnect, which notifies the line's state and removes the line.
        /// </summary>
        private void server_OnDisconnectEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnDisconnectEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnDisconnect"))
                                        return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Disconnect, EventData = EventData });
            }
        }

        /// <summary>
        /// Queued for server_OnConnect, the handler with the most recovery logic for events that
        /// arrive out of order.
        /// </summary>
        private void server_OnConnectEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnConnectEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnConnect"))
                                        return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Connect, EventData = EventData });
            }
        }

        /// <summary>
        /// A recorder conference event has already been passed to OnRecorderConferenced inside
        /// IsCallRecorderEvent when it is dropped here.
        /// </summary>
        private void server_OnConferenceEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnConferenceEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnConference"))
                                        return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.Conference, EventData = EventData });
            }
        }

        /// <summary>
        /// Queued for server_OnCallInitiated, which runs under outCallCreateLock like the
        /// Originated handling.
        /// </summary>
        private void server_OnCallInitiatedEvent(ref Array EventData)
        {
            logTSAPIEvent("server_OnCallInitiatedEvent", EventData);
            if (IsCallRecorderEvent(EventData, "OnCallInitiated"))
                        return;
            lock (ServerEventQueue)
            {
                ServerEventQueue.Enqueue(new EventQueueItem() { Event = ServerEventType.CallInitiated, EventData = EventData });
            }
        }
        
        /// <summary>
        /// Applies a completed transfer to this instance's lines. When the event's own handle is a
        /// line here, the consultation line under OldConnectionHandle1 and the primary line are
        /// notified through OnTransferAsDiconnect and removed. Otherwise the instance looks for
        /// itself among the new parties and moves its line for OldCallID onto its new handle.
        /// </summary>
        private void server_OnTransfer(Array EventData)
        {
            log.Debug("server_OnTransfer()");

            // Listeners hear every transfer event, including those this instance then ignores.
            voiceEventManager.OnTSEvent("OnTransfer", EventData);
            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)//transfer initiated by me - consultion disconnect
                {
                    log.Debug("Transfer initiated by me");
                    string conHandle1 = Utils.GetEventDataValue(EventData, "OldConnectionHandle1"); //cleanup
                    if (!string.IsNullOrEmpty(conHandle1))
                    {
                        // The consultation line is notified while still registered, and it is
                        // removed even when it has no state.
                        CallLine lineOld1 = lineManager.GetCallLine(conHandle1);
                        if (lineOld1 != null)
                        {
                            if (lineOld1.State != null)
                                lineOld1.State.OnTransferAsDiconnect(EventData);
                        }
                        lineManager.RemoveLine(conHandle1);
                    }

                    if (conLine.State != null)
                        conLine.State.OnTransferAsDiconnect(EventData);
                    // Removing the primary line ends this instance's tracking of the transferred
                    // call.
                    lineManager.RemoveLine(conHandle);
                }
                else //transfer initiated by other - primary connection
                {
                    log.Debug("Transfer initiated by someone else");

                    ArrayList newParties = Utils.GetEventDataValues(EventData, "NewPartyConnectionHandle"); //check if atleast one of these lines are on this instance.
                    bool partyFound = false;
                    string myPartyHandle = null;
                    // The first new-party handle that contains myStation wins; for example,
                    // myStation "5001" picks "1234!5001!0". If no Monitor method has set
                    // myStation, Trim throws and the outer catch logs the exception.
                    foreach (string connectionHandle in newParties)
                    {
                        if (connectionHandle.Contains(this.myStation.Trim()))
                        {
                            myPartyHandle = connectionHandle;
                            partyFound = true;
                            log.Debug("We are a party in transfer");
                            break;
                        }
                    }

                    if (partyFound)
                    {
                        string oldCallID = Utils.GetEventDataValue(EventData, "OldCallID");
                        if (!string.IsNullOrEmpty(oldCallID))
                        {
                            string lineID = "";
                            // Keys are searched by substring, so OldCallID "1234" matches a key
                            // such as "1234!5001!0". The first match in dictionary enumeration
                            // order is used.
                            foreach (string lineIDtosearch in lineManager.CallLines.Keys)
                            {
                                if (lineIDtosearch.Contains(oldCallID.Trim()))
                                {
                                    lineID = lineIDtosearch;
                                    break;
                                }
                            }

                            // Removing the line and adding it again under myPartyHandle lets later
                            // events, which carry the new handle, find it. When no key matched,
                            // lineID is still the empty string here.
                            CallLine lineNew = lineManager.RemoveLine(lineID);
                            if (lineNew != null)
                            {
                                // Both the line and its state hold a handle, so both are updated
                                // before the line is registered again.
                                lineNew.ConnectionHandle = myPartyHandle;
                                if (lineNew.State != null)
                                    lineNew.State.ConnectionHandle = myPartyHandle;
                                // The line keeps its LineID across the re-keying; only the
                                // dictionary key and the stored handles change.
                                lineManager.AddCallLine(myPartyHandle, lineNew);
                                log.Debug("Calling lineNew.State.OnTransfer");
                                if (lineNew.State != null)
                                    lineNew.State.OnTransfer(EventData);
                            }
                            else
                            {
                                log.Debug("Call Id not found.  this means we have no call related to this.");
                                log.Debug("Check if this a transfer call receive and completed from other end.");
                                try
                                {
                                    // Fallback for a transferred call this station received: the
                                    // first new-party handle that already has a line gets
                                    // OnTransfer, and the search stops there.
                                    foreach (string connectionHandle in newParties)
                                    {
                                        CallLine transferedLine = lineManager.GetCallLine(connectionHandle);
                                        if (transferedLine != null)
                                        {
                                            log.Debug("This a transfer call receive and completed from other end");
                                            if (transferedLine.State != null)
                                                transferedLine.State.OnTransfer(EventData);
                                            break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                { }
                            }
                        }
                        else
                        {
                            log.Debug("Call Id not found.  this means we have no call related to this. just leave1");
                        }
                    }
                    else
                    {
                        log.Debug("we are not a party in this trasfer. this means this event is not relevant. just leave");
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }
        
        /// <summary>
        /// Ringing goes to the line registered under the event's handle. If there is none, it goes
        /// to the first line whose key shares the part before the first '!'.
        /// </summary>
        private void server_OnRinging(Array EventData)
        {
            log.Debug("server_OnRinging()");

            voiceEventManager.OnTSEvent("OnRinging", EventData);
            
            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)
                {
                    if (conLine.State != null)
                    {
                        conLine.State.OnRinging(EventData);
                    }
                }
                else
                {
                    // look at the cross ref id and find our line. if found, ringing is on this instance.
                    string crossRefID = EventData.GetValue(0, 1).ToString();
                    char[] delimiterChars = { '!' };
                    // For example, the handle "1234!5001!0" gives callID "1234", which matches a
                    // line key such as "1234!5002!0". RemoveEmptyEntries skips empty parts, so a
                    // leading '!' does not produce an empty call ID.
                    string[] crossRefIDarr = crossRefID.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    string callID = crossRefIDarr.ElementAt(0);
                    CallLine linetouse = null;
                    foreach (string lineIDtosearch in lineManager.CallLines.Keys)
                    {
                        char[] delimiterChars1 = { '!' };
                        string lineCallID = lineIDtosearch.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries).ElementAt(0);
                        if (lineCallID == callID.Trim().ToLower())
                        {
                            linetouse=lineManager.GetCallLine(lineIDtosearch);
                            break;
                        }
                    }
                    if (linetouse != null)
                    {
                        // we should also make sure that conLine.State is not null (i.e. when the event is not executed yet to create conLine.State)
                        if (linetouse.State == null)
                        {
                            log.Debug("conLine.State not created yet. Wait for 2 seconds");
                            // The sleep blocks the queue thread for 2 seconds, and every event
                            // queued behind this one waits as well.
                            System.Threading.Thread.Sleep(2000);
                        }
                        linetouse.State.OnRinging(EventData);
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }

        }
        /// <summary>
        /// When the line exists and has a state, that state handles the event. Otherwise Originated
        /// has arrived before CallInitiated, and the line and its state are built here with the
        /// same map lookup as in server_OnCallInitiated, consuming any map entry. The state's
        /// OnOriginated is not called here; server_OnCallInitiated later runs OnCallInitiated and
        /// then OnOriginated on this line.
        /// </summary>
        private void server_OnOriginated(Array EventData)
        {
            log.Debug("server_OnOriginated()");

            // Listeners are told first, whatever happens to the line afterwards.
            voiceEventManager.OnTSEvent("OnOriginated", EventData);
            bool onOriginatedExecuted = false;
            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)
                {
                    if (conLine.State != null)
                    {
                        onOriginatedExecuted = true;
                        conLine.State.OnOriginated(EventData);
                    }
                }

                if(!onOriginatedExecuted)
                {

                    log.Warn("Received Originated event before Initiated event");

                    // This branch also runs when the line exists but has no state. From here on,
                    // the line that AddCallLine returns is the one used.
                    CallLine lineNew = new CallLine(conHandle, true);
                    lineNew = lineManager.AddCallLine(conHandle, lineNew); //missing call initiated event on receiving side
                    lineNew.ConnectionHandle = conHandle;

                    /*race condition - Sometimes this even gets triggered before call initiated event  - then the context is 
                     *** not known by the call initiated event as the originated event would have already created the state
                     * So we will place this in both events. call initiate is the right place for creating new states.
                     */

                    lock (_transferConferenceLock)
                    {
                        // The transfer map is checked first, and a matched entry is removed so it
                        // cannot also set up a later line.
                        if (TransferDestinationConnectionHandles.Keys.Contains(conHandle)) //transfer init event
                        {
                            lineNew.State = new CallLineTransferInitDialingState(conHandle, lineNew.LineID, TransferDestinationConnectionHandles[conHandle], conHandle, voiceEventManager, this);
                            TransferDestinationConnectionHandles.Remove(conHandle);
                        }
                        else if (ConferenceDestinationConnectionHandles.Keys.Contains(conHandle)) //conference init event
                        {
                            lineNew.State = new CallLineConferenceInitDialingState(conHandle, lineNew.LineID, ConferenceDestinationConnectionHandles[conHandle], conHandle, voiceEventManager, this);
                            ConferenceDestinationConnectionHandles.Remove(conHandle);
                        }
                        else
                        {
                            lineNew.State = new CallLineDialingState(conHandle, lineNew.LineID, voiceEventManager, this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }

        }

        /// <summary>
        /// Creates the line for an incoming call with an incoming state, unless
        /// IncomingEventExecuted shows the setup was already done, by server_OnConnect calling this
        /// method earlier or by RecreateLine. In that case only a warning is logged and the
        /// existing state is kept.
        /// </summary>
        private void server_OnIncomingCall(Array EventData)
        {
            log.Debug("server_OnIncomingCall()");
            voiceEventManager.OnTSEvent("OnIncomingCall", EventData);
            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine lineNew = new CallLine(conHandle, true);
                // The flag check below depends on AddCallLine returning the line registered for
                // this handle, not always the newly built one.
                lineNew = lineManager.AddCallLine(conHandle, lineNew);
                
                if (!lineNew.IncomingEventExecuted) //adding to prevent race condition - in connect event
                {
                    // Set before the state is built, so the queued IncomingCall event for a call
                    // already set up through server_OnConnect takes the warning branch instead of
                    // replacing the state.
                    lineNew.IncomingEventExecuted = true; //setting here so that connect event will not use this as its is thread
                    lineNew.ConnectionHandle = conHandle;
                    lineNew.State = new CallLineIncomingState(conHandle, lineNew.LineID, voiceEventManager, this);
                    lineNew.State.OnIncomingCall(EventData);
                }
                else
                {
                    log.Warn("server_OnIncomingCall(). Incoming event was executed in connect event");
                }
            }

            catch (Exception ex)
            {
                log.Error("", ex);
            }

        }

        /// <summary>
        /// Retrieval from hold swaps the line's state. A conference on hold returns to a conference
        /// state with the same party list; any other state, or none, becomes a connected state. The
        /// new state then receives the event, and handles without a line only reach listeners.
        /// </summary>
        private void server_OnHoldReconnect(Array EventData)
        {
            log.Debug("server_OnHoldReconnect()");

            voiceEventManager.OnTSEvent("OnHoldReconnect", EventData);

            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)
                {
                    if (conLine.State != null)
                    {
                        // This is an exact type test, so only CallLineConferenceHoldState itself
                        // takes the conference branch.
                        if (conLine.State.GetType() == typeof(CallLineConferenceHoldState))
                        {
                            ArrayList parties = ((CallLineConferenceHoldState)conLine.State).Parties;
                            conLine.State = new CallLineConferenceState(conHandle, conLine.LineID, parties, voiceEventManager, this);
                            conLine.State.OnConferenceHoldReconnect(EventData);
                        }
                        else
                        {
                            conLine.State = new CallLineConnectedState(conHandle, conLine.LineID, voiceEventManager, this);
                            conLine.State.OnHoldReconnect(EventData);
                        }
                    }
                    else
                    {
                        conLine.State = new CallLineConnectedState(conHandle, conLine.LineID, voiceEventManager, this);
                        conLine.State.OnHoldReconnect(EventData);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /// <summary>
        /// Hold swaps the line's state the opposite way: a conference becomes a held conference
        /// that keeps the party list, and anything else becomes a plain hold state, which then
        /// receives the event.
        /// </summary>
        private void server_OnHold(Array EventData)
        {
            log.Debug("server_OnHold()");

            voiceEventManager.OnTSEvent("OnHold", EventData);

            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                //in a conference, lines does not change state from conference. hence we have to get conference parties from state and
                //has to be pass to conference hold state
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)
                {
                    if (conLine.State != null)
                    {
                        if (conLine.State.GetType() == typeof(CallLineConferenceState))
                        {
                            ArrayList parties = ((CallLineConferenceState)conLine.State).Parties;
                            conLine.State = new CallLineConferenceHoldState(conHandle, conLine.LineID, parties, voiceEventManager, this);
                            conLine.State.OnHold(EventData);
                        }
                        else
                        {
                            // Any other state, including one that is already on hold, is replaced
                            // by a fresh hold state.
                            conLine.State = new CallLineHoldState(conHandle, conLine.LineID, voiceEventManager, this);
                            conLine.State.OnHold(EventData);
                        }
                    }
                    else
                    {
                        conLine.State = new CallLineHoldState(conHandle, conLine.LineID, voiceEventManager, this);
                        conLine.State.OnHold(EventData);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /*in 'consultaion call' rule say that we cannot make a 'hold' call while user is in 'consul call'. So we will not have a
         conference state where both lines are in 'hold'. so there is no place to hold both the 'conferenced parties'. this need to 
         be track in line. (conHandle should store in a array list )*/
        private void server_OnDrop(Array EventData)
        {
            log.Debug("server_OnDrop()");

            voiceEventManager.OnTSEvent("OnDrop", EventData);
            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = null;
                int group = 0; //0 means no group, 1 = means conference group, 2 = conference hold group
                //find the line among conferenced and conference hold lines
                foreach (CallLine line in lineManager.CallLines.Values)
                {
                    // Skips the line that belongs to the dropped handle itself, so only the lines
                    // that list it as a party are considered.
                    if (conHandle != line.ConnectionHandle)
                    {
                        if (line.State != null)
                        {
                            if (line.State.GetType() == typeof(CallLineConferenceState))
                            {
                                CallLineConferenceState lineState = (CallLineConferenceState)line.State;
                                if (lineState.Parties.Contains(conHandle))
                                {
                                    conLine = line;
                                    group = 1;
                                    break;
                                }
                            }
                            else if (line.State.GetType() == typeof(CallLineConferenceHoldState))
                            {
                                CallLineConferenceHoldState lineState = (CallLineConferenceHoldState)line.State;
                                if (lineState.Parties.Contains(conHandle))
                                {
                                    conLine = line;
                                    group = 2;
                                    break;
                                }
                            }
                        }
                    }
                }
                if ((conLine != null) && (group != 0))
                {
                    if (group == 1)//perform conferenced line part
                    {
                        CallLineConferenceState lineState = (CallLineConferenceState)conLine.State;
                        // For example, Parties [A, B, C] minus B leaves 2, so the conference state
                        // stays and is notified. [A, B] minus B leaves 1, so the line falls back
                        // to a connected state on its own handle before it is notified.
                        lineState.Parties.Remove(conHandle);
                        if (lineState.Parties.Count > 1)
                        {
                            conLine.State.OnConferencePartyDropped(EventData);
                        }
                        else
                        {
                            conLine.State = new CallLineConnectedState(conLine.ConnectionHandle, conLine.LineID, voiceEventManager, this);
                            conLine.State.OnConferencePartyDropped(EventData);
                        }
                    }
                    else if (group == 2)//perform conferenced hold line part
                    {
                        CallLineConferenceHoldState lineState = (CallLineConferenceHoldState)conLine.State;
                        // The held variant works the same way but falls back to a plain hold state
                        // when one party or none remains.
                        lineState.Parties.Remove(conHandle);
                        if (lineState.Parties.Count > 1)
                        {
                            conLine.State.OnConferenceHoldPartyDropped(EventData);
                        }
                        else
                        {
                            conLine.State = new CallLineHoldState(conLine.ConnectionHandle, conLine.LineID, voiceEventManager, this);
                            conLine.State.OnConferenceHoldPartyDropped(EventData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /// <summary>
        /// A diversion away from a monitored line is handled like a disconnect: the state gets
        /// OnDisconnect and the line is removed. Unknown handles are only reported to listeners.
        /// </summary>
        private void server_OnDiverted(Array EventData)
        {
            log.Debug("server_OnDiverted()");
            voiceEventManager.OnTSEvent("OnDiverted", EventData);
            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)
                {
                    if (conLine.State != null)
                        conLine.State.OnDisconnect(EventData);
                    // The line is removed even when it has no state, so a later event for this
                    // handle finds nothing.
                    lineManager.RemoveLine(conHandle);
                }
            }

            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /// <summary>
        /// Ends a line. Its state is notified while the line is still registered, and the line is
        /// removed afterwards, even when it has no state.
        /// </summary>
        private void server_OnDisconnect(Array EventData)
        {
            log.Debug("server_OnDisconnect()");

            voiceEventManager.OnTSEvent("OnDisconnect", EventData);

            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)
                {
                    if (conLine.State != null)
                        conLine.State.OnDisconnect(EventData);
                    lineManager.RemoveLine(conHandle);
                }
            }

            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /// <summary>
        /// Handles a connect. A known handle gets a connected state. Otherwise the line is found
        /// through the part of the handle before the first '!' and moved to a matching
        /// remote-connected or conference state. If there is still no line and the device is a
        /// monitored station, the call is created as incoming and handled again.
        /// </summary>
        private void server_OnConnect(Array EventData, bool recursiveCall)
        {
            log.Debug("server_OnConnect():recursiveCall:"+recursiveCall.ToString());

            voiceEventManager.OnTSEvent("OnConnect", EventData);

            try
            {
                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null)
                {
                    // A known handle always gets a fresh connected state, whatever state it was in
                    // before, conference states included.
                    conLine.State = new CallLineConnectedState(conHandle, conLine.LineID, voiceEventManager, this);
                    conLine.State.OnConnect(EventData);
                }
                else
                {
                    //races condition - Transfer destination connect event receives before transfer initiate event
                    //if agent1 initiate transfer to agent2 in same skill, agent1 will hear dial tone before agent2 receive incoming call.
                    //hence the transfer destination event will be received before transfer initiate event.
                    //Workaround - find our line by the cross ref id and move it to the matching remote connected state
                    string crossRefID = EventData.GetValue(0, 1).ToString();
                    char[] delimiterChars = {'!' };
                    string[] crossRefIDarr = crossRefID.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    // The match works as in server_OnRinging: "1234!5002!0" finds a line keyed
                    // "1234!5001!0" through the shared "1234".
                    string callID = crossRefIDarr.ElementAt(0);
                    CallLine conLine1 = null;
                    foreach (string lineIDtosearch in lineManager.CallLines.Keys)
                    {
                        char[] delimiterChars1 = { '!' };
                        string lineCallID = lineIDtosearch.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries).ElementAt(0);
                        if (lineCallID == callID.Trim().ToLower())
                        {
                            conLine1 = lineManager.GetCallLine(lineIDtosearch);
                            break;
                        }
                    }

                    if(conLine1 != null)
                    {
                         if (conLine1.State != null)
                         {
                             if (conLine1.State.GetType() == typeof(CallLineTransferInitDialingState))
                             {
                                 CallLineTransferInitDialingState conLine1State = (CallLineTransferInitDialingState)conLine1.State;
                                 // Carries the source and destination handles over from the init
                                 // state, so the transfer state that follows still knows both
                                 // legs.
                                 conLine1.State = new CallLineTransferRemoteConnectedState(conLine1.ConnectionHandle, conLine1.LineID, conLine1State.SourceConnectionHandle, conLine1State.DestConnectionHandle, voiceEventManager, this);
                                 conLine1.State.OnConnect(EventData);
                             }
                             else if (conLine1.State.GetType() == typeof(CallLineConferenceInitDialingState))
                             {
                                 CallLineConferenceInitDialingState conLine1State = (CallLineConferenceInitDialingState)conLine1.State;
                                 // The conference counterpart of the transfer case: the handles
                                 // from the conference init state move into the remote-connected
                                 // conference state.
                                 conLine1.State = new CallLineConferenceRemoteConnectedState(conLine1.ConnectionHandle, conLine1.LineID, conLine1State.SourceConnectionHandle, conLine1State.DestConnectionHandle, voiceEventManager, this);
                                 conLine1.State.OnConnect(EventData);
                             }
                             else if (conLine1.State.GetType() == typeof(CallLineConferenceState))
                             {
                                 CallLineConferenceState conLine1State = (CallLineConferenceState)conLine1.State;
                                 // Rebuilt with the same Parties list, and notified through
                                 // OnRemoteConnectBlindConference rather than OnConnect.
                                 conLine1.State = new CallLineConferenceState(conLine1.ConnectionHandle, conLine1.LineID, conLine1State.Parties, voiceEventManager, this);
                                 conLine1.State.OnRemoteConnectBlindConference(EventData);
                             }
                             else
                             {
                                 // Any other state, and a line with no state below, becomes a
                                 // plain remote-connected state.
                                 conLine1.State = new CallLineRemoteConnectedState(conLine1.ConnectionHandle, conLine1.LineID, voiceEventManager, this);
                                 conLine1.State.OnConnect(EventData);
                             }
                         }
                         else
                         {
                             conLine1.State = new CallLineRemoteConnectedState(conLine1.ConnectionHandle, conLine1.LineID, voiceEventManager, this);
                             conLine1.State.OnConnect(EventData);
                         }
                    }
                    else
                    {
                        log.Debug("Connect event received before incoming. Possible acd auto answer");
                        bool isValidConnectionHandle = false;
                        // Only MonitorStation fills myStationList, so an instance that never
                        // called it always ends in the "not an event raised for my monitored
                        // device" log.
                        if(this.myStationList != null && this.myStationList.Count > 0)
                        {
                            string deviceUse = Utils.GetEventDataValue(EventData, "Device");
                            if(!string.IsNullOrWhiteSpace(deviceUse))
                            {
                                if (this.myStationList.Contains(deviceUse.Trim()))
                                    isValidConnectionHandle = true;
                            }
                        }

                        if(isValidConnectionHandle) //if this agent is from our monitor list. since sometimes we get connect event first.
                        {
                            log.Debug("Calling server_OnIncomingCall in server_OnConnect");
                            // The incoming handler registers the line, and the second pass with
                            // recursiveCall true then finds it by handle and gives it a connected
                            // state. Listeners therefore see OnIncomingCall and a second OnConnect
                            // for the same event data.
                            server_OnIncomingCall(EventData);
                            server_OnConnect(EventData, true); //trying to handle the incomingcall event for acd answer calls
                        }
                        else
                        {
                            log.Debug("This is not an event raised for my monitored device");
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /// <summary>
        /// Applies a completed conference. When the event's handle is a line here, the consultation
        /// line under OldConnectionHandle1 is removed and told through OnConferenceAsDiconnect, and
        /// the primary line gets a conference state with the new party list. Otherwise, as in
        /// server_OnTransfer, the instance finds its own new-party handle and re-keys or updates
        /// its line.
        /// </summary>
        private void server_OnConference(Array EventData)
        {
            log.Debug("server_OnConference()");

            voiceEventManager.OnTSEvent("OnConference", EventData);

            try
            {
                ArrayList connectedParties = Utils.GetEventDataValues(EventData, "NewPartyConnectionHandle"); //check conferenced other line. eg:  ccss;h47s;hccs;hca. hca is for conferenced party using hccs
                

                string conHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(conHandle);
                if (conLine != null) //this means there is an existing ocnnection [may be a consultation call after toggling 'Use consultation rule']
                {
                    string oldConnectionHandle = Utils.GetEventDataValue(EventData, "OldConnectionHandle1"); //cleanup
                    // Fetched before removal, so it can still be notified after the primary line
                    // has switched state.
                    CallLine lineOld = lineManager.GetCallLine(oldConnectionHandle);
                    lineManager.RemoveLine(oldConnectionHandle);
                    conLine.State = new CallLineConferenceState(conHandle, conLine.LineID, connectedParties, voiceEventManager, this);
                    // The primary line is switched and notified before the old line is told, so
                    // the old line's state runs after the conference state already exists.
                    conLine.State.OnConnect(EventData);
                    if (lineOld != null)
                    {
                        if (lineOld.State != null)
                            lineOld.State.OnConferenceAsDiconnect(EventData);
                    }
                    
                }
                else //this event triggered from other instance which the conference is initialized [but this instance has primary connection more]
                {

                    bool conHandleFound = false;
                    string conHandle1 = null;
                    foreach (string connectionHandle in connectedParties)
                    {
                        // Matches the same way as server_OnTransfer: the first handle that
                        // contains myStation wins, and a null myStation ends in the outer catch.
                        if (connectionHandle.Contains(this.myStation.Trim()))
                        {
                            conHandle1 = connectionHandle;
                            conHandleFound = true;
                            break;
                        }
                    }

                    if (conHandleFound) //get consultation call (check this instance has a active consultation call with the conferenced events)
                    {
                        bool relatedLineCreated = false;
                        string oldCallid = Utils.GetEventDataValue(EventData, "OldCallID");
                        if (!string.IsNullOrEmpty(oldCallid))
                        {
                            //Updates below will be common to both Blind and supervised
                            string lineID = "";
                            // The same substring search as in server_OnTransfer. A line found this
                            // way is moved to this instance's new-party handle and gets a
                            // conference state through OnRemoteConference.
                            foreach (string lineIDtosearch in lineManager.CallLines.Keys)
                            {
                                if (lineIDtosearch.Contains(oldCallid.Trim()))
                                {
                                    lineID = lineIDtosearch;
                                    break;
                                }
                            }
                            CallLine lineNew = lineManager.RemoveLine(lineID);
                            if (lineNew != null)
                            {
                                lineNew.ConnectionHandle = conHandle1;
                                if (lineNew.State != null)
                                    lineNew.State.ConnectionHandle = conHandle1;
                                lineManager.AddCallLine(conHandle1, lineNew);
                                lineNew.State = new CallLineConferenceState(conHandle1, lineNew.LineID, connectedParties, voiceEventManager, this);
                                lineNew.State.OnRemoteConference(EventData);
                            }
                            else
                            {
                                // Set when there is no old call ID, or no line for it. The line
                                // already registered under this instance's new-party handle, if
                                // any, is then conferenced through OnRemoteConferencedMe.
                                relatedLineCreated = true;
                            }

                        }
                        else
                        {
                            relatedLineCreated = true;
                        }

                        if (relatedLineCreated)
                        {
                            //update at the end of the incoming thread will be for thread for the blind transfer
                            CallLine lineNew1 = lineManager.GetCallLine(conHandle1);
                            if (lineNew1 != null)
                            {
                                lineNew1.State = new CallLineConferenceState(conHandle1, lineNew1.LineID, connectedParties, voiceEventManager, this);
                                lineNew1.State.OnRemoteConferencedMe(EventData);
                            }

                        }
                    }
                    else
                    {
                        //conference is for other party in a existing line. nothing to do here.
                    }
                }
            }

            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /// <summary>
        /// Builds the line for an outgoing or consultation call. A handle in the transfer map gets
        /// a transfer-init dialing state with the stored source handle, one in the conference map a
        /// conference-init dialing state, and any other a plain dialing state. Matched entries are
        /// removed, so each entry sets up one line. If Originated came first, the existing line's
        /// state, built now if missing, receives OnCallInitiated and then OnOriginated.
        /// </summary>
        private void server_OnCallInitiated(Array EventData)
        {
            log.Debug("server_OnCallInitiated()");
            voiceEventManager.OnTSEvent("OnCallInitiated", EventData);
            try
            {
                
                string connHandle = EventData.GetValue(0, 1).ToString();
                CallLine conLine = lineManager.GetCallLine(connHandle);
                if (conLine == null)
                {
                    CallLine lineNew = new CallLine(connHandle, true);
                    lineNew = lineManager.AddCallLine(connHandle, lineNew);
                    lineNew.ConnectionHandle = connHandle;
                        // The map lookups hold the lock, so they cannot interleave with an Init or
                        // Blind action that is still adding the entry for this handle.
                        lock (_transferConferenceLock)
                        {
                            if (TransferDestinationConnectionHandles.Keys.Contains(connHandle)) //transfer init event
                            {
                                lineNew.State = new CallLineTransferInitDialingState(connHandle, lineNew.LineID, TransferDestinationConnectionHandles[connHandle], connHandle, voiceEventManager, this);
                                TransferDestinationConnectionHandles.Remove(connHandle);
                            }
                            else if (ConferenceDestinationConnectionHandles.Keys.Contains(connHandle)) //conference init event
                            {
                                lineNew.State = new CallLineConferenceInitDialingState(connHandle, lineNew.LineID, ConferenceDestinationConnectionHandles[connHandle], connHandle, voiceEventManager, this);
                                ConferenceDestinationConnectionHandles.Remove(connHandle);
                            }
                            else
                            {
                                lineNew.State = new CallLineDialingState(connHandle, lineNew.LineID, voiceEventManager, this);
                            }
                        }
                        // The state's own OnCallInitiated runs only after the state has been
                        // chosen and any map entry consumed.
                        lineNew.State.OnCallInitiated(EventData);
                }
                else
                {
                    log.Warn("Received Originated event before Initiated event - processing in initiated event");
                   
                    if (conLine.State == null) //added to prevent race condition.[for Scenario - call originated event comes before call initiated event] - still sometime origianted event comes before initiated event 
                    {
                        log.Debug("server_OnCallInitiated():Line state is null");
                        lock (_transferConferenceLock)
                        {
                            /*race condition - Sometimes this even gets triggered before call initiated event  - then the context is 
                             * not known by the call initiated event as the originated event would have already created the state
                             * So we will place this in both events. call initiate is the right place for creating new states.
                             */
                            if (TransferDestinationConnectionHandles.Keys.Contains(connHandle)) //search the existing call as this is called from originated
                            {
                                conLine.State = new CallLineTransferInitDialingState(connHandle, conLine.LineID, TransferDestinationConnectionHandles[connHandle], connHandle, voiceEventManager, this);//this is bit confusing. This state is to indentify the connection in transfer process
                                TransferDestinationConnectionHandles.Remove(connHandle);
                            }
                            else if (ConferenceDestinationConnectionHandles.Keys.Contains(connHandle))
                            {
                                conLine.State = new CallLineConferenceInitDialingState(connHandle, conLine.LineID, ConferenceDestinationConnectionHandles[connHandle], connHandle, voiceEventManager, this);
                                ConferenceDestinationConnectionHandles.Remove(connHandle);
                            }
                            else
                            {
                                conLine.State = new CallLineDialingState(connHandle, conLine.LineID, voiceEventManager, this);
                            }
                        }
                    }
                    
                    // The two calls replay the events in their logical order on the state that
                    // server_OnOriginated prepared.
                    conLine.State.OnCallInitiated(EventData);
                    conLine.State.OnOriginated(EventData);
                    // Returning here skips the final "done" log line.
                    return;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            log.Debug("server_OnCallInitiated() done");

        }
        #region "Actions"

        /// <summary>
        /// Records the station as myStation and appends it to myStationList, which server_OnConnect
        /// uses to accept connect events that arrive before the incoming event. A queue thread
        /// starts here only once the list holds more than one station and no queue thread runs
        /// yet; the other Monitor methods likewise start one only when none runs. Every Monitor
        /// method sets myStation, so the last one called wins.
        /// </summary>
        public int MonitorStation(string station)
        {
            log.Debug("MonitorStation():" + station);
            myStation = station.Trim();
            // Added before the switch call and kept even if monitoring fails, and a repeated
            // station is added again.
            myStationList.Add(station.Trim());
            // Only a positive handle counts as success; ret is only logged.
            int handle = -1;
            int ret = server.MonitorDevice(station.Trim(), AXCIS_DEVICE_TYPE.STATION, out handle);
            log.Debug("MonitorStation() returned:"+ret);
            if (handle > 0)
            {
                // A single station leaves the count at 1, so no queue thread starts here. A second
                // successful station, count 2, starts one unless a thread is already running, for
                // example after SecurityLogin.
                if (myStationList.Count > 1 && !IsStarted)
                {
                    IsStarted = true;
                    evenqueueThread = new Thread(ProcessEventQueue);
                    evenqueueThread.Start();
                }
            }
            return handle;
        }

        /// <summary>
        /// Monitors a VDN. Unlike MonitorStation, the value is neither trimmed nor added to
        /// myStationList, and a queue thread starts on the first positive handle when none is
        /// running.
        /// </summary>
        public int MonitorVDN(string vdn)
        {
            log.Debug("MonitorVDN():" + vdn);
            myStation = vdn;
            int handle = -1;
            int ret = server.MonitorDevice(vdn, AXCIS_DEVICE_TYPE.VDN, out handle);
            log.Debug("MonitorVDN() returned:" + ret);
            if (handle > 0 && !IsStarted)
            {
                IsStarted = true;
                evenqueueThread = new Thread(ProcessEventQueue);
                evenqueueThread.Start();
            }
            return handle;
        }

        /// <summary>
        /// Monitors an announcement device with the same rules as MonitorVDN.
        /// </summary>
        public int MonitorAnnouncement(string vdn)
        {
            log.Debug("MonitorAnnouncement():" + vdn);
            myStation = vdn;
            int handle = -1;
            int ret = server.MonitorDevice(vdn, AXCIS_DEVICE_TYPE.ANNOUNCEMENT, out handle);
            log.Debug("MonitorAnnouncement() returned:" + ret);
            if (handle > 0 && !IsStarted)
            {
                IsStarted = true;
                evenqueueThread = new Thread(ProcessEventQueue);
                evenqueueThread.Start();
            }
            return handle;
        }

        /// <summary>
        /// Monitors an agent; the agent ID becomes myStation, which transfer and conference
        /// matching then search for in handles.
        /// </summary>
        public int MonitorAgent(string agent)
        {
            log.Debug("MonitorAgent():" + agent);
            myStation = agent;
            int handle = -1;
            int ret = server.MonitorDevice(agent, AXCIS_DEVICE_TYPE.AGENT, out handle);
            log.Debug("MonitorAgent() returned:" + ret);
            if (handle > 0 && !IsStarted)
            {
                IsStarted = true;
                evenqueueThread = new Thread(ProcessEventQueue);
                evenqueueThread.Start();
            }
            return handle;
        }

        /// <summary>
        /// Monitors a queue with the same start rule for the queue thread as MonitorVDN.
        /// </summary>
        public int MonitorQueue(string queue)
        {
            log.Debug("MonitorQueue():" + queue);
            myStation = queue;
            int handle = -1;
            int ret = server.MonitorDevice(queue, AXCIS_DEVICE_TYPE.QUEUE, out handle);
            log.Debug("MonitorQueue() returned:" + ret);
            if (handle > 0 && !IsStarted)
            {
                IsStarted = true;
                evenqueueThread = new Thread(ProcessEventQueue);
                evenqueueThread.Start();
            }
            return handle;
        }

        /// <summary>
        /// Monitors a trunk, in the same way as the other non-station Monitor methods.
        /// </summary>
        public int MonitorTrunk(string trunk)
        {
            log.Debug("MonitorTrunk():" + trunk);
            myStation = trunk;
            int handle = -1;
            int ret = server.MonitorDevice(trunk, AXCIS_DEVICE_TYPE.TRUNK, out handle);
            log.Debug("MonitorTrunk() returned:" + ret);
            if (handle > 0 && !IsStarted)
            {
                IsStarted = true;
                evenqueueThread = new Thread(ProcessEventQueue);
                evenqueueThread.Start();
            }
            return handle;
        }

        /// <summary>
        /// Releases a monitor by its handle and returns the switch's result. myStation,
        /// myStationList and the threads are left unchanged.
        /// </summary>
        public int UnMonitorStation(int handle)
        {
            log.Debug("UnMonitorStation()");
            
            int retv=server.UnMonitorDevice(handle);
            log.Debug("UnMonitorDevice return:" + retv);
            return retv;
        }
        /// <summary>
        /// Set by SecurityLogin from its arguments.
        /// </summary>
        string user = null;
        string pwd = null;
        string link = null;
        /// <summary>
        /// Optionally lists the available servers first, logs out any existing session, logs in,
        /// and on success starts a new event-queue thread and a keep-alive thread. The logout sets
        /// IsStarted to false. Any older threads end on their next loop check, as they are no
        /// longer the current ones, and the new ones are started after IsStarted is set true again.
        /// </summary>
        public int SecurityLogin(string user, string pwd, string link)
        {
            try
            {
                // When the flag is "1", the available server list is fetched and logged first. The
                // result is discarded and any failure ignored.
                string flag = System.Configuration.ConfigurationManager.AppSettings["GetTServersEnabled"];
                if (flag == "1")
                {
                    GetTServers();
                }
            }
            catch (Exception ex) { }

            log.Debug("SecurityLogin()");
            this.user = user;
            this.pwd = pwd;
            this.link = link;
            try
            {
                 // The logout runs even for a first login. A failing logout is logged and the
                 // login goes ahead.
                 if(server != null)
                    SecurityLogout(link);
            }
            catch(Exception ex)
            {
                log.Error("Exception while calling reInitiateTServer", ex);
            }
            
            int retv = server.SecurityLogin(user, pwd, link);
            log.Debug("SecurityLogin return:" + retv);
            if (retv != 0)
            {
                // Only the user and link are written to the log on failure; the password is not.
                log.Debug("SecurityLogin failed");
                log.Debug("user:" + user);
                log.Debug("link:" + link);
            }
            else
            {
                try
                {
                    // A failure here is ignored, so it cannot stop the threads below from
                    // starting.
                    Utils.PrintSocketData("");
                }
                catch(Exception ex)
                {

                }
                // The new threads replace any earlier ones, so one ProcessEventQueue loop drains
                // the queue.
                IsStarted = true;
                evenqueueThread = new Thread(ProcessEventQueue);
                evenqueueThread.Start();

                // A keep-alive thread starts on every successful login. Whether it loops depends
                // on the AESKeepAliveEnabled and AESKeepAliveTime settings.
                keepAliveThread = new Thread(sendKeepAlive);
                keepAliveThread.Start();
            }
            return retv;
        }

        /// <summary>
        /// Clears IsStarted before the switch call, so both loops stop at their next check even if
        /// the logout fails or throws.
        /// </summary>
        public int SecurityLogout(string link)
        {
            log.Debug("SecurityLogout()");
            IsStarted = false;
            int retv = server.SecurityLogout(link);
            log.Debug("SecurityLogout return:" + retv);
            return retv;
        }

        #region "Agent Controls"
        /// <summary>
        /// Forwards the agent login and returns the switch's result. The password is passed on but
        /// not logged.
        /// </summary>
        public int AgentLogin(string agentID, string password, string device,string queue)
        {
            log.Debug("AgentLogin():" + agentID + "," + device);
            int retv = server.AgentLogin(agentID, password, device, queue);
            log.Debug("AgentLogin(): return : " + retv);
            return retv;
        }

        /// <summary>
        /// Forwards the agent logout with its reason code; the result is logged and returned.
        /// </summary>
        public int AgentLogout(string agentID, string device,string queue, int reasonCode)
        {
            log.Debug("AgentLogout():" + agentID + "," + device);
            int retv = server.AgentLogout(agentID, device, queue, reasonCode);
            log.Debug("AgentLogout return:" + retv);
            return retv;
        }
        #endregion

        #region "Call Controls"
        /// <summary>
        /// Asks the switch to answer. The line's state changes only when the Connect event comes
        /// through the queue, and -1 means an exception, not a switch code.
        /// </summary>
        public int AnswerCall(string connectionHandle)
        {
            log.Debug("AnswerCall():" + connectionHandle);
            try
            {
                int ret = server.Answer(connectionHandle);
                log.Debug("Answer return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Forwards to the switch's DisconnectCall with user-to-user data; the line is removed
        /// later by the Disconnect event.
        /// </summary>
        public int DisconnetCall(string connectionHandle, string uui)
        {
            log.Debug("DisconnetCall():" + connectionHandle);
            try
            {
                int ret = server.DisconnectCall(connectionHandle,uui);
                log.Debug("DisconnectCall return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Forwards to the switch's DisconnectStation instead of DisconnectCall; otherwise it
        /// behaves like DisconnetCall.
        /// </summary>
        public int DisconnetStation(string connectionHandle, string uui)
        {
            log.Debug("DisconnetStation():" + connectionHandle);
            try
            {
                int ret = server.DisconnectStation(connectionHandle,uui);
                log.Debug("DisconnectStation return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Requests hold. The line moves to a hold state only when the Hold event is processed.
        /// </summary>
        public int HoldCall(string connectionHandle)
        {
            log.Debug("HoldCall():" + connectionHandle);
            try
            {
                int ret = server.Hold(connectionHandle);
                log.Debug("Hold return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Requests retrieval from hold; server_OnHoldReconnect switches the state when the event
        /// arrives.
        /// </summary>
        public int HoldReconnect(string connectionHandle)
        {
            log.Debug("HoldReconnect():" + connectionHandle);
            try
            {
                int ret = server.HoldReconnect(connectionHandle);
                log.Debug("HoldReconnect return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Places a call. The new connection handle from the switch is discarded, because the line
        /// is created later from the CallInitiated event.
        /// </summary>
        public int MakeCall(string number, string from, string uui)
        {
            log.Debug("MakeCall():" + number);
            if (!string.IsNullOrWhiteSpace(number))
            {
                // For example, a 251-character number returns -1 without contacting the switch.
                // Null or whitespace numbers skip the check and go to the switch.
                if (number.Length > 250)
                {
                    log.Debug("MakeCall number length exceeded."+ number.Length);
                    return -1;
                }
            }
            try
            {
                string connHandle;
                int ret = server.MakeCall(number, out connHandle, uui, from);
                log.Debug("MakeCall return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Starts a consultation for transfer and, on success, records the destination handle
        /// against the source handle, so the destination's initiated event gets a transfer-init
        /// dialing state.
        /// </summary>
        public int TransferInit(string connectionHandle, string Dest, string uui)
        {
            log.Debug("TransferInit():" + connectionHandle);
            if (!string.IsNullOrWhiteSpace(Dest))
            {
                if (Dest.Length > 250)
                {
                    log.Debug("TransferInit number length exceeded." + Dest.Length);
                    return -1;
                }
            }
            try
            {
             
                lock(_transferConferenceLock)
                {
                    string destConnHandle;
                    int ret = server.TransferInit(connectionHandle, Dest, out destConnHandle, uui);
                    if (ret == 0)
                    {
                        // A destination handle already in the map makes Add throw, and the method
                        // then returns -1 from the catch below.
                        TransferDestinationConnectionHandles.Add(destConnHandle, connectionHandle);
                        log.Debug("TransferInit():TransferDestinationConnectionHandles:" + destConnHandle + ":" + connectionHandle);
                    }
                    else
                        log.Debug("TransferInit() Failed:" + ret);
                    
                    return ret;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Cancels by disconnecting the destination leg with an empty uui; connectionHandle is only
        /// logged.
        /// </summary>
        public int TransferCancel(string connectionHandle, string destConnectionHandle)
        {
            log.Debug("TransferCancel():" + connectionHandle);
            try
            {
                log.Debug("Calling DisconnectStation:"+destConnectionHandle);
                return server.DisconnectStation(destConnectionHandle, "");
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// The transferred handle the switch returns is discarded; the lines change when the
        /// Transfer event arrives.
        /// </summary>
        public int TransferComplete(string connectionHandle, string destConnectionHandle)
        {
            log.Debug("TransferComplete():" + connectionHandle);
            try
            {
                string transferedConnectionHandle;
                int ret = server.TransferComplete(connectionHandle, destConnectionHandle, out transferedConnectionHandle);
                log.Debug("TransferComplete return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Same length limit, locking and map recording as TransferInit.
        /// </summary>
        public int TransferBlind(string connectionHandle, string destination,string uui)
        {
            log.Debug("TransferBlind():" + connectionHandle);
            if (!string.IsNullOrWhiteSpace(destination))
            {
                if (destination.Length > 250)
                {
                    log.Debug("TransferBlind number length exceeded." + destination.Length);
                    return -1;
                }
            }
            try
            {
                lock (_transferConferenceLock)
                {
                    string destConnHandle;

                    int ret = server.TransferBlind(connectionHandle, destination, out destConnHandle, uui); //TransferBlind is doing - supervised conference and transfer
                    if (ret == 0) //if success - destconnectionhandle is the consultion call to be returned
                    {
                        try
                        {
                            string[] consultiationConnIDArr = destConnHandle.Split('!');
                            if (consultiationConnIDArr.Length > 2)
                            {
                                // For example, "1234!0!0" becomes "1234!5001!0" when myStation is
                                // "5001", so the recorded key names the monitored station. Handles
                                // with fewer than three parts, or a middle part other than "0",
                                // are kept as returned.
                                if (consultiationConnIDArr[1] == "0")
                                {
                                    destConnHandle = consultiationConnIDArr[0].Trim() + "!" + myStation.Trim() + "!0";
                                }
                            }
                        }
                        catch (Exception ex) { }
                        // The map is only updated after a result of 0, as in TransferInit.
                        TransferDestinationConnectionHandles.Add(destConnHandle, connectionHandle);
                        log.Debug("TransferBlind():TransferDestinationConnectionHandles:" + destConnHandle + ":" + connectionHandle);
                    }
                    else
                        log.Debug("TransferBlind() Failed:" + ret);

                    return ret;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Starts a consultation for a conference and, on success, records the destination in the
        /// conference map, so its initiated event gets a conference-init dialing state.
        /// </summary>
        public int ConferenceInit(string connectionHandle, string destination, string uui)
        {
            log.Debug("ConferenceInit():" + connectionHandle);
            if (!string.IsNullOrWhiteSpace(destination))
            {
                if (destination.Length > 250)
                {
                    log.Debug("ConferenceInit number length exceeded." + destination.Length);
                    return -1;
                }
            }
            try
            {
                
                lock (_transferConferenceLock)
                {
                    string destConnHandle;
                    int ret = server.ConferenceInit(connectionHandle, destination, out destConnHandle, uui);
                        if(ret==0)
                            ConferenceDestinationConnectionHandles.Add(destConnHandle, connectionHandle);
                    log.Debug("ConferenceInit return:" + ret);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Cancels through the switch's ConferenceCancel rather than a station disconnect as in
        /// TransferCancel.
        /// </summary>
        public int ConferenceCancel(string connectionHandle, string destConnectionHandle)
        {
            log.Debug("ConferenceCancel():" + connectionHandle);
            try
            {
                int ret = server.ConferenceCancel(connectionHandle, destConnectionHandle);
                log.Debug("ConferenceCancel return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// The conference handle the switch returns is discarded; the Conference event drives the
        /// line changes.
        /// </summary>
        public int ConferenceComplete(string connectionHandle, string destConnectionHandle)
        {
            log.Debug("ConferenceComplete():" + connectionHandle);
            try
            {
                string confConnectionHandle;
                int ret = server.ConferenceComplete(connectionHandle, destConnectionHandle, out confConnectionHandle);
                log.Debug("ConferenceComplete return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }

        /// <summary>
        /// Same length limit, locking and map recording as ConferenceInit, through the switch's
        /// ConferenceBlind.
        /// </summary>
        public int ConferenceBlind(string connectionHandle, string dest, string uui)
        {
            log.Debug("ConferenceBlind():" + connectionHandle);
            if (!string.IsNullOrWhiteSpace(dest))
            {
                if (dest.Length > 250)
                {
                    log.Debug("ConferenceBlind number length exceeded." + dest.Length);
                    return -1;
                }
            }
            try
            {
                lock (_transferConferenceLock)
                {
                    string destConnHandle;
                    int ret = server.ConferenceBlind(connectionHandle, dest, out destConnHandle, uui);
                    if(ret==0)
                    {
                        ConferenceDestinationConnectionHandles.Add(destConnHandle, connectionHandle);
                    }
                    log.Debug("ConferenceBlind return:" + ret);
                    return ret;
                }

            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }
        #endregion

        #region "Agent Info"
        /// <summary>
        /// Returns the last out value of GetDeviceInfo for the device. The result code is only
        /// logged, so a failed lookup still returns whatever that value holds; null only follows an
        /// exception.
        /// </summary>
        public string GetAgentID(string deviceID)
        {
            log.Debug("GetAgentID():" + deviceID);
            try
            {
                string agentID = "";
                AXS_INPROCLib.AXCIS_DEVICE_CLASS devClass;
                AXS_INPROCLib.AXCIS_DEVICE_TYPE devType;
                AXS_INPROCLib.AXCIS_EXTENSION_CLASS deviceExtnClass;
                AXS_INPROCLib.AXCIS_EXTENSION_CLASS agentExtnClass;
                int ret = server.GetDeviceInfo(deviceID, out devType, out devClass, out deviceExtnClass, out agentExtnClass, out agentID);
                log.Debug("GetAgentID->GetDeviceInfo return:" + ret);
                return agentID;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return null;
        }

        /// <summary>
        /// The same GetDeviceInfo call with the agent ID as the query, returning the same last out
        /// value as the device ID.
        /// </summary>
        public string GetDeviceID(string agentId)
        {
            log.Debug("GetDeviceID():" + agentId);
            try
            {
                string devID = "";
                AXS_INPROCLib.AXCIS_DEVICE_CLASS devClass;
                AXS_INPROCLib.AXCIS_DEVICE_TYPE devType;
                AXS_INPROCLib.AXCIS_EXTENSION_CLASS deviceExtnClass;
                AXS_INPROCLib.AXCIS_EXTENSION_CLASS agentExtnClass;
                int ret = server.GetDeviceInfo(agentId, out devType, out devClass, out deviceExtnClass, out agentExtnClass, out devID);
                log.Debug("GetDeviceID->GetDeviceInfo return:" + ret);
                return devID;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the logged-on count whatever the result code is. An exception returns 0, the
        /// same as no staffed agents.
        /// </summary>
        public int GetNumberOfStaffedAgents(string skillID)
        {
            log.Debug("GetNumberOfStaffedAgents():" + skillID);
            try
            {
                int avlAgentCount, CIQ;
                int logonAgentCount=0;
                int ret = server.GetQueueStatus(skillID, out avlAgentCount, out CIQ, out logonAgentCount);
                log.Debug("GetNumberOfStaffedAgents->GetQueueStatus return:" + ret);
                return logonAgentCount;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return 0;
        }

        /// <summary>
        /// A model is returned only when the switch returns 0. Failure and exceptions both give
        /// null.
        /// </summary>
        public QueueStatusModel GetQueueStatus(string queueID)
        {
            try
            {
                int avlAgentCount, CIQ;
                int logonAgentCount = 0;
                int ret = server.GetQueueStatus(queueID, out avlAgentCount, out CIQ, out logonAgentCount);
                if (ret == 0)
                {
                    QueueStatusModel status = new QueueStatusModel() { AvailableAgentCount = avlAgentCount, CIQ = CIQ, QueueID = queueID, StaffedAgentCount = logonAgentCount };
                    return status;
                }
              
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return null;
        }

        /// <summary>
        /// devID is only logged; agentID fills both of the first two arguments, and the result code
        /// is ignored. An agent who is not logged out and whose talk state is neither unknown nor
        /// talking, for example one in AUX, counts as idle.
        /// </summary>
        public bool IsAgentIdle(string agentID,string devID)
        {
            log.Debug("IsAgentIdle():" + agentID + "," + devID);
            try
            {
                AXS_INPROCLib.AXCIS_AGENT_STATE agentState;

                AXS_INPROCLib.AXCIS_TALK_STATE talkState;

                int reasonCode;
                server.GetAgentState(agentID, agentID, "", out agentState, out talkState, out reasonCode);
                if ((agentState != AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_LOGOUT) &&
                    (talkState != AXS_INPROCLib.AXCIS_TALK_STATE.AXS_UNKNOWN) &&
                    (talkState != AXS_INPROCLib.AXCIS_TALK_STATE.AXS_TALKING))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return false;
        }
        /// <summary>
        /// While the agent is talking, a pending change to AUX is requested instead of an immediate
        /// one. The GetAgentState result is only logged, and -1 follows an exception.
        /// </summary>
        public int ChangeStateToAUX(string agentID, string devID, string queue, int reasonCode)
        {
            log.Debug("ChangeStateToAUX():" + agentID);
            AXS_INPROCLib.AXCIS_AGENT_STATE agentState;

            AXS_INPROCLib.AXCIS_TALK_STATE talkState;
            int retReasonCode;

            try
            {
                int ret = server.GetAgentState(agentID, agentID, queue, out agentState, out talkState, out retReasonCode);
                log.Debug("ChangeStateToAUX->GetAgentState return:" + ret);
                if (talkState == AXS_INPROCLib.AXCIS_TALK_STATE.AXS_TALKING)
                {
                    log.Debug("ChangeStateToAUX():SetAgentStatePending:");
                    ret = server.SetAgentStatePending(agentID, AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_AUX_WORK, devID, queue, reasonCode);
                    log.Debug("ChangeStateToAUX->SetAgentStatePending return:" + ret);
                    return ret;
                }
                else
                {
                    log.Debug("ChangeStateToAUX():SetAgentState:");
                    ret = server.SetAgentState(agentID, AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_AUX_WORK, devID, queue, reasonCode);
                    log.Debug("ChangeStateToAUX->SetAgentState return:" + ret);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return -1;
        }

        /// <summary>
        /// While the agent is talking, the change is refused with -2 and nothing is sent; otherwise
        /// the agent is set available at once.
        /// </summary>
        public int ChangeStateToAutoIn(string agentID, string devID, string queue, int reasonCode)
        {
            log.Debug("ChangeStateToAutoIn():" + agentID);
            AXS_INPROCLib.AXCIS_AGENT_STATE agentState;

            AXS_INPROCLib.AXCIS_TALK_STATE talkState;
            int retReasonCode;

            try
            {
                int ret = server.GetAgentState(agentID, agentID, queue, out agentState, out talkState, out retReasonCode);
                log.Debug("ChangeStateToAutoIn->GetAgentState return:" + ret);
                if (talkState != AXS_INPROCLib.AXCIS_TALK_STATE.AXS_TALKING)
                {
                    log.Debug("ChangeStateToAutoIn():SetAgentState:");
                    ret = server.SetAgentState(agentID, AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_AVAILABLE, devID, queue, reasonCode);
                    log.Debug("ChangeStateToAutoIn->SetAgentState return:" + ret);
                    return ret;
                }
                else
                {
                    log.Debug("ChangeStateToAutoIn():Agent is on a call. Cannot change status");
                    return -2;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return -1;
        }

        /// <summary>
        /// Uses the same talking check and -2 refusal as ChangeStateToAutoIn, setting manual-in
        /// instead.
        /// </summary>
        public int ChangeStateToManualIn(string agentID, string devID, string queue, int reasonCode)
        {
            log.Debug("ChangeStateToManualIn():" + agentID);
            AXS_INPROCLib.AXCIS_AGENT_STATE agentState;

            AXS_INPROCLib.AXCIS_TALK_STATE talkState;
            int retReasonCode;

            try
            {
                int ret = server.GetAgentState(agentID, agentID, queue, out agentState, out talkState, out retReasonCode);
                log.Debug("ChangeStateToManualIn->GetAgentState return:" + ret);
                if (talkState != AXS_INPROCLib.AXCIS_TALK_STATE.AXS_TALKING)
                {
                    log.Debug("ChangeStateToManualIn():SetAgentState:");
                    ret = server.SetAgentState(agentID, AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_MANUAL_IN, devID, queue, reasonCode);
                    log.Debug("ChangeStateToManualIn->SetAgentState return:" + ret);
                    return ret;
                }
                else
                {
                    log.Debug("ChangeStateToManualIn():Agent is on a call. Cannot change status");
                    return -2;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return -1;
        }

        /// <summary>
        /// Follows the AUX pattern: pending after-call work while talking, immediate otherwise.
        /// </summary>
        public int ChangeStateToACW(string agentID, string devID, string queue, int reasonCode)
        {
            log.Debug("ChangeStateToACW():" + agentID);
            AXS_INPROCLib.AXCIS_AGENT_STATE agentState;

            AXS_INPROCLib.AXCIS_TALK_STATE talkState;
            int retReasonCode;

            try
            {
                int ret = server.GetAgentState(agentID, agentID, queue, out agentState, out talkState, out retReasonCode);
                log.Debug("ChangeStateToACW->GetAgentState return:" + ret);
                if (talkState == AXS_INPROCLib.AXCIS_TALK_STATE.AXS_TALKING)
                {
                    log.Debug("ChangeStateToACW():SetAgentStatePending:");
                    ret = server.SetAgentStatePending(agentID, AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_AFTER_CALL_WORK, devID, queue, reasonCode);
                    log.Debug("ChangeStateToACW->SetAgentStatePending return:" + ret);
                    return ret;
                }
                else
                {
                    log.Debug("ChangeStateToACW():SetAgentState:");
                    ret = server.SetAgentState(agentID, AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_AFTER_CALL_WORK, devID, queue, reasonCode);
                    log.Debug("ChangeStateToACW->SetAgentState return:" + ret);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return -1;
        }
        /// <summary>
        /// Builds "&lt;agent state&gt; - &lt;detail&gt;" from the enum names with their first four
        /// characters removed. The detail is the reason code in AUX, otherwise the talk state; for
        /// example, AXS_TALKING becomes "TALKING". An exception returns "".
        /// </summary>
        public string GetAgentState(string agentID, string devID, string queue)
        {
            string ret = "";
            try
            {
                AXS_INPROCLib.AXCIS_AGENT_STATE agentState;
                AXS_INPROCLib.AXCIS_TALK_STATE talkState;
                int retReasonCode;

                server.GetAgentState(agentID, agentID, queue, out agentState, out talkState, out retReasonCode);
                if (agentState == AXS_INPROCLib.AXCIS_AGENT_STATE.AXCIS_AG_AUX_WORK)
                {
                    ret = agentState.ToString().Substring(4)+" - "+retReasonCode.ToString();
                }
                else
                {
                    ret = agentState.ToString().Substring(4) + " - " + talkState.ToString().Substring(4);    
                }
                 
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return ret;
        }
        /// <summary>
        /// Like GetAgentState, but returns the parts separately with the switch's ReturnCode. An
        /// exception returns null.
        /// </summary>
        public AgentStatusModel GetAgentStateFull(string agentID, string devID, string queue)
        {

            try
            {
                AXS_INPROCLib.AXCIS_AGENT_STATE agentState;
                AXS_INPROCLib.AXCIS_TALK_STATE talkState;
                int reasonCode;

                int ret = server.GetAgentState(agentID, agentID, queue, out agentState, out talkState, out reasonCode);
                AgentStatusModel agentStatus = new AgentStatusModel() { AgentID=agentID, DeviceID=devID, AgentStatus= agentState.ToString().Substring(4), ReasonCode=reasonCode, TalkStatus= talkState.ToString().Substring(4), ReturnCode= ret };
                
                
                return agentStatus;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return null;
        }
        #endregion

    
        /// <summary>
        /// Returns the extension only when the switch returns 0, otherwise "".
        /// </summary>
        public string GetDeviceName(string deviceID)
        {
            log.Debug("GetDeviceName():" + deviceID);
            try
            {
                AXS_INPROCLib.AXCIS_DEVICE_TYPE devType;
                string extension;
                int ret = server.GetDeviceName(deviceID, out devType, out extension);
                if (ret == 0)
                    return extension;
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
            return "";
        }

        /// <summary>
        /// Fills the caller's ref variables from the switch's out values. An exception is only
        /// logged, so the caller gets no error signal.
        /// </summary>
        public void SnapShotDevice(string deviceNum, ref int callCount, ref object connections, ref object connectionData)
        {
            log.Debug("SnapShotDevice()");
            try
            {
                server.SnapShotDevice(deviceNum, out callCount, out connections, out connectionData);
            }
            catch (Exception ex)
            {
                log.Error("", ex);
            }
        }

        /// <summary>
        /// Forwards the tones unchanged; -1 means an exception.
        /// </summary>
        public int SendDTMF(string connectionHandle, string dtmf)
        {
            log.Debug("SendDTMF():" + connectionHandle);
            try
            {
                return server.SendDTMF(connectionHandle, dtmf);
            }
            catch (Exception ex)
            {
                log.Error("", ex);
                return -1;
            }
        }


        /// <summary>
        /// Returns each element's text, in switch order. Any failure, including an out value that
        /// is not an Array, returns null.
        /// </summary>
        public List<string> GetTServers()
        {
            log.Debug("GetTServers");
            try
            {
                object tserversobj;
                server.GetTServers(out tserversobj);
                
                List<string> tserversList = new List<string>();
                System.Array arrtserverslist = (System.Array)tserversobj;
                foreach (object tserver in arrtserverslist)
                {
                    tserversList.Add(tserver.ToString());
                    log.Debug("GetTServers:"+tserver.ToString());
                }
                return tserversList;
            }
            catch (Exception)
            {
                log.Error("Exception in GetTServers");
                return null;
            }
        }


        /// <summary>
        /// The as cast yields null when the switch is TServerDummy, so the call throws and -1 is
        /// returned.
        /// </summary>
        public int RecordSIPCall(string filename)
        {
            log.Debug("RecordSIPCall():" + filename);
            try
            {
                return (server as TServerSIP).RecordSIPCall(filename);
                
            }
            catch (Exception ex)
            {
                log.Error("Exception in RecordSIPCall", ex);
                return -1;
            }
        }

        /// <summary>
        /// Forwards the deflection; its result is logged and returned.
        /// </summary>
        public int DeflectCall(string connectionHandle, string number)
        {
            log.Debug("DeflectCall():" + connectionHandle+","+number);
            try
            {
                int ret = server.DeflectCall(connectionHandle, number);
                log.Debug("DeflectCall return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("Exception in DeflectCall", ex);
                return -1;
            }
        }

        /// <summary>
        /// true requests active participation and false silent participation. The new handle is
        /// discarded, and the line changes come from the events that follow.
        /// </summary>
        public int SingleStepConference(string connectionHandle, string number, bool active)
        {
            log.Debug("SingleStepConference():" + connectionHandle+","+number+","+active);
            try
            {
                string newConnectionHandle;
                int ret = server.SingleStepConference(connectionHandle, number, (active==true) ? AXCIS_PARTICIPATION_TYPE.AXCIS_PT_ACTIVE :AXCIS_PARTICIPATION_TYPE.AXCIS_PT_SILENT          , 0, out newConnectionHandle);
                log.Debug("SingleStepConference return:" + ret);
                return ret;
            }
            catch (Exception ex)
            {
                log.Error("Exception in SingleStepConference", ex);
                return -1;
            }
        }
        
        /// <summary>
        /// Calls the switch once per target. A failed target is logged and skipped, so the result
        /// list can be shorter than the input and its positions need not line up. A null list
        /// returns null from the outer catch.
        /// </summary>
        public List<int> SelectiveListeningHold(string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            log.Debug("SelectiveListeningHold():" + muteConnectionHandle);
            try
            {
                List<int> retv = new List<int>();

                foreach (string muteToConnectionHandle in muteToConnectionHandles)
                {
                    try
                    {
                        log.Debug("SelectiveListeningHold():muteToConnectionHandle =" + muteToConnectionHandle+", muteConnectionHandle= "+muteConnectionHandle);
                        int ret = server.SelectiveListeningHold(muteToConnectionHandle, 0, muteConnectionHandle);                        log.Debug("SelectiveListeningHold():muteToConnectionHandle =" + muteToConnectionHandle+ ", muteConnectionHandle= " + muteConnectionHandle+": return:"+ret);
                        retv.Add(ret);
                    }
                    catch(Exception ex)
                    {
                        log.Error("Exception in SelectiveListeningHold: muteToConnectionHandle=" + muteToConnectionHandle, ex);
                    }
                }
                return retv;
                
            }
            catch (Exception ex)
            {
                log.Error("Exception1 in SelectiveListeningHold", ex);
                return null;
            }
        }
        /// <summary>
        /// The reverse of SelectiveListeningHold, with the same per-target handling and results.
        /// </summary>
        public List<int> SelectiveListeningReconnect(string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            log.Debug("SelectiveListeningReconnect():" + muteConnectionHandle);
            try
            {
                List<int> retv = new List<int>();
                foreach (string muteToConnectionHandle in muteToConnectionHandles)
                {
                    try
                    {
                        log.Debug("SelectiveListeningReconnect():muteToConnectionHandle =" + muteToConnectionHandle + ", muteConnectionHandle= " + muteConnectionHandle);
                        int ret = server.SelectiveListeningReconnect(muteToConnectionHandle, 0, muteConnectionHandle); log.Debug("SelectiveListeningReconnect():muteToConnectionHandle =" + muteToConnectionHandle + ", muteConnectionHandle= " + muteConnectionHandle + ": return:" + ret);
                        retv.Add(ret);
                    }
                    catch(Exception ex)
                    {
                        log.Error("Exception in SelectiveListeningReconnect: muteToConnectionHandle=" + muteToConnectionHandle, ex);
                    }
                }
                return retv;
            }
            catch (Exception ex)
            {
                log.Error("Exception1 in SelectiveListeningReconnect", ex);
                return null;
            }
        }
        /// <summary>
        /// An existing line returns only its LineID. Otherwise a line is built with the state named
        /// by the second argument ("incoming", "connected", "hold" or "outgoing"; any other value
        /// assigns no state) and "LineID,UCID" is returned. IncomingEventExecuted is set, so a
        /// later queued IncomingCall event for this handle keeps the rebuilt state.
        /// </summary>
        public string RecreateLine(string connectionHandle, string state) 
        {
            log.Debug("RecreateLine()");
            try
            {
                CallLine conLine = lineManager.GetCallLine(connectionHandle);
                if (conLine != null)
                {
                    return conLine.LineID;
                }
                else
                {
                    //creating call and line
                    conLine = new CallLine(connectionHandle, true);
                    conLine = lineManager.AddCallLine(connectionHandle, conLine);
                    conLine.IncomingEventExecuted = true; //setting here so that connect event will not use this as its is thread
                    conLine.ConnectionHandle = connectionHandle;
                    if (state == "incoming")
                        conLine.State = new CallLineIncomingState(connectionHandle, conLine.LineID, voiceEventManager, this);
                    else if (state == "connected")
                        conLine.State = new CallLineConnectedState(connectionHandle, conLine.LineID, voiceEventManager, this);
                    else if (state == "hold")
                        conLine.State = new CallLineHoldState(connectionHandle, conLine.LineID, voiceEventManager, this);
                    else if (state == "outgoing")
                        conLine.State = new CallLineDialingState(connectionHandle, conLine.LineID, voiceEventManager, this);
                    string ucid = "";
                    server.GetUCID(connectionHandle, out ucid);
                    return conLine.LineID+","+ucid;

                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in RecreateLine", ex);
                return null;
            }
            
        }
        /// <summary>
        /// Returns "handle,state~" for each connection found in the station snapshot, for example
        /// "1234!5001!0,connected~". Null means no calls, no connection data or an exception.
        /// </summary>
        public string GetStationCallsAndState(string station)
        {
            log.Debug("SnapshotStation():" + station);
            try
            {

                int callCount = 0;
                object connections=null;
                object connectionData=null;
                this.SnapShotDevice(station, ref  callCount, ref  connections, ref  connectionData);
                if (callCount <= 0)
                {
                    log.Debug("No calls active for station " + station);
                    return null;
                }
                log.Debug("Stations has active calls:" + callCount);
                if(connections!=null)
                {
                    System.Array connectionsArr=(System.Array)connections;
                    string retstr = "";
                    // Each first-dimension index is one connection of six elements; for example,
                    // Length 12 gives indices 0 and 1. An entry whose first name is not
                    // ConnectionHandle, compared case-insensitively, or that fails to read is
                    // skipped.
                    for(int i=0;i<connectionsArr.Length/6;i++)
                    {
                        try
                        {
                            if(connectionsArr.GetValue(i, 0, 0).ToString().ToLower()=="ConnectionHandle".ToLower())
                            {
                                log.Debug("Active call found on station");
                                string connHandle = connectionsArr.GetValue(i, 0, 1).ToString().Trim();
                                string state = connectionsArr.GetValue(i, 1, 1).ToString().Trim();
                                log.Debug("data:" + connHandle+","+state);
                                retstr += connHandle+ ","+ state+"~";
                                
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    return retstr;
                }
                else
                {
                    log.Debug("No connection data found for this call");
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in SnapshotStation", ex);
            }
            return null;
        }
        /// <summary>
        /// Runs ConferenceBlind and then PickupCall, and returns only the ConferenceBlind result.
        /// Unlike TransferBlind, no destination handle is recorded. An exception returns -1.
        /// </summary>
        public int BlindTransfer(string connectionHandle, string destination, string uui)
        {
            try
            {
                string consConnHandle;
                int ret1 = server.ConferenceBlind(connectionHandle, destination, out consConnHandle, uui);
                int ret2 = server.PickupCall(connectionHandle,destination);
                return ret1;
            }
            catch(Exception ex)
            {

            }
            return -1;
        }
        /// <summary>
        /// Same SIP-only cast as RecordSIPCall. For TServerDummy, or any exception, it returns
        /// null.
        /// </summary>
        public string SetSipIncomingCallData(string data) 
        {
            try
            {
                return (server as TServerSIP).SetSipIncomingCallData(data);
            }
            catch (Exception ex)
            {
                
            }
            return null;
        }

        #endregion
    }
}

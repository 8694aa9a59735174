/*
 * Sends an agent's telephony commands through a WCF client. The target is either a service that is
 * already running or a child voice process that this class starts, watches and restarts. In
 * process mode the constructor points the client at an endpoint built from settings, starts the
 * child and creates a remote instance; that instance id, CMID, is the first argument of the
 * wrapped calls. A background thread waits for the child to exit and, unless DeleteInstance has
 * cleared _isVoiceProcStarted, restarts it and replays security login, station monitoring and
 * agent login from stored fields. That thread and IsChannelStarted share _channelRecreateLock and
 * _IsChannelStarted, and IsChannelStarted gates the wrappers from Answer to
 * SelectiveListeningReconnect, except SendCommand. When a channel faults, ChannelFactory_Faulted
 * either rebuilds the client or kills the child, depending on configuration.
 */
namespace VoiceLibrary
{
    using Logger;
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using System.Threading;
    using VoiceLibrary.voiceCommandServiceClient;

    /// <summary>
    /// Voice command manager that forwards the commands to a separate voice process
    /// </summary>
    public class VoiceCommandManager_Remote : VoiceCommandManager
    {
        /// <summary>
        /// The log
        /// </summary>
        private static readonly Logger Log = new Logger(typeof(VoiceCommandManager_Remote));

        /// <summary>
        /// The voice process
        /// </summary>
        private readonly Process _voiceLibProcess = new Process();

        /// <summary>
        /// The client
        /// </summary>
        private VoiceCommandServiceClient _client;

        /// <summary>
        /// The is voice process started
        /// </summary>
        private bool _isVoiceProcStarted;

        /// <summary>
        /// The aes link
        /// </summary>
        private string _aesLink;

        /// <summary>
        /// The aes user
        /// </summary>
        private string _aesUser;

        /// <summary>
        /// The aes pass
        /// </summary>
        private string _aesPass;

        /// <summary>
        /// The station
        /// </summary>
        private string _station;

        /// <summary>
        /// The agentid
        /// </summary>
        private string _agentid;

        /// <summary>
        /// The remote voice library connect mode
        /// </summary>
        private string remoteVoiceLibraryConnectMode;
        /// <summary>
        /// The remote voice library connet URL
        /// </summary>
        private string remoteVoiceLibraryConnetURL;
        /// <summary>
        /// The security login done
        /// </summary>
        private bool _securityLoginDone = false;

        /// <summary>
        /// Gets or sets a value indicating whether [is channel started].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is channel started]; otherwise, <c>false</c>.
        /// </value>
        public bool _IsChannelStarted { get; set; }
        /// <summary>
        /// The channel recreate lock
        /// </summary>
        private object _channelRecreateLock = new object();
        /// <summary>
        /// Initializes a new instance of the <see cref="VoiceCommandManager_Remote"/> class.
        /// </summary>
        /// <param name="agentid">The agentid.</param>
        /// <param name="stationid">The stationid.</param>
        public VoiceCommandManager_Remote(string agentid, string stationid)
        {
            // The VoiceLibraryMode setting chooses between two modes. The value 'process' starts
            // one child voice process per agent and station, and any other value, including a
            // missing one, assumes a running service. In process mode, SetupServiceClientEndponits
            // replaces the client created next: it closes that client and builds a new one bound
            // to the computed endpoint.
            Log.Debug("VoiceCommandManager_Remote:" + agentid);
            _client = new VoiceCommandServiceClient();
            // Subscribing to the factory's Faulted event lets faults that no wrapper catches also
            // reach the recovery handler.
            _client.ChannelFactory.Faulted += ChannelFactory_Faulted;
            // Later restarts, endpoint rebuilds and replayed logins read these two fields, so they
            // must be set before any of those can run.
            _agentid = agentid;
            _station = stationid;
            //check if I have to start the process
            _IsChannelStarted = false;

            // The comparison is exact and case-sensitive, so a value such as 'Process' falls into
            // service mode.
            var mode = ConfigurationManager.AppSettings["VoiceLibraryMode"];
            if (mode == "process")
            {
                Log.Debug("VoiceCommandManager_Remote: start as process:" + agentid + "," + stationid);
                // The connect mode decides how SetupServiceClientEndponits fills in the URL's
                // placeholders. Values other than tcp, http or pipe leave the new client on its
                // configured default endpoint.
                remoteVoiceLibraryConnectMode = ConfigurationManager.AppSettings["RemoteVoiceLibraryConnectMode"];
                remoteVoiceLibraryConnetURL = ConfigurationManager.AppSettings["RemoteVoiceLibraryConnetURL"];


                // The endpoint is set before the child starts, because the resulting URL, with its
                // chosen port or pipe name, goes to the child on its command line.
                SetupServiceClientEndponits(agentid, stationid);
                // This is set before the start so that the monitor thread launched inside
                // StartVoiceProcess treats any later exit as one to recover from. DeleteInstance
                // clears it to suppress that.
                _isVoiceProcStarted = true;
                // The result is not checked here. If the start fails, _IsChannelStarted stays
                // false, and the next gated command retries through IsChannelStarted.
                var res = StartVoiceProcess(agentid, stationid, remoteVoiceLibraryConnectMode,
                    remoteVoiceLibraryConnetURL);
            }
            else
            {
                Log.Debug("VoiceCommandManager_Remote: voice library is in service mode:" + agentid + "," + stationid);
                // No process to start: the channel goes to the running service.
                _IsChannelStarted = true;
            }

            // CreateInstance runs in both modes, after the child has been started. If it throws,
            // the error is only logged and the constructor still returns, without assigning CMID
            // here.
            try
            {
                CMID = _client.CreateInstance();
                Log.Debug("VoiceCommandManager_Remote created:" + CMID);
            }
            catch (Exception ex)
            {
                Log.Error("Excpetion in VoiceCommandManager_Remote", ex);
            }
        }

        /// <summary>
        /// Channels the factory faulted.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ChannelFactory_Faulted(object sender, EventArgs e)
        {
            // Reached through the factory's Faulted event and, with null arguments, from each
            // wrapper's CommunicationObjectFaultedException handler. The method never reads sender
            // or e.
            Log.Error("ChannelFactory_Faulted");
            try
            {
                // The value '2' replaces the client but leaves the child running. The value '1'
                // kills the child, whose monitor thread then goes through its restart path. Any
                // other value, or no setting at all, only logs the fault.
                var action = ConfigurationManager.AppSettings["ActionVoiceProcessOnChannelFault"];

                if (action == "2")
                {
                    Log.Error("ChannelFactory_Faulted: restart the channel");
                    //reset channel
                    SetupServiceClientEndponits(_agentid, _station);
                }
                else if (action == "1")
                {
                    Log.Error("ChannelFactory_Faulted: restart the voice process");
                    // In service mode no child was ever started, so Kill throws and the catch
                    // below logs the exception.
                    _voiceLibProcess.Kill();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ChannelFactory_Faulted", ex);
            }
        }

        /// <summary>
        /// Setups the service client endponits.
        /// </summary>
        /// <param name="agentid">The agentid.</param>
        /// <param name="stationid">The stationid.</param>
        private void SetupServiceClientEndponits(string agentid, string stationid)
        {
            // Replaces the current client with a new one whose endpoint comes from the configured
            // URL. Close is tried first for an orderly shutdown. If Close throws, which happens on
            // a faulted channel, Abort drops the channel without waiting.
            Log.Debug("SetupServiceClientEndponits:" + agentid + "," + stationid);
            try
            {
                if (_client != null)
                {
                    try
                    {
                        _client.Close();
                    }
                    catch (Exception ex)
                    {
                        _client.Abort();
                    }
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                // The Faulted handler is attached to every new client, so a rebuilt channel still
                // reports its faults.
                _client = new VoiceCommandServiceClient();
                _client.ChannelFactory.Faulted += ChannelFactory_Faulted;

                // In tcp and http modes each call takes a free loopback port, while pipe mode
                // names the endpoint after agent and station. Example: agent 1001 with free port
                // 50123 puts 50123 where '[PORT]' stood and 1001 where '[AGENT]' stood. In pipe
                // mode with station 5001, '[AGENT]' becomes '1001_5001'.
                if (remoteVoiceLibraryConnectMode == "tcp" || remoteVoiceLibraryConnectMode == "http")
                {
                    var port = getFreeTcpPort();
                    remoteVoiceLibraryConnetURL = remoteVoiceLibraryConnetURL.Replace("[PORT]", port.ToString())
                        .Replace("[AGENT]", agentid);
                    // Callers pass this same field to StartVoiceProcess, so the child is told the
                    // address the client now uses.
                    _client.Endpoint.Address = new EndpointAddress(remoteVoiceLibraryConnetURL);
                }
                else if (remoteVoiceLibraryConnectMode == "pipe")
                {
                    remoteVoiceLibraryConnetURL = remoteVoiceLibraryConnetURL.Replace("[AGENT]",
                        agentid + "_" + stationid);
                    _client.Endpoint.Address = new EndpointAddress(remoteVoiceLibraryConnetURL);
                }
            }
            catch (Exception ex)
            {
                // If anything here throws, the error is logged and _client may be a new client
                // still on its configured default endpoint.
                Log.Error("Exception in SetupServiceClientEndponits", ex);
            }
        }

        /// <summary>
        /// Reloads the instance.
        /// </summary>
        public void ReloadInstance()
        {
            // Gets a fresh remote instance on the current client without restarting the child.
            // Unlike PerformSecutiryLogin, it accepts the returned id even when it is blank, and
            // it replays no logins.
            Log.Debug("ReloadInstance:" + CMID);
            try
            {
                // Events are registered under the instance id. Once the instance is re-created, the
                // event manager is taken out under the old CMID and put back under the new one, so
                // subscribers keep getting events; if it cannot be re-created, it stays.
                var em = VoiceClient.GetInstance().GetEventManager(CMID);
                var newCMID = _client.CreateInstance();
                VoiceClient.GetInstance().RemoveEventManager(CMID);
                CMID = newCMID;
                VoiceClient.GetInstance().AddEventManager(CMID, em);
                Log.Debug("ReloadInstance:VoiceCommandManager_Remote created:" + CMID);
            }
            catch (Exception ex)
            {
                Log.Error("ReloadInstance:Excpetion in VoiceCommandManager_Remote", ex);
            }
        }

        /// <summary>
        /// Gets the free TCP port.
        /// </summary>
        /// <returns></returns>
        int getFreeTcpPort()
        {
            // Binding to port 0 on loopback lets the operating system pick an unused port. Reading
            // LocalEndpoint after Start gives its number, and Stop releases it before the number
            // goes into the URL.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Starts the voice process.
        /// </summary>
        /// <param name="agentid">The agentid.</param>
        /// <param name="stationid">The stationid.</param>
        /// <param name="wcftype">The WCFTYPE.</param>
        /// <param name="wcfurl">The WCFURL.</param>
        /// <returns></returns>
        private bool StartVoiceProcess(string agentid, string stationid, string wcftype, string wcfurl)
        {
            // Returns true only when the child starts, is still running after five seconds and
            // answers a probe call on the current client; every other path logs and returns false.
            // Callers set up the client endpoint first, because the probe goes through it.
            Log.Debug("StartVoiceProcess:" + agentid + "," + stationid);

            // A missing setting gives null, and File.Exists(null) returns false, so that case also
            // ends in the 'exe not found' warning.
            var voiceLibraryPath = ConfigurationManager.AppSettings["VoiceLibraryProcessPath"];

            if (File.Exists(voiceLibraryPath))
            {
                try
                {
                    Log.Debug("Starting process instance:[" + agentid + "," + stationid + "]");


                    var startInfo = new ProcessStartInfo();
                    startInfo.FileName = voiceLibraryPath;
                    // The id of this process is passed so the child knows which process launched
                    // it.
                    var parentPID = Process.GetCurrentProcess().Id;
                    // The arguments are joined with single spaces in a fixed order: agent,
                    // station, connect mode, URL, parent id. Example: agent 1001, station 5001,
                    // mode pipe and parent 4321 give '1001 5001 pipe', then the URL, then '4321'.
                    startInfo.Arguments = agentid + " " + stationid +
                                          " " + wcftype +
                                          " " + wcfurl +
                                          " " + parentPID;
                    startInfo.CreateNoWindow = true;
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // CreateNoWindow is honoured only when UseShellExecute is false, which also
                    // starts the executable directly instead of through the shell.
                    startInfo.UseShellExecute = false;

                    // Every restart reuses the same Process object; Start with the new StartInfo
                    // attaches it to the new child.
                    _voiceLibProcess.StartInfo = startInfo;
                    var res = _voiceLibProcess.Start();
                    Log.Debug("Starting process for agent:[" + agentid + "," + stationid + "] return:" +
                              res);

                    // Start returns false when no new process resource was started; then no
                    // monitor thread is created and the caller gets false.
                    if (!res)
                    {
                        Log.Warn("Starting process for agent:[" + agentid + "," + stationid + "] Failed");
                        return false;
                    }

                    var procid = _voiceLibProcess.Id;
                    // The monitor starts right after launch, before the five-second wait, so an
                    // exit during startup is already caught there. Each successful start adds one
                    // monitor thread for that run.
                    MonitorVoiceProcess(agentid, stationid);

                    Log.Debug("Started process for agent:[" + agentid + "," + stationid + "], pid;[" + _voiceLibProcess.Id + "]");
                    // This is a fixed five-second grace period for the child to open its endpoint.
                    // It blocks the caller, and when IsChannelStarted or the monitor thread is the
                    // caller, it blocks while that caller holds _channelRecreateLock.
                    Thread.Sleep(5000);

                    if (!_voiceLibProcess.HasExited)
                    {
                        //check whether process is fine
                        try
                        {
                            // The probe's reply is discarded; only whether the call throws
                            // matters. In process mode, a successful probe is what sets
                            // _IsChannelStarted true.
                            _client.GetAgentID("test", "test");
                            Log.Debug("Voice process is ready for agent:" + agentid + "," + stationid);
                            _IsChannelStarted = true;
                            return true;
                        }
                        catch (Exception e)
                        {
                            Log.Error("Exception while checking the voice process WCF channel ", e);
                            Log.Fatal("Voice process is not ready yet:" + agentid + "," + stationid);
                            Log.Debug("Wait for 30 seconds and try again in a new thread");
                            try
                            {
                                // The deferred check runs on its own thread, so this method
                                // returns false at once. After 30 seconds it calls GetAgentID,
                                // which goes through IsChannelStarted. With the flag still false,
                                // that kills a running child so its monitor restarts it, or starts
                                // a new child if the old one has exited.
                                var threadStart = new ThreadStart(() =>
                                {
                                    Log.Debug("check if the VP is ready after 30 seconds");
                                    Thread.Sleep(30000);
                                    Log.Debug("check if the VP is now ready");
                                    GetAgentID("test");
                                });
                                var checkThread = new Thread(threadStart);
                                checkThread.Start();
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    else
                    {
                        // The child exited within the five seconds. Its monitor thread has already
                        // been woken and handles that exit.
                        Log.Warn("There was a problem while starting the process for:" + agentid + "," + stationid);
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Exception while starting process for:" + agentid + "," + stationid, e);
                }
            }
            else
            {
                Log.Warn("VoiceLibraryProcess exe not found");
            }
            // Reached on every path except a successful probe: missing executable, failed probe,
            // early exit or exception.
            return false;
        }

        /// <summary>
        /// Monitors the voice process.
        /// </summary>
        /// <param name="agentid">The agentid.</param>
        /// <param name="stationid">The stationid.</param>
        private void MonitorVoiceProcess(string agentid, string stationid)
        {
            // Starts one background thread per child run. The thread blocks until that child exits
            // and then decides whether to restart it. IsBackground keeps the waiting thread from
            // holding the host process open at shutdown.
            Log.Debug("MonitorVoiceProcess");
            var monitorProcThread = new Thread(() =>
            {
                try
                {
                    // WaitForExit blocks with no timeout. The thread handles one exit only; a
                    // restart through StartVoiceProcess starts a new monitor for the new child.
                    _voiceLibProcess.WaitForExit();

                    // Only DeleteInstance sets this to false, so a deliberate shutdown ends here
                    // without a restart. Kills from ExitVoiceProcess, ChannelFactory_Faulted or
                    // IsChannelStarted leave it true and go on to the checks below.
                    if (_isVoiceProcStarted)
                    {
                        Log.Warn("Something went wrong. Voice process stopped. Restart the process:" + agentid +","+stationid);
                        try
                        {
                            // After exit code 10, the restart goes ahead only if the old endpoint
                            // answers SendCommand 'terminateprocess' with exactly 'ok'; the thread
                            // then waits 10 seconds before restarting. Any other reply, a null
                            // client or an exception ends the thread without a restart.
                            if (_voiceLibProcess.ExitCode == 10)
                            {
                                Log.Warn("Process was self terminated. Dont Restart the process:" + agentid + "," + stationid);

                                var processStartFailed = true;
                                if(_client!=null)
                                {
                                    Log.Debug("Send terminateprocess to existing voice process");
                                    try
                                    {
                                        var sendCommandRes = _client.SendCommand("", "terminateprocess", "");
                                        Log.Debug("SendCommand terminateprocess return:" + sendCommandRes);
                                        if (sendCommandRes == "ok")
                                        {
                                            Thread.Sleep(10000);
                                            processStartFailed = false;
                                        }
                                   }
                                    catch(Exception ex)
                                    {
                                        Log.Error("Exception while Send terminateprocess", ex);
                                    }
                                }


                                if (processStartFailed)
                                {
                                return;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // If reading ExitCode or the branch above throws, the error is logged
                            // and the restart path below still runs.
                            Log.Error("Exception in MonitorVoiceProcess ExitCode check", ex);
                        }
                        // For any station other than the literal 'maindevice', the restart also
                        // requires CheckIsAgentSessionValid to return true. The field _station is
                        // compared, not the stationid parameter, so a station set later through
                        // MonitorStation counts.
                        if (_station != "maindevice")
                        {
                            if (!CheckIsAgentSessionValid(agentid, stationid))
                            {
                                Log.Warn("Agent session not valid anymore. Dont Restart the process:"+agentid + "," + stationid);
                                return;
                            }
                        }

                        var restartRes = false;
                        // Cleared before taking the lock so that gated commands leave the fast
                        // path and queue on the same lock. Whichever thread gets the lock first
                        // restarts the child. If that start succeeds, the other thread sees the
                        // flag set again and skips its own restart.
                        _IsChannelStarted = false;

                        try
                        {
                            // With SimulateMultiVPIssue set to '1', a second thread calls
                            // IsChannelStarted now and races this one for the lock. This exercises
                            // the double check below.
                            if (ConfigurationManager.AppSettings["SimulateMultiVPIssue"] == "1")
                            {
                                var threadStart = new ThreadStart(() =>
                                {
                                    try
                                    {
                                        this.IsChannelStarted();
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                });
                                var checkThread = new Thread(threadStart);
                                checkThread.Start();
                            }
                        }catch(Exception eex)
                        {
                        }

                    
                        Log.Debug("MonitorVoiceProcess. Waiting for process start lock");

                        // The flag is checked again under the lock, because another thread may
                        // have restarted the child between the clear above and acquiring the lock.
                        // Without that check, one agent could get two children.
                        lock (_channelRecreateLock)
                        {
                            Log.Debug("MonitorVoiceProcess. process start lock aquired");
                            Log.Debug("MonitorVoiceProcess. Start voice process in MonitorVoiceProcess");
                            if (!_IsChannelStarted)
                            {
                                Log.Debug("MonitorVoiceProcess. Voice process NOT started by any other thred. Start here");
                            // The client and endpoint are rebuilt first, so tcp and http modes get
                            // a fresh port before the child is given the URL.
                            SetupServiceClientEndponits(agentid, stationid);
                            restartRes = StartVoiceProcess(agentid, stationid, remoteVoiceLibraryConnectMode,
                                remoteVoiceLibraryConnetURL);
                            }
                            else
                            {
                                Log.Debug("MonitorVoiceProcess. Voice process already started by other thread");
                            }
                        }
                       


                        // Only a restart done by this thread replays the logins here. When
                        // IsChannelStarted did the restart, it has already run
                        // PerformSecutiryLogin itself.
                        if (restartRes)
                        {
                            PerformSecutiryLogin();
                        }
                        else
                        {
                            // A failed restart leaves _IsChannelStarted false, so the next gated
                            // command retries through IsChannelStarted.
                            Log.Warn("A problem occured while restarting the process");
                        Log.Fatal("Voice process starting or pipe creation failed. Reset the process will happen during command");
                        }
                    }

                }
                catch (Exception e)
                {
                    // An exception outside the inner handlers is logged, and this monitor thread
                    // then ends.
                    Log.Error("Exception1 in MonitorVoiceProcess", e);
                }
            });

            monitorProcThread.IsBackground = true;
            monitorProcThread.Start();
        }

        /// <summary>
        /// Performs the secutiry login.
        /// </summary>
        private void PerformSecutiryLogin()
        {
            // Rebinds this object to a freshly started child. It gets a new remote instance and
            // moves the event manager to that instance's id. It then replays security login,
            // station monitoring and agent login from the stored credentials, agent and station.
            // Each replay step runs only when the step before it returned zero or more.
            try
            {
                // The manager is fetched before CreateInstance and removed only after it, so if
                // CreateInstance throws, the old registration stays.
                var em = VoiceClient.GetInstance().GetEventManager(CMID);
                var retCMID = _client.CreateInstance();
                VoiceClient.GetInstance().RemoveEventManager(CMID);
                // If the new child returns a blank id, the old CMID is kept, and the manager is
                // re-added under whichever id is kept. Example: old CMID 'A' with a blank reply
                // keeps 'A'; a reply of 'B' moves the manager from 'A' to 'B'.
                if (!String.IsNullOrWhiteSpace(retCMID))
                {
                    CMID = retCMID;
                }
                else
                {
                    Log.Debug("CreateInstance return invalid CMID:[" + retCMID + "]. Use old cmid");
                }
                VoiceClient.GetInstance().AddEventManager(CMID, em);
                Log.Debug("VoiceCommandManager_Remote re-created:" + CMID);

                // The stored credentials are the ones last passed to SecurityLogin while the gate
                // was open, and null before that. This step accepts any result of zero or more,
                // whereas SecurityLogin marks _securityLoginDone only on exactly zero.
                var res = _client.SecurityLogin(CMID, _aesUser, _aesPass, _aesLink);
                if (res >= 0)
                {
                    //monitor stations
                    var res2 = _client.MonitorStation(CMID, _station);
                    if (res2 >= 0)
                    {
                        // The agent login is replayed with an empty password and an empty queue,
                        // and its result is not checked.
                        var res3 = _client.AgentLogin(CMID, _agentid, "", _station, "");
                    }
                    else
                    {
                        Log.Debug("Re-MonitorStation failed:" + res2);
                    }
                }
                else
                {
                    Log.Debug("Re-SecurityLogin failed:" + res);
                    // Clearing the flag makes GetAgentStateFull and GetQueueStatus try
                    // SecurityLogin again on their next call. A successful replay leaves the flag
                    // unchanged.
                    _securityLoginDone = false;
                }
            }
            catch (Exception e)
            {
                Log.Error("Excpetion in VoiceCommandManager_Remote:re-create:", e);
            }
        }

        /// <summary>
        /// Exits the voice process.
        /// </summary>
        public override void ExitVoiceProcess()
        {
            // Kills the child without clearing _isVoiceProcStarted, so its monitor thread goes
            // through the restart checks. In service mode there is no child, so Kill throws and
            // the exception is logged.
            Log.Debug("ExitVoiceProcess:" + CMID);
            try
            {
                _voiceLibProcess.Kill();
            }
            catch (Exception e)
            {
                Log.Error("Exception in ExitVoiceProcess", e);
            }
        }

        /// <summary>
        /// Deletes the instance.
        /// </summary>
        public override void DeleteInstance()
        {
            // Cleared first so that the Kill below wakes the monitor thread into its no-restart
            // branch.
            _isVoiceProcStarted = false;

            Log.Debug("DeleteInstance:" + CMID);
            try
            {

                try
                {
                    // The client is closed only when the channel is marked started. If Close
                    // throws, for example on a faulted channel, Abort is used instead.
                    if (_IsChannelStarted)
                    {
                        try
                        {
                            _client.Close();
                        }
                        catch (Exception ex)
                        {
                            _client.Abort();
                        }
                    }
                }
                catch (Exception e)
                {
                }

                // HasExited keeps an already finished child from being killed again. When no child
                // was started, as in service mode, HasExited throws and the outer catch logs the
                // exception.
                if (!_voiceLibProcess.HasExited) _voiceLibProcess.Kill();
            }
            catch (Exception e)
            {
                Log.Error("Exception in DeleteInstance", e);
            }

            // This sits outside the try, so the agent's registration with VoiceClient is removed
            // even when closing or killing failed.
            VoiceClient.GetInstance().RemoveAgentLogin(_agentid, CMID);
        }

        /// <summary>
        /// Determines whether [is channel started].
        /// </summary>
        /// <returns></returns>
        public bool IsChannelStarted()
        {
            // The fast path returns true while _IsChannelStarted is set. Otherwise recovery runs
            // under _channelRecreateLock. A child that is still running is killed so its monitor
            // thread restarts it, and this call returns false. A child that has exited is
            // restarted here, and true is returned only after a successful start and the replayed
            // logins.
            if (!_IsChannelStarted)
            {
                //check if process is running
                Log.Debug("IsChannelStarted: false1");
                try
                {
                    Log.Debug("IsChannelStarted. Waiting for process start lock");

                    lock (_channelRecreateLock)
                    {
                        Log.Debug("IsChannelStarted. process start lock aquired");
                        // The flag is checked again under the lock, because the monitor thread or
                        // another caller may have finished a restart while this call waited. In
                        // that case it returns true without touching the child.
                        if (!_IsChannelStarted)
                        {
                            Log.Debug("IsChannelStarted. Voice process NOT started by any other thred. Start/kill here");
                            if (!_voiceLibProcess.HasExited)
                            {
                                Log.Debug("IsChannelStarted: voice process is running. Kill the process so it can auto recover");
                                // The kill happens while the lock is held, so the monitor thread,
                                // woken by the exit, waits for this call to release the lock
                                // before it restarts. The current command still gets its failure
                                // value.
                                _voiceLibProcess.Kill();
                            }
                            else
                            {
                                //if this fails then force to start process here
                                //don't kill and recover again
                                Log.Debug("IsChannelStarted: voice process is not running. Try to start the voice process");
                                // This follows the monitor thread's order: rebuild the client and
                                // endpoint, then start the child with the resulting URL. The lock
                                // stays held through StartVoiceProcess's five-second wait, so
                                // other gated commands block meanwhile.
                                SetupServiceClientEndponits(_agentid, _station); ;
                                var res12 = StartVoiceProcess(_agentid, _station, remoteVoiceLibraryConnectMode, remoteVoiceLibraryConnetURL);
                                if (res12)
                                {
                                    // Replays the instance, logins and monitoring on the new child
                                    // before the waiting command is let through.
                                    PerformSecutiryLogin();
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            Log.Debug("IsChannelStarted. Voice process already started by other thread");
                            return true;
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Exception in IsChannelStarted ", e);
                }
                // Reached after a kill, a failed restart or an exception. Callers then return
                // their failure value without calling the service.
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Answers the specified line identifier.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int Answer(string lineID)
        {
            // The wrappers below share one pattern. The gate comes first, then the call with CMID.
            // A CommunicationObjectFaultedException goes to ChannelFactory_Faulted, and any other
            // exception is only logged. The value -1 stands equally for a closed gate, a fault or
            // an exception.
            Log.Debug("Answer:" + CMID + "," + lineID);

            if (!IsChannelStarted())
                return -1;

            try
            {
                var res = _client.Answer(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in Answer:" + CMID + "," + lineID, ex);
                // The fault handler does not retry the command. This call returns -1, and later
                // commands run against whatever client or child the handler left.
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in Answer:" + CMID + "," + lineID, ex);
                
            }

            return -1;
        }

        /// <summary>
        /// Holds the specified line identifier.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int Hold(string lineID)
        {
            // Returns the service's result unchanged; -1 when the gate is closed or the call
            // throws.
            Log.Debug("Hold:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.Hold(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in Hold:" + CMID + "," + lineID, ex);
                // As in every wrapper here, the fault handler runs on this thread before -1 is
                // returned, so with action '2' the client has already been rebuilt when this
                // returns.
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in Hold:" + CMID + "," + lineID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Holds the reconnet.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int HoldReconnet(string lineID)
        {
            // Same shape as Hold; the line id is passed through unchanged and logged with CMID.
            Log.Debug("HoldReconnet:" + CMID + "," + lineID);

            if (!IsChannelStarted())
                return -1;

            try
            {
                var res = _client.HoldReconnet(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in HoldReconnet:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in HoldReconnet:" + CMID + "," + lineID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Disconnects the specified line identifier.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int Disconnect(string lineID)
        {
            // Returns the service's result for the line, or -1 from the gate, a fault or any other
            // exception.
            Log.Debug("Disconnect:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.Disconnect(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in Disconnect:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in Disconnect:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Disconnets the station.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int DisconnetStation(string lineID)
        {
            // Forwards the line id to the service under CMID and returns its result; -1 covers
            // every local failure.
            Log.Debug("DisconnetStation:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.DisconnetStation(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in DisconnetStation:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in DisconnetStation:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Disconnets the station with uui.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="uui">The uui.</param>
        /// <returns></returns>
        public override int DisconnetStationWithUUI(string lineID, string uui)
        {
            // The UUI string appears in the debug log together with the line id and is passed on
            // unchanged.
            Log.Debug("DisconnetStationWithUUI:" + CMID + "," + lineID + "," + uui);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.DisconnetStationWithUUI(CMID, lineID, uui);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in DisconnetStationWithUUI:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in DisconnetStationWithUUI:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Disconnets the call.
        /// </summary>
        /// <param name="connectionHandle">The connection handle.</param>
        /// <param name="uui">The uui.</param>
        /// <returns></returns>
        public override int DisconnetCall(string connectionHandle, string uui)
        {
            // This wrapper takes a connection handle instead of a line id. Only the handle is
            // logged; the UUI goes to the service unlogged.
            Log.Debug("DisconnetCall:" + CMID + "," + connectionHandle);

            if (!IsChannelStarted())
                return -1;

            try
            {
                var res = _client.DisconnetCall(CMID, connectionHandle, uui);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in DisconnetCall:" + CMID + "," + connectionHandle, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in DisconnetCall:" + CMID + "," + connectionHandle, ex);
            }

            return -1;
        }
        
        /// <summary>
        /// Transfers the init.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="dest">The dest.</param>
        /// <param name="uui">The uui.</param>
        /// <returns></returns>
        public override int TransferInit(string lineID, string dest, string uui)
        {
            // dest and uui are forwarded unchanged; only CMID and the line id are written to the
            // log.
            Log.Debug("TransferInit:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.TransferInit(CMID, lineID, dest, uui);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in TransferInit:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in TransferInit:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Transfers the blind.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="dest">The dest.</param>
        /// <param name="uui">The uui.</param>
        /// <returns></returns>
        public override int TransferBlind(string lineID, string dest, string uui)
        {
            // Same forwarding as TransferInit, with its own service operation. Failure gives -1.
            Log.Debug("TransferBlind:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.TransferBlind(CMID, lineID, dest, uui);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in TransferBlind:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in TransferBlind:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Transfers the cancel.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int TransferCancel(string lineID)
        {
            // Takes only the line id; the service's result is returned unchanged, or -1 on any
            // local failure.
            Log.Debug("TransferCancel:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.TransferCancel(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in TransferCancel:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in TransferCancel:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Transfers the complete.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int TransferComplete(string lineID)
        {
            // Forwards the line id; a faulted channel triggers the configured recovery and returns
            // -1.
            Log.Debug("TransferComplete:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.TransferComplete(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in TransferComplete:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in TransferComplete:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Conferences the init.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="dest">The dest.</param>
        /// <param name="uui">The uui.</param>
        /// <returns></returns>
        public override int ConferenceInit(string lineID, string dest, string uui)
        {
            // dest and uui pass straight through; neither is logged.
            Log.Debug("ConferenceInit:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ConferenceInit(CMID, lineID, dest, uui);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ConferenceInit:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ConferenceInit:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Conferences the cancel.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int ConferenceCancel(string lineID)
        {
            // Same gate and error handling as the other single-line wrappers; -1 on failure.
            Log.Debug("ConferenceCancel:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ConferenceCancel(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ConferenceCancel:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ConferenceCancel:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Conferences the complete.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override int ConferenceComplete(string lineID)
        {
            // Returns the service's result for completing on the given line, or -1.
            Log.Debug("ConferenceComplete:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ConferenceComplete(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ConferenceComplete:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ConferenceComplete:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Conferences the blind.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="dest">The dest.</param>
        /// <returns></returns>
        public override int ConferenceBlind(string lineID, string dest)
        {
            // Unlike ConferenceBlindWithUUI, no UUI argument is sent.
            Log.Debug("ConferenceBlind:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ConferenceBlind(CMID, lineID, dest);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ConferenceBlind:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ConferenceBlind:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Conferences the blind with uui.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="dest">The dest.</param>
        /// <param name="uui">The uui.</param>
        /// <returns></returns>
        public override int ConferenceBlindWithUUI(string lineID, string dest, string uui)
        {
            // Same as ConferenceBlind with a UUI added; only the line id is logged.
            Log.Debug("ConferenceBlindWithUUI:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ConferenceBlindWithUUI(CMID, lineID, dest, uui);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ConferenceBlindWithUUI:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ConferenceBlindWithUUI:" + CMID + "," + lineID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Securities the login.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="pwd">The PWD.</param>
        /// <param name="link">The link.</param>
        /// <returns></returns>
        public override int SecurityLogin(string user, string pwd, string link)
        {
            // The credentials are stored before the call, so even a failed login leaves them for
            // PerformSecutiryLogin, ReSecurityLogin and the retries in GetAgentStateFull and
            // GetQueueStatus. Only a result of exactly 0 sets _securityLoginDone.
            Log.Debug("SecurityLogin:" + CMID);
            // A closed gate returns before anything is stored, so the previous credentials stay in
            // place.
            if (!IsChannelStarted())
                return -1;
            try
            {
                _aesLink = link;
                _aesPass = pwd;
                _aesUser = user;
                var res = _client.SecurityLogin(CMID, user, pwd, link);
                if(res==0)
                    _securityLoginDone = true;

                try
                {
                    if (res == 0)
                    {
                        // Prints socket data for the child's process id. In service mode there is
                        // no child, so Id throws, the empty catch takes it, and the login result
                        // is still returned.
                        Utils.PrintSocketData(_voiceLibProcess.Id.ToString());
                    }
                }
                catch (Exception ex)
                {
                    
                }
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SecurityLogin:" + CMID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SecurityLogin:" + CMID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Sends the stored credentials again under the current CMID and leaves _securityLoginDone
        /// unchanged. If SecurityLogin never stored any credentials, null values are sent.
        /// </summary>
        public int ReSecurityLogin()
        {
            Log.Debug("ReSecurityLogin:" + CMID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.SecurityLogin(CMID, _aesUser, _aesPass, _aesLink);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ReSecurityLogin:" + CMID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ReSecurityLogin:" + CMID, ex);
            }
            return -1;
        }

        /// <summary>
        /// Monitors the station.
        /// </summary>
        /// <param name="station">The station.</param>
        /// <returns></returns>
        public override int MonitorStation(string station)
        {
            // Returns the service's result, or -1 when the gate is closed or the call throws.
            Log.Debug("MonitorStation:" + CMID + "," + station);
            if (!IsChannelStarted())
                return -1;
            try
            {
                // The station is stored even if the call then fails. Replays, the monitor thread's
                // 'maindevice' check and endpoint rebuilds after a fault all use this value.
                _station = station;
                var res = _client.MonitorStation(CMID, station);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in MonitorStation:" + CMID + "," + station, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in MonitorStation:" + CMID + "," + station, ex);
            }

            return -1;
        }

        /// <summary>
        /// Monitors the stored station under the current CMID, without updating _station.
        /// </summary>
        public int ReMonitorStation()
        {
            Log.Debug("ReMonitorStation:" + CMID + "," + _station);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.MonitorStation(CMID, _station);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ReMonitorStation:" + CMID + "," + _station, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ReMonitorStation:" + CMID + "," + _station, ex);
            }

            return -1;
        }

        /// <summary>
        /// Monitors the trunk.
        /// </summary>
        /// <param name="trunk">The trunk.</param>
        /// <returns></returns>
        public override int MonitorTrunk(string trunk)
        {
            // Forwards the trunk id under CMID; -1 for a closed gate or any exception.
            Log.Debug("MonitorTrunk:" + CMID + "," + trunk);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.MonitorTrunk(CMID, trunk);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in MonitorTrunk:" + CMID + "," + trunk, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in MonitorTrunk:" + CMID + "," + trunk, ex);
                
            }

            return -1;
        }

        /// <summary>
        /// Monitors the agent.
        /// </summary>
        /// <param name="agent">The agent.</param>
        /// <returns></returns>
        public override int MonitorAgent(string agent)
        {
            // Forwards the agent id as given; the stored _agentid is not used or changed.
            Log.Debug("MonitorAgent:" + CMID + "," + agent);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.MonitorAgent(CMID, agent);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in MonitorAgent:" + CMID + "," + agent, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in MonitorAgent:" + CMID + "," + agent, ex);
                
            }

            return -1;
        }

        /// <summary>
        /// Monitors the queue.
        /// </summary>
        /// <param name="queue">The queue.</param>
        /// <returns></returns>
        public override int MonitorQueue(string queue)
        {
            // Same pattern for a queue id; the result comes from the service unchanged.
            Log.Debug("MonitorQueue:" + CMID + "," + queue);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.MonitorQueue(CMID, queue);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in MonitorQueue:" + CMID + "," + queue, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in MonitorQueue:" + CMID + "," + queue, ex);
            }

            return -1;
        }

        /// <summary>
        /// Monitors the vdn.
        /// </summary>
        /// <param name="vdn">The VDN.</param>
        /// <returns></returns>
        public override int MonitorVDN(string vdn)
        {
            // Forwards the VDN id under CMID and returns the service's result or -1.
            Log.Debug("MonitorVDN:" + CMID + "," + vdn);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.MonitorVDN(CMID, vdn);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in MonitorVDN:" + CMID + "," + vdn, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in MonitorVDN:" + CMID + "," + vdn, ex);
            }

            return -1;
        }

        /// <summary>
        /// Monitors the announcement.
        /// </summary>
        /// <param name="announcement">The announcement.</param>
        /// <returns></returns>
        public override int MonitorAnnouncement(string announcement)
        {
            // Forwards the announcement id; failure gives -1 like the other monitor wrappers.
            Log.Debug("MonitorAnnouncement:" + CMID + "," + announcement);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.MonitorAnnouncement(CMID, announcement);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in MonitorAnnouncement:" + CMID + "," + announcement, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in MonitorAnnouncement:" + CMID + "," + announcement, ex);
            }

            return -1;
        }

        /// <summary>
        /// Securities the logout.
        /// </summary>
        /// <param name="link">The link.</param>
        /// <returns></returns>
        public override int SecurityLogout(string link)
        {
            // Clears neither _securityLoginDone nor the stored credentials, so a later restart
            // still replays the login.
            Log.Debug("SecurityLogout:" + CMID + "," + link);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.SecurityLogout(CMID, link);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SecurityLogout:" + CMID + "," + link, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SecurityLogout:" + CMID + "," + link, ex);
            }

            return -1;
        }

        /// <summary>
        /// Unmonitors the station.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <returns></returns>
        public override int UnMonitorStation(int handle)
        {
            // Takes a numeric handle instead of a device id and passes it on unchanged.
            Log.Debug("UnMonitorStation:" + CMID + "," + handle);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.UnMonitorStation(CMID, handle);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in UnMonitorStation:" + CMID + "," + handle, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in UnMonitorStation:" + CMID + "," + handle, ex);
                
            }

            return -1;
        }

        /// <summary>
        /// Logs in the stored agent on the stored station with an empty password and queue, then
        /// registers with VoiceClient whatever result the service returned.
        /// </summary>
        public int ReAgentLogin()
        {
            Log.Debug("ReAgentLogin:" + CMID + "," + _agentid+"," +_station);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.AgentLogin(CMID, _agentid, "", _station, "");
                VoiceClient.GetInstance()
                    .AddAgentLogin(CMID, _station, _agentid, _aesLink, _aesUser, _aesPass, this);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ReAgentLogin:" + CMID + "," + _agentid, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ReAgentLogin:" + CMID + "," + _agentid, ex);
            }

            return -1;
        }

        /// <summary>
        /// Agents the login.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="password">The password.</param>
        /// <param name="device">The device.</param>
        /// <param name="queue">The queue.</param>
        /// <returns></returns>
        public override int AgentLogin(string agentID, string password, string device, string queue)
        {
            // The VoiceClient registration uses the fields _agentid and _station, not the agentID
            // and device arguments. It happens whatever the service returned; only an exception
            // skips it.
            Log.Debug("AgentLogin:" + CMID + "," + agentID + "," + device);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.AgentLogin(CMID, agentID, password, device, queue);
                VoiceClient.GetInstance()
                    .AddAgentLogin(CMID, _station, _agentid, _aesLink, _aesUser, _aesPass, this);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in AgentLogin:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in AgentLogin:" + CMID + "," + agentID, ex);
                
            }

            return -1;
        }

        /// <summary>
        /// Agents the logout.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="device">The device.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="reasonCode">The reason code.</param>
        /// <returns></returns>
        public override int AgentLogout(string agentID, string device, string queue, int reasonCode)
        {
            // Does not undo the VoiceClient registration that AgentLogin made; DeleteInstance
            // removes it.
            Log.Debug("AgentLogout:" + CMID + "," + agentID + "," + device);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.AgentLogout(CMID, agentID, device, queue, reasonCode);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in AgentLogout:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in AgentLogout:" + CMID + "," + agentID, ex);
                
            }

            return -1;
        }

        /// <summary>
        /// Makes the call.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="from">From.</param>
        /// <param name="uui">The uui.</param>
        /// <returns></returns>
        public override int MakeCall(string number, string from, string uui)
        {
            // The number and caller id are logged; uui is forwarded unlogged.
            Log.Debug("MakeCall:" + CMID + "," + number + "," + from);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.MakeCall(CMID, number, from, uui);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in MakeCall:" + CMID + "," + number, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in MakeCall:" + CMID + "," + number, ex);
            }

            return -1;
        }

        /// <summary>
        /// Gets the agent identifier.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <returns></returns>
        public override string GetAgentID(string deviceID)
        {
            // The string wrappers use an empty string as their failure value. The deferred
            // readiness thread in StartVoiceProcess calls this method so that IsChannelStarted
            // runs.
            Log.Debug("GetAgentID:" + CMID + "," + deviceID);
            if (!IsChannelStarted())
                return "";
            try
            {
                var res = _client.GetAgentID(CMID, deviceID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetAgentID:" + CMID + "," + deviceID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetAgentID:" + CMID + "," + deviceID, ex);
            }

            return "";
        }

        /// <summary>
        /// Gets the state of the line.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <returns></returns>
        public override string GetLineState(string lineID)
        {
            // Returns the service's state string, or an empty string when the gate is closed or
            // the call throws.
            Log.Debug("GetLineState:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return "";
            try
            {
                var res = _client.GetLineState(CMID, lineID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetLineState:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetLineState:" + CMID + "," + lineID, ex);
            }

            return "";
        }

        /// <summary>
        /// Gets the number of staffed agents.
        /// </summary>
        /// <param name="skillID">The skill identifier.</param>
        /// <returns></returns>
        public override int GetNumberOfStaffedAgents(string skillID)
        {
            // A count of -1 signals failure and cannot come from the gate as a real count.
            Log.Debug("GetNumberOfStaffedAgents:" + CMID + "," + skillID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.GetNumberOfStaffedAgents(CMID, skillID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetNumberOfStaffedAgents:" + CMID + "," + skillID,
                    ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetNumberOfStaffedAgents:" + CMID + "," + skillID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Determines whether [is agent idle] [the specified agent identifier].
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="devID">The dev identifier.</param>
        /// <returns></returns>
        public override bool IsAgentIdle(string agentID, string devID)
        {
            // False is returned both when the agent is not idle and when the gate or the call
            // fails.
            Log.Debug("IsAgentIdle:" + CMID + "," + agentID + "," + devID);
            if (!IsChannelStarted())
                return false;
            try
            {
                var res = _client.IsAgentIdle(CMID, agentID, devID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in IsAgentIdle:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in IsAgentIdle:" + CMID + "," + agentID, ex);
            }

            return false;
        }

        /// <summary>
        /// Changes the state to aux.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="devID">The dev identifier.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="reasonCode">The reason code.</param>
        /// <returns></returns>
        public override int ChangeStateToAUX(string agentID, string devID, string queue, int reasonCode)
        {
            // Forwards agent, device, queue and reason code as given; -1 on any local failure.
            Log.Debug("ChangeStateToAUX:" + CMID + "," + agentID + "," + devID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ChangeStateToAUX(CMID, agentID, devID, queue, reasonCode);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ChangeStateToAUX:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ChangeStateToAUX:" + CMID + "," + agentID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Changes the state to automatic in.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="devID">The dev identifier.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="reasonCode">The reason code.</param>
        /// <returns></returns>
        public override int ChangeStateToAutoIn(string agentID, string devID, string queue, int reasonCode)
        {
            // Same argument list and error handling as ChangeStateToAUX, with a different service
            // operation.
            Log.Debug("ChangeStateToAutoIn:" + CMID + "," + agentID + "," + devID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ChangeStateToAutoIn(CMID, agentID, devID, queue, reasonCode);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ChangeStateToAutoIn:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ChangeStateToAutoIn:" + CMID + "," + agentID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Changes the state to manual in.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="devID">The dev identifier.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="reasonCode">The reason code.</param>
        /// <returns></returns>
        public override int ChangeStateToManualIn(string agentID, string devID, string queue, int reasonCode)
        {
            // Same shape as the other state-change wrappers; the service's result is returned
            // unchanged.
            Log.Debug("ChangeStateToManualIn:" + CMID + "," + agentID + "," + devID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ChangeStateToManualIn(CMID, agentID, devID, queue, reasonCode);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ChangeStateToManualIn:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ChangeStateToManualIn:" + CMID + "," + agentID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Changes the state to acw.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="devID">The dev identifier.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="reasonCode">The reason code.</param>
        /// <returns></returns>
        public override int ChangeStateToACW(string agentID, string devID, string queue, int reasonCode)
        {
            // Same shape as the other state-change wrappers; -1 covers the gate, faults and
            // exceptions.
            Log.Debug("ChangeStateToACW:" + CMID + "," + agentID + "," + devID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.ChangeStateToACW(CMID, agentID, devID, queue, reasonCode);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in ChangeStateToACW:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ChangeStateToACW:" + CMID + "," + agentID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Gets the state of the agent.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="devID">The dev identifier.</param>
        /// <param name="queue">The queue.</param>
        /// <returns></returns>
        public override string GetAgentState(string agentID, string devID, string queue)
        {
            // Unlike most wrappers, this one writes no debug line before the call. It returns an
            // empty string on failure.
            if (!IsChannelStarted())
                return "";
            try
            {
                var res = _client.GetAgentState(CMID, agentID, devID, queue);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetAgentState:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetAgentState:" + CMID + "," + agentID, ex);
            }

            return "";
        }

        /// <summary>
        /// Gets the state of the agent.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <param name="devID">The dev identifier.</param>
        /// <param name="queue">The queue.</param>
        /// <returns></returns>
        public override AgentStatusModel GetAgentStateFull(string agentID, string devID, string queue)
        {
            // Returns null when the gate is closed or anything fails, including a null reply from
            // the service.
            if (!IsChannelStarted())
                return null;
            try
            {
                // If no security login has succeeded yet, one is tried first with the stored
                // credentials. Its outcome is only logged, and the state query is made either way.
                if (!_securityLoginDone)
                {
                    try
                    {
                        //do the security login here
                        Log.Debug("GetAgentStateFull.Security login is not done. try SecurityLogin");
                        var res = SecurityLogin(_aesUser, _aesPass, _aesLink);
                        if (res == 0)
                        {
                            Log.Debug("SecurityLogin on GetAgentStateFull success");
                        }
                        else
                        {
                            Log.Debug("SecurityLogin on GetAgentStateFull failed");
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception in GetAgentStateFull.SecurityLogin ", ex);
                    }
                }


                var resFull = _client.GetAgentStateFull(CMID, agentID, devID, queue);
                // The proxy's reply is copied field by field into the library's own
                // AgentStatusModel, so callers never receive the generated service type.
                var resFullTemp = new AgentStatusModel()
                {
                    AgentID = resFull.AgentID,
                    AgentStatus = resFull.AgentStatus,
                    DeviceID = resFull.DeviceID,
                    ReasonCode = resFull.ReasonCode,
                    ReturnCode = resFull.ReturnCode,
                    TalkStatus = resFull.TalkStatus
                };
                return resFullTemp;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetAgentStateFull:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetAgentStateFull:" + CMID + "," + agentID, ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the device identifier.
        /// </summary>
        /// <param name="agentID">The agent identifier.</param>
        /// <returns></returns>
        public override string GetDeviceID(string agentID)
        {
            // Returns the device id from the service, or an empty string.
            Log.Debug("GetDeviceID:" + CMID + "," + agentID);
            if (!IsChannelStarted())
                return "";
            try
            {
                var res = _client.GetDeviceID(CMID, agentID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetDeviceID:" + CMID + "," + agentID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetDeviceID:" + CMID + "," + agentID, ex);
            }

            return "";
        }

        /// <summary>
        /// Gets the queue status.
        /// </summary>
        /// <param name="queueID">The queue identifier.</param>
        /// <returns></returns>
        public override QueueStatusModel GetQueueStatus(string queueID)
        {
            if (!IsChannelStarted())
                return null;
            try
            {
                // Same lazy login as GetAgentStateFull; the query runs whether or not the login
                // succeeds.
                if (!_securityLoginDone)
                {
                    try
                    {
                        //do the security login here
                        Log.Debug("GetQueueStatus.Security login is not done. try SecurityLogin");
                        var res = SecurityLogin(_aesUser, _aesPass, _aesLink);
                        if (res == 0)
                        {
                            Log.Debug("SecurityLogin on GetQueueStatus success");
                        }
                        else
                        {
                            Log.Debug("SecurityLogin on GetQueueStatus failed");
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception in GetQueueStatus.SecurityLogin ", ex);
                    }
                }


                var res1 = _client.GetQueueStatus(CMID, queueID);
                // Copies the proxy's queue reply into the library's QueueStatusModel; a null reply
                // throws inside the try and gives null.
                var resFullTemp = new QueueStatusModel()
                {
                    AvailableAgentCount = res1.AvailableAgentCount,
                    CIQ = res1.CIQ,
                    QueueID = res1.QueueID,
                    StaffedAgentCount = res1.StaffedAgentCount
                };
                return resFullTemp;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetQueueStatus:" + CMID + "," + queueID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetQueueStatus:" + CMID + "," + queueID, ex);
            }

            return null;

        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <returns></returns>
        public override string GetDeviceName(string deviceID)
        {
            // Returns the service's name for the device, or an empty string on any failure.
            Log.Debug("GetDeviceName:" + CMID + "," + deviceID);
            if (!IsChannelStarted())
                return "";
            try
            {
                var res = _client.GetDeviceName(CMID, deviceID);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in GetDeviceName:" + CMID + "," + deviceID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in GetDeviceName:" + CMID + "," + deviceID, ex);
            }

            return "";

        }

        /// <summary>
        /// Snaps the shot device.
        /// </summary>
        /// <param name="deviceNum">The device number.</param>
        /// <param name="callCount">The call count.</param>
        /// <param name="connections">The connections.</param>
        /// <param name="connectionData">The connection data.</param>
        public override void SnapShotDevice(string deviceNum, ref int callCount, ref object connections,
            ref object connectionData)
        {
            Log.Debug("SnapShotDevice:" + CMID + "," + deviceNum);
            // If the gate is closed, the ref arguments come back as they were passed in.
            if (!IsChannelStarted())
            {
                return;
            }
            try
            {
                // The proxy writes its results into the ref arguments, so the caller reads the
                // snapshot from them instead of from a return value.
                _client.SnapShotDevice(CMID, deviceNum, ref callCount, ref connections,
                    ref connectionData);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SnapShotDevice:" + CMID + "," + deviceNum, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SnapShotDevice:" + CMID + "," + deviceNum, ex);
            }


        }


        /// <summary>
        /// Sends the DTMF.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="dtmf">The DTMF.</param>
        /// <returns></returns>
        public override int SendDTMF(string lineID, string dtmf)
        {
            // Only the line id is logged, not the digits.
            Log.Debug("SendDTMF:" + CMID + "," + lineID);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.SendDTMF(CMID, lineID, dtmf);

                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SendDTMF:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SendDTMF:" + CMID + "," + lineID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Sends the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="jsonData">The json data.</param>
        /// <returns></returns>
        public override string SendCommand(string command, string jsonData)
        {
            // This wrapper has no IsChannelStarted gate. The command goes to whatever client
            // exists, even while the child is being restarted, and failures return an empty
            // string.
            Log.Debug("SendCommand:" + CMID + "," + command);
            try
            {
                var res = _client.SendCommand(CMID, command, jsonData);

                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SendCommand:" + CMID + "," + command, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SendCommand:" + CMID + "," + command, ex);
            }

            return "";
        }


        /// <summary>
        /// Defects the call.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        public override int DeflectCall(string lineID, string number)
        {
            // Forwards the line id and target number and returns the service's result or -1.
            Log.Debug("DeflectCall:" + CMID + "," + lineID + "," + number);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.DeflectCall(CMID, lineID, number);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in DeflectCall:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in DeflectCall:" + CMID + "," + lineID, ex);
            }

            return -1;
        }

        /// <summary>
        /// Singles the step conference.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="number">The number.</param>
        /// <param name="active">if set to <c>true</c> [active].</param>
        /// <returns></returns>
        public override int SingleStepConference(string lineID, string number, bool active)
        {
            // The active flag is passed as given and also logged.
            Log.Debug("SingleStepConference:" + CMID + "," + lineID + "," + number + "," + active);
            if (!IsChannelStarted())
                return -1;
            try
            {
                var res = _client.SingleStepConference(CMID, lineID, number, active);
                return res;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SingleStepConference:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SingleStepConference:" + CMID + "," + lineID, ex);
            }

            return -1;
        }


        /// <summary>
        /// Selectives the listening hold.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="muteConnectionHandle">The mute connection handle.</param>
        /// <param name="muteToConnectionHandles">The mute to connection handles.</param>
        /// <returns></returns>
        public override System.Collections.Generic.List<int> SelectiveListeningHold(string lineID,
            string muteConnectionHandle, System.Collections.Generic.List<string> muteToConnectionHandles)
        {
            // Returns null when the gate is closed or the call fails. A null
            // muteToConnectionHandles throws inside the try, so that case also returns null.
            Log.Debug("SelectiveListeningHold:" + CMID + "," + lineID + "," + muteConnectionHandle);
            if (!IsChannelStarted())
                return null;
            try
            {
                var res = _client.SelectiveListeningHold(CMID, lineID, muteConnectionHandle,
                    muteToConnectionHandles.ToArray());
                // The service's array is copied into a new List<int> for the caller.
                return res.ToList();
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SelectiveListeningHold:" + CMID + "," + lineID, ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SelectiveListeningHold:" + CMID + "," + lineID, ex);
            }

            return null;
        }

        /// <summary>
        /// Selectives the listening reconnect.
        /// </summary>
        /// <param name="lineID">The line identifier.</param>
        /// <param name="muteConnectionHandle">The mute connection handle.</param>
        /// <param name="muteToConnectionHandles">The mute to connection handles.</param>
        /// <returns></returns>
        public override System.Collections.Generic.List<int> SelectiveListeningReconnect(string lineID,
            string muteConnectionHandle, System.Collections.Generic.List<string> muteToConnectionHandles)
        {
            // Mirrors SelectiveListeningHold: the same arguments, a null result on failure, and
            // the reply copied into a list.
            Log.Debug("SelectiveListeningReconnect:" + CMID + "," + lineID + "," + muteConnectionHandle);
            if (!IsChannelStarted())
                return null;
            try
            {
                var res = _client.SelectiveListeningReconnect(CMID, lineID, muteConnectionHandle,
                    muteToConnectionHandles.ToArray());
                return res.ToList();
            }
            catch (CommunicationObjectFaultedException ex)
            {
                Log.Error("CommunicationObjectFaultedException in SelectiveListeningReconnect:" + CMID + "," + lineID,
                    ex);
                ChannelFactory_Faulted(null, null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in SelectiveListeningReconnect:" + CMID + "," + lineID, ex);
            }

            return null;
        }
    }
}

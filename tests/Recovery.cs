/*
 * Tests how VoiceCommandManager_Remote restarts its voice process after a kill, a
 * "terminateprocess" command, a faulted channel, or a reload of agent logins. The tests also check
 * the cases where the process must stay down: a deleted instance, an ended session, a process that
 * ended itself, or a parent that is gone. Reflection reads the private _voiceLibProcess and
 * _client fields, and NextProcess, LoggedInAgain and Exits poll them until a restart or an exit is
 * seen. Tests that need other settings run a static method in a new domain through Domain.Run.
 * That method reports back through SetData("result").
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Xunit;

namespace VoiceLibrary.Tests
{
    /// <summary>
    /// The calling side's recovery of its voice process, the voice process's watchers and the
    /// service mode.
    /// </summary>
    public class Recovery
    {
        static object Field(VoiceCommandManager_Remote m, string name)
        {
            // GetField returns null for a name that does not exist, so a renamed field surfaces
            // here as a NullReferenceException.
            return typeof(VoiceCommandManager_Remote).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
        }

        static Process VoiceProcess(VoiceCommandManager_Remote m)
        {
            // The manager stores each new process in this field, so every call reads the process
            // that is current at that moment.
            return (Process)Field(m, "_voiceLibProcess");
        }

        /// <summary>
        /// Waits until the manager runs a voice process other than the one with that id.
        /// </summary>
        static int NextProcess(VoiceCommandManager_Remote m, int oldId, int seconds = 30)
        {
            // The loop checks every 200 ms until the deadline; with the default 30 s that is about
            // 150 checks before it gives up.
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                var p = VoiceProcess(m);
                try
                {
                    // The field can still hold the killed process, or a new one whose channel is
                    // not yet up, so all three conditions must hold. A Process with no running
                    // process behind it throws InvalidOperationException, and the loop then simply
                    // retries.
                    if (p.Id != oldId && !p.HasExited && m._IsChannelStarted) return p.Id;
                }
                catch (InvalidOperationException) { }
                System.Threading.Thread.Sleep(200);
            }
            throw new TimeoutException("no new voice process");
        }

        /// <summary>
        /// Waits until the restarted process has the agent logged in again.
        /// </summary>
        static void LoggedInAgain(VoiceCommandManager_Remote m, string agent, string station)
        {
            var until = DateTime.Now.AddSeconds(10);
            // Each GetAgentID call goes to the restarted process, and the loop ends once it
            // reports this agent on the station again.
            while (m.GetAgentID(station) != agent)
            {
                Assert.True(DateTime.Now < until, agent + " was not logged in again");
                System.Threading.Thread.Sleep(200);
            }
        }

        static bool Exits(int pid, int seconds)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                // The test treats the process as exited as soon as no running process has that id.
                if (!Process.GetProcesses().Any(p => p.Id == pid)) return true;
                System.Threading.Thread.Sleep(200);
            }
            return false;
        }

        [Fact]
        public void DeadVoiceProcessIsRestartedWithTheAgentLoggedInAgain()
        {
            using (var a = new Agent("agent8", "5008"))
            {
                // The login must show up in VoiceClient's list under this manager's current CMID.
                var m = a.LogIn(true);
                Assert.Contains(VoiceClient.GetInstance().GetAgentLogins(), l => l.AgentID == "agent8" && l.CMID == m.CMID);

                string cmid = m.CMID;
                int pid = VoiceProcess(m).Id;
                // The returned id replaces pid, so each later wait looks for a process newer than
                // the last one.
                VoiceProcess(m).Kill();
                pid = NextProcess(m, pid);
                LoggedInAgain(m, "agent8", "5008");
                // A restarted process gives the manager a new CMID.
                Assert.NotEqual(cmid, m.CMID);
                Assert.Equal(0, m.MakeCall("6008", "5008", ""));
                a.WaitFor(EventType.RemotePartyConnected);

                // The "terminateprocess" command replies "ok" and ends the process, and a restart
                // with the agent logged in must follow.
                Assert.Equal("ok", m.SendCommand("terminateprocess", ""));
                pid = NextProcess(m, pid);
                LoggedInAgain(m, "agent8", "5008");

                // The old process must be gone within 5 s, and a new one must still appear after
                // ExitVoiceProcess.
                m.ExitVoiceProcess();
                Assert.True(Exits(pid, 5));
                pid = NextProcess(m, pid);
            }
        }

        [Fact]
        public void DeletedInstanceStaysDown()
        {
            // No using block here, because the manager is inspected after Dispose.
            var a = new Agent("agent9", "5009");
            a.LogIn(true);
            int pid = VoiceProcess(a.Manager).Id;
            a.Dispose();
            Assert.True(Exits(pid, 5));
            // The 6 s pause leaves room for a restart. Since the field still holds an exited
            // process afterwards, none took place, and the login is gone from VoiceClient.
            System.Threading.Thread.Sleep(6000);
            Assert.True(VoiceProcess(a.Manager).HasExited);
            Assert.DoesNotContain(VoiceClient.GetInstance().GetAgentLogins(), l => l.AgentID == "agent9");
        }

        static void ReloadPastABrokenLogin()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The broken login is added before agent17's. A new CMID for agent17 after the reload
            // shows the failure did not stop the loop.
            VoiceClient.GetInstance().AddAgentLogin("broken", "5097", "agent97", "link", "user", "pwd", null);
            var m = new VoiceCommandManager_Remote("agent17", "5017");
            m.SecurityLogin("user", "pwd", "link");
            m.MonitorStation("5017");
            m.AgentLogin("agent17", "pwd", "5017", "q1");
            string cmid = m.CMID;
            VoiceClient.GetInstance().ReloadAgentLogins();
            AppDomain.CurrentDomain.SetData("result", (m.CMID != cmid).ToString());
            m.DeleteInstance();
        }

        /// <summary>
        /// A login whose reload fails (here one without a manager) does not stop the others.
        /// </summary>
        [Fact]
        public void ReloadGoesPastABrokenLogin()
        {
            // A fresh domain gets its own VoiceClient instance, so the broken login never reaches
            // this domain's list.
            Assert.Equal("True", Domain.Run(ReloadPastABrokenLogin, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, new string[0]).GetData("result"));
        }

        [Fact]
        public void ReloadAgentLoginsRecreatesTheInstance()
        {
            using (var a = new Agent("agent10", "5010"))
            {
                var m = a.LogIn(true);
                string cmid = m.CMID;
                // The event manager is looked up under the old CMID. After the reload the same
                // object must answer under the new CMID, so listeners attached earlier keep their
                // events.
                var em = VoiceClient.GetInstance().GetEventManager(cmid);

                VoiceClient.GetInstance().ReloadAgentLogins();
                Assert.NotEqual(cmid, m.CMID);
                Assert.Same(em, VoiceClient.GetInstance().GetEventManager(m.CMID));
                Assert.Contains(VoiceClient.GetInstance().GetAgentLogins(), l => l.AgentID == "agent10" && l.CMID == m.CMID);
                Assert.Equal(0, m.MakeCall("6010", "5010", ""));
                a.WaitFor(EventType.RemotePartyConnected);
            }
        }

        /// <summary>
        /// After AddAgentSession the watcher asks the listener whether the agent's session is
        /// still there; when VoiceClient says no, the process ends, and as the manager finds the
        /// session gone too, it is not restarted.
        /// </summary>
        [Fact]
        public void VoiceProcessEndsWithTheAgentSession()
        {
            // This handler stays on VoiceClient and is never removed. It reports every agent as
            // valid except agent11.
            VoiceClient.GetInstance().IsAgentSessionValid += (agent, station) => agent != "agent11";
            using (var a = new Agent("agent11", "5011"))
            {
                // The manager's own check also says false, so it does not start the process again.
                a.Manager.IsAgentSessionValid += (agent, station) => false;
                int pid = VoiceProcess(a.Manager).Id;
                a.Manager.SendCommand("AddAgentSession", "");
                Assert.True(Exits(pid, 20));
                System.Threading.Thread.Sleep(6000);
                // After the pause the field still holds the ended process with exit code 0, which
                // means no new process replaced it.
                Assert.Equal(0, VoiceProcess(a.Manager).ExitCode);

                // An instance that cannot be re-created keeps its events.
                var em = VoiceClient.GetInstance().GetEventManager(a.Manager.CMID);
                // ReloadInstance on an instance that cannot be re-created must leave the same
                // event manager under its CMID.
                a.Manager.ReloadInstance();
                Assert.Same(em, VoiceClient.GetInstance().GetEventManager(a.Manager.CMID));
            }
        }

        /// <summary>
        /// Started the way VoiceCommandManager_Remote starts it, the voice process ends when its
        /// parent is gone.
        /// </summary>
        [Fact]
        public void VoiceProcessEndsWithItsParent()
        {
            // The short-lived sleep process's id is passed as the parent, and the voice process
            // must exit within 25 s of it ending.
            var parent = Process.Start("sleep", "2");
            // The voice process is started with agent, station, mode, service URL and parent id as
            // its arguments.
            var voice = Process.Start(new ProcessStartInfo("./VoiceLibrary.exe", "agent12 5012 http http://127.0.0.1:8112/VoiceCommandService " + parent.Id) { UseShellExecute = false });
            Assert.True(voice.WaitForExit(25000));
            Assert.Equal(0, voice.ExitCode);

            // A parent already gone when the process starts (its console input stays open).
            voice = Process.Start(new ProcessStartInfo("./VoiceLibrary.exe", "agent12 5012 http http://127.0.0.1:8112/VoiceCommandService " + parent.Id) { UseShellExecute = false, RedirectStandardInput = true });
            Assert.True(voice.WaitForExit(10000));
            Assert.Equal(0, voice.ExitCode);
        }

        static void PipeProcess()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var m = new VoiceCommandManager_Remote("agent13", "5013");
            // The three seconds give the process time to fail and exit. Reading ExitCode below
            // throws if it is still running.
            System.Threading.Thread.Sleep(3000);
            var p = VoiceProcess(m);
            // The result is "exitcode pid".
            AppDomain.CurrentDomain.SetData("result", p.ExitCode + " " + p.Id);
        }

        /// <summary>
        /// A voice process that cannot open its URI (Mono has no named pipes) exits with code 10
        /// and is not restarted.
        /// </summary>
        [Fact]
        public void SelfTerminatedProcessIsNotRestarted()
        {
            // The key is spelled "Connet" as it stands, and [AGENT] is left in the URL for the
            // process to fill.
            var domain = Domain.Run(PipeProcess, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, new[] {
                "RemoteVoiceLibraryConnectMode", "pipe", "RemoteVoiceLibraryConnetURL", "net.pipe://localhost/VoiceCommandService/[AGENT]" });
            // Exit code 10 and the log line mark a process that ended itself, and the manager must
            // not restart it.
            Assert.StartsWith("10 ", (string)domain.GetData("result"));
            Assert.Contains("Process was self terminated. Dont Restart the process:agent13", Domain.Log(domain));
        }

        static void FaultedChannel()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var m = new VoiceCommandManager_Remote("agent14", "5014");
            int pid = VoiceProcess(m).Id;
            // The client's ChannelFactory is faulted through the non-public
            // CommunicationObject.Fault, as a broken channel would be.
            var client = Field(m, "_client");
            var factory = (ChannelFactory)client.GetType().GetProperty("ChannelFactory").GetValue(client);
            typeof(System.ServiceModel.Channels.CommunicationObject).GetMethod("Fault", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(factory, null);
            // Only setting "1" leads to a new process, so only then does the test wait for one.
            if (System.Configuration.ConfigurationManager.AppSettings["ActionVoiceProcessOnChannelFault"] == "1")
                NextProcess(m, pid);
            // The result holds three parts: whether the process changed, whether the client object
            // changed, and the agent id. No agent logged in, so the id is empty.
            string result = (VoiceProcess(m).Id != pid) + " " + (Field(m, "_client") != client) + " " + m.GetAgentID("5014");
            m.DeleteInstance();
            AppDomain.CurrentDomain.SetData("result", result);
        }

        [Fact]
        public void FaultedChannelRestartsTheProcessOrTheChannel()
        {
            string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            // Setting 1 replaces both the process and the client. Setting 2 keeps the process and
            // replaces only the client. The empty agent id leaves the trailing space.
            Assert.Equal("True True ", Domain.Run(FaultedChannel, config, new[] { "ActionVoiceProcessOnChannelFault", "1" }).GetData("result"));
            Assert.Equal("False True ", Domain.Run(FaultedChannel, config, new[] { "ActionVoiceProcessOnChannelFault", "2" }).GetData("result"));
        }

        static void RacedRestart()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var m = new VoiceCommandManager_Remote("agent15", "5015");
            int pid = VoiceProcess(m).Id;
            VoiceProcess(m).Kill();
            NextProcess(m, pid);
            // The eight seconds give any second, raced restart time to start.
            System.Threading.Thread.Sleep(8000);
            // The count covers every process whose /proc command line contains agent15. Unreadable
            // entries count as no match, and this relies on /proc.
            int running = Process.GetProcesses().Count(p => { try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("agent15"); } catch { return false; } });
            m.DeleteInstance();
            AppDomain.CurrentDomain.SetData("result", running);
        }

        [Fact]
        public void RacedRestartLeavesOneVoiceProcess()
        {
            // With SimulateMultiVPIssue set to 1, exactly one voice process for agent15 may
            // remain.
            Assert.Equal(1, Domain.Run(RacedRestart, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, new[] { "SimulateMultiVPIssue", "1" }).GetData("result"));
        }
    

        static void ServiceCall()
        {
            // The domain's VoiceClient is started before the manager is created.
            VoiceClient.GetInstance().Start();
            var m = new VoiceCommandManager_Remote("agent16", "5016");
            var events = new LineEvents();
            // The LineEvents collector listens on an event manager built for the manager's CMID.
            events.Listen(new VoiceEventManager_Remote(m.CMID));
            string result = m.SecurityLogin("user", "pwd", "link") + " " + m.MonitorStation("5016") + " " + m.MakeCall("6016", "5016", "");
            // Item2 of the event is its type name, appended after the three return codes.
            AppDomain.CurrentDomain.SetData("result", result + " " + events.WaitFor(EventType.RemotePartyConnected).Item2);
        }

        /// <summary>
        /// The service under mono-service, in a folder of its own with service.config; a calling
        /// side in service mode runs a call through it (the listener on 8104 here).
        /// </summary>
        [Fact]
        public void ServiceModeServesTheCallingSide()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // GetFiles returns full paths, while "VoiceLibrary.exe" is bare; Path.Combine keeps a
            // full second path as it is, so both forms copy correctly.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").Concat(new[] { "VoiceLibrary.exe" }))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(dir, Path.GetFileName(file)));
            // The service's configuration is service.config with port 8102 changed to 8104.
            File.WriteAllText(Path.Combine(dir, "VoiceLibrary.exe.config"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "service.config")).Replace(":8102/", ":8104/"));
            // --no-daemon keeps mono-service in the started process, so service.Kill in finally
            // can stop it.
            var service = Process.Start(new ProcessStartInfo("mono-service", "--no-daemon -l:" + dir + "/lock -d:" + dir + " " + dir + "/VoiceLibrary.exe") { UseShellExecute = false });
            try
            {
                // The five-second pause gives the service time to open its listener before the
                // calling domain starts.
                System.Threading.Thread.Sleep(5000);
                var domain = Domain.Run(ServiceCall, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "service.config"), new string[0], "8104");
                // The expected values are login 0, first monitor handle 1, call 0, and the event
                // name.
                Assert.Equal("0 1 0 RemotePartyConnected", domain.GetData("result"));
                Assert.Contains("VoiceCommandService Started.", File.ReadAllText(Path.Combine(dir, "logs", "(null).log")));
            }
            finally
            {
                service.Kill();
            }
        }
    }
}

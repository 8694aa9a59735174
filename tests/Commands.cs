/*
 * Tests one agent's manager through security login, station and other monitors, agent state
 * queries and call control. Each test opens an Agent for its own agent and station pair and takes
 * its Manager, using LogIn for tests that place calls. It then pairs each command with the event
 * that WaitFor returns; Item1 of that event is the line id that later commands take, and Item3
 * carries the call data. CommandsOverTcp repeats a short sequence inside a second application
 * domain read from tcp.config. TcpRun executes there, and only its result string comes back.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace VoiceLibrary.Tests
{
    /// <summary>
    /// The jobs of one agent through the example's path: VoiceCommandManager_Remote, a voice process
    /// on TServerDummy, and events back through VoiceClient.
    /// </summary>
    public class Commands
    {
        [Fact]
        public void LoginsMonitorsAndAgentQueries()
        {
            // Each test uses an agent and station no other test uses, and the using block disposes
            // the agent even when an assertion fails.
            using (var a = new Agent("agent2", "5002"))
            {
                var m = a.Manager;
                Assert.Equal(0, m.SecurityLogin("user", "pwd", "link"));
                // Monitoring the same station twice is not refused and does not reuse the first
                // handle; the second call must return a larger one.
                int first = m.MonitorStation("5002");
                int second = m.MonitorStation("5002");
                Assert.True(first > 0 && second > first);
                // The test expects every other kind of monitor to return a handle above both
                // station handles.
                int trunk = m.MonitorTrunk("t1");
                foreach (int handle in new[] { trunk, m.MonitorAgent("a1"), m.MonitorQueue("q1"), m.MonitorVDN("v1"), m.MonitorAnnouncement("n1") })
                    Assert.True(handle > second);
                // UnMonitorStation accepts the handle returned by MonitorTrunk and returns 0 for
                // it.
                Assert.Equal(0, m.UnMonitorStation(trunk));

                Assert.Equal(0, m.AgentLogin("agent2", "pwd", "5002", "q1"));
                Assert.Equal("agent2", m.GetAgentID("5002"));
                Assert.Equal("5002", m.GetDeviceName("5002"));
                Assert.Equal("5002", m.GetDeviceID("agent2"));
                // An unknown agent gives an empty string rather than null.
                Assert.Equal("", m.GetDeviceID("nobody"));
                Assert.Equal(0, m.ChangeStateToAUX("agent2", "5002", "q1", 1));
                Assert.Equal(0, m.ChangeStateToAutoIn("agent2", "5002", "q1", 0));
                Assert.Equal(0, m.ChangeStateToManualIn("agent2", "5002", "q1", 0));
                Assert.Equal(0, m.ChangeStateToACW("agent2", "5002", "q1", 0));
                Assert.True(m.IsAgentIdle("agent2", "5002"));
                var state = m.GetAgentStateFull("agent2", "5002", "q1");
                Assert.Equal(0, state.ReturnCode);
                // GetAgentState is expected to be the two parts of the full state joined by " - ".
                Assert.Equal(state.AgentStatus + " - " + state.TalkStatus, m.GetAgentState("agent2", "5002", "q1"));
                var queue = m.GetQueueStatus("q1");
                Assert.Equal("q1", queue.QueueID);
                Assert.InRange(m.GetNumberOfStaffedAgents("q1"), 0, 23);

                Assert.Equal(0, m.AgentLogout("agent2", "5002", "q1", 0));
                Assert.Equal(0, m.SecurityLogout("link"));
            }
        }

        [Fact]
        public void IncomingCallIsAnsweredHeldAndDropped()
        {
            using (var a = new Agent("agent3", "5003"))
            {
                var m = a.LogIn();
                // Dialling "in7001" towards station 5003 must produce an IncomingCall whose
                // PhoneNumber is "7001", without the "in" prefix.
                Assert.Equal(0, m.MakeCall("in7001", "5003", ""));
                var incoming = a.WaitFor(EventType.IncomingCall);
                Assert.Equal("7001", incoming.Item3.PhoneNumber);
                // Every later command on this call uses this line id, not the connection handle.
                string line = incoming.Item1;

                Assert.Equal(0, m.Answer(line));
                a.WaitFor(EventType.RemotePartyConnected);
                Assert.Equal(0, m.Hold(line));
                a.WaitFor(EventType.Hold);
                // HoldReconnet is the manager's own spelling and is called as it stands.
                Assert.Equal(0, m.HoldReconnet(line));
                a.WaitFor(EventType.HoldReconnect);
                Assert.Equal(0, m.SendDTMF(line, "12#"));
                Assert.Equal(0, m.Disconnect(line));
                // Disconnected must name the same line that was answered.
                Assert.Equal(line, a.WaitFor(EventType.Disconnected).Item1);
            }
        }

        [Fact]
        public void EachDisconnectDropsItsCall()
        {
            using (var a = new Agent("agent4", "5004"))
            {
                var m = a.LogIn();
                // Each delegate takes the line id and the connection handle. The first two drop
                // the call by line, and the third drops it by the handle from the IncomingCall
                // data.
                foreach (Func<string, string, int> drop in new Func<string, string, int>[] {
                    (line, handle) => m.DisconnetStation(line),
                    (line, handle) => m.DisconnetStationWithUUI(line, "uui"),
                    (line, handle) => m.DisconnetCall(handle, "") })
                {
                    // Events left from the previous round are cleared so that WaitFor cannot match
                    // an old IncomingCall or Disconnected.
                    while (a.Events.TryDequeue(out _)) { }
                    m.MakeCall("in7002", "5004", "");
                    var incoming = a.WaitFor(EventType.IncomingCall);
                    m.Answer(incoming.Item1);
                    a.WaitFor(EventType.RemotePartyConnected);
                    Assert.Equal(0, drop(incoming.Item1, incoming.Item3.ConnectionHandle));
                    Assert.Equal(incoming.Item1, a.WaitFor(EventType.Disconnected).Item1);
                }
            }
        }

        [Fact]
        public void SendCommandAndRefusedCommands()
        {
            using (var a = new Agent("agent5", "5005"))
            {
                var m = a.LogIn();
                // A call from station 9999, which was never monitored, and a hold on an unknown
                // line both return -1.
                Assert.Equal(-1, m.MakeCall("6001", "9999", ""));
                Assert.Equal(-1, m.Hold("no-such-line"));

                m.MakeCall("in7003", "5005", "");
                var incoming = a.WaitFor(EventType.IncomingCall);
                string handle = incoming.Item3.ConnectionHandle;
                // GetStationCallsAndState gives "handle,state~" for each call. Here there is one
                // call, so the reply is the handle, ",connected" and "~".
                Assert.Equal(handle + ",connected~", m.SendCommand("GetStationCallsAndState", "5005"));
                // Recreating a line for a handle that already has one returns that existing line
                // id.
                Assert.Equal(incoming.Item1, m.SendCommand("RecreateLine", handle + ",connected"));
                // A handle with no line yet gives two comma-separated parts, and the first part is
                // a new line id that HoldReconnet accepts.
                string[] recreated = m.SendCommand("RecreateLine", "1!5005!0,hold").Split(',');
                Assert.Equal(2, recreated.Length);
                Assert.Equal(-1, m.HoldReconnet("no-such-line"));
                Assert.Equal(0, m.HoldReconnet(recreated[0]));

                // A fault raised inside the command yields "", while an unknown command and
                // AddAgentSession both send their data back.
                Assert.Equal("", m.SendCommand("RaiseFault", "x"));
                Assert.Equal("data", m.SendCommand("Unknown", "data"));
                Assert.Equal("x", m.SendCommand("AddAgentSession", "x"));
                // The original line still answers after those commands, so a faulted command
                // leaves the manager usable.
                Assert.Equal(0, m.Answer(incoming.Item1));
            }
        }

        /// <summary>
        /// The same commands over tcp, in a domain configured as examples/tcp.config says.
        /// </summary>
        [Fact]
        public void CommandsOverTcp()
        {
            // The new domain reads tcp.config in place of the test configuration, so clients
            // created inside it take that file's endpoints.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tcp.config") };
            var domain = AppDomain.CreateDomain("tcp", null, setup);
            try
            {
                // TcpRun derives from MarshalByRefObject, so Run executes inside the tcp domain
                // through a proxy and only its string crosses back.
                var run = (TcpRun)domain.CreateInstanceAndUnwrap(typeof(TcpRun).Assembly.FullName, typeof(TcpRun).FullName);
                // The reply reads as the scheme "net.tcp", login 0, monitor mapped to 0, call 0,
                // and the fixed "Initiated".
                Assert.Equal("net.tcp 0 0 0 Initiated", run.Run());
            }
            finally
            {
                // The domain is unloaded in finally, so the tcp configuration never outlives this
                // test.
                AppDomain.Unload(domain);
            }
        }

        public class TcpRun : MarshalByRefObject
        {
            public string Run()
            {
                // Relative paths inside this domain then resolve against the test output folder.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                var m = new VoiceCommandManager_Remote("agent6", "5006");
                try
                {
                    // Reading the scheme from a freshly built service client shows which binding
                    // the domain's configuration chose.
                    var scheme = new voiceCommandServiceClient.VoiceCommandServiceClient().Endpoint.Address.Uri.Scheme;
                    int login = m.SecurityLogin("user", "pwd", "link");
                    // The handle value differs between runs, so it is reduced to 0 when positive
                    // and to -1 otherwise.
                    int monitor = m.MonitorStation("5006") > 0 ? 0 : -1;
                    int call = m.MakeCall("6001", "5006", "");
                    System.Threading.Thread.Sleep(1500);
                    // The reply text itself is not compared: any non-null reply becomes
                    // "Initiated", and null becomes "".
                    string state = m.SendCommand("GetStationCallsAndState", "5006") == null ? "" : "Initiated";
                    return string.Join(" ", scheme, login, monitor, call, state);
                }
                finally
                {
                    // DeleteInstance runs in finally, so the manager's instance is released even
                    // when a step throws.
                    m.DeleteInstance();
                }
            }
        }
    }
}

/*
 * Tests the SIP server mode. Each run is a new domain with TServerType set to SIP, and some runs
 * also start the VoiceGateway process for the web-socket path. The work inside the domain is
 * wrapped by Result, which stores either "done" or the text of any exception. The outer test reads
 * that value back with Run and checks it with Done or compares it directly. The SIP stations log
 * in with SipStation before call commands, and each event is taken in order with Station.Next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

namespace VoiceLibrary.Tests
{
    /// <summary>
    /// TServerManager driving TServerSIP (TServerType = SIP), through the SIP user agent and
    /// through the voice web-socket gateway.
    /// </summary>
    public class Sip
    {
        static string Result(Func<string> run)
        {
            string result;
            // Assertion failures inside the domain become the result text, so the outer test can
            // show the reason instead of a bare failure.
            try { result = run(); } catch (Exception e) { result = e.ToString(); }
            AppDomain.CurrentDomain.SetData("result", result);
            return result;
        }

        static string Run(CrossAppDomainDelegate action, params string[] settings)
        {
            var config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            // TServerType=SIP comes first, and the caller's own settings follow it.
            return (string)Domain.Run(action, config, new[] { "TServerType", "SIP" }.Concat(settings).ToArray()).GetData("result");
        }

        static void Done(string result)
        {
            // The result is passed as the message, so a failure shows the exception text from the
            // domain.
            Assert.True(result == "done", result);
        }

        static Station SipStation(string device)
        {
            var s = new Station(device);
            // The three login arguments here carry a SIP name, port 5060 and the loopback address.
            s.Manager.SecurityLogin("sip.local", "5060", "127.0.0.1");
            return s;
        }

        static void PhoneCall()
        {
            Result(() =>
            {
                var s = new Station("5401");
                // Before that login, a call from station 5499, which was never monitored, is
                // refused with -1.
                Assert.Equal(-1, s.Manager.MakeCall("6401", "5499", ""));
                s = SipStation("5401");
                Assert.Equal(0, s.Manager.AgentLogin("agent20", "pwd", "5401", "q1"));
                Assert.Equal("S_AGENT_STATE_LOGIN - S_TALK_STATE_AVAILABLE", s.Manager.GetAgentState("agent20", "5401", "q1"));
                Assert.Equal(0, s.Manager.ChangeStateToAUX("agent20", "5401", "q1", 3));
                // After AUX with reason 3, the state text ends in the reason code itself.
                Assert.Equal("S_AG_AUX_WORK - 3", s.Manager.GetAgentState("agent20", "5401", "q1"));

                // The call is made from 5401, though 5405 was monitored after it.
                Assert.True(s.Manager.MonitorStation("5405") > 0);
                Assert.Equal(0, s.Manager.MakeCall("6401", "5401", ""));
                var initiated = s.Next(EventType.Initiated);
                string line = initiated.Item1;
                // The connection handle contains the calling station between "!" marks, so
                // "!5401!" shows the call left from 5401.
                Assert.Contains("!5401!", initiated.Item3.ConnectionHandle);
                s.Next(EventType.Originated);
                Assert.Equal(line, s.Next(EventType.Connected).Item1);
                Assert.Equal(0, s.Manager.Hold(line));
                s.Next(EventType.Hold);
                Assert.Equal(0, s.Manager.HoldReconnet(line));
                s.Next(EventType.HoldReconnect);
                Assert.Equal(0, s.Manager.SendDTMF(line, "1"));
                Assert.Equal(0, s.Manager.RecordCall("call20"));
                // RecordCall("call20") must leave recordings/call20.amr behind.
                Assert.True(File.Exists(Path.Combine("recordings", "call20.amr")));
                Assert.Equal(0, s.Manager.SingleStepConference(line, "7401", true));
                Assert.Equal(0, s.Manager.TransferInit(line, "7402", ""));
                // TransferBlind is expected to return a positive value rather than 0.
                Assert.True(s.Manager.TransferBlind(line, "7403", "") > 0);
                Assert.Equal(0, s.Manager.Disconnect(line));
                Assert.Equal(line, s.Next(EventType.Disconnected).Item1);
                // A connect callback for a user name that is not monitored is ignored.
                typeof(TServerSIP).GetMethod("UAC_OnInviteConnected", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(s.Server, new object[] { "5499", 1 });
                return "done";
            });
        }

        /// <summary>
        /// SIP mode, with the wave file and the conference to the agent on connect.
        /// </summary>
        [Fact]
        public void SipPhoneCall()
        {
            Done(Run(PhoneCall, "SIPTMAC_PlayWaveOnConnectEnabled", "1", "SIPTMAC_PlayWaveOnConnect", "hello.wav", "Sip_ConferenceToAgentId", "1"));
        }

        static int FreePort()
        {
            // The operating system picks a free port, which is released at once for the gateway to
            // bind later.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// A call each way through the gateway at VoiceWebSockUrl, which this domain starts.
        /// </summary>
        static void GatewayCall(string device)
        {
            var gateway = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VoiceGateway.exe"), System.Configuration.ConfigurationManager.AppSettings["VoiceWebSockUrl"])
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // Reading the first output line blocks until the gateway has written something, before
            // any command is sent.
            gateway.StandardOutput.ReadLine();
            Result(() =>
            {
                var s = SipStation(device);
                Assert.True(s.Manager.MonitorStation(device) > 0);
                // No agent has logged in on this device, so both halves of the state are the null
                // states.
                Assert.Equal("S_AGENT_STATE_NULL_STATE - S_TALK_STATE_NULL_STATE", s.Manager.GetAgentState("agent21", device, ""));
                Assert.Equal(0, s.Manager.MakeCall("6402", device, ""));
                var initiated = s.Next(EventType.Initiated);
                string line = initiated.Item1;
                s.Next(EventType.Originated);
                Assert.Equal(line, s.Next(EventType.Connected).Item1);
                // Without a SIP user agent, tones and transfers are refused.
                var server = (TServerSIP)s.Server;
                Assert.Equal(-1, server.SendDTMF(initiated.Item3.ConnectionHandle, "1"));
                Assert.Equal(-1, server.TransferBlind(initiated.Item3.ConnectionHandle, "7405", out string handle, ""));
                Assert.Equal(0, s.Manager.Disconnect(line));
                s.Next(EventType.Disconnected);

                // The incoming data is set before the gateway is told to ring. The UCID from this
                // JSON must then appear on the IncomingCall.
                Assert.Equal("OK", s.Manager.SetSipIncomingCallData("{\"ucid\":\"U21\",\"callerid\":\"7777\"}"));
                System.Threading.Thread.Sleep(500);
                // The gateway reads "incoming <device> <caller>" on its input. For example,
                // "5403cti" is sent as "5403".
                gateway.StandardInput.WriteLine("incoming " + device.Replace("cti", "") + " 7404");
                var incoming = s.Next(EventType.IncomingCall);
                Assert.Equal("U21", incoming.Item3.UCID);
                Assert.Equal(0, s.Manager.Answer(incoming.Item1));
                s.Next(EventType.Connected);
                gateway.Kill();
                return "done";
            });
        }

        static void EnabledGatewayCall() { GatewayCall("5402"); }

        static void CtiGatewayCall() { GatewayCall("5403cti"); }

        [Fact]
        public void WebSocketGatewayCall()
        {
            // Each run takes a fresh port for its gateway address.
            string url = "ws://127.0.0.1:" + FreePort() + "/voice";
            Done(Run(EnabledGatewayCall, "VoiceWebSockEnabled", "1", "VoiceWebSockUrl", url));
        }

        /// <summary>
        /// A station whose name ends in cti takes the gateway without VoiceWebSockEnabled; the
        /// gateway sees the bare device name.
        /// </summary>
        [Fact]
        public void CtiStationUsesTheGateway()
        {
            string url = "ws://127.0.0.1:" + FreePort() + "/voice";
            Done(Run(CtiGatewayCall, "VoiceWebSockUrl", url));
        }

        static void GatewayDown()
        {
            Result(() =>
            {
                var s = SipStation("5404");
                return s.Manager.MonitorStation("5404") + " " + s.Manager.SetSipIncomingCallData("{}");
            });
        }

        [Fact]
        public void CommandsFailWithTheGatewayDown()
        {
            // Nothing listens at that address, so monitoring returns -1 and SetSipIncomingCallData
            // returns "Fail".
            Assert.Equal("-1 Fail", Run(GatewayDown, "VoiceWebSockEnabled", "1", "VoiceWebSockUrl", "ws://127.0.0.1:" + FreePort() + "/voice"));
        }
    }
}

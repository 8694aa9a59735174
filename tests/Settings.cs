/*
 * Runs settings-driven actions of the voice library in fresh application domains and checks what
 * they write to the log. Domain.Run copies the test configuration, sets the given appSettings,
 * points the log at a new temporary file, and runs the action synchronously. Domain.Log then reads
 * that file back. Marker.Log writes a known line, so a test can split the log into the part before
 * and after a step.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace VoiceLibrary.Tests
{
    /// <summary>
    /// The diagnostic and switch settings, each run in a domain whose configuration is the test
    /// configuration with those settings and a log file of its own.
    /// </summary>
    public class Settings
    {
        static string RunWith(CrossAppDomainDelegate action, params string[] keysAndValues)
        {
            return Domain.Log(Domain.Run(action, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, keysAndValues));
        }

        static int Count(string text, string part)
        {
            // The text shrinks by one part length for each occurrence that is removed. For
            // example, "abab" with "ab" gives (4 - 0) / 2 = 2; matches never overlap, and an empty
            // part divides by zero.
            return (text.Length - text.Replace(part, "").Length) / part.Length;
        }

        static void LoginWaitLogout()
        {
            var m = VoiceCommandManager.CreateInstance();
            m.SecurityLogin("user", "pwd", "link");
            // With AESKeepAliveTime set to 1, the 2.5 s gap between login and logout leaves room
            // for a few keep-alive messages.
            Thread.Sleep(2500);
            m.SecurityLogout("link");
            Marker.Log("logged out");
            Thread.Sleep(2500);
        }

        [Fact]
        public void KeepAliveRunsFromLoginToLogout()
        {
            string log = RunWith(LoginWaitLogout, "AESKeepAliveEnabled", "1", "AESKeepAliveTime", "1");
            // Only the log before the marker is counted here, and it must hold 2 to 4 successes.
            // At most one more may follow after logout.
            int beforeLogout = Count(log.Substring(0, log.IndexOf("logged out")), "Keep alive message success:TServerDummy");
            Assert.InRange(beforeLogout, 2, 4);
            Assert.InRange(Count(log, "Keep alive message success"), beforeLogout, beforeLogout + 1);

            // A time of 0 and a non-numeric time each leave their own log line.
            Assert.Contains("Invalid timer for AES Keep alive. Keep alive will not start", RunWith(LoginWaitLogout, "AESKeepAliveEnabled", "1", "AESKeepAliveTime", "0"));
            Assert.Contains("Exception in sendKeepAlive", RunWith(LoginWaitLogout, "AESKeepAliveEnabled", "1", "AESKeepAliveTime", "often"));
        }

        static void LoginMonitorAndLoginAgain()
        {
            var m = VoiceCommandManager.CreateInstance();
            m.SecurityLogin("user", "pwd", "link");
            m.MonitorStation("5302");
            m.MonitorStation("5303");
            m.MonitorTrunk("t1");
            m.MonitorQueue("q1");
            m.SecurityLogin("user", "pwd", "link");
            Marker.Log("logged in again");
            Thread.Sleep(2500);
            m.SecurityLogout("link");
        }

        /// <summary>
        /// Monitoring starts no second queue thread, and a second login replaces the first one's
        /// queue and keep-alive threads.
        /// </summary>
        [Fact]
        public void OneQueueAndKeepAliveThreadAtATime()
        {
            string log = RunWith(LoginMonitorAndLoginAgain, "AESKeepAliveEnabled", "1", "AESKeepAliveTime", "1");
            // Exactly two ProcessEventQueue() lines appear, one per login; the four monitors add
            // none.
            Assert.Equal(2, Count(log, "ProcessEventQueue()"));
            // The 2 to 3 keep-alive successes after the second login show a single keep-alive
            // thread running.
            Assert.InRange(Count(log.Substring(log.IndexOf("logged in again")), "Keep alive message success"), 2, 3);
        }

        static void Login()
        {
            VoiceCommandManager.CreateInstance().SecurityLogin("user", "pwd", "link");
            Thread.Sleep(1000);
        }

        [Fact]
        public void LoginListsTheSwitchServers()
        {
            Assert.Contains("GetTServers:TServerDummy", RunWith(Login, "GetTServersEnabled", "1"));
            Assert.DoesNotContain("GetTServers", RunWith(Login, "GetTServersEnabled", "0"));
        }

        [Fact]
        public void LoginPrintsThisProcessSockets()
        {
            // stubs/cmd is placed ahead of the rest of PATH, so a program looked up by name is
            // found there first.
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/cmd")) + ":" + Environment.GetEnvironmentVariable("PATH"));
            // The open loopback connection gives this process an ESTABLISHED socket on a port the
            // test knows.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            using (var client = new TcpClient("127.0.0.1", port))
            {
                string log = RunWith(Login, "PrintSocketData", "1", "SocketProtocols", "TCP", "SocketPorts", port.ToString());
                Assert.Contains(",127.0.0.1," + port + ",ESTABLISHED", log);
            }
            listener.Stop();
        }

        static void RecorderEvents()
        {
            var s = new Station("5301");
            // 9001 begins with the Recorder_Ext_StartsWith value "9". The first two events come
            // from the recorder, and the third comes from 5301 itself.
            s.Raise("server_OnCallInitiatedEvent", "ConnectionHandle", "930!9001!0", "Device", "9001");
            s.Raise("server_OnConferenceEvent", "ConnectionHandle", "931!9001!0", "NewPartyConnectionHandle", "931!5301!0");
            s.Raise("server_OnCallInitiatedEvent", "ConnectionHandle", "932!5301!0", "Device", "5301");
            Thread.Sleep(1000);
            // Each collected event is logged as "[line]type".
            Marker.Log(string.Join(",", s.Events.Select(e => "[" + e.Item1 + "]" + e.Item2)));
        }

        [Fact]
        public void RecorderEventsAreNotQueued()
        {
            string log = RunWith(RecorderEvents, "Recorder_Ext_StartsWith", "9");
            Assert.Contains("Recorder event received():OnCallInitiated", log);
            // Only the recorder's conference event reaches the station, with an empty line. The
            // recorder's initiated event is logged but not delivered, and 5301's own Initiated
            // carries a line id of hex digits and dashes.
            Assert.Matches(@"\[\]RecorderConferenced,\[[0-9a-f-]+\]Initiated", log);
        }
    }

    /// <summary>
    /// A domain of this process with a configuration of its own.
    /// </summary>
    static class Domain
    {
        /// <summary>
        /// Runs the action in a new domain configured as configFile, with these appSettings values
        /// (and "8102" replaced by listenerPort when it is given) and a log file of its own.
        /// </summary>
        public static AppDomain Run(CrossAppDomainDelegate action, string configFile, string[] keysAndValues, string listenerPort = "8102")
        {
            // The port is replaced in the raw text before parsing, so every ":8102/" in the file
            // changes.
            var config = XDocument.Parse(File.ReadAllText(configFile).Replace(":8102/", ":" + listenerPort + "/"));
            for (int i = 0; i < keysAndValues.Length; i += 2)
                config.Descendants("add").First(e => (string)e.Attribute("key") == keysAndValues[i]).SetAttributeValue("value", keysAndValues[i + 1]);
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            // Only the first "file" element is redirected, to a log name unique to this run. The
            // configuration is saved beside it as the log name plus ".config".
            config.Descendants("file").First().SetAttributeValue("value", log);
            config.Save(log + ".config");

            var domain = AppDomain.CreateDomain("settings", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = log + ".config" });
            // The log path goes into the domain's data, so Log can find it from outside.
            domain.SetData("log", log);
            // DoCallBack returns only when the action has finished. The domain is not unloaded, so
            // its data remains readable.
            domain.DoCallBack(action);
            return domain;
        }

        public static string Log(AppDomain domain)
        {
            // ReadWrite sharing lets the file open while the domain's logger may still hold it for
            // writing.
            using (var reader = new StreamReader(new FileStream((string)domain.GetData("log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }

    static class Marker
    {
        /// <summary>
        /// Writes a marker into the log of the domain it runs in.
        /// </summary>
        public static void Log(string text) { log4net.LogManager.GetLogger(typeof(Settings)).Info(text); }
    }
}

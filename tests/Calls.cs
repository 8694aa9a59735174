/*
 * Runs the voice library end to end from a test. The static constructor of Agent starts the
 * VoiceClient listener once, before any agent exists. Each Agent then creates a
 * VoiceCommandManager_Remote and subscribes a VoiceEventManager_Remote for its CMID, so call-line
 * events pile up in the queue of LineEvents. WaitFor polls that queue until a given event type has
 * arrived. The test makes a call and checks the order and line of the events it gets.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using VoiceLibrary;
using Xunit;

namespace VoiceLibrary.Tests
{
    /// <summary>
    /// The calling application's side: VoiceClient hosts the listener service and each
    /// VoiceCommandManager_Remote starts its own voice process (VoiceLibrary.exe) over http.
    /// </summary>
    public class Agent : LineEvents, IDisposable
    {
        static Agent()
        {
            // This runs once per test process, before the first Agent is built, so VoiceClient is
            // started before any manager exists. From then on the current directory is the
            // assembly's base directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            VoiceClient.GetInstance().Start();
        }

        public readonly VoiceCommandManager_Remote Manager;

        public readonly string AgentID, Station;

        public Agent(string agent, string station)
        {
            AgentID = agent;
            Station = station;
            Manager = new VoiceCommandManager_Remote(agent, station);
            // The event manager is bound to this manager through its CMID, and its call-line
            // events are queued in Events from here on.
            Listen(new VoiceEventManager_Remote(Manager.CMID));
        }

        /// <summary>
        /// Logs in to the switch and monitors the station, and with agentLogin logs the agent in.
        /// </summary>
        public VoiceCommandManager_Remote LogIn(bool agentLogin = false)
        {
            Manager.SecurityLogin("user", "pwd", "link");
            Manager.MonitorStation(Station);
            if (agentLogin)
                Manager.AgentLogin(AgentID, "pwd", Station, "q1");
            return Manager;
        }

        public void Dispose()
        {
            Manager.DeleteInstance();
        }
    }

    /// <summary>
    /// The call-line events that reach an event manager.
    /// </summary>
    public class LineEvents
    {
        public readonly ConcurrentQueue<Tuple<string, EventType, EventData>> Events = new ConcurrentQueue<Tuple<string, EventType, EventData>>();

        public void Listen(VoiceEventManager em)
        {
            em.OnCallLineEvent += (line, type, data) => Events.Enqueue(Tuple.Create(line, type, data));
        }

        /// <summary>
        /// Waits until an event of that type has arrived and returns it.
        /// </summary>
        public Tuple<string, EventType, EventData> WaitFor(EventType type, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                // Events is never dequeued and FirstOrDefault scans from the oldest entry. So
                // calling WaitFor again for the same type returns the same first event, not a
                // later one.
                var e = Events.FirstOrDefault(x => x.Item2 == type);
                if (e != null) return e;
                Thread.Sleep(100);
            }
            // The message lists the types of every event received so far, in arrival order.
            throw new TimeoutException(type + " did not arrive; got " + string.Join(",", Events.Select(x => x.Item2)));
        }
    }

    public class Calls
    {
        [Fact]
        public void OutboundCallReachesTheCallingSide()
        {
            using (var a = new Agent("agent1", "5001"))
            {
                Assert.False(string.IsNullOrEmpty(a.Manager.CMID));
                Assert.Equal(0, a.Manager.SecurityLogin("user", "pwd", "link"));
                Assert.True(a.Manager.MonitorStation("5001") > 0);
                Assert.Equal(0, a.Manager.MakeCall("6001", "5001", ""));

                var connected = a.WaitFor(EventType.RemotePartyConnected);
                var types = a.Events.Select(x => x.Item2).ToList();
                // IndexOf gives the first occurrence of each type, so the order is checked by
                // first arrival.
                Assert.True(types.IndexOf(EventType.Initiated) < types.IndexOf(EventType.Originated));
                Assert.True(types.IndexOf(EventType.Originated) < types.IndexOf(EventType.RemotePartyConnected));
                // This call returns at once with the earliest Initiated event already queued. It
                // checks that the connected event has the same line ID as that first initiated
                // event.
                Assert.Equal(a.WaitFor(EventType.Initiated).Item1, connected.Item1);
            }
        }
    }
}

/*
 * Tests the voice command manager against a simulated switch through Station, a helper that logs
 * in, monitors one device and collects the line events the manager raises. Each test either issues
 * manager commands and waits for the matching events with Next, or uses reflection to pull the
 * manager's private server manager and call its switch-event handlers directly with name/value
 * pairs. That second route imitates calls changed on other phones and checks how the manager
 * updates its lines. Next drains the shared event queue up to the event it returns, so the tests
 * read events in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace VoiceLibrary.Tests
{
    /// <summary>
    /// One station on a VoiceCommandManager instance, as the voice process joins it: its
    /// TServerManager drives a TServerDummy.
    /// </summary>
    public class Station : LineEvents
    {
        public readonly VoiceCommandManager Manager = VoiceCommandManager.CreateInstance();
        public readonly string Device;

        public Station(string device)
        {
            Device = device;
            // Listening is attached before login and monitoring so that events raised during those
            // calls are not missed.
            Listen(Manager.voiceEventManager);
            Manager.SecurityLogin("user", "pwd", "link");
            Manager.MonitorStation(device);
        }

        /// <summary>
        /// An outbound call, once connected; returns its line ID.
        /// </summary>
        public string Call(string dest)
        {
            // MakeCall returns 0 on success. The line ID comes from the RemotePartyConnected
            // event, not from the return value.
            Assert.Equal(0, Manager.MakeCall(dest, Device, ""));
            return Next(EventType.RemotePartyConnected).Item1;
        }

        /// <summary>
        /// Waits for an event of that type that arrives after the ones already seen.
        /// </summary>
        public Tuple<string, EventType, EventData> Next(EventType type)
        {
            var e = WaitFor(type);
            // Tuple has no == overload, so != compares references. Every queued event up to and
            // including e is dequeued, so a later Next for the same type cannot return e again. If
            // e is not in the queue, the loop empties it.
            while (Events.TryDequeue(out var seen) && seen != e) { }
            return e;
        }

        object ServerManager
        {
            // Reads the private instance field serverManager of the manager by reflection. A
            // renamed field makes GetField return null and the getter throw.
            get { return typeof(VoiceCommandManager).GetField("serverManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Manager); }
        }

        /// <summary>
        /// The switch that TServerManager drives.
        /// </summary>
        public object Server
        {
            // Goes one level deeper, to the private field server on whatever type the server
            // manager has.
            get { return ServerManager.GetType().GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ServerManager); }
        }

        /// <summary>
        /// Hands a switch event straight to one of TServerManager's handlers.
        /// </summary>
        public void Raise(string handler, params string[] namesAndValues)
        {
            // Packs the flat list into rows of [name, value]. For example ("A","x","B","y")
            // becomes {{"A","x"},{"B","y"}}. An odd count throws in SetValue because the last name
            // has no row.
            Array data = Array.CreateInstance(typeof(string), namesAndValues.Length / 2, 2);
            for (int i = 0; i < namesAndValues.Length; i++)
                data.SetValue(namesAndValues[i], i / 2, i % 2);
            object manager = ServerManager;
            MethodInfo method = manager.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // One-parameter handlers get only the array. The others get the array and false.
            method.Invoke(manager, method.GetParameters().Length == 1 ? new object[] { data } : new object[] { data, false });
        }
    }

    public class Transfers
    {
        [Fact]
        public void ConsultationTransferCompletesAndCancels()
        {
            var s = new Station("5101");
            string line = s.Call("6101");
            // A plain connected line has no consultation call, so TransferComplete is refused with
            // -10.
            Assert.Equal(-10, s.Manager.TransferComplete(line));

            Assert.Equal(0, s.Manager.TransferInit(line, "7101", ""));
            string consult = s.Next(EventType.TransferInit).Item1;
            // The consultation call gets its own line ID, separate from the original line.
            Assert.NotEqual(line, consult);
            s.Next(EventType.TransferOrig);
            Assert.Equal(consult, s.Next(EventType.TransferRemoteConnected).Item1);
            Assert.Equal(0, s.Manager.TransferComplete(consult));
            // Next is not used here, so the queue is not drained up to TransferCompleted before
            // Disconnected for the original line is looked for.
            Assert.Equal(consult, s.WaitFor(EventType.TransferCompleted).Item1);
            Assert.Equal(line, s.Next(EventType.Disconnected).Item1);

            line = s.Call("6102");
            Assert.Equal(0, s.Manager.TransferInit(line, "7102", ""));
            consult = s.Next(EventType.TransferRemoteConnected).Item1;
            // Cancelling the consultation disconnects only the consultation line. The original
            // line stays usable for the blind transfer that follows.
            Assert.Equal(0, s.Manager.TransferCancel(consult));
            Assert.Equal(consult, s.Next(EventType.Disconnected).Item1);
            Assert.Equal(0, s.Manager.TransferBlind(line, "7103", ""));
            // A blind transfer also reports its remote party on a new line ID.
            Assert.NotEqual(line, s.Next(EventType.TransferRemoteConnected).Item1);
        }

        [Fact]
        public void RingingCallIsDeflectedAndCommandsOutOfStateAreRefused()
        {
            var s = new Station("5102");
            s.Manager.MakeCall("in7104", "5102", "");
            string line = s.Next(EventType.IncomingCall).Item1;
            // While the line is only ringing, both Hold and ConferenceComplete are refused with
            // -10. Deflecting the call is accepted.
            Assert.Equal(-10, s.Manager.Hold(line));
            Assert.Equal(-10, s.Manager.ConferenceComplete(line));
            Assert.Equal(0, s.Manager.DeflectCall(line, "7105"));
            Assert.Equal(line, s.Next(EventType.Disconnected).Item1);

            // The simulated switch itself refuses a handle or a device that it does not hold.
            var server = (TServerDummy)s.Server;
            Assert.Equal(-1, server.Answer("1!7104!0"));
            Assert.Equal(-1, server.MakeCall("in7106", out string handle, "", "5999"));
        }

        /// <summary>
        /// server_OnTransfer for a transfer made elsewhere: the line of the old call moves to our
        /// new party's handle; a transfer without our station is left alone.
        /// </summary>
        [Fact]
        public void TransferMadeElsewhereMovesTheLine()
        {
            var s = new Station("5103");
            // RecreateLine returns a comma-separated string whose first field is the line ID.
            string line = s.Manager.RecreateLine("900!5103!0", "connected").Split(',')[0];
            s.Raise("server_OnTransfer", "ConnectionHandle", "901!8000!0", "NewPartyConnectionHandle", "902!8001!0", "OldCallID", "900");
            // The new party's handle does not carry this station's device, so no event is queued.
            Assert.Empty(s.Events);
            s.Raise("server_OnTransfer", "ConnectionHandle", "901!8000!0", "NewPartyConnectionHandle", "902!5103!0", "OldCallID", "900");
            Assert.Equal(line, s.Next(EventType.RemotePartyTransfered).Item1);
            // A disconnect on the new party's handle reports the original line ID, which shows the
            // line moved to that handle.
            s.Raise("server_OnDisconnect", "ConnectionHandle", "902!5103!0");
            Assert.Equal(line, s.Next(EventType.Disconnected).Item1);
        }
    }

    public class Conferences
    {
        [Fact]
        public void ConsultationConferenceHoldsListensAndFallsBackToACall()
        {
            var s = new Station("5201");
            string line = s.Call("6201");
            Assert.Equal(0, s.Manager.ConferenceInit(line, "7201", ""));
            string consult = s.Next(EventType.ConferenceInit).Item1;
            s.Next(EventType.ConferenceOrig);
            Assert.Equal(consult, s.Next(EventType.ConferenceRemoteConnected).Item1);
            Assert.Equal(0, s.Manager.ConferenceComplete(consult));
            var completed = s.Next(EventType.ConferenceCompleted);
            Assert.Equal(line, completed.Item1);
            // PartiesInConference lists the three conferenced handles. The later commands index
            // into it.
            Assert.Equal(3, completed.Item3.PartiesInConference.Count);

            Assert.Equal(0, s.Manager.Hold(line));
            s.Next(EventType.ConferenceHold);
            Assert.Equal(0, s.Manager.HoldReconnet(line));
            s.Next(EventType.ConferenceHoldReconnect);
            var parties = completed.Item3.PartiesInConference;
            // One result comes back per listed party. Skip(1) leaves two parties, giving {0,0},
            // and Skip(2) leaves one, giving {0}.
            Assert.Equal(new List<int> { 0, 0 }, s.Manager.SelectiveListeningHold(line, parties[0], parties.Skip(1).ToList()));
            Assert.Equal(new List<int> { 0 }, s.Manager.SelectiveListeningReconnect(line, parties[0], parties.Skip(2).ToList()));
            // Only the return code is checked; the test waits for no event here.
            Assert.Equal(0, s.Manager.SingleStepConference(line, "7202", true));

            // Dropping one party leaves two, so the line falls back from a conference to a
            // connected call.
            Assert.Equal(0, s.Manager.DisconnetCall(parties[2], ""));
            Assert.Equal(line, s.Next(EventType.ConferenceToConnected).Item1);
            // Once the line is no longer a conference, SelectiveListeningHold returns null instead
            // of a result list.
            Assert.Null(s.Manager.SelectiveListeningHold(line, parties[0], parties.Skip(1).ToList()));
        }

        [Fact]
        public void ConferenceCancelAndBlindConferences()
        {
            var s = new Station("5202");
            string line = s.Call("6202");
            Assert.Equal(0, s.Manager.ConferenceInit(line, "7203", ""));
            // As with transfers, the consultation line comes from the remote-connected event.
            string consult = s.Next(EventType.ConferenceRemoteConnected).Item1;
            Assert.Equal(0, s.Manager.ConferenceCancel(consult));
            Assert.Equal(consult, s.Next(EventType.Disconnected).Item1);

            Assert.Equal(0, s.Manager.ConferenceBlind(line, "7204"));
            // Each blind conference reports its remote party on a line other than the original.
            Assert.NotEqual(line, s.Next(EventType.ConferenceRemoteConnected).Item1);
            Assert.Equal(0, s.Manager.ConferenceBlindWithUUI(line, "7205", "uui"));
            Assert.NotEqual(line, s.Next(EventType.ConferenceRemoteConnected).Item1);
        }

        /// <summary>
        /// server_OnConference made elsewhere, then server_OnDrop: parties leave a conference and a
        /// held conference until one is left.
        /// </summary>
        [Fact]
        public void ConferenceMadeElsewhereAndPartiesDropping()
        {
            var s = new Station("5203");
            string line = s.Manager.RecreateLine("910!5203!0", "connected").Split(',')[0];
            // The name NewPartyConnectionHandle can repeat because Raise keeps each pair as its
            // own row.
            s.Raise("server_OnConference", "ConnectionHandle", "911!8000!0", "NewPartyConnectionHandle", "911!5203!0",
                "NewPartyConnectionHandle", "911!8001!0", "NewPartyConnectionHandle", "911!8002!0", "OldCallID", "910");
            var conferenced = s.Next(EventType.RemoteConferenceCompleted);
            Assert.Equal(line, conferenced.Item1);
            Assert.Equal(3, conferenced.Item3.PartiesInConference.Count);

            // A party dropping from an active conference gives ConferencePartyDropped.
            s.Raise("server_OnDrop", "ConnectionHandle", "911!8001!0");
            Assert.Equal(line, s.Next(EventType.ConferencePartyDropped).Item1);
            s.Raise("server_OnHold", "ConnectionHandle", "911!5203!0");
            s.Next(EventType.ConferenceHold);
            s.Raise("server_OnDrop", "ConnectionHandle", "911!8002!0");
            // A party dropping while the conference is held gives ConferenceHoldToHold instead.
            Assert.Equal(line, s.Next(EventType.ConferenceHoldToHold).Item1);
            // After this drop only one other party is left, and the test waits for no event.
            s.Raise("server_OnDrop", "ConnectionHandle", "911!8000!0");
            s.Raise("server_OnHoldReconnect", "ConnectionHandle", "911!5203!0");
            // With the conference gone, reconnecting reports a plain HoldReconnect rather than
            // ConferenceHoldReconnect.
            Assert.Equal(line, s.Next(EventType.HoldReconnect).Item1);
        }

        /// <summary>
        /// server_OnConnect before any incoming event: for a monitored station it makes the
        /// incoming line first; for another device it does nothing.
        /// </summary>
        [Fact]
        public void ConnectBeforeIncomingCall()
        {
            var s = new Station("5204");
            // Device 5999 is not monitored by this station, so nothing is queued.
            s.Raise("server_OnConnect", "ConnectionHandle", "920!5999!0", "Device", "5999");
            Assert.Empty(s.Events);
            s.Raise("server_OnConnect", "ConnectionHandle", "921!5204!0", "Device", "5204", "CallingDevice", "8100");
            string line = s.Next(EventType.IncomingCall).Item1;
            // The same line first gets IncomingCall, then Connected.
            Assert.Equal(line, s.Next(EventType.Connected).Item1);
        }
    }
}

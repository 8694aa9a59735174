// Stand-in for the voice web-socket gateway that TServerSIP talks to in web-socket mode (a server
// in front of the phones; not available here). It takes TServerSIP's commands as JSON and answers
// with the events that TServerSIP reads, in their field order: MonitorDevice and GetStationStatus
// get "1", MakeCall gets trying, ringing, answered and connected, Answer gets connected. A line
// "incoming <device> <caller>" on its standard input rings a device, with the ucid and callerid
// of the JSON that the last SetSipIncomingCallData sent. It stops when its standard input ends.
//
//   VoiceGateway.exe ws://127.0.0.1:8110/voice
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using WebSocketSharp;
using WebSocketSharp.Server;

class VoiceGateway : WebSocketBehavior
{
    class Message
    {
        public string Device { get; set; }
        public string CommandName { get; set; }
        public List<string> Arguments { get; set; }
        public string EventName { get; set; }
        public List<string> EventData { get; set; }
    }

    static int lastSession = 0;
    static string nextCallData = "{}";

    static string Event(string device, string name, params object[] data)
    {
        var list = new List<string> { device };
        foreach (object value in data) list.Add(Convert.ToString(value));
        return JsonConvert.SerializeObject(new Message { Device = device, EventName = name, EventData = list });
    }

    protected override void OnMessage(MessageEventArgs e)
    {
        Console.WriteLine("< " + e.Data);
        var command = JsonConvert.DeserializeObject<Message>(e.Data);
        string device = command.Device;
        switch (command.CommandName)
        {
            case "MonitorDevice":
                Reply(Event(device, "MonitorDeviceResult", "1"));
                break;
            case "GetStationStatus":
                Reply(Event(device, "GetStationStatusResult", "1"));
                break;
            case "MakeCall":
                int session = Interlocked.Increment(ref lastSession);
                string dest = command.Arguments[0];
                Reply(Event(device, "OnInviteTrying", session));
                Reply(Event(device, "OnInviteRinging", session));
                Reply(Event(device, "OnInviteAnswered", 0, 0, session, device, device, dest, dest, "PCMU", "", true, false));
                Reply(Event(device, "OnInviteConnected", session));
                break;
            case "Answer":
                Reply(Event(device, "OnInviteConnected", lastSession));
                break;
            case "SetSipIncomingCallData":
                nextCallData = command.Arguments[0];
                break;
        }
    }

    void Reply(string message)
    {
        Console.WriteLine("> " + message);
        Send(message);
    }

    static void Main(string[] args)
    {
        var url = new Uri(args[0]);
        var server = new WebSocketServer(System.Net.IPAddress.Parse(url.Host), url.Port);
        server.AddWebSocketService<VoiceGateway>(url.AbsolutePath);
        server.Start();
        Console.WriteLine("listening on " + url);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ');
            if (words[0] != "incoming" || words.Length < 3)
                continue;
            int session = Interlocked.Increment(ref lastSession);
            var callData = Newtonsoft.Json.Linq.JObject.Parse(nextCallData);
            nextCallData = "{}";
            string message = Event(words[1], "OnInviteIncoming", 0, 0, session, words[2], words[2], words[1], words[1], "PCMU", "", true, false, false,
                (string)callData["ucid"] ?? "", (string)callData["callerid"] ?? "");
            Console.WriteLine("> " + message);
            server.WebSocketServices[url.AbsolutePath].Sessions.Broadcast(message);
        }
    }
}

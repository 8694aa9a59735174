// Stand-in for SIPClientLIB, the SIP user-agent library over a commercial SIP SDK (a phone
// device; not available here). It keeps the members that TServerSIP calls and, on its own thread,
// raises the callbacks that a SIP peer would cause: after MakeCall trying, ringing, answered and
// connected. Nothing is sent on the network.
using System;
using System.IO;
using System.Threading;

namespace SIPClientLIB
{
    public enum TRANSPORT_TYPE
    {
        TRANSPORT_UDP = 0,
        TRANSPORT_TCP = 1,
        TRANSPORT_TLS = 2
    }

    public class SIPUAC : IDisposable
    {
        public class UserToUserData
        {
            public string Ucid { get; set; }
        }

        public delegate void delegateOnInviteTrying(string userName, int sessionid);
        public delegate void delegateOnInviteRinging(string userName, int sessionid);
        public delegate void delegateOnInviteSessionProgress(string userName, int sessionid);
        public delegate void delegateOnInviteConnected(string userName, int sessionid);
        public delegate void delegateOnInviteClosed(string userName, int sessionid);
        public delegate void delegateOnInviteFailure(string userName, string reason, int code, int sessionid);
        public delegate void delegateOnInviteAnswered(string userName, int callbackIndex, int callbackObject, int sessionId,
            string callerDisplayName, string caller, string calleeDisplayName, string callee,
            string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo);
        public delegate void delegateOnInviteIncoming(string userName, int callbackIndex, int callbackObject, int sessionId,
            string callerDisplayName, string caller, string calleeDisplayName, string callee,
            string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, bool autoAnswer);
        public delegate void delegateOnACTVTransferSuccess(int sessionid);
        public delegate void delegateOnACTVTransferFailed(int sessionid, string reason, int code);

        public event delegateOnInviteTrying OnInviteTrying;
        public event delegateOnInviteRinging OnInviteRinging;
        public event delegateOnInviteSessionProgress OnInviteSessionProgress;
        public event delegateOnInviteConnected OnInviteConnected;
        public event delegateOnInviteClosed OnInviteClosed;
        public event delegateOnInviteFailure OnInviteFailure;
        public event delegateOnInviteAnswered OnInviteAnswered;
        public event delegateOnInviteIncoming OnInviteIncoming;
        public event delegateOnACTVTransferSuccess OnACTVTransferSuccess;
        public event delegateOnACTVTransferFailed OnACTVTransferFailed;

        private static int lastSessionId = 0;
        private string user;

        public int Create(string userName, string password, string userDomain, string sipServer, int sipServerPort,
            string displayName, string authName, string localIp, int localPort, TRANSPORT_TYPE transport, bool a, bool b)
        {
            user = userName;
            return 1;
        }

        /// <summary>
        /// Returns a new session id and, 200 ms later on another thread, plays the far end's answer.
        /// </summary>
        public int MakeCall(string dest, string uui)
        {
            int sid = Interlocked.Increment(ref lastSessionId);
            new Thread(() =>
            {
                Thread.Sleep(200);
                OnInviteTrying?.Invoke(user, sid);
                OnInviteRinging?.Invoke(user, sid);
                OnInviteAnswered?.Invoke(user, 0, 0, sid, user, user, dest, dest, "PCMU", "", true, false);
                OnInviteConnected?.Invoke(user, sid);
            }) { IsBackground = true }.Start();
            return sid;
        }

        public int TransferCall(string dest) { return Interlocked.Increment(ref lastSessionId); }
        public int AnswerCall() { return 0; }
        public int DropCall() { return 0; }
        public int HoldCall() { return 0; }
        public int UnHoldCall() { return 0; }
        public int SendDTMT(string tones) { return 0; }
        public int TransferCancel() { return 0; }
        public int TransferComplete(string dest) { return 0; }
        public int PlayFile(string file, bool loop) { return 0; }
        public int CreateConference(string agent, string data) { return 0; }
        public UserToUserData GetUserToUserData() { return null; }

        /// <summary>
        /// Starts a recording of the current session as path/filename.format (an empty file here).
        /// </summary>
        public int RecordCall(string path, string filename, bool append, string format)
        {
            string file = Path.Combine(path, filename + "." + format);
            Directory.CreateDirectory(path);
            File.WriteAllBytes(file, new byte[0]);
            return 0;
        }

        public void Dispose() { }
    }
}

namespace SIPClientLIB.models
{
}

namespace PortSIP
{
}

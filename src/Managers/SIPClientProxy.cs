/*
 * Declares a SIP client surface made of MakeCall and DropCall, which both return 0, plus ringing,
 * connected and disconnected events. Each event uses a parameterless delegate.
 */
namespace VoiceLibrary.Managers
{
    using System;

    internal class SIPClientProxy
    {
        public delegate void delegateOnConnected();
        /// <summary>
        /// delegateOnRinging is declared further down the class. C# resolves member types
        /// regardless of their order in the class.
        /// </summary>
        public event delegateOnRinging onRingingEvent;

        public delegate void delegateOnDisconnected();

        public SIPClientProxy(string deviceId, string localIP, int localPort)
        {

        }

        public int MakeCall(String callTo)
        {
            return 0;
        }

        public int DropCall()
        {
            return 0;
        }

        public delegate void delegateOnRinging();

        public event delegateOnConnected onConnectedEvent;
        public event delegateOnDisconnected onDisconnectedEvent;

    }
}

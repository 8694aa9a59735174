/*
 * An internal enum numbering server-side call events, session failure and server failure, with
 * fixed values 0 to 13.
 */
namespace VoiceLibrary
{
    enum ServerEventType
    {
        IncommingCall = 0,
        Transfer = 1,
        Ringing = 2,
        Originated = 3,
        HoldReconnect = 4,
        Hold = 5,
        Drop = 6,
        Diverted = 7,
        Disconnect = 8,
        Connect = 9,
        Conference = 10,
        CallInitiated = 11,
        SessionFail = 12,
        ServerFail = 13
    }
}

/*
 * Numbers the call, transfer, conference and agent events that the event listener service receives
 * as its type argument.
 */
namespace VoiceLibrary
{
    /// <summary>
    /// The generated listener client declares its own copy with the same names and values, so
    /// adding, renaming or renumbering a member here must be repeated there.
    /// </summary>
    public enum EventType
    {
        IncomingCall = 0,
        Connected = 1,
        HoldReconnect = 2,
        Disconnected = 3,
        Initiated = 4,
        Originated = 5,
        Ringing = 6,
        RemotePartyConnected = 7,
        Hold = 8,
        TransferInit = 9,
        TransferOrig = 10,
        TransferRemoteConnected = 11,
        TransferCompleted = 12,
        RemotePartyTransfered = 13,
        ConferenceInit = 14,
        ConferenceOrig = 15,
        ConferenceRemoteConnected = 16,
        ConferenceCompleted = 17,
        RemoteConferenceCompleted = 18,
        ConferenceHold = 19,
        ConferenceHoldReconnect = 20,
        RemoteConnectBlindConference = 21,
        ConferenceToConnected = 22,
        ConferencePartyDropped = 23,
        ConferenceHoldPartyDropped = 24,
        ConferenceHoldToHold = 25,
        AgentLogin = 26,
        AgentLogout = 27,
        AgentStateChange = 28,
        RecorderConferenced = 29
    }
}

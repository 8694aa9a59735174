/*
 * Numbers four event kinds, Created through AgentEvent, from 0 to 3.
 */
namespace VoiceLibrary
{
    public enum VpWebSockEventType
    {
        Created = 0,
        TsEvent = 1,
        CallEvent = 2,
        AgentEvent = 3
    }
}

/*
 * Declares a memberless class, visible only within its own assembly.
 */
namespace VoiceLibrary
{
    class VpWebSockClient
    {
    }
}

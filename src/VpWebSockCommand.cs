/*
 * Declares a public class with no members, fields or behavior.
 */
namespace VoiceLibrary
{
    public class VpWebSockCommand
    {
    }
}

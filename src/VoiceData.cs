namespace VoiceLibrary
{
}

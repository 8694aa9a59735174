/*
 * Hosts the voice command WCF service and, once it is open, asks the event listener service to
 * reload agent logins. VoiceServer is a lazily created single instance. Start opens the host and
 * then starts the reload thread, so a failure to open skips the reload and is only logged.
 */
using System.Threading;
using Logger;
using System;
using System.ServiceModel;

namespace VoiceLibrary
{
    public class VoiceServer
    {

        private static readonly Logger.Logger Log = new Logger.Logger(typeof(VoiceServer));

        private static VoiceServer _instance;
        public static VoiceServer GetInstance()
        {
            if (_instance == null)
                _instance = new VoiceServer();
            return _instance;
        }

        private VoiceServer()
        {
            Log.Debug("VoiceServer()");
        }

        public void Start()
        {
            Log.Debug("Start()");

            // No address or binding is added here, so the host's endpoints come from
            // configuration.
            ServiceHost voiceCommandService = new ServiceHost(typeof(VoiceCommandService));

            try
            {
                voiceCommandService.Open();
                Log.Debug("VoiceCommandService Started.");
                RealoadVoiceSessionsFromTMAC();
             }
            catch (Exception e)
            {
                Log.Error("Exception in Start", e);
            }



        }

        private void RealoadVoiceSessionsFromTMAC()
        {
            Log.Debug("RealoadVoiceSessionsFromTMAC()");
            // Runs on a separate thread so Start does not wait for the listener service. Failures
            // are logged.
            ThreadStart tsTest = new ThreadStart(() =>
            {
                voiceEventListenerServiceClient.VoiceEventListenerServiceClient testClient = null;
                try
                {

                    testClient = new voiceEventListenerServiceClient.VoiceEventListenerServiceClient();

                    testClient.ReloadAgentLogins();
                    testClient.Close();
                   
                }
                catch (Exception te)
                {
                    Log.Error("Exception in RealoadVoiceSessionsFromTMAC", te);
                    // Abort is used after a failure because Close on a faulted WCF channel can
                    // itself throw; the null check covers a failure inside the client's
                    // constructor.
                    if (testClient != null)
                        testClient.Abort();
                }
            });
            Thread tTest = new Thread(tsTest);
            tTest.Start();
        }

    }
}

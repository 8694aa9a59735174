/*
 * With no command-line arguments, the program runs as the VoiceService Windows service. With
 * arguments, it runs as a voice process for one agent: it reads the agent, station, binding type,
 * base URI and parent process id, and optionally "testmode". It starts a watchdog thread that ends
 * the process when the parent exits or the agent session is gone. Then it hosts
 * VoiceCommandService at the URI over the chosen binding and blocks on console input. The static
 * AgentSessionAdded flag is shared with the watchdog and changes how it checks the session.
 */
using System;
using System.Threading;
using System.ServiceModel;
using System.ServiceProcess;
using System.ServiceModel.Channels;

using Logger;
using log4net;

namespace VoiceLibrary
{
    class Program
    {
        /// <summary>
        /// The watchdog reads this on each pass; until it is true, only the station "maindevice"
        /// has its session checked.
        /// </summary>
        private static bool agentSessionAdded = false;
        public static bool AgentSessionAdded { get { return agentSessionAdded; } set { agentSessionAdded = value; } }

        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[]{
                    new VoiceService()
                };
                ServiceBase.Run(ServicesToRun);
            }
            else
            {
                // Any arguments at all require at least five; with one to four, the missing index
                // throws IndexOutOfRangeException before logging is set up.
                string agentid = args[0];
                string stationid = args[1];
                String type = args[2];
                String uri = args[3];
                String parentpid = args[4];
                bool testmode = false;
                if (args.Length > 5)
                {
                    // Test mode turns on only for the exact sixth argument "testmode"; any other
                    // value or further arguments are ignored.
                    if (args[5] == "testmode")
                    {
                        testmode = true;
                    }
                }

                // The "agent" property is set before the logger is created and before the first
                // log call, so a log4net layout can tag every line from this process with the
                // agent id.
                log4net.GlobalContext.Properties["agent"] = agentid;
                Logger.Logger log = new Logger.Logger(typeof(Program));

                log.Debug("Starting voice process for agent:" + agentid + "," + stationid + "," + type + "," + uri + "," + parentpid);

                try
                {
                    int processHandle = System.Diagnostics.Process.GetCurrentProcess().Id;
                    log.Debug("VoiceProcess ID:" + processHandle.ToString());
                }
                catch (Exception e)
                { 
                }

                bool checkParentProcessStatus = true;

                try
                {
                    // A missing setting reads as null, and null is not "1", so parent checking
                    // turns off unless the config holds exactly "1"; the default of true applies
                    // only if reading config throws.
                    checkParentProcessStatus = (System.Configuration.ConfigurationManager.AppSettings["CheckParentProcessStatus"] == "1");
                    log.Debug("CheckParentProcessStatus:" + checkParentProcessStatus);
                }
                catch (Exception e)
                {
                }

                Thread pt = new Thread(
                    delegate()
                    {
                        try
                        {
                            // A non-numeric parentpid throws here, which the outer catch logs; the
                            // thread then ends and the process runs on with no watchdog.
                            int processId = Convert.ToInt32(parentpid);

                            // A parent that has already exited is not found, and counts as gone.
                            System.Diagnostics.Process parentProcess = null;
                            try
                            {
                                // The process object is taken once and reused, so HasExited
                                // reflects that same process on every pass.
                                parentProcess = System.Diagnostics.Process.GetProcessById(processId);
                            }
                            catch (ArgumentException e)
                            {
                            }

                            while (true)
                            {
                                try
                                {
                                    // HasExited can throw for a process that cannot be queried;
                                    // the catch below treats that as a gone parent too.
                                    if (checkParentProcessStatus && (parentProcess == null || parentProcess.HasExited))
                                    {
                                        log.Debug("Parent process is not running. exit now1:" + processId);
                                        Environment.Exit(0);
                                    }
                                }
                                catch (Exception e)
                                {
                                    log.Debug("Parent process is not running. exit now2" + processId);
                                    Environment.Exit(0);
                                }

                                // Test mode only logs the session check's result, and any failure
                                // here is swallowed, so it never stops the process.
                                if (testmode)
                                {
                                    try
                                    {
                                        bool isSessionavailable = VoiceEventListenerClientProxy.GetInstance().IsAgentSessionAvailable(agentid, stationid);
                                        log.Debug("TestMode:IsAgentSessionAvailable:" + isSessionavailable);
                                    }
                                    catch (Exception e)
                                    {
                                    }
                                }

                                // An exception from IsAgentSessionAvailable in this branch is not
                                // caught inside the loop; it reaches the outer catch and ends the
                                // watchdog.
                                if (agentSessionAdded)
                                {
                                    if (!VoiceEventListenerClientProxy.GetInstance().IsAgentSessionAvailable(agentid, stationid))
                                    {
                                        log.Debug("Agent session in TMAC server not available. exit now3:"
                                            + agentid + ":" + stationid);
                                        Environment.Exit(0);
                                    }
                                }
                                else
                                {
                                    if (stationid == "maindevice")
                                    {
                                        if (!VoiceEventListenerClientProxy.GetInstance().IsAgentSessionAvailable(agentid, stationid))
                                        {
                                            log.Debug("Not able to connect to TAMC server. exit now4::"
                                                + agentid + ":" + stationid);
                                            Environment.Exit(0);
                                        }
                                    }
                                }

                                // The checks repeat every 15 seconds, so a lost parent or session
                                // can take up to that long to stop the process.
                                Thread.Sleep(15000);
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error("Exception while starting parent process checker");
                        }
                    });

                log.Debug("Start parent process checker");
                pt.Start();

                log.Debug("Open wcf channel");

                try
                {
                    
                    // The URI is the service's base address; the endpoint below uses an empty
                    // relative address, so it listens at the URI itself.
                    ServiceHost voiceCommandService = new ServiceHost(typeof(VoiceCommandService), new Uri(uri));

                    //defaulting to Http binding
                    Binding MyBinding;
                    // Each binding name refers to a named binding configuration section in the
                    // application config; an unknown type falls back to basic HTTP, the same as
                    // "http".
                    switch (type)
                    {
                        case "pipe":
                            MyBinding = new NetNamedPipeBinding("namedpipe");
                            break;
                        case "http":
                            MyBinding = new BasicHttpBinding("basicHttp");
                            break;
                        case "tcp":
                            MyBinding = new NetTcpBinding("nettcp");
                            break;
                        default:
                            MyBinding = new BasicHttpBinding("basicHttp");
                            break;
                    }

                    voiceCommandService.AddServiceEndpoint(typeof(IVoiceCommandService), MyBinding, "");
                    voiceCommandService.Open();

                    log.Debug("WCF channel open success");
                }
                catch (System.Exception e)
                {
                    log.Error("Exception while starting the voice process for agent:" + agentid + "," + stationid, e);
                    // Exit code 10 separates a failed service host start from the exits with code
                    // 0 that the watchdog uses.
                    Environment.Exit(10);
                }

                log.Debug("Voice process started for agent:" + agentid + "," + stationid);

                // This keeps Main waiting while the host serves calls. The watchdog is a
                // foreground thread, so the process keeps running after a line is read until that
                // thread calls Environment.Exit.
                Console.ReadLine();

                log.Debug("Exit the applicaiton:" + agentid + "," + stationid);
            }
        }
    }
}

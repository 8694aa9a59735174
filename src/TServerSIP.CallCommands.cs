/*
 * Carries out call-control commands for the devices kept in deviceList, keyed by device number,
 * and provides the thread-safe subscribe and unsubscribe accessors for the call events. Most
 * commands find the device entry by the connection handle that MakeCall stored on it. They then
 * either send a VoiceWebSockCommand through SendSockCommand when _voiceWebSockEnabled is set, or
 * call the device's SIPUAC directly. MonitorDevice has to run first, because it creates the entry,
 * its monitor handle and, in SIP mode, the UAC. SecurityLogin supplies the server, port and domain
 * that MonitorDevice and the dialling commands read. A result of -1 means no device matched or a
 * send failed; other results come back from the UAC unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using AXS_INPROCLib;
using PortSIP;
using SIPClientLIB;
using System.Net.NetworkInformation;
using Logger;
using System.Threading;
using log4net;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Configuration;



namespace VoiceLibrary
{
    public partial class TServerSIP : TServer, ITServer, _ITServerEvents_Event
    {
        /// <summary>
        /// Takes a held call off hold. Only a device whose ConnectionHanlde matches and whose
        /// CallState is exactly "Connected" qualifies; any other handle or state returns -1 without
        /// contacting anything.
        /// </summary>
        public int HoldReconnect(string ConnectionHandle) {
            if (deviceList.Values.Count(x => x.ConnectionHanlde == ConnectionHandle && x.CallState == "Connected") > 0)
            {
                MonitoredDeviceSIP dev = (from x in deviceList.Values where x.ConnectionHanlde == ConnectionHandle && x.CallState == "Connected" select x).First();

                if (dev != null) {
                    if (_voiceWebSockEnabled) {
                        VoiceWebSockCommand com = new VoiceWebSockCommand()
                        {
                            CommandName = "HoldReconnect",
                            Arguments = new List<string>()
                            {
                                ConnectionHandle
                            }
                        };

                        // In web-socket mode a successful send is treated as success, so the
                        // hold-reconnect event is raised at once rather than after the far end
                        // confirms.
                        if (SendSockCommand(com)) {
                            sendHoldReconnectEvent(dev);
                            return 0;
                        }
                        else return -1;
                    }
                    else {
                        // In SIP mode only a 0 from UnHoldCall raises the event; any other value
                        // is handed back to the caller as it is.
                        int ret = dev.UAC.UnHoldCall();

                        if(ret == 0)
                            sendHoldReconnectEvent(dev);

                        return ret;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Orig must be a key in deviceList, i.e. a device already passed to MonitorDevice;
        /// otherwise ConnectionHandle is set to "" and -1 is returned. With the default Orig of ""
        /// the call fails unless "" was monitored.
        /// </summary>
        public int MakeCall(string Dest, out string ConnectionHandle, string UserUserInfo = "", string Orig = "")
        {
            
            
            if (deviceList.ContainsKey(Orig))
            {
                MonitoredDeviceSIP dev = deviceList[Orig];
                // A fresh call id is drawn for every call, and the connection handle is derived
                // from it and the device name. Later commands find this device by that handle.
                string callid = getCallID().ToString();
                ConnectionHandle = getConnectionHanlde(callid,dev.DeviceName);
                
                if (dev != null)
                {
                    // The call fields are written before the call is placed, so they stay on the
                    // device even when placing it fails. CalledDevice keeps Dest as given, before
                    // the domain suffix below is added.
                    dev.UUI = UserUserInfo;
                    dev.CallID = callid;
                    dev.UCID = getUCID(callid);
                    dev.ConnectionHanlde = ConnectionHandle;
                    dev.CalledDevice = Dest;
                    dev.CallingDevice = Orig;
                    dev.SourceCti = dev.DeviceName;
                    dev.OriginatedEventSent = false;
                    
                    // A bare number gets the SIP domain appended. For example, "2001" with
                    // userDomain "corp" becomes "2001@corp", while "2001@other" is left alone.
                    if(!Dest.Contains("@"))
                        Dest = Dest + "@" + userDomain;


                    if (_voiceWebSockEnabled) {
                        VoiceWebSockCommand com = new VoiceWebSockCommand()
                        {
                            CommandName = "MakeCall",
                            Arguments = new List<string>()
                            {
                                Dest,ConnectionHandle, UserUserInfo, Orig, dev.UCID
                            }
                        };

                        // In web-socket mode a successful send raises the initiated event, as in SIP
                        // mode, and returns 0 at once. The session id is not set here.
                        if (SendSockCommand(com))
                        {
                            // When the web-socket send fails, -1 is returned here with
                            // ConnectionHandle still set. Only the SIP failure path below clears
                            // it.
                            sendInitiatedEvent(dev);
                            return 0;
                        }
                        else
                            return -1;
                    }
                    else
                    {
                        // A positive result is the PortSIP session id. It is kept both in
                        // _mainSessionId and on the device, and 0 is returned. A result of 0 or
                        // below falls through to the failure return.
                        int res = dev.UAC.MakeCall(Dest, UserUserInfo);

                        if (res > 0)
                        {
                            _mainSessionId = res;
                            sendInitiatedEvent(dev);
                            dev.PortSIPSessionID = res;
                            return 0;
                        }
                    }
                }
            }

            
            // Reached when Orig is not monitored or the SIP call was not placed.
            ConnectionHandle = "";


            
            return -1;
        }

        /// <summary>
        /// Registers a device number for call control and returns its monitor handle. In SIP mode
        /// it builds and registers a SIPUAC, using the device number as its local port. In
        /// web-socket mode it asks the socket peer to monitor the device and waits for the reply.
        /// </summary>
        public int MonitorDevice(string DeviceNum, AXCIS_DEVICE_TYPE DevType, out int MonitorHandle)
        {
            localIp = "0.0.0.0";
            if (string.IsNullOrWhiteSpace(localIp))
            {
                MonitorHandle = -1;
                return -1;
            }

            // The entry is added only so that reading deviceList[DeviceNum].UAC below does not
            // throw KeyNotFoundException for a new device.
            if (!deviceList.ContainsKey(DeviceNum))
            {
                deviceList.Add(DeviceNum, new MonitoredDeviceSIP()
                {
                    
                });
            }

            // The entry is always replaced with a new object, even when the device was already
            // monitored, so any earlier call state is dropped and a new handle is issued. The
            // earlier UAC is disposed, so that the new one can take the device's port.
            if (deviceList[DeviceNum].UAC != null)
                deviceList[DeviceNum].UAC.Dispose();
            deviceList[DeviceNum] = new MonitoredDeviceSIP()
            {
                DeviceName = DeviceNum,
                Handle = getMonitorHandle()
            };

            // The handle is handed out before monitoring succeeds. On a web-socket failure it is
            // reset to -1, but the new entry stays in deviceList.
            MonitorHandle = deviceList[DeviceNum].Handle;

            // The suffix check ignores case, so "4001CTI" and "4001cti" both qualify. It switches
            // on web-socket mode for this and every later command, connects to the URL in the
            // VoiceWebSockUrl app setting, and waits one second for the connection to come up.
            if (DeviceNum.ToLower().EndsWith("cti")) { 
                _stationHadCti = true;
                if(!_voiceWebSockEnabled)
                    _voiceWebSockEnabled = true;

                ConnectToHost(ConfigurationManager.AppSettings["VoiceWebSockUrl"]);
                Thread.Sleep(1000);
            }

            // A UAC exists only for devices monitored in SIP mode. All transfer, conference and
            // DTMF commands check for it, so in web-socket mode they return -1.
            if (!_voiceWebSockEnabled) {
                deviceList[DeviceNum].UAC = new SIPUAC();
                deviceList[DeviceNum].UAC.OnInviteTrying += new SIPClientLIB.SIPUAC.delegateOnInviteTrying(UAC_OnInviteTrying);
                deviceList[DeviceNum].UAC.OnInviteRinging += new SIPClientLIB.SIPUAC.delegateOnInviteRinging(UAC_OnInviteRinging);
                deviceList[DeviceNum].UAC.OnInviteConnected += new SIPClientLIB.SIPUAC.delegateOnInviteConnected(UAC_OnInviteConnected);
                deviceList[DeviceNum].UAC.OnInviteSessionProgress += new SIPClientLIB.SIPUAC.delegateOnInviteSessionProgress(UAC_OnInviteSessionProgress);
                deviceList[DeviceNum].UAC.OnInviteAnswered += new SIPClientLIB.SIPUAC.delegateOnInviteAnswered(UAC_OnInviteAnswered);
                deviceList[DeviceNum].UAC.OnInviteClosed += new SIPClientLIB.SIPUAC.delegateOnInviteClosed(UAC_OnInviteClosed);
                deviceList[DeviceNum].UAC.OnInviteFailure += new SIPClientLIB.SIPUAC.delegateOnInviteFailure(UAC_OnInviteFailure);
                deviceList[DeviceNum].UAC.OnInviteIncoming += new SIPClientLIB.SIPUAC.delegateOnInviteIncoming(UAC_OnInviteIncoming);
                deviceList[DeviceNum].UAC.OnACTVTransferFailed += new SIPClientLIB.SIPUAC.delegateOnACTVTransferFailed(UAC_OnACTVTransferFailed);
                deviceList[DeviceNum].UAC.OnACTVTransferSuccess += new SIPClientLIB.SIPUAC.delegateOnACTVTransferSuccess(UAC_OnACTVTransferSuccess);
            }

            // These are shared fields, not per-device ones. The credentials of the most recently
            // monitored device remain in them, and the password equals the device number.
            userName = DeviceNum;
            password = DeviceNum;
            authName = DeviceNum;
            displayName = DeviceNum;

            if (!_voiceWebSockEnabled) {
                // The device number must be numeric; "5001", for example, gives local port 5001. A
                // non-numeric or out-of-range number makes Convert.ToInt32 throw FormatException
                // or OverflowException instead of returning -1.
                int localPort = Convert.ToInt32(DeviceNum);
                
                // Create counts as successful when it returns a positive value. It reads the
                // server, port and domain that SecurityLogin stored.
                if (deviceList[DeviceNum].UAC.Create(userName, password, userDomain, SIPServer, SIPServerPort, displayName,
                    authName, localIp, localPort, TRANSPORT_TYPE.TRANSPORT_TCP, true, true) > 0)
                    return 0;
                else return -1;
            }
            else {
                // Both shared result fields are reset before sending. The poll below then waits
                // for a reply to this request and not a stale one. Whatever handles the socket
                // reply sets them, with "1" meaning success.
                _monitorResult = "";
                _monitorResultReceived = false;
                // The send runs on its own thread so this thread can start polling at once.
                Thread t = new Thread(() => {
                    VoiceWebSockCommand command = new VoiceWebSockCommand()
                    {
                        CommandName = "MonitorDevice",
                        Arguments = new List<string>() { DeviceNum }
                    };
                    SendSockCommand(command);
                });

                t.Start();
                int retCount = 0;

                // Polls every 500 ms. retCount reaches 31 after 31 sleeps, so the wait gives up
                // after about 15.5 seconds.
                while (!_monitorResultReceived) {
                    retCount++;
                    Thread.Sleep(500);
                    if (retCount > 30)
                    {
                        break;
                    }
                }
                log.Debug("MonitorDevice result:" + _monitorResult);
                // After a timeout _monitorResult is still "", which takes the failure branch.
                if (_monitorResult == "1")
                    return 0;
                else
                {
                    MonitorHandle = -1;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Registered in MonitorDevice for every SIP-mode UAC; the body is empty, so a successful
        /// transfer raises nothing here.
        /// </summary>
        void UAC_OnACTVTransferSuccess(int sessionid)
        {
            
        }

        /// <summary>
        /// Registered alongside the success handler and also empty, so transfer failures are not
        /// reported through this class.
        /// </summary>
        void UAC_OnACTVTransferFailed(int sessionid, string reason, int code)
        {
            
        }

        /// <summary>
        /// Returns the first IPv4 address found, walking only Ethernet and Wi-Fi interfaces that
        /// are up, in the order the system lists them. Returns "" when none qualifies.
        /// </summary>
        string getLocalIP()
        {
            foreach (NetworkInterface Interface in NetworkInterface.GetAllNetworkInterfaces())
                if (Interface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                    Interface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)                    
                    if (Interface.OperationalStatus == OperationalStatus.Up)
                        foreach (UnicastIPAddressInformation ip in Interface.GetIPProperties().UnicastAddresses)
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                                return ip.Address.ToString();
                             
            return "";
        }
        
        /// <summary>
        /// The parameters are reused: UserID becomes the SIP domain, Passwd the SIP server port and
        /// ServerName the SIP server. For example, Passwd "5060" sets port 5060, while a
        /// non-numeric Passwd is swallowed and leaves the port as it was. The method always returns
        /// 0.
        /// </summary>
        public int SecurityLogin(string UserID, string Passwd = "", string ServerName = "")
        {
            SIPServer = ServerName;
            userDomain = UserID;
            try
            {
                SIPServerPort = Convert.ToInt32(Passwd);
            }
            catch (Exception)
            {
            }
            
            return 0;
        }
        
        /// <summary>
        /// Does nothing and always reports success.
        /// </summary>
        public int SecurityLogout(string ServerName = "")
        {

            
            return 0;
        }

        /// <summary>
        /// Selective listening is not carried out; both this and the reconnect below return 0
        /// without touching any device.
        /// </summary>
        public int SelectiveListeningHold(string SubjectConnectionHandle, int AllParties, string SelectedConnectionHandle = "")
        {
            return 0;
        }

        public int SelectiveListeningReconnect(string SubjectConnectionHandle, int AllParties, string SelectedConnectionHandle = "")
        {
            return 0;
        }

        /// <summary>
        /// Unlike HoldReconnect, any call state matches here. The whole Tones string goes to the
        /// UAC in one call, and its result is returned as it is.
        /// </summary>
        public int SendDTMF(string ConnectionHandle, string Tones)
        {
            if (deviceList.Values.Count(x => x.ConnectionHanlde == ConnectionHandle) > 0)
            {
                MonitoredDeviceSIP dev = (from x in deviceList.Values where x.ConnectionHanlde == ConnectionHandle select x).First();
                string callid = getCallID().ToString();
                // This draws a new call id and overwrites only the local copy of the parameter, so
                // the device's stored handle is not changed.
                ConnectionHandle = getConnectionHanlde(callid, dev.DeviceName);

                // In web-socket mode dev.UAC is only set if the device was monitored in SIP mode;
                // without it the tones cannot be sent.
                if (dev != null && dev.UAC != null) {
                    int result = dev.UAC.SendDTMT(Tones);
                    return result;
                }
            }
            return -1;
        }       

        /// <summary>
        /// Stores State and ReasonCode in the shared _agentState and _reasonCode fields and returns
        /// 0, with no call to the SIP or socket side.
        /// </summary>
        public int SetAgentState(string AgentID, AXCIS_AGENT_STATE State, string DeviceNum = "", string Queue = "", int ReasonCode = 0)
        {
            _agentState = State;
            _reasonCode = ReasonCode;
            return 0;
        }

        /// <summary>
        /// Behaves exactly like SetAgentState: the state takes effect at once rather than being
        /// queued.
        /// </summary>
        public int SetAgentStatePending(string AgentID, AXCIS_AGENT_STATE State, string DeviceNum = "", string Queue = "", int ReasonCode = 0)
        {
            _agentState = State;
            _reasonCode = ReasonCode;
            return 0;
        }

        /// <summary>
        /// Always reports zero devices and returns new empty objects, whatever handle is given.
        /// </summary>
        public int SnapShotCall(string ConnectionHandle, out int DeviceCount, out object DeviceData, out object CallConnections, out object LocalConnectionData)
        {
            DeviceCount = 0;
            DeviceData = new object();
            CallConnections = new object();
            LocalConnectionData = new object();
            return 0;
        }

        /// <summary>
        /// Always reports zero calls and new empty objects for any device.
        /// </summary>
        public int SnapShotDevice(string DeviceNum, out int CallCount, out object DeviceConnections, out object PartyConnectionData)
        {
            CallCount = 0;
            DeviceConnections = new object();
            PartyConnectionData = new object();
            return 0;
        }

        /// <summary>
        /// Transfers the call without consultation. The new handle is built from a fresh call id
        /// and Dest rather than the device name. Dest is passed to the UAC without the domain
        /// suffix that TransferInit adds. The UAC result comes back unchanged, and TransferInit
        /// treats a positive value from the same TransferCall as success.
        /// </summary>
        public int TransferBlind(string ConnectionHandle, string Dest, out string NewConnectionHandle, string UserUserInfo = "")
        {
            NewConnectionHandle = "";
            if (deviceList.Values.Count(x => x.ConnectionHanlde == ConnectionHandle) > 0)
            {
                MonitoredDeviceSIP dev = (from x in deviceList.Values where x.ConnectionHanlde == ConnectionHandle select x).First();
                string callid = getCallID().ToString();
                NewConnectionHandle = getConnectionHanlde(callid, Dest);

                // As in SendDTMF, a device monitored in web-socket mode has no UAC.
                if (dev != null && dev.UAC != null) {
                    int res = dev.UAC.TransferCall(Dest);
                    return res;
                }
            }
            
            return -1;            
        }

        /// <summary>
        /// Cancels a pending transfer on the device's UAC. The UAC result is returned; -1 means no
        /// device matched or it has no UAC.
        /// </summary>
        public int TransferCancel(string ConnectionHandle, string DestConnectionHandle)
        {
            if (deviceList.Values.Count(x => x.ConnectionHanlde == ConnectionHandle) > 0)
            {
                MonitoredDeviceSIP dev = (from x in deviceList.Values where x.ConnectionHanlde == ConnectionHandle select x).First();
                if (dev != null && dev.UAC != null) {
                    int ret = dev.UAC.TransferCancel();
                    return ret;
                }
            }
            return -1;
        }

        /// <summary>
        /// Completes the transfer to dev.CalledDevice, the destination given to MakeCall without
        /// its domain suffix. TransferInit does not update it.
        /// </summary>
        public int TransferComplete(string ConnectionHandle,string DestConnectionHandle, out string NewConnectionHandle)
        {
            NewConnectionHandle = "";
            if (deviceList.Values.Count(x => x.ConnectionHanlde == ConnectionHandle) > 0)
            {
                MonitoredDeviceSIP dev = (from x in deviceList.Values where x.ConnectionHanlde == ConnectionHandle select x).First();

                if (dev != null && dev.UAC != null) {
                    int ret = dev.UAC.TransferComplete(dev.CalledDevice);
                    return ret;
                }
            }
            return -1;
        }

        /// <summary>
        /// Starts a transfer. In web-socket mode it sends a TransferCall command with the
        /// destination, handle, user-to-user info and device name, and returns 0 once it is sent.
        /// In SIP mode it starts the transfer and completes it on a background thread. Either way
        /// DestConnectionHandle stays "".
        /// </summary>
        public int TransferInit(string ConnectionHandle, string Dest, out string DestConnectionHandle, string UserUserInfo = "")
        {
            DestConnectionHandle = "";
            if (deviceList.Values.Count(x => x.ConnectionHanlde == ConnectionHandle) > 0)
            {
                MonitoredDeviceSIP dev = (from x in deviceList.Values where x.ConnectionHanlde == ConnectionHandle select x).First();
                if(!Dest.Contains("@"))
                    Dest = Dest + "@" + userDomain;
                if (_voiceWebSockEnabled) {
                    VoiceWebSockCommand com = new VoiceWebSockCommand()
                    {
                        CommandName = "TransferCall",
                        Arguments = new List<string>()
                        {
                            Dest,ConnectionHandle,UserUserInfo, dev.DeviceName
                        }
                    };

                    if (SendSockCommand(com)) {
                        return 0;
                    }
                    else return -1;
                }
                else {
                    // A positive result is the new session id, stored on the device before the
                    // completion thread starts.
                    int res = dev.UAC.TransferCall(Dest);
                    if (res > 0)
                    {
                        dev.PortSIPSessionID = res;
                        // The method returns 0 as soon as the thread starts, so the caller is not
                        // told whether completion later succeeds.
                        Thread t = new Thread(() =>
                        {
                            int retryCount = 0;
                            // Up to six attempts, with retryCount 0 to 5, each failure followed by
                            // a 500 ms wait. After the sixth failure the loop ends without
                            // cancelling the transfer.
                            while (retryCount <= 5)
                            {
                                int res2 = dev.UAC.TransferComplete("");
                                if (res2 == 0)
                                {
                                    break;
                                }
                                else
                                    if (res2 == 408)
                                    {
                                        dev.UAC.TransferCancel();
                                        break;
                                    }
                                    else
                                        if (res2 == 486)
                                        {
                                            dev.UAC.TransferCancel();
                                            break;
                                        }
                                        else
                                        {
                                            log.Debug(string.Format("Retry {0} transfercomplete {1} fail", retryCount, dev.DeviceName));
                                            Thread.Sleep(500);
                                            retryCount++;
                                        }
                            }
                        });

                        t.Start();
                        return 0;
                    }
                }
            }
            
            return -1;
        }

        /// <summary>
        /// Opens the consultation leg of a conference. FirstOrDefault finds the device in one pass
        /// and yields null when no handle matches, which returns -1.
        /// </summary>
        public int ConferenceInit(string ConnectionHandle, string Dest, out string DestConnectionHandle, string UserUserInfo = "")
        {
            DestConnectionHandle = "";
            MonitoredDeviceSIP dev = deviceList.Values.FirstOrDefault(x => x.ConnectionHanlde == ConnectionHandle);
            if (dev != null && dev.UAC != null)
            {
                // The destination handle is built from the bare Dest, before the domain suffix is
                // added.
                DestConnectionHandle = getConnectionHanlde(getCallID().ToString(), Dest);
                if (!Dest.Contains("@"))
                    Dest = Dest + "@" + userDomain;
                // The consultation leg is a new session on the device's UAC.
                int res = dev.UAC.TransferCall(Dest);
                // A positive session id is stored on the device and 0 is returned. Any other
                // result returns -1, with DestConnectionHandle already filled in.
                if (res > 0)
                {
                    dev.PortSIPSessionID = res;
                    return 0;
                }
            }
            return -1;
        }

        /// <summary>
        /// Joins the conference using dev.CalledDevice, the number dialled by MakeCall, and returns
        /// the UAC's result as it is.
        /// </summary>
        public int ConferenceComplete(string ConnectionHandle, string DestConnectionHandle, out string NewConnectionHandle)
        {
            NewConnectionHandle = "";
            MonitoredDeviceSIP dev = deviceList.Values.FirstOrDefault(x => x.ConnectionHanlde == ConnectionHandle);
            if (dev != null && dev.UAC != null)
                return dev.UAC.CreateConference(dev.CalledDevice, "");
            return -1;
        }

        /// <summary>
        /// A conference is cancelled through the same UAC TransferCancel call that TransferCancel
        /// uses.
        /// </summary>
        public int ConferenceCancel(string ConnectionHandle, string DestConnectionHandle)
        {
            MonitoredDeviceSIP dev = deviceList.Values.FirstOrDefault(x => x.ConnectionHanlde == ConnectionHandle);
            if (dev != null && dev.UAC != null)
                return dev.UAC.TransferCancel();
            return -1;
        }

        /// <summary>
        /// Conferences Dest in one step. Dest goes to CreateConference as given, without a domain
        /// suffix, while the returned handle is built from a new call id and Dest.
        /// </summary>
        public int ConferenceBlind(string ConnectionHandle, string Dest, out string NewConnectionHandle, string UserUserInfo = "")
        {
            NewConnectionHandle = "";
            MonitoredDeviceSIP dev = deviceList.Values.FirstOrDefault(x => x.ConnectionHanlde == ConnectionHandle);
            if (dev != null && dev.UAC != null)
            {
                NewConnectionHandle = getConnectionHanlde(getCallID().ToString(), Dest);
                return dev.UAC.CreateConference(Dest, "");
            }
            return -1;
        }

        /// <summary>
        /// Diverts the call by transferring it to Dest, with the domain added when missing. A
        /// positive UAC result becomes 0 and anything else -1.
        /// </summary>
        public int DeflectCall(string ConnectionHandle, string Dest)
        {
            MonitoredDeviceSIP dev = deviceList.Values.FirstOrDefault(x => x.ConnectionHanlde == ConnectionHandle);
            if (dev != null && dev.UAC != null)
                return dev.UAC.TransferCall(Dest.Contains("@") ? Dest : Dest + "@" + userDomain) > 0 ? 0 : -1;
            return -1;
        }

        /// <summary>
        /// Answers the call on the UAC of the device holding ConnectionHandle; the UAC's result is
        /// returned.
        /// </summary>
        public int PickupCall(string ConnectionHandle, string DeviceNum)
        {
            MonitoredDeviceSIP dev = deviceList.Values.FirstOrDefault(x => x.ConnectionHanlde == ConnectionHandle);
            if (dev != null && dev.UAC != null)
                return dev.UAC.AnswerCall();
            return -1;
        }

        /// <summary>
        /// Always succeeds with a one-element string array holding the server name stored by
        /// SecurityLogin.
        /// </summary>
        public int GetTServers(out object TServers)
        {
            TServers = new string[] { SIPServer };
            return 0;
        }

        /// <summary>
        /// Returns the UCID that MakeCall stored for the call. When no device holds the handle,
        /// UCID is "" and the result is -1.
        /// </summary>
        public int GetUCID(string ConnectionHandle, out string UCID)
        {
            MonitoredDeviceSIP dev = deviceList.Values.FirstOrDefault(x => x.ConnectionHanlde == ConnectionHandle);
            UCID = dev != null ? dev.UCID : "";
            return dev != null ? 0 : -1;
        }

        public int UnMonitorDevice(int MonitorHandle)
        {
            // Monitor handles are found by value. When several entries share a handle, the first
            // one in dictionary order is disposed and taken out of deviceList.
            if (deviceList.Values.Count(x => x.Handle == MonitorHandle) > 0)
            {
                MonitoredDeviceSIP dev = (from x in deviceList.Values where x.Handle == MonitorHandle select x).First();

                string callid = getCallID().ToString();

                if (dev != null)
                {
                    if (dev.UAC != null)
                        dev.UAC.Dispose();
                    // Removal by DeviceName works because MonitorDevice always sets DeviceName
                    // equal to the dictionary key.
                    deviceList.Remove(dev.DeviceName);
                    return 0;
                }
            }
            return -1;
        }

        /// <summary>
        /// Each accessor here changes its delegate field without a lock. It reads the current list,
        /// builds the new one, and stores it with Interlocked.CompareExchange only if the field
        /// still holds what was read.
        /// </summary>
        public event _ITServerEvents_OnCallEndedEventHandler OnCallEnded
        {
            add
            {
                _ITServerEvents_OnCallEndedEventHandler handler = this.onCallEndedHandler;
                _ITServerEvents_OnCallEndedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnCallEndedEventHandler newValue = (_ITServerEvents_OnCallEndedEventHandler)Delegate.Combine(testValue, value);
                    // If another thread adds handler B between the read and the exchange,
                    // CompareExchange returns the list that includes B rather than testValue. The
                    // loop then combines with that list, so B is not lost.
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnCallEndedEventHandler>(ref this.onCallEndedHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnCallEndedEventHandler handler = this.onCallEndedHandler;
                _ITServerEvents_OnCallEndedEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Delegate.Remove takes out the last occurrence of value. If value is not
                    // subscribed, the list is unchanged and the exchange still succeeds. Removing
                    // the only handler leaves null.
                    _ITServerEvents_OnCallEndedEventHandler newValue = (_ITServerEvents_OnCallEndedEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnCallEndedEventHandler>(ref this.onCallEndedHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same lock-free add and remove loop, applied to onCallInitiatedHandler.
        /// </summary>
        public event _ITServerEvents_OnCallInitiatedEventHandler OnCallInitiated
        {
            add
            {
                _ITServerEvents_OnCallInitiatedEventHandler handler = this.onCallInitiatedHandler;
                _ITServerEvents_OnCallInitiatedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnCallInitiatedEventHandler newValue = (_ITServerEvents_OnCallInitiatedEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnCallInitiatedEventHandler>(ref this.onCallInitiatedHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnCallInitiatedEventHandler handler = this.onCallInitiatedHandler;
                _ITServerEvents_OnCallInitiatedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnCallInitiatedEventHandler newValue = (_ITServerEvents_OnCallInitiatedEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnCallInitiatedEventHandler>(ref this.onCallInitiatedHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern, applied to onConferenceHandler.
        /// </summary>
        public event _ITServerEvents_OnConferenceEventHandler OnConference
        {
            add
            {
                _ITServerEvents_OnConferenceEventHandler handler = this.onConferenceHandler;
                _ITServerEvents_OnConferenceEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnConferenceEventHandler newValue = (_ITServerEvents_OnConferenceEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnConferenceEventHandler>(ref this.onConferenceHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnConferenceEventHandler handler = this.onConferenceHandler;
                _ITServerEvents_OnConferenceEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnConferenceEventHandler newValue = (_ITServerEvents_OnConferenceEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnConferenceEventHandler>(ref this.onConferenceHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same pattern for onConnectHandler; a concurrent change makes the loop retry with the
        /// list it found.
        /// </summary>
        public event _ITServerEvents_OnConnectEventHandler OnConnect
        {
            add
            {
                _ITServerEvents_OnConnectEventHandler handler = this.onConnectHandler;
                _ITServerEvents_OnConnectEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnConnectEventHandler newValue = (_ITServerEvents_OnConnectEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnConnectEventHandler>(ref this.onConnectHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnConnectEventHandler handler = this.onConnectHandler;
                _ITServerEvents_OnConnectEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnConnectEventHandler newValue = (_ITServerEvents_OnConnectEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnConnectEventHandler>(ref this.onConnectHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same pattern for onDeliveredHandler.
        /// </summary>
        public event _ITServerEvents_OnDeliveredEventHandler OnDelivered
        {
            add
            {
                _ITServerEvents_OnDeliveredEventHandler handler = this.onDeliveredHandler;
                _ITServerEvents_OnDeliveredEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDeliveredEventHandler newValue = (_ITServerEvents_OnDeliveredEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDeliveredEventHandler>(ref this.onDeliveredHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnDeliveredEventHandler handler = this.onDeliveredHandler;
                _ITServerEvents_OnDeliveredEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDeliveredEventHandler newValue = (_ITServerEvents_OnDeliveredEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDeliveredEventHandler>(ref this.onDeliveredHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same pattern for onDisconnectHandler.
        /// </summary>
        public event _ITServerEvents_OnDisconnectEventHandler OnDisconnect
        {
            add
            {
                _ITServerEvents_OnDisconnectEventHandler handler = this.onDisconnectHandler;
                _ITServerEvents_OnDisconnectEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDisconnectEventHandler newValue = (_ITServerEvents_OnDisconnectEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDisconnectEventHandler>(ref this.onDisconnectHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnDisconnectEventHandler handler = this.onDisconnectHandler;
                _ITServerEvents_OnDisconnectEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDisconnectEventHandler newValue = (_ITServerEvents_OnDisconnectEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDisconnectEventHandler>(ref this.onDisconnectHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same pattern for onDivertedHandler.
        /// </summary>
        public event _ITServerEvents_OnDivertedEventHandler OnDiverted
        {
            add
            {
                _ITServerEvents_OnDivertedEventHandler handler = this.onDivertedHandler;
                _ITServerEvents_OnDivertedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDivertedEventHandler newValue = (_ITServerEvents_OnDivertedEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDivertedEventHandler>(ref this.onDivertedHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnDivertedEventHandler handler = this.onDivertedHandler;
                _ITServerEvents_OnDivertedEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDivertedEventHandler newValue = (_ITServerEvents_OnDivertedEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDivertedEventHandler>(ref this.onDivertedHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same pattern for onDropHandler.
        /// </summary>
        public event _ITServerEvents_OnDropEventHandler OnDrop
        {
            add
            {
                _ITServerEvents_OnDropEventHandler handler = this.onDropHandler;
                _ITServerEvents_OnDropEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDropEventHandler newValue = (_ITServerEvents_OnDropEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDropEventHandler>(ref this.onDropHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnDropEventHandler handler = this.onDropHandler;
                _ITServerEvents_OnDropEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnDropEventHandler newValue = (_ITServerEvents_OnDropEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnDropEventHandler>(ref this.onDropHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }

        /// <summary>
        /// Same pattern for onEnteredDigitsHandler, the last event accessor in the class.
        /// </summary>
        public event _ITServerEvents_OnEnteredDigitsEventHandler OnEnteredDigits
        {
            add
            {
                _ITServerEvents_OnEnteredDigitsEventHandler handler = this.onEnteredDigitsHandler;
                _ITServerEvents_OnEnteredDigitsEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnEnteredDigitsEventHandler newValue = (_ITServerEvents_OnEnteredDigitsEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnEnteredDigitsEventHandler>(ref this.onEnteredDigitsHandler, newValue, testValue);
                }while(handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnEnteredDigitsEventHandler handler = this.onEnteredDigitsHandler;
                _ITServerEvents_OnEnteredDigitsEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnEnteredDigitsEventHandler newValue = (_ITServerEvents_OnEnteredDigitsEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnEnteredDigitsEventHandler>(ref this.onEnteredDigitsHandler, newValue, testValue);
                }while(handler != testValue);
            }
        }
    }
}

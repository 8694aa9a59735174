/*
 * Starts recording on a SIP call and defines three plain data holders used alongside it.
 * RecordSIPCall reads the target folder from the SIPCallRecordPath app setting and hands it, with
 * the caller's file name, to the UAC of the first entry in deviceList, then passes back that
 * call's result. Any exception is logged and turns into -1. The two nested classes pair a device
 * and a name with a list of strings, and MonitoredDeviceSIP keeps per-device call details. None of
 * them checks or fills its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Configuration;
using System.Net.Sockets;
using AXS_INPROCLib;
using Logger;
using WebSocketSharp;
using SIPClientLIB;
using Newtonsoft.Json;

namespace VoiceLibrary
{
    /// <summary>
    /// This class is wrapper around AXS_INPROCLib object. It performs 2 tasks:
    /// exposes AXS_INPROCLib functions to WCF and does device status management.
    /// It also handles  TServer connection and registraion issues. Optionally
    /// It can regiser device for TRouteSever routing. 
    /// </summary>
    public partial class TServerSIP : TServer, ITServer
    {
        /// <summary>
        /// The delegate type of OnCallFailed, which AXS_INPROCLib does not declare.
        /// </summary>
        public delegate void _ITServerEvents_OnCallFailedEventHandler(ref Array EventData);
        /// <summary>
        /// The TServer events that are declared as plain fields here, like those in
        /// TServerSIP.EventDeclarations.cs.
        /// </summary>
        public event _ITServerEvents_OnSingleStepConferenceConfEventHandler OnSingleStepConferenceConf;
        public event _ITServerEvents_OnSnapShotCallConfEventHandler OnSnapShotCallConf;
        public event _ITServerEvents_OnSnapShotDeviceConfEventHandler OnSnapShotDeviceConf;
        public event _ITServerEvents_OnTransferBlindConfEventHandler OnTransferBlindConf;
        public event _ITServerEvents_OnTransferCancelConfEventHandler OnTransferCancelConf;
        public event _ITServerEvents_OnTransferCompleteConfEventHandler OnTransferCompleteConf;
        public event _ITServerEvents_OnTransferInitConfEventHandler OnTransferInitConf;
        public event _ITServerEvents_OnUnMonitorDeviceConfEventHandler OnUnMonitorDeviceConf;
        public event _ITServerEvents_OnUnMonitorForCallConfEventHandler OnUnMonitorForCallConf;
        public event _ITServerEvents_OnUnRegisterRouteConfEventHandler OnUnRegisterRouteConf;
        public event _ITServerEvents_PChallengeEventHandler PChallenge;

        #region SIP methods
        /// <summary>
        /// Only the first deviceList entry is used, whatever the file name. If the list is empty,
        /// ElementAt throws, the catch logs it and -1 is returned, the same value as for any other
        /// failure.
        /// </summary>
        public int RecordSIPCall(string filename)
        {
            try
            {
                // A missing key yields null here rather than an exception, and that null is passed
                // on to RecordCall as it is.
                string path = ConfigurationManager.AppSettings["SIPCallRecordPath"];
                return deviceList.ElementAt(0).Value.UAC.RecordCall(path, filename, 
                    false, "amr");
            }
            catch (Exception e)
            {
                log.Error("Exception in RecordSIPCall", e);
            }
            // Reached only through the catch, so -1 marks failure. A successful call returns
            // RecordCall's own value directly from inside the try.
            return -1;
        }
        
        #endregion

        /// <summary>
        /// Property bag for an event: Device and EventName are null until set, and EventData is
        /// null until assigned, so readers must handle a null list as well as an empty one.
        /// </summary>
        public class VoiceWebSockEvent
        {
            private string mDevice;
            private string mEventName;

            public string Device
            {
                get { return mDevice; }
                set { mDevice = value; }
            }

            public string EventName
            {
                get { return mEventName; }
                set { mEventName = value; }
            }
            private List<string> mEventData;

            public List<string> EventData
            {
                get { return mEventData; }
                set { mEventData = value; }
            }
        }

        /// <summary>
        /// Same shape as VoiceWebSockEvent but for commands. Arguments likewise starts null, and
        /// every setter accepts any value without checks.
        /// </summary>
        public class VoiceWebSockCommand
        {
            private string mDevice;
            private string mCommandName;

            public string Device
            {
                get { return mDevice; }
                set { mDevice = value; }
            }

            public string CommandName
            {
                get { return mCommandName; }
                set { mCommandName = value; }
            }
            private List<string> mCommandArgs;

            public List<string> Arguments
            {
                get { return mCommandArgs; }
                set { mCommandArgs = value; }
            }
        }
    }

    /// <summary>
    /// That class holds necessary information about monitored device
    /// </summary>
    class MonitoredDeviceSIP
    {
        /// <summary>
        /// Fresh instances start with null strings and a null UAC, zero Handle and
        /// PortSIPSessionID, and OriginatedEventSent false. Nothing here sets any other default.
        /// </summary>
        public string DeviceName { get; set; }
        public int Handle { get; set; }
        public string ConnectionHanlde { get; set; }
        public string UUI { get; set; }
        public string UCID { get; set; }
        public string CallID { get; set; }
        public SIPUAC UAC { get; set; }
        public string CalledDevice { get; set; }
        public string CallingDevice { get; set; }
        public int PortSIPSessionID { get; set; }
        public bool OriginatedEventSent { get; set; }
        public string CallState { get; set; }
        public string SourceCti { get; set; }
    }
}

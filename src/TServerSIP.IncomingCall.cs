/*
 * Handles incoming SIP invites for a monitored device and exposes part of the event surface of
 * TServerSIP. Both UAC_OnInviteIncoming overloads look the device up by its trimmed user name and
 * give it a new call ID and connection handle. They record the session, called and calling
 * numbers, settle its UCID, and finally call sendIncomingCallEvent with the updated device. The
 * first overload also consumes the one-shot nextIncomingCallData field and records the session in
 * _mainSessionId, while the second takes the UCID from its caller. SingleStepConference finds a
 * device by connection handle and asks its UAC to start a conference, and the event accessors
 * update handler lists without locks.
 */
using AXS_INPROCLib;
using log4net;
using log4net.Appender;
using log4net.Config;
using Newtonsoft.Json;
using SIPClientLIB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using TMS = System.Timers;

namespace VoiceLibrary
{
    public partial class TServerSIP : TServer, ITServer, _ITServerEvents_Event
    {
        /// <summary>
        /// Callback for an incoming invite when no UCID is passed in. userName must be a key of
        /// deviceList after trimming, because the indexer lookup below runs before any existence
        /// check. The UCID is taken from the SIP user-to-user data, or else generated locally, and
        /// pending custom JSON overrides both when present.
        /// </summary>
        private void UAC_OnInviteIncoming(string userName,
            int callbackIndex,
            int callbackObject,
            int sessionId,
            string callerDisplayName,
            string caller,
            string calleeDisplayName,
            string callee,
            string audioCodecNames,
            string videoCodecNames,
            bool existsAudio,
            bool existsVideo,
            bool autoAnswer)
        {
            _mainSessionId = sessionId;
            // The pending custom data is read and cleared at once, so it applies to this one call
            // only; a later invite without new data finds an empty string and skips the JSON step.
            string customData = nextIncomingCallData;
            nextIncomingCallData = "";
            #region 设置设备状态
            log.Debug("UAC_OnInviteIncoming:" + caller);
            userName = userName.Trim();
            var device = deviceList[userName];

            // A new call ID is made for each invite, and the connection handle is derived from it
            // together with the device name, so both change on every call.
            string callID = getCallID().ToString();
            device.ConnectionHanlde = getConnectionHanlde(callID, device.DeviceName);
            device.CalledDevice = userName;
            device.PortSIPSessionID = sessionId;
            device.SourceCti = device.DeviceName;
            // Strips the URI scheme and host from the caller. For example, "SIP:1001@host" has
            // "SIP:" removed case-insensitively, giving "1001@host", and the split on '@' keeps
            // "1001". With a leading '@', as in "@host", empty parts are dropped and "host"
            // remains.
            if (caller.ToLower().Contains("sip:"))
            {
                caller = System.Text.RegularExpressions.Regex.Replace(caller, "sip:", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                try
                {
                    if (caller.Contains("@"))
                    {
                        // If the caller is made only of '@' characters, the split yields no parts
                        // and indexing throws; the empty catch then leaves the caller with just
                        // the scheme removed.
                        caller = caller.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }
                }
                catch (Exception ex)
                { }
            }
            device.CallingDevice = caller;
            // UUI is cleared so that no value from a previous call on this device is carried over.
            device.UUI = "";

            device.CallID = callID.ToString(); //ConnectionHandle.callid
            SIPUAC.UserToUserData uu;
            try
            {
                // The user-to-user data may not be ready when the invite arrives, so a missing or
                // blank Ucid triggers one retry after a two-second pause, and that pause blocks
                // the thread running this callback.
                uu = device.UAC.GetUserToUserData();
                if (uu == null || string.IsNullOrWhiteSpace(uu.Ucid))
                {
                    Thread.Sleep(2000);
                    uu = device.UAC.GetUserToUserData();
                }
                // Falls back to a UCID generated from the call ID when the retry still finds none.
                if (uu != null && !string.IsNullOrWhiteSpace(uu.Ucid))
                    device.UCID = uu.Ucid;
                else
                    device.UCID = getUCID(callID);
            }
            catch (Exception ex)
            {
                // Any exception while reading user-to-user data also yields the generated UCID, so
                // the device leaves this block with a UCID set before the custom-data step.
                device.UCID = getUCID(callID);
            }
            #endregion
            #region 获取自定义数据
            try
            {
                // Custom data, when present, is parsed as JSON, and its ucid and callerid fields
                // overwrite the UCID and calling number set above. For example,
                // {"ucid":"U1","callerid":"2002"} gives UCID "U1" and CallingDevice "2002"; if
                // parsing throws, the earlier values stay.
                if (!string.IsNullOrWhiteSpace(customData))
                {
                    dynamic jObj = Newtonsoft.Json.JsonConvert.DeserializeObject(customData);
                    device.UCID = jObj.ucid;
                    device.CallingDevice = jObj.callerid;
                }
            }
            catch (Exception ex)
            { }
            #endregion

            // The device is fetched again by name before the incoming-call event is raised, so
            // listeners receive it with all the fields set above.
            if (deviceList.ContainsKey(userName))
                sendIncomingCallEvent(deviceList[userName]);
        }

        /// <summary>
        /// Overload for callers that already know the UCID. It fills the device the same way as the
        /// other overload, but takes the UCID as given, with no wait and no fallback, and leaves
        /// _mainSessionId and nextIncomingCallData untouched.
        /// </summary>
        private void UAC_OnInviteIncoming(
         string userName,
           int callbackIndex,
           int callbackObject,
           int sessionId,
           string callerDisplayName,
           string caller,
           string calleeDisplayName,
           string callee,
           string audioCodecNames,
           string videoCodecNames,
           bool existsAudio,
           bool existsVideo,
           bool autoAnswer,
           string ucid,
           string callerid)
        {
            #region 设置设备状态
            log.Debug("UAC_OnInviteIncoming:" + caller);
            userName = userName.Trim();
            var device = deviceList[userName];

            string callID = getCallID().ToString();
            device.ConnectionHanlde = getConnectionHanlde(callID, device.DeviceName);
            device.CalledDevice = userName;
            device.PortSIPSessionID = sessionId;
            device.SourceCti = device.DeviceName;
            // Same URI stripping as the other overload: "sip:1001@host" becomes "1001".
            if (caller.ToLower().Contains("sip:"))
            {
                caller = System.Text.RegularExpressions.Regex.Replace(caller, "sip:", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                try
                {
                    if (caller.Contains("@"))
                    {
                        caller = caller.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }
                }
                catch (Exception ex)
                { }
            }
            device.CallingDevice = caller;
            device.UUI = "";

            device.CallID = callID.ToString(); //ConnectionHandle.callid
            // The ucid argument is stored exactly as passed, so a null or blank value reaches the
            // device and the event unchanged.
            device.UCID = ucid;
            #endregion


            if (deviceList.ContainsKey(userName))
                sendIncomingCallEvent(deviceList[userName]);
        }

        /// <summary>
        /// Finds the device whose connection handle matches ConnectionHandle, with both trimmed,
        /// and returns what its UAC CreateConference call returns for DeviceNum. It returns -1 when
        /// no device matches or the match has no UAC, and ConnectionDestHandle is always set to an
        /// empty string.
        /// </summary>
        public int SingleStepConference(string ConnectionHandle, string DeviceNum,
            [Optional, DefaultParameterValue(default(AXCIS_PARTICIPATION_TYPE))] AXCIS_PARTICIPATION_TYPE ParticipationType, int AlertDest, out string ConnectionDestHandle)
        {
            ConnectionDestHandle = "";
            // A monitored device that has had no call yet has no handle and is passed over.
            if (deviceList.Values.Count(t => t.ConnectionHanlde != null &&
             t.ConnectionHanlde.Trim() == ConnectionHandle.Trim()) > 0)
            {
                // When several devices carry the same handle, the first one in deviceList.Values
                // is used.
                var device = deviceList.Values.First(t => t.ConnectionHanlde != null &&
                    t.ConnectionHanlde.Trim() == ConnectionHandle.Trim());
                if (device != null && device.UAC != null)
                {
                    var n = device.UAC.CreateConference(DeviceNum, "");
                    return n;
                }
            }
            return -1;
        }

        #region 事件定义

        /// <summary>
        /// Each add or remove reads the current delegate and builds the combined or reduced one.
        /// Interlocked.CompareExchange stores it only if the field still holds the value that was
        /// read. If another thread changed the field in between, CompareExchange returns that newer
        /// delegate, the loop sees it differ from testValue and retries on it, so no concurrent
        /// subscription is lost.
        /// </summary>
        public event _ITServerEvents_OnAgentLoginEventHandler OnAgentLogin
        {
            add
            {
                _ITServerEvents_OnAgentLoginEventHandler handler = this.onAgentLoginHandler;
                _ITServerEvents_OnAgentLoginEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Combining with a null field gives just the new handler, so the first
                    // subscriber needs no special case.
                    _ITServerEvents_OnAgentLoginEventHandler newValue = (_ITServerEvents_OnAgentLoginEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLoginEventHandler>(ref this.onAgentLoginHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnAgentLoginEventHandler handler = this.onAgentLoginHandler;
                _ITServerEvents_OnAgentLoginEventHandler testValue;
                do
                {
                    testValue = handler;
                    // Removing a handler that is not subscribed returns the same delegate, so the
                    // swap succeeds and the list is unchanged.
                    _ITServerEvents_OnAgentLoginEventHandler newValue = (_ITServerEvents_OnAgentLoginEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLoginEventHandler>(ref this.onAgentLoginHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop as OnAgentLogin, applied to onAgentLoginConfHandler.
        /// </summary>
        public event _ITServerEvents_OnAgentLoginConfEventHandler OnAgentLoginConf
        {
            add
            {
                _ITServerEvents_OnAgentLoginConfEventHandler handler = this.onAgentLoginConfHandler;
                _ITServerEvents_OnAgentLoginConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentLoginConfEventHandler newValue = (_ITServerEvents_OnAgentLoginConfEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLoginConfEventHandler>(ref this.onAgentLoginConfHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnAgentLoginConfEventHandler handler = this.onAgentLoginConfHandler;
                _ITServerEvents_OnAgentLoginConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentLoginConfEventHandler newValue = (_ITServerEvents_OnAgentLoginConfEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLoginConfEventHandler>(ref this.onAgentLoginConfHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop, applied to onAgentLogoutHandler.
        /// </summary>
        public event _ITServerEvents_OnAgentLogoutEventHandler OnAgentLogout
        {
            add
            {
                _ITServerEvents_OnAgentLogoutEventHandler handler = this.onAgentLogoutHandler;
                _ITServerEvents_OnAgentLogoutEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentLogoutEventHandler newValue = (_ITServerEvents_OnAgentLogoutEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLogoutEventHandler>(ref this.onAgentLogoutHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnAgentLogoutEventHandler handler = this.onAgentLogoutHandler;
                _ITServerEvents_OnAgentLogoutEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentLogoutEventHandler newValue = (_ITServerEvents_OnAgentLogoutEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLogoutEventHandler>(ref this.onAgentLogoutHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop, applied to onAgentLogoutConfHandler.
        /// </summary>
        public event _ITServerEvents_OnAgentLogoutConfEventHandler OnAgentLogoutConf
        {
            add
            {
                _ITServerEvents_OnAgentLogoutConfEventHandler handler = this.onAgentLogoutConfHandler;
                _ITServerEvents_OnAgentLogoutConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentLogoutConfEventHandler newValue = (_ITServerEvents_OnAgentLogoutConfEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLogoutConfEventHandler>(ref this.onAgentLogoutConfHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnAgentLogoutConfEventHandler handler = this.onAgentLogoutConfHandler;
                _ITServerEvents_OnAgentLogoutConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentLogoutConfEventHandler newValue = (_ITServerEvents_OnAgentLogoutConfEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentLogoutConfEventHandler>(ref this.onAgentLogoutConfHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop, applied to onAgentStateChangeHandler.
        /// </summary>
        public event _ITServerEvents_OnAgentStateChangeEventHandler OnAgentStateChange
        {
            add
            {
                _ITServerEvents_OnAgentStateChangeEventHandler handler = this.onAgentStateChangeHandler;
                _ITServerEvents_OnAgentStateChangeEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentStateChangeEventHandler newValue = (_ITServerEvents_OnAgentStateChangeEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentStateChangeEventHandler>(ref this.onAgentStateChangeHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnAgentStateChangeEventHandler handler = this.onAgentStateChangeHandler;
                _ITServerEvents_OnAgentStateChangeEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAgentStateChangeEventHandler newValue = (_ITServerEvents_OnAgentStateChangeEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAgentStateChangeEventHandler>(ref this.onAgentStateChangeHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }



        /// <summary>
        /// Same compare-and-swap loop, applied to onAlternateCallConfHandler; a remove that races
        /// with an add retries until both changes are kept.
        /// </summary>
        public event _ITServerEvents_OnAlternateCallConfEventHandler OnAlternateCallConf
        {
            add
            {
                _ITServerEvents_OnAlternateCallConfEventHandler handler = this.onAlternateCallConfHandler;
                _ITServerEvents_OnAlternateCallConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAlternateCallConfEventHandler newValue = (_ITServerEvents_OnAlternateCallConfEventHandler)Delegate.Combine(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAlternateCallConfEventHandler>(ref this.onAlternateCallConfHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
            remove
            {
                _ITServerEvents_OnAlternateCallConfEventHandler handler = this.onAlternateCallConfHandler;
                _ITServerEvents_OnAlternateCallConfEventHandler testValue;
                do
                {
                    testValue = handler;
                    _ITServerEvents_OnAlternateCallConfEventHandler newValue = (_ITServerEvents_OnAlternateCallConfEventHandler)Delegate.Remove(testValue, value);
                    handler = Interlocked.CompareExchange<_ITServerEvents_OnAlternateCallConfEventHandler>(ref this.onAlternateCallConfHandler, newValue, testValue);
                }
                while (handler != testValue);
            }
        }

        #endregion
    }
}

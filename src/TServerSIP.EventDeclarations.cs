/*
 * Declares public events on TServerSIP that other code can subscribe to, one for each kind of Conf
 * reply, such as hold, call setup, monitoring and status or version queries. Each event is typed
 * by a delegate from AXS_INPROCLib, so a subscriber's handler must match that library's signature
 * for it.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Logger;
using AXS_INPROCLib;

namespace VoiceLibrary
{
    public partial class TServerSIP : TServer
    {
        #region Event declaration

        /// <summary>
        /// Field-like events stay null until a handler is added with +=, so code that raises any of
        /// them must check for null first, for example with ?.Invoke.
        /// </summary>
        public event _ITServerEvents_OnGetForwardingConfEventHandler OnGetForwardingConf;
        public event _ITServerEvents_OnGetLastNumberConfEventHandler OnGetLastNumberConf;
        public event _ITServerEvents_OnGetMessageWaitingLampStatusConfEventHandler OnGetMessageWaitingLampStatusConf;
        public event _ITServerEvents_OnGetPBXTimeConfEventHandler OnGetPBXTimeConf;
        public event _ITServerEvents_OnGetPBXVersionConfEventHandler OnGetPBXVersionConf;
        public event _ITServerEvents_OnGetQueueStatusConfEventHandler OnGetQueueStatusConf;
        public event _ITServerEvents_OnGetSendAllCallsStatusConfEventHandler OnGetSendAllCallsStatusConf;
        public event _ITServerEvents_OnGetStationStateConfEventHandler OnGetStationStateConf;
        public event _ITServerEvents_OnGetTrunkStatusConfEventHandler OnGetTrunkStatusConf;
        public event _ITServerEvents_OnGetUCIDConfEventHandler OnGetUCIDConf;
        /// <summary>
        /// The hold events are separate members: a handler added to OnHoldConf is not called for
        /// OnHoldAndConnectConf or OnHoldReconnectConf.
        /// </summary>
        public event _ITServerEvents_OnHoldAndConnectConfEventHandler OnHoldAndConnectConf;
        public event _ITServerEvents_OnHoldConfEventHandler OnHoldConf;
        public event _ITServerEvents_OnHoldReconnectConfEventHandler OnHoldReconnectConf;
        public event _ITServerEvents_OnMakeAgentCallConfEventHandler OnMakeAgentCallConf;
        public event _ITServerEvents_OnMakeCallConfEventHandler OnMakeCallConf;
        public event _ITServerEvents_OnMakeCallWithDataConfEventHandler OnMakeCallWithDataConf;
        public event _ITServerEvents_OnMakePredictiveCallConfEventHandler OnMakePredictiveCallConf;
        public event _ITServerEvents_OnMakeSupervisorCallConfEventHandler OnMakeSupervisorCallConf;
        public event _ITServerEvents_OnMonitorCallConfEventHandler OnMonitorCallConf;
        /// <summary>
        /// Subscribers detach with -=. A handler left attached keeps its target object reachable
        /// for as long as this TServerSIP instance lives.
        /// </summary>
        public event _ITServerEvents_OnMonitorDeviceConfEventHandler OnMonitorDeviceConf;

        #endregion
    }
}

using System.Net.Sockets;
using AXS_INPROCLib;

namespace VoiceLibrary {
    public partial class TServerDummy : TServer, ITServer, _ITServerEvents_Event {

        /// <summary>
        /// The accessors work only on the matching onDeflectCallConf field, so handlers for one
        /// event never reach another event's list.
        /// </summary>
        public event _ITServerEvents_OnDeflectCallConfEventHandler OnDeflectCallConf {
            // Delegate combination appends, so subscribing the same handler twice makes it run
            // twice per raise, in subscription order.
            add { onDeflectCallConf += value; }
            // Removal takes out the last matching occurrence only; removing a handler that was
            // never added leaves the list unchanged. When the last handler goes, the field becomes
            // null.
            remove { onDeflectCallConf -= value; }
        }

        public event _ITServerEvents_OnDeliveredEventHandler OnDelivered {
            add { onDelivered += value; }
            remove { onDelivered -= value; }
        }

        public event _ITServerEvents_OnDisconnectEventHandler OnDisconnect {
            add { onDisconnect += value; }
            remove { onDisconnect -= value; }
        }

        public event _ITServerEvents_OnDisconnectCallConfEventHandler OnDisconnectCallConf {
            add { onDisconnectCallConf += value; }
            remove { onDisconnectCallConf -= value; }
        }

        public event _ITServerEvents_OnDisconnectStationConfEventHandler OnDisconnectStationConf {
            add { onDisconnectStationConf += value; }
            remove { onDisconnectStationConf -= value; }
        }

        public event _ITServerEvents_OnDivertedEventHandler OnDiverted {
            add { onDiverted += value; }
            remove { onDiverted -= value; }
        }

        public event _ITServerEvents_OnDropEventHandler OnDrop {
            add { onDrop += value; }
            remove { onDrop -= value; }
        }

        public event _ITServerEvents_OnDropAndConnectConfEventHandler OnDropAndConnectConf {
            add { onDropAndConnectConf += value; }
            remove { onDropAndConnectConf -= value; }
        }

        /// <summary>
        /// Same pattern as the other events: onEnteredDigits holds the combined handlers, and null
        /// means no subscribers.
        /// </summary>
        public event _ITServerEvents_OnEnteredDigitsEventHandler OnEnteredDigits {
            add { onEnteredDigits += value; }
            remove { onEnteredDigits -= value; }
        }

        public event _ITServerEvents_OnFailedEventHandler OnFailed {
            add { onFailed += value; }
            remove { onFailed -= value; }
        }

        public event _ITServerEvents_OnFailureConfEventHandler OnFailureConf {
            add { onFailureConf += value; }
            remove { onFailureConf -= value; }
        }

        /// <summary>
        /// Each confirmation event keeps its own list, so OnGetAgentStateConf and
        /// OnGetAgentStatePendingConf subscribers stay apart even though the names are close.
        /// </summary>
        public event _ITServerEvents_OnGetAgentStateConfEventHandler OnGetAgentStateConf {
            add { onGetAgentStateConf += value; }
            remove { onGetAgentStateConf -= value; }
        }

        public event _ITServerEvents_OnGetAgentStatePendingConfEventHandler OnGetAgentStatePendingConf {
            add { onGetAgentStatePendingConf += value; }
            remove { onGetAgentStatePendingConf -= value; }
        }

        public event _ITServerEvents_OnGetCallClassifierConfEventHandler OnGetCallClassifierConf {
            add { onGetCallClassifierConf += value; }
            remove { onGetCallClassifierConf -= value; }
        }

        public event _ITServerEvents_OnGetCallMonitorConfEventHandler OnGetCallMonitorConf {
            add { onGetCallMonitorConf += value; }
            remove { onGetCallMonitorConf -= value; }
        }

        public event _ITServerEvents_OnGetDeviceInfoConfEventHandler OnGetDeviceInfoConf {
            add { onGetDeviceInfoConf += value; }
            remove { onGetDeviceInfoConf -= value; }
        }

        public event _ITServerEvents_OnGetDeviceNameConfEventHandler OnGetDeviceNameConf {
            add { onGetDeviceNameConf += value; }
            remove { onGetDeviceNameConf -= value; }
        }

        public event _ITServerEvents_OnGetDirectoryConfEventHandler OnGetDirectoryConf {
            add { onGetDirectoryConf += value; }
            remove { onGetDirectoryConf -= value; }
        }

        public event _ITServerEvents_OnGetForwardingConfEventHandler OnGetForwardingConf {
            add { onGetForwardingConf += value; }
            remove { onGetForwardingConf -= value; }
        }

        /// <summary>
        /// Last event in this group; it follows the same add-and-remove forwarding onto
        /// onGetLastNumberConf.
        /// </summary>
        public event _ITServerEvents_OnGetLastNumberConfEventHandler OnGetLastNumberConf {
            add { onGetLastNumberConf += value; }
            remove { onGetLastNumberConf -= value; }
        }
    }
}

using System.Net.Sockets;
using AXS_INPROCLib;

namespace VoiceLibrary {
    public partial class TServerDummy : TServer, ITServer, _ITServerEvents_Event {

        /// <summary>
        /// Explicit accessors store each subscription in its own delegate field, so the field holds
        /// every handler currently attached to this event.
        /// </summary>
        public event _ITServerEvents_OnDeflectCallConfEventHandler OnDeflectCallConf {
            // Combining with a null handler leaves the field unchanged, and adding the same
            // handler twice makes it run twice per raise.
            add { hj += value; }
            // Removing a handler that was never added leaves the field unchanged; if a handler was
            // added twice, one removal detaches only its last copy.
            remove { hj -= value; }
        }

        /// <summary>
        /// Each event must keep a distinct field; pointing two events at one field would deliver
        /// each event to the other's subscribers.
        /// </summary>
        public event _ITServerEvents_OnDeliveredEventHandler OnDelivered {
            add { hk += value; }
            // Once the last handler is removed the field becomes null, so code raising through it
            // sees null rather than an empty list.
            remove { hk -= value; }
        }

        public event _ITServerEvents_OnDisconnectEventHandler OnDisconnect {
            add { hl += value; }
            remove { hl -= value; }
        }

        public event _ITServerEvents_OnDisconnectCallConfEventHandler OnDisconnectCallConf {
            add { hm += value; }
            remove { hm -= value; }
        }

        public event _ITServerEvents_OnDisconnectStationConfEventHandler OnDisconnectStationConf {
            add { hn += value; }
            remove { hn -= value; }
        }

        public event _ITServerEvents_OnDivertedEventHandler OnDiverted {
            add { ho += value; }
            remove { ho -= value; }
        }

        public event _ITServerEvents_OnDropEventHandler OnDrop {
            add { hp += value; }
            remove { hp -= value; }
        }

        public event _ITServerEvents_OnDropAndConnectConfEventHandler OnDropAndConnectConf {
            add { hq += value; }
            remove { hq -= value; }
        }

        public event _ITServerEvents_OnEnteredDigitsEventHandler OnEnteredDigits {
            add { hr += value; }
            remove { hr -= value; }
        }

        public event _ITServerEvents_OnFailedEventHandler OnFailed {
            add { hs += value; }
            remove { hs -= value; }
        }

        public event _ITServerEvents_OnFailureConfEventHandler OnFailureConf {
            add { ht += value; }
            remove { ht -= value; }
        }

        public event _ITServerEvents_OnGetAgentStateConfEventHandler OnGetAgentStateConf {
            add { hu += value; }
            remove { hu -= value; }
        }

        public event _ITServerEvents_OnGetAgentStatePendingConfEventHandler OnGetAgentStatePendingConf {
            add { hv += value; }
            remove { hv -= value; }
        }

        public event _ITServerEvents_OnGetCallClassifierConfEventHandler OnGetCallClassifierConf {
            add { hw += value; }
            remove { hw -= value; }
        }

        public event _ITServerEvents_OnGetCallMonitorConfEventHandler OnGetCallMonitorConf {
            add { hx += value; }
            remove { hx -= value; }
        }

        public event _ITServerEvents_OnGetDeviceInfoConfEventHandler OnGetDeviceInfoConf {
            add { hy += value; }
            remove { hy -= value; }
        }

        public event _ITServerEvents_OnGetDeviceNameConfEventHandler OnGetDeviceNameConf {
            add { hz += value; }
            remove { hz -= value; }
        }

        public event _ITServerEvents_OnGetDirectoryConfEventHandler OnGetDirectoryConf {
            add { ia += value; }
            remove { ia -= value; }
        }

        public event _ITServerEvents_OnGetForwardingConfEventHandler OnGetForwardingConf {
            add { ib += value; }
            remove { ib -= value; }
        }

        /// <summary>
        /// The same add and remove rules hold for every event above.
        /// </summary>
        public event _ITServerEvents_OnGetLastNumberConfEventHandler OnGetLastNumberConf {
            add { ic += value; }
            remove { ic -= value; }
        }
    }
}

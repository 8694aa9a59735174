using log4net;
using Newtonsoft.Json.Linq;
using SIPClientLIB;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VoiceLibrary.voiceEventListenerServiceClient
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "EventData", Namespace = "http://schemas.datacontract.org/2004/07/VoiceLibrary")]
    [System.SerializableAttribute()]
    public class EventData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CallIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CallTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CalledDeviceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CauseField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConnectionHandleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MonitorHandleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrigCalledDeviceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrigPhoneNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrigUCIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] PartiesInConferenceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string QueueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UCIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UUIField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CallID
        {
            get
            {
                return this.CallIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CallIDField, value) != true))
                {
                    this.CallIDField = value;
                    this.RaisePropertyChanged("CallID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CallType
        {
            get
            {
                return this.CallTypeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CallTypeField, value) != true))
                {
                    this.CallTypeField = value;
                    this.RaisePropertyChanged("CallType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CalledDevice
        {
            get
            {
                return this.CalledDeviceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CalledDeviceField, value) != true))
                {
                    this.CalledDeviceField = value;
                    this.RaisePropertyChanged("CalledDevice");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Cause
        {
            get
            {
                return this.CauseField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CauseField, value) != true))
                {
                    this.CauseField = value;
                    this.RaisePropertyChanged("Cause");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConnectionHandle
        {
            get
            {
                return this.ConnectionHandleField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ConnectionHandleField, value) != true))
                {
                    this.ConnectionHandleField = value;
                    this.RaisePropertyChanged("ConnectionHandle");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Device
        {
            get
            {
                return this.DeviceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DeviceField, value) != true))
                {
                    this.DeviceField = value;
                    this.RaisePropertyChanged("Device");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MonitorHandle
        {
            get
            {
                return this.MonitorHandleField;
            }
            set
            {
                if ((object.ReferenceEquals(this.MonitorHandleField, value) != true))
                {
                    this.MonitorHandleField = value;
                    this.RaisePropertyChanged("MonitorHandle");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrigCalledDevice
        {
            get
            {
                return this.OrigCalledDeviceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.OrigCalledDeviceField, value) != true))
                {
                    this.OrigCalledDeviceField = value;
                    this.RaisePropertyChanged("OrigCalledDevice");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrigPhoneNumber
        {
            get
            {
                return this.OrigPhoneNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.OrigPhoneNumberField, value) != true))
                {
                    this.OrigPhoneNumberField = value;
                    this.RaisePropertyChanged("OrigPhoneNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrigUCID
        {
            get
            {
                return this.OrigUCIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.OrigUCIDField, value) != true))
                {
                    this.OrigUCIDField = value;
                    this.RaisePropertyChanged("OrigUCID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] PartiesInConference
        {
            get
            {
                return this.PartiesInConferenceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PartiesInConferenceField, value) != true))
                {
                    this.PartiesInConferenceField = value;
                    this.RaisePropertyChanged("PartiesInConference");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneNumber
        {
            get
            {
                return this.PhoneNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PhoneNumberField, value) != true))
                {
                    this.PhoneNumberField = value;
                    this.RaisePropertyChanged("PhoneNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Queue
        {
            get
            {
                return this.QueueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.QueueField, value) != true))
                {
                    this.QueueField = value;
                    this.RaisePropertyChanged("Queue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UCID
        {
            get
            {
                return this.UCIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UCIDField, value) != true))
                {
                    this.UCIDField = value;
                    this.RaisePropertyChanged("UCID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UUI
        {
            get
            {
                return this.UUIField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UUIField, value) != true))
                {
                    this.UUIField = value;
                    this.RaisePropertyChanged("UUI");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "AgentLogin", Namespace = "http://schemas.datacontract.org/2004/07/VoiceLibrary")]
    [System.SerializableAttribute()]
    public class AgentLogin : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AESLinkField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AESPasswordField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AESUserField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AgentIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CMIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StationIDField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AESLink
        {
            get
            {
                return this.AESLinkField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AESLinkField, value) != true))
                {
                    this.AESLinkField = value;
                    this.RaisePropertyChanged("AESLink");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AESPassword
        {
            get
            {
                return this.AESPasswordField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AESPasswordField, value) != true))
                {
                    this.AESPasswordField = value;
                    this.RaisePropertyChanged("AESPassword");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AESUser
        {
            get
            {
                return this.AESUserField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AESUserField, value) != true))
                {
                    this.AESUserField = value;
                    this.RaisePropertyChanged("AESUser");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AgentID
        {
            get
            {
                return this.AgentIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AgentIDField, value) != true))
                {
                    this.AgentIDField = value;
                    this.RaisePropertyChanged("AgentID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CMID
        {
            get
            {
                return this.CMIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CMIDField, value) != true))
                {
                    this.CMIDField = value;
                    this.RaisePropertyChanged("CMID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StationID
        {
            get
            {
                return this.StationIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.StationIDField, value) != true))
                {
                    this.StationIDField = value;
                    this.RaisePropertyChanged("StationID");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class VoiceEventListenerServiceClient : System.ServiceModel.ClientBase<VoiceLibrary.voiceEventListenerServiceClient.IVoiceEventListenerService>, VoiceLibrary.voiceEventListenerServiceClient.IVoiceEventListenerService
    {

        public VoiceEventListenerServiceClient()
        {
        }

        public VoiceEventListenerServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public VoiceEventListenerServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public VoiceEventListenerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public VoiceEventListenerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public void EventManager_TSEvent(string eventName, object[] eventData, string cmid)
        {
            base.Channel.EventManager_TSEvent(eventName, eventData, cmid);
        }

        public void EventManager_OnCallLineEvent(string lineID, EventType type, VoiceLibrary.voiceEventListenerServiceClient.EventData data, string cmid)
        {
            base.Channel.EventManager_OnCallLineEvent(lineID, type, data, cmid);
        }

        public void EventManager_OnAgentEvent(EventType type, object[] eventData, string cmid)
        {
            base.Channel.EventManager_OnAgentEvent(type, eventData, cmid);
        }

        public VoiceLibrary.voiceEventListenerServiceClient.AgentLogin[] GetAgentLogins()
        {
            return base.Channel.GetAgentLogins();
        }
        public void ReloadAgentLogins()
        {
            base.Channel.ReloadAgentLogins();
        }

        public bool IsAgentSessionAvailable(string agentid, string stationid)
        {
            return base.Channel.IsAgentSessionAvailable(agentid, stationid);
        }
    }
}

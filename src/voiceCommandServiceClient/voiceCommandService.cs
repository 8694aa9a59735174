using log4net;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace VoiceLibrary.voiceCommandServiceClient
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "AgentStatusModel", Namespace = "http://schemas.datacontract.org/2004/07/VoiceLibrary")]
    [System.SerializableAttribute()]
    public class AgentStatusModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AgentIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AgentStatusField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ReasonCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ReturnCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TalkStatusField;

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
        public string AgentStatus
        {
            get
            {
                return this.AgentStatusField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AgentStatusField, value) != true))
                {
                    this.AgentStatusField = value;
                    this.RaisePropertyChanged("AgentStatus");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceID
        {
            get
            {
                return this.DeviceIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DeviceIDField, value) != true))
                {
                    this.DeviceIDField = value;
                    this.RaisePropertyChanged("DeviceID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReasonCode
        {
            get
            {
                return this.ReasonCodeField;
            }
            set
            {
                if ((this.ReasonCodeField.Equals(value) != true))
                {
                    this.ReasonCodeField = value;
                    this.RaisePropertyChanged("ReasonCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReturnCode
        {
            get
            {
                return this.ReturnCodeField;
            }
            set
            {
                if ((this.ReturnCodeField.Equals(value) != true))
                {
                    this.ReturnCodeField = value;
                    this.RaisePropertyChanged("ReturnCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TalkStatus
        {
            get
            {
                return this.TalkStatusField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TalkStatusField, value) != true))
                {
                    this.TalkStatusField = value;
                    this.RaisePropertyChanged("TalkStatus");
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
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueueStatusModel", Namespace = "http://schemas.datacontract.org/2004/07/VoiceLibrary")]
    [System.SerializableAttribute()]
    public class QueueStatusModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AvailableAgentCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CIQField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string QueueIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int StaffedAgentCountField;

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
        public int AvailableAgentCount
        {
            get
            {
                return this.AvailableAgentCountField;
            }
            set
            {
                if ((this.AvailableAgentCountField.Equals(value) != true))
                {
                    this.AvailableAgentCountField = value;
                    this.RaisePropertyChanged("AvailableAgentCount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CIQ
        {
            get
            {
                return this.CIQField;
            }
            set
            {
                if ((this.CIQField.Equals(value) != true))
                {
                    this.CIQField = value;
                    this.RaisePropertyChanged("CIQ");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string QueueID
        {
            get
            {
                return this.QueueIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.QueueIDField, value) != true))
                {
                    this.QueueIDField = value;
                    this.RaisePropertyChanged("QueueID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StaffedAgentCount
        {
            get
            {
                return this.StaffedAgentCountField;
            }
            set
            {
                if ((this.StaffedAgentCountField.Equals(value) != true))
                {
                    this.StaffedAgentCountField = value;
                    this.RaisePropertyChanged("StaffedAgentCount");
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
    public class VoiceCommandServiceClient : System.ServiceModel.ClientBase<VoiceLibrary.voiceCommandServiceClient.IVoiceCommandService>, VoiceLibrary.voiceCommandServiceClient.IVoiceCommandService
    {

        public VoiceCommandServiceClient()
        {
        }

        public VoiceCommandServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public VoiceCommandServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public VoiceCommandServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public VoiceCommandServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string CreateInstance()
        {
            return base.Channel.CreateInstance();
        }

        public int Answer(string cmid, string lineID)
        {
            return base.Channel.Answer(cmid, lineID);
        }

        public int Hold(string cmid, string lineID)
        {
            return base.Channel.Hold(cmid, lineID);
        }

        public int HoldReconnet(string cmid, string lineID)
        {
            return base.Channel.HoldReconnet(cmid, lineID);
        }

        public int Disconnect(string cmid, string lineID)
        {
            return base.Channel.Disconnect(cmid, lineID);
        }

        public int DisconnetStation(string cmid, string lineID)
        {
            return base.Channel.DisconnetStation(cmid, lineID);
        }

        public int DisconnetStationWithUUI(string cmid, string lineID, string uui)
        {
            return base.Channel.DisconnetStationWithUUI(cmid, lineID, uui);
        }

        public int DisconnetCall(string cmid, string connectionHandle, string uui)
        {
            return base.Channel.DisconnetCall(cmid, connectionHandle, uui);
        }

        public int TransferInit(string cmid, string lineID, string Dest, string uui)
        {
            return base.Channel.TransferInit(cmid, lineID, Dest, uui);
        }

        public int TransferBlind(string cmid, string lineID, string Dest, string uui)
        {
            return base.Channel.TransferBlind(cmid, lineID, Dest, uui);
        }

        public int TransferCancel(string cmid, string lineID)
        {
            return base.Channel.TransferCancel(cmid, lineID);
        }

        public int TransferComplete(string cmid, string lineID)
        {
            return base.Channel.TransferComplete(cmid, lineID);
        }

        public int ConferenceInit(string cmid, string lineID, string Dest, string uui)
        {
            return base.Channel.ConferenceInit(cmid, lineID, Dest, uui);
        }

        public int ConferenceCancel(string cmid, string lineID)
        {
            return base.Channel.ConferenceCancel(cmid, lineID);
        }

        public int ConferenceComplete(string cmid, string lineID)
        {
            return base.Channel.ConferenceComplete(cmid, lineID);
        }

        public int ConferenceBlind(string cmid, string lineID, string dest)
        {
            return base.Channel.ConferenceBlind(cmid, lineID, dest);
        }

        public int ConferenceBlindWithUUI(string cmid, string lineID, string dest, string uui)
        {
            return base.Channel.ConferenceBlindWithUUI(cmid, lineID, dest, uui);
        }

        public int SecurityLogin(string cmid, string user, string pwd, string link)
        {
            return base.Channel.SecurityLogin(cmid, user, pwd, link);
        }

        public int MonitorStation(string cmid, string station)
        {
            return base.Channel.MonitorStation(cmid, station);
        }

        public int MonitorTrunk(string cmid, string trunk)
        {
            return base.Channel.MonitorTrunk(cmid, trunk);
        }

        public int MonitorAgent(string cmid, string agent)
        {
            return base.Channel.MonitorAgent(cmid, agent);
        }

        public int MonitorQueue(string cmid, string queue)
        {
            return base.Channel.MonitorQueue(cmid, queue);
        }

        public int MonitorVDN(string cmid, string vdn)
        {
            return base.Channel.MonitorVDN(cmid, vdn);
        }

        public int MonitorAnnouncement(string cmid, string announcement)
        {
            return base.Channel.MonitorAnnouncement(cmid, announcement);
        }

        public int SecurityLogout(string cmid, string link)
        {
            return base.Channel.SecurityLogout(cmid, link);
        }

        public int UnMonitorStation(string cmid, int handle)
        {
            return base.Channel.UnMonitorStation(cmid, handle);
        }

        public int AgentLogin(string cmid, string agentID, string password, string device, string queue)
        {
            return base.Channel.AgentLogin(cmid, agentID, password, device, queue);
        }

        public int AgentLogout(string cmid, string agentID, string device, string queue, int reasonCode)
        {
            return base.Channel.AgentLogout(cmid, agentID, device, queue, reasonCode);
        }

        public int MakeCall(string cmid, string number, string from, string uui)
        {
            return base.Channel.MakeCall(cmid, number, from, uui);
        }

        public string GetAgentID(string cmid, string deviceID)
        {
            return base.Channel.GetAgentID(cmid, deviceID);
        }

        public string GetLineState(string cmid, string lineID)
        {
            return base.Channel.GetLineState(cmid, lineID);
        }

        public int GetNumberOfStaffedAgents(string cmid, string skillID)
        {
            return base.Channel.GetNumberOfStaffedAgents(cmid, skillID);
        }

        public bool IsAgentIdle(string cmid, string agentID, string devID)
        {
            return base.Channel.IsAgentIdle(cmid, agentID, devID);
        }

        public int ChangeStateToAUX(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            return base.Channel.ChangeStateToAUX(cmid, agentID, devID, queue, reasonCode);
        }

        public int ChangeStateToAutoIn(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            return base.Channel.ChangeStateToAutoIn(cmid, agentID, devID, queue, reasonCode);
        }

        public int ChangeStateToManualIn(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            return base.Channel.ChangeStateToManualIn(cmid, agentID, devID, queue, reasonCode);
        }

        public int ChangeStateToACW(string cmid, string agentID, string devID, string queue, int reasonCode)
        {
            return base.Channel.ChangeStateToACW(cmid, agentID, devID, queue, reasonCode);
        }

        public string GetAgentState(string cmid, string agentID, string devID, string queue)
        {
            return base.Channel.GetAgentState(cmid, agentID, devID, queue);
        }

        public VoiceLibrary.voiceCommandServiceClient.AgentStatusModel GetAgentStateFull(string cmid, string agentID, string devID, string queue)
        {
            return base.Channel.GetAgentStateFull(cmid, agentID, devID, queue);
        }

        public string GetDeviceID(string cmid, string agentID)
        {
            return base.Channel.GetDeviceID(cmid, agentID);
        }

        public VoiceLibrary.voiceCommandServiceClient.QueueStatusModel GetQueueStatus(string cmid, string queueID)
        {
            return base.Channel.GetQueueStatus(cmid, queueID);
        }

        public string GetDeviceName(string cmid, string deviceID)
        {
            return base.Channel.GetDeviceName(cmid, deviceID);
        }
        public void SnapShotDevice(string cmid, string deviceNum, ref int callCount, ref object connections, ref object connectionData)
        {
            base.Channel.SnapShotDevice(cmid, deviceNum, ref callCount, ref connections, ref connectionData);
        }

        public int SendDTMF(string cmid, string lineID, string dtmf)
        {
            return base.Channel.SendDTMF(cmid, lineID, dtmf);
        }
        public string SendCommand(string cmid, string command, string jsonData)
        {
            return base.Channel.SendCommand(cmid, command, jsonData);
        }
        public int DeflectCall(string cmid, string lineID, string number)
        {
            return base.Channel.DeflectCall(cmid, lineID, number);
        }
        public int SingleStepConference(string cmid, string lineID, string number, bool active)
        {
            return base.Channel.SingleStepConference(cmid, lineID, number, active);
        }
        public int[] SelectiveListeningHold(string cmid, string lineID, string muteConnectionHandle, string[] muteToConnectionHandles)
        {
            return base.Channel.SelectiveListeningHold(cmid, lineID, muteConnectionHandle, muteToConnectionHandles);
        }
        public int[] SelectiveListeningReconnect(string cmid, string lineID, string muteConnectionHandle, string[] muteToConnectionHandles)
        {
            return base.Channel.SelectiveListeningReconnect(cmid, lineID, muteConnectionHandle, muteToConnectionHandles);
        }
    }
}

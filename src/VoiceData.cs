/*
 * Plain data holders for status reports. One holds a queue's identifier and three counts; the
 * other holds an agent's identifier, a device, two status strings and two integer codes. Every
 * property reads or writes its backing field with no checks, so null, empty or negative values are
 * stored as given.
 */
namespace VoiceLibrary
{
    public class QueueStatusModel
    {
        string queueID;

        public string QueueID
        {
            get { return queueID; }
            set { queueID = value; }
        }

        /// <summary>
        /// Like the other int fields, CIQ is 0 until it is set, so a 0 here can't tell an unset
        /// count from a real zero.
        /// </summary>
        int cIQ;

        public int CIQ
        {
            get { return cIQ; }
            set { cIQ = value; }
        }

        int staffedAgentCount;

        public int StaffedAgentCount
        {
            get { return staffedAgentCount; }
            set { staffedAgentCount = value; }
        }

        int availableAgentCount;

        public int AvailableAgentCount
        {
            get { return availableAgentCount; }
            set { availableAgentCount = value; }
        }
        
    }

    public class AgentStatusModel
    {
        string agentID;

        public string AgentID
        {
            get { return agentID; }
            set { agentID = value; }
        }

        string deviceID;

        public string DeviceID
        {
            get { return deviceID; }
            set { deviceID = value; }
        }

        string agentStatus;

        public string AgentStatus
        {
            get { return agentStatus; }
            set { agentStatus = value; }
        }

        string talkStatus;

        public string TalkStatus
        {
            get { return talkStatus; }
            set { talkStatus = value; }
        }

        /// <summary>
        /// ReasonCode and ReturnCode both start at 0 and are never checked, so any int value is
        /// stored.
        /// </summary>
        int reasonCode;

        public int ReasonCode
        {
            get { return reasonCode; }
            set { reasonCode = value; }
        }

        int returnCode;

        public int ReturnCode
        {
            get { return returnCode; }
            set { returnCode = value; }
        }
    }
}

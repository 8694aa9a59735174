using log4net;
using System;

namespace VoiceLibrary
{
    /// <summary>
    /// Plain holder for one received socket event; every property passes straight through to its
    /// field with no checks, so any value including null is kept. TsEventType and TsEventData are
    /// meaningful only for telephony-server events and stay at their defaults otherwise.
    /// EventDataArray is an untyped Array, so readers must know the element type.
    /// </summary>
    public class VpWebSockEvent
    {
        #region VP_EventType 이벤트
        /// <summary>
        /// VP_EventType 이벤트
        /// </summary>
        private VpWebSockEventType _EventType;
        #endregion

        #region VP_Data 이벤트영역
        /// <summary>
        /// VP_Data 이벤트영역
        /// </summary>
        private Array _EventDataArray;
        #endregion

        #region EventType - TServerEvent에 서만 쓰임
        /// <summary>
        /// EventType - TServerEvent에 서만 쓰임
        /// </summary>
        private EventType _TsEventType;
        #endregion

        #region EventData - TServerEvent에 서만 쓰임
        /// <summary>
        /// EventData - TServerEvent에 서만 쓰임
        /// </summary>
        private EventData _TsEventData;
        #endregion

        /// <summary>
        /// VP_EventType
        /// </summary>
        public VpWebSockEventType EventType { get => _EventType; set => _EventType = value; }
        /// <summary>
        /// VP_Data
        /// </summary>
        public Array EventDataArray { get => _EventDataArray; set => _EventDataArray = value; }
        /// <summary>
        /// EventType
        /// </summary>
        public EventType TsEventType { get => _TsEventType; set => _TsEventType = value; }
        /// <summary>
        /// EventData
        /// </summary>
        public EventData TsEventData { get => _TsEventData; set => _TsEventData = value; }
    }

}

/*
 * Handles a call line while a call is offered but not yet answered, so only incoming, disconnect,
 * answer and deflect are handled here. Raw event arrays come in through the overrides. Their
 * values are pulled out by key with Utils.GetEventDataValue and passed on to the VoiceEventManager
 * given to the constructor. Answer and deflect go to the TServerManager using the line's
 * ConnectionHandle, and its integer result comes back unchanged.
 */
using System;
using System.Collections.Generic;

namespace VoiceLibrary
{
    //when callline is incoming state, it only able to make limited function, such answer and deflect function
    internal class CallLineIncomingState : ICallLineState
    {
        private Logger.Logger log = new Logger.Logger(typeof(CallLineIncomingState));
        public CallLineIncomingState(string connectionHandle, string lineID, VoiceEventManager vem, TServerManager tsm)
            : base(connectionHandle, lineID, vem, tsm)
        {
            log.Debug("CallLineIncomingState()");
        }

        /// <summary>
        /// Copies twelve keyed values from the raw array into a new EventData and raises it as
        /// IncomingCall for this line. PhoneNumber is read from the "CallingDevice" key and
        /// OrigPhoneNumber from "OrigCallingDevice".
        /// </summary>
        public override void OnIncomingCall(Array EventData)
        {
            log.Debug("OnIncomingCall()");
            VoiceLibrary.EventData data = new VoiceLibrary.EventData();
            data.MonitorHandle = Utils.GetEventDataValue(EventData, "MonitorHandle");
            data.PhoneNumber = Utils.GetEventDataValue(EventData, "CallingDevice");
            data.UCID = Utils.GetEventDataValue(EventData, "UCID");
            data.UUI = Utils.GetEventDataValue(EventData, "UUI");
            data.CallType= Utils.GetEventDataValue(EventData, "CallType");
            data.CalledDevice = Utils.GetEventDataValue(EventData, "CalledDevice");
            data.OrigPhoneNumber = Utils.GetEventDataValue(EventData, "OrigCallingDevice");
            data.OrigUCID = Utils.GetEventDataValue(EventData, "OrigUCID");
            data.OrigCalledDevice = Utils.GetEventDataValue(EventData, "OrigCalledDevice");
            data.CallID = Utils.GetEventDataValue(EventData, "CallID");
            data.ConnectionHandle = Utils.GetEventDataValue(EventData, "ConnectionHandle");
            data.Queue= Utils.GetEventDataValue(EventData, "Queue");
            
            // VoiceEventManager.OnIncomingCall has no try/catch, so an exception thrown by a
            // subscriber comes back up through this method.
            voiceEventManager.OnIncomingCall(LineID, data);
        }

        public override void OnDisconnect(Array EventData)
        {
            log.Debug("OnDisconnect()");
            //while in incoming call, other party maybe disconnected the call
            voiceEventManager.OnDisconnected(LineID, EventData);
        }

        /// <summary>
        /// Uses the connection handle the state was built with, so it answers the call this state
        /// was created for.
        /// </summary>
        public override int AnswerCall()
        {
            log.Debug("AnswerCall()");
            return manager.AnswerCall(ConnectionHandle);
        }
        /// <summary>
        /// The target number is passed through as given, with no check here for null or empty.
        /// </summary>
        public override int DeflectCall(string number)
        {
            log.Debug("DeflectCall()");
            return manager.DeflectCall(ConnectionHandle, number);
        }

    }
}

/*
 * Base for the per-state call line objects. It holds the connection handle, line ID, voice event
 * manager and server manager given at construction, and defines one virtual method per incoming
 * server event and one per outgoing call command. Event handlers do nothing by default, except
 * OnDisconnect, which every concrete state must implement, and OnTransferAsDiconnect, which treats
 * a transfer as a disconnect. Command methods return -10 unless a state overrides them, so a
 * command sent to a state that does not support it gets that value back instead of reaching the
 * server manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VoiceLibrary
{
    abstract class ICallLineState
    {
        private string connectionHandle;
        public string ConnectionHandle
        {
            get { return connectionHandle; }
            set { connectionHandle = value; }
        }

        private VoiceEventManager eventManager;
        public VoiceEventManager voiceEventManager
        {
            get { return eventManager; }
            set { eventManager = value; }
        }

        /// <summary>
        /// Public field rather than a property; subclasses call the server manager through it to
        /// issue commands such as disconnect, hold reconnect and conference complete.
        /// </summary>
        public TServerManager manager;

        private string lineID;
        public string LineID
        {
            get { return lineID; }
            set { lineID = value; }
        }

        /// <summary>
        /// Stores the two collaborators and then the handle and line ID exactly as passed;
        /// subclasses read them back through these members.
        /// </summary>
        public ICallLineState(string connectionHandle, string lineID, VoiceEventManager vem, TServerManager tsm)
        {
            voiceEventManager = vem;
            manager = tsm;
            this.ConnectionHandle = connectionHandle;
            this.LineID = lineID;


        }

        public virtual void OnIncomingCall(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnConnect(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnHold(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnHoldReconnect(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnConferenceHoldReconnect(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnRemoteConnectBlindConference(Array EventData)
        {
            //Nothing to do
        }

        /// <summary>
        /// Abstract, so each concrete state has to decide how a disconnect is reported.
        /// </summary>
        public abstract void OnDisconnect(Array EventData);

         public virtual void OnTransferAsDiconnect(Array EventData)
        {
            // A transfer that ends this line is handled by whatever OnDisconnect the concrete
            // state defines, unless a state overrides this method.
            OnDisconnect(EventData);
        }

         /// <summary>
         /// Unlike the transfer case, a conference that ends the line does nothing by default; a
         /// state must override this to report it.
         /// </summary>
         public virtual void OnConferenceAsDiconnect(Array eventData) 
         { 

         }

        public virtual void OnRemoteConference(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnRemoteConferencedMe(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnTransfer(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnCallInitiated(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnOriginated(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnRinging(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnConferencePartyDropped(Array EventData)
        {
            //Nothing to do
        }

        public virtual void OnConferenceHoldPartyDropped(Array EventData)
        {
            //Nothing to do
        }

        /// <summary>
        /// External commands from TMAC
        /// </summary>
        public virtual int AnswerCall()
        {
            return -10;
        }

        public virtual int HoldCall()
        {
            return -10;
        }

        public virtual int HoldReconnectCall()
        {
            return -10;
        }

        public virtual int DisconnetCall()
        {
            return -10;
        }

        public virtual int DisconnetStation()
        {
            // Dropping the station falls back to the state's DisconnetCall, so a state that
            // overrides only DisconnetCall also handles this command.
            return this.DisconnetCall();
        }

        public virtual int DisconnetStationWithUUI(string uui)
        {
            // The uui argument is not used here; the call is dropped as in DisconnetCall.
            return this.DisconnetCall();
        }

        public virtual int TransferInit(String Dest, string uui)
        {
            return -10;
        }

        public virtual int TransferCancel()
        {
            return -10;
        }

        public virtual int TransferComplete()
        {
            return -10;
        }

        public virtual int TransferBlind(String Dest, string uui)
        {
            return -10;
        }

        public virtual int ConferenceInit(String Dest, string uui)
        {
            return -10;
        }

        public virtual int ConferenceCancel()
        {
            return -10;
        }

        public virtual int ConferenceComplete()
        {
            return -10;
        }

        public virtual int ConferenceBlind(String Dest)
        {
            return -10;
        }

        public virtual int ConferenceBlind(String Dest, string uui)
        {
            return -10;
        }

        public virtual int SendDTMF(string dtmf)
        {
            return -10;
        }

        public virtual int DeflectCall(string number)
        {
            return -10;
        }

        public virtual int SingleStepConference(String number, bool active)
        {
            return -10;
        }

        public virtual List<int> SelectiveListeningHold(string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            // Selective listening returns null, not a list of results, in states that do not
            // override it.
            return null;
        }

         public virtual List<int> SelectiveListeningReconnect(string muteConnectionHandle, List<string> muteToConnectionHandles)
        {
            return null;
        }

    }






}

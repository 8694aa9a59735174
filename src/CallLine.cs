/*
 * Holds one call line's identity and its current state object: a connection handle, a line ID, an
 * ICallLineState that can be swapped through its setter, and a flag for whether the incoming event
 * was handled.
 */
using System;

namespace VoiceLibrary
{
    internal class CallLine
    {

        private string lineID;
        public string LineID
        {
            get { return lineID; }
            set { lineID = value; }
        }

        private string connectionHandle;
        public string ConnectionHandle
        {
            get { return connectionHandle; }
            set { connectionHandle = value; }
        }


        private ICallLineState state;
        public ICallLineState State
        {
            get { return state; }
            set { state = value; }
        }

        private bool incomingEventExecuted = false;
        public bool IncomingEventExecuted
        {
            get { return incomingEventExecuted; }
            set { incomingEventExecuted = value; }
        }

        /// <summary>
        /// When newLineID is false, LineID stays null until a caller assigns it.
        /// </summary>
        public CallLine(String connectionHandle, bool newLineID)
        {
            this.ConnectionHandle = connectionHandle;
            if (newLineID)
                this.LineID = Utils.GenerateLineID();
        }
    }
}

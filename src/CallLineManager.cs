/*
 * Keeps a process-wide table of call lines keyed by connection handle, and every read and write of
 * the table is done under one lock. Lines are added once per trimmed handle, looked up by handle
 * or by line ID, and removed by handle. Failures inside these methods are logged and turned into a
 * null or fallback return instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logger;

namespace VoiceLibrary
{
    /// <summary>
    /// This class is used to maintail a list of CallLine objects.  Each CallLine represents a voice call in the TAPI.
    /// </summary>
    class CallLineManager
    {
        private static CallLineManager instance;
        private static readonly object instanceLock = new Object();
        private Logger.Logger log;
        private object lineLock;
        private Dictionary<string, CallLine> callLines;
        public Dictionary<string, CallLine> CallLines
        {
            get { return callLines; }
            set { callLines = value; }
        }

        /// <summary>
        /// Creates the shared instance on the first call; the null check runs under instanceLock,
        /// so two threads cannot each create one.
        /// </summary>
        public static CallLineManager GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new CallLineManager();
                }
            }
            return instance;
        }

        /// <summary>
        /// Returns a new manager that is not stored as the shared instance, so its table is
        /// independent of the one GetInstance returns.
        /// </summary>
        public static CallLineManager CreateInstance()
        {
            return new CallLineManager();
        }

        /// <summary>
        /// Does the same lazy creation as GetInstance without returning the instance, so calling it
        /// before or after GetInstance yields the same shared object.
        /// </summary>
        public static void Initalize()
        {
            
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new CallLineManager();
                }
            }

        }


        private CallLineManager()
        {
            CallLines = new Dictionary<string, CallLine>();
            lineLock = new Object();
            log = new Logger.Logger(typeof(CallLineManager));
        }


        /// <summary>
        /// Returns the line already stored under the trimmed handle if there is one and discards
        /// the passed line; otherwise stores and returns the passed line. Example: adding line A
        /// under " 42 " and then line B under "42" returns A both times. A null handle makes Trim
        /// throw, the error is logged and the passed line is returned without being stored.
        /// </summary>
        public CallLine AddCallLine(string connectionHandle, CallLine line)
        {

            log.Debug("AddCallLine():" + connectionHandle);
            CallLine cl = null;
            try
            {
                lock (lineLock)
                {
                    if (CallLines.Keys.Contains(connectionHandle.Trim()))
                    {
                        CallLines.TryGetValue(connectionHandle.Trim(), out cl);
                    }
                    else
                        CallLines.Add(connectionHandle.Trim(), line);
                    }
                }
            catch (Exception e)
            {
                log.Error("", e);
            }
            if (cl != null)
                return cl;
            else
                return line;

        }

        public CallLine GetCallLine(string connectionHandle)
        {
            log.Debug("GetCallLine():" + connectionHandle);
            try
            {
                CallLine cl = null;
                lock (lineLock)
                {
                    // Looks up the handle exactly as given and leaves cl null when no line is
                    // stored under it.
                    CallLines.TryGetValue(connectionHandle, out cl);
                }

                return cl;
            }
            catch (Exception e)
            {
                log.Error("", e);
                return null;
            }
        }

        public CallLine RemoveLine(string connectionHandle)
        {
            log.Debug("RemoveLine():" + connectionHandle);

            CallLine removedCallLine = null;
            try
            {
                lock (lineLock)
                {
                    if (CallLines.Keys.Contains(connectionHandle.Trim()))
                    {
                        CallLines.TryGetValue(connectionHandle.Trim(), out removedCallLine);
                        CallLines.Remove(connectionHandle.Trim());
                    }
                  
                }


            }
            catch (Exception e)
            {
                log.Error("", e);
            }
            return removedCallLine;
        }

        public CallLine GetCallLineUsingLineID(String lineID)
        {
            CallLine returnCallLine;
            log.Debug("GetCallLineUsingLineID():" + lineID);
            try
            {
             
                lock (lineLock)
                {
                    // First throws when no line has this ID, and the catch turns that into null;
                    // if several lines share the ID, the first one the dictionary enumerates is
                    // returned.
                    returnCallLine = CallLines.First(x => x.Value.LineID == lineID).Value;

                }

                return returnCallLine;
            }
            catch(Exception e)
            {
                log.Error("", e);
                return null;
            }

           


        }

    }

}

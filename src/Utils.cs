/*
 * Provides static helpers that read values out of the two-column key/value arrays carried by
 * server events, create unique line IDs and, when configuration enables it, log the socket
 * connections a process holds. Socket logging runs on its own thread and reads protocol and port
 * lists from app settings. For each protocol and port it runs netstat through cmd and parses the
 * output into SocketConnectionData records. Errors in the parsing and socket helpers are logged
 * and turned into an empty, partial or null result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logger;
using System.Collections;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Globalization;

namespace VoiceLibrary
{
    public class Utils
    {

        private static Logger.Logger log = new Logger.Logger(typeof(Utils));
      
       

        /// <summary>
        /// Collects every value whose key matches, in array order, and skips matches whose value is
        /// null. EventData is read as rows of [key, value], so Length / 2 is the row count: a 3 by
        /// 2 array has Length 6 and rows 0 to 2. Keys are compared lowercased, and only the
        /// searched key is trimmed.
        /// </summary>
        public static ArrayList GetEventDataValues(Array EventData, string key)
        {
            ArrayList alReturn = new ArrayList();

            try {
                for (int i = 0; i < EventData.Length / 2; i++)                {
                    if (EventData.GetValue(i, 0).ToString().ToLower() == key.ToLower().Trim()) {
                        if (EventData.GetValue(i, 1) != null)
                            alReturn.Add(EventData.GetValue(i, 1).ToString());
                    }
                } 
            } catch (Exception exc) {
                // A failure partway through, such as a null key cell, keeps the values collected
                // so far.
                log.Error("", exc);
            }
            return alReturn;
        }

        /// <summary>
        /// Returns the value of the first row whose key matches, using the same row count and
        /// comparison as GetEventDataValues, or null when no row matches.
        /// </summary>
        public static string GetEventDataValue(Array EventData, string key)
        {
            string strReturn = null;
            try {
                for (int i = 0; i < EventData.Length / 2; i++) {
                    if (EventData.GetValue(i, 0).ToString().ToLower() == key.ToLower().Trim()) {
                        // A matching row with a null value makes ToString throw; the catch logs it
                        // and null is returned.
                        strReturn = EventData.GetValue(i, 1).ToString();
                        break;
                    }
                } 
            } catch (Exception exc) {
                log.Error("", exc);
            }
            return strReturn;
        }

        public static string GenerateLineID()
        {
            // Each call yields a new GUID in its default hyphenated string form.
            return Guid.NewGuid().ToString();
        }

      
        public static void PrintSocketData(string procId)
        {

            
            // The work runs on a new thread, so PrintSocketData returns at once and its exceptions
            // are logged there instead of reaching the caller.
            Thread t = new Thread(() => { 
                try
                {
                    
                    

                    // Nothing is logged unless the PrintSocketData app setting is exactly "1".
                    if (System.Configuration.ConfigurationManager.AppSettings["PrintSocketData"] == "1")
                    {
                    
                        if (string.IsNullOrWhiteSpace(procId))
                            procId = Process.GetCurrentProcess().Id.ToString();

                        log.Debug("PrintSocketData:" + procId);

                        // Both settings are comma-separated with empty entries dropped, and every
                        // protocol is paired with every port, so "TCP,UDP" and "5073,5060" give
                        // four GetSocketData calls. A missing setting makes Split throw, which the
                        // catch below logs.
                        string[] protocols = System.Configuration.ConfigurationManager.AppSettings["SocketProtocols"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        string[] ports = System.Configuration.ConfigurationManager.AppSettings["SocketPorts"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (string protocol in protocols)
                        {
                            foreach (string port in ports)
                            {
                                List<SocketConnectionData> socketData = GetSocketData(procId, protocol, port);
                                if (socketData != null)
                                {
                                    foreach (SocketConnectionData scd in socketData)
                                    {
                                        log.Debug( protocol +  " SOCKET:" + scd.ProcessID + "," + scd.ProcessName + "," + scd.ProcessArgs + "," + scd.LocalIP + "," + scd.LocalPort + "," + scd.DestinationIP + "," + scd.DestinationPort + "," + scd.Status);
                                    }
                                }

                            }
                        }


                    }




                }
                catch (Exception e)
                {
                    log.Error("Exception in PrintSocketData", e);
                }

            });
           t.Start();
            
        }

        class SocketConnectionData
        {

            string processID;

            public string ProcessID
            {
                get { return processID; }
                set { processID = value; }
            }
            string processName;

            public string ProcessName
            {
                get { return processName; }
                set { processName = value; }
            }
            string processArgs;

            public string ProcessArgs
            {
                get { return processArgs; }
                set { processArgs = value; }
            }
            string localIP;

            public string LocalIP
            {
                get { return localIP; }
                set { localIP = value; }
            }
            string localPort;

            public string LocalPort
            {
                get { return localPort; }
                set { localPort = value; }
            }
            string destinationIP;

            public string DestinationIP
            {
                get { return destinationIP; }
                set { destinationIP = value; }
            }
            string destinationPort;

            public string DestinationPort
            {
                get { return destinationPort; }
                set { destinationPort = value; }
            }
            string status;

            public string Status
            {
                get { return status; }
                set { status = value; }
            }




        }


        /// <summary>
        /// Returns the connections of one process for one protocol whose remote address ends in the
        /// given port, or null when the process ID is not numeric or the command fails.
        /// </summary>
        static List<SocketConnectionData> GetSocketData(string process, string protocol, string destinationPort)
        {
            List<SocketConnectionData> socketInfoList = new List<SocketConnectionData>();
            try
            {

                using (Process p = new Process())
                {
                
                

                if (String.IsNullOrWhiteSpace(process))
                {
                    try
                    {
                        // A blank process falls back to the current process ID; if that lookup
                        // fails, process stays blank and the digit check below returns null.
                        process = Process.GetCurrentProcess().Id.ToString();
                    }
                    catch (Exception e) { }
                }

                int processNumber;
                // NumberStyles.None accepts digits only, with no sign, spaces or separators, so
                // only a plain number is appended to the command line.
                if (!int.TryParse(process, NumberStyles.None, CultureInfo.InvariantCulture, out processNumber))
                {
                    return null;
                }

                
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = "cmd",
                    Arguments = "/c netstat -ano|findstr " + process,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };

                p.StartInfo = startInfo;

                bool blnSTarted = p.Start();

                StreamReader myStreamReaderOut = p.StandardOutput;
                StreamReader myStreamReaderErr = p.StandardError;

                // Both streams are read to the end before WaitForExit, so the child process cannot
                // block on a full output pipe while this thread waits for it to exit.
                string strOut = myStreamReaderOut.ReadToEnd() + myStreamReaderErr.ReadToEnd();
                p.WaitForExit();

                string exitCode = p.ExitCode.ToString(CultureInfo.InvariantCulture);

                // A non-zero exit code gives null rather than an empty list; PrintSocketData skips
                // a null result.
                if (exitCode != "0")
                {
                    return null;
                }

                var responseLines = System.Text.RegularExpressions.Regex.Split(strOut, "\r\n");

                foreach (var line in responseLines)
                {
                    try
                    {

                        // The leading whitespace on each line leaves an empty first element, so
                        // the fields start at index 1, as the sample shows; lines that split into
                        // fewer than six elements are skipped.
                        var data = System.Text.RegularExpressions.Regex.Split(line, @"\s+");
                        //  line:TCP    203.0.113.10:49415     203.0.113.20:5073       ESTABLISHED     7456
                        //splitData:,TCP,203.0.113.10:49415,203.0.113.20:5073,ESTABLISHED,7456

                        if (data.Length > 5)
                        {
                            string protocolValue = data[1];
                            string localConnectionString = data[2];
                            string destinationConnectionString = data[3];
                            string statusValue = data[4];
                            string processValue = data[5];
                            
                            // A blank protocol accepts every line; otherwise the column must equal
                            // the protocol in upper case, so "tcp" matches TCP.
                            if (String.IsNullOrWhiteSpace(protocol) || protocolValue.Equals(protocol.ToUpper()))
                            {
                                // findstr keeps any line that contains the ID anywhere, for
                                // example inside a port such as 74561 when the ID is 7456, so the
                                // PID column is compared exactly here.
                                if (processValue == process)
                                {
                                    // The port ends the address, so port 50 does not match 5073.
                                    if (destinationConnectionString.EndsWith(":" + destinationPort))
                                    {
                                        string[] destinationData = destinationConnectionString.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                        string[] localData = localConnectionString.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);


                                        // Process details come from the running process; if it has
                                        // exited, this throws and the catch below skips only this
                                        // line.
                                        Process proc = Process.GetProcessById(Convert.ToInt32(processValue));


                                        
                                        SocketConnectionData scd = new SocketConnectionData
                                        {
                                            DestinationIP = destinationData[0],
                                            DestinationPort = destinationData[1],
                                            LocalIP = localData[0],
                                            LocalPort = localData[1],
                                            ProcessName = proc.ProcessName,
                                            ProcessArgs = proc.StartInfo.Arguments,
                                            ProcessID = proc.Id.ToString(),
                                            Status = statusValue

                                        
                                        };
                                        socketInfoList.Add(scd);
                                        proc.Dispose();
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception e2)
                    {
                        log.Error("Exception1 in GetSocketData", e2);
                    }


                }

                }

            }
            catch (Exception e)
            {
                log.Error("Exception in GetSocketData", e);
            }

            return socketInfoList;
        }




    }
}

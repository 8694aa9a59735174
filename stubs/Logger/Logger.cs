// Stand-in for the Logger library (not available here): the Logger.Logger class that this
// project calls, handing each call on to log4net.
using System;
using System.Text;
using log4net;

namespace Logger
{
    public class Logger
    {
        private readonly ILog log;

        public Logger(Type type)
        {
            log = LogManager.GetLogger(type);
        }

        public void Debug(object message, Exception e = null) { log.Debug(message, e); }
        public void Info(object message, Exception e = null) { log.Info(message, e); }
        public void Warn(object message, Exception e = null) { log.Warn(message, e); }
        public void Error(object message, Exception e = null) { log.Error(message, e); }
        public void Fatal(object message, Exception e = null) { log.Fatal(message, e); }

        /// <summary>
        /// Logs a switch event's data table, one "name=value" pair for each row of [row, 0 = name / 1 = value].
        /// </summary>
        public void LogTSAPIEventData(string eventName, Array eventData)
        {
            if (!log.IsDebugEnabled) return;
            StringBuilder sb = new StringBuilder(eventName + ":");
            if (eventData != null && eventData.Rank == 2)
                for (int i = 0; i < eventData.GetLength(0); i++)
                    sb.Append(eventData.GetValue(i, 0) + "=" + eventData.GetValue(i, 1) + ";");
            log.Debug(sb.ToString());
        }
    }
}

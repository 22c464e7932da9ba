using System;
using System.IO;

namespace Utilities
{
    /// <summary>
    /// Writes the tool's log: one file, each call appending a time-stamped line. The "view log"
    /// action opens LogFile.
    /// </summary>
    public static class Logger
    {
        private static readonly object m_lock = new object();
        private static string m_logFile = Path.Combine(Path.GetTempPath(), "QBDBDiagnostics.log");

        public static string LogFile
        {
            get { return m_logFile; }
        }

        public static void WriteToLog(string message)
        {
            Write("LOG ", message);
        }

        public static void WriteToFileInfo(string message)
        {
            Write("INFO", message);
        }

        private static void Write(string kind, string message)
        {
            try
            {
                lock (m_lock)
                {
                    File.AppendAllText(m_logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + kind + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // Logging never stops the tool.
            }
        }
    }
}

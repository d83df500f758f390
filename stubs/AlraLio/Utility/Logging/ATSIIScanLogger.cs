// Stand-in for the maker's logging library AlraLio.Utility.Logging, which can't be had; written from
// this project's calls.
using System;
using System.IO;

namespace AlraLio.Utility.Logging
{
    /// <summary>
    /// Appends the scan and instrument events, warnings and exceptions, one time-stamped line each
    /// (an exception with its stack), to the plain log file ATSIIScan.log beside the program.
    /// </summary>
    public static class ATSIIScanLogger
    {
        private static readonly object m_lock = new object();

        public static string LogFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATSIIScan.log"); }
        }

        public static void LogEvent(string message)
        {
            Write("EVENT", message);
        }

        public static void LogWarning(string message)
        {
            Write("WARNING", message);
        }

        public static void LogException(Exception ex)
        {
            Write("EXCEPTION", ex.ToString());
        }

        public static void LogException(string message, Exception ex)
        {
            Write("EXCEPTION", message + Environment.NewLine + ex);
        }

        private static void Write(string kind, string text)
        {
            string line = String.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, kind, text, Environment.NewLine);
            lock (m_lock)
            {
                try
                {
                    File.AppendAllText(LogFilePath, line);
                }
                catch (IOException)
                {
                    // Logging never stops the scan it reports on.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}

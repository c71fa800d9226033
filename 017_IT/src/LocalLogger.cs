/*
 * Writes timestamped, level-tagged log entries both to trace output and to a per-day file under
 * the application's base directory. Each public method builds its text through GetMessage, and
 * Write sends it to both targets while ignoring any failure, so logging never throws to the
 * caller.
 */
using System;
using System.IO;

namespace IT
{
    internal static class LocalLogger
    {
        public static bool IncludeIpInLog
        {
            get { return true; }
        }

        static string GetFileName()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log_IT.Address"); 
            Directory.CreateDirectory(dir);
            // Slashes in the short date are replaced because they would otherwise be read as path
            // separators.
            return Path.Combine(dir, DateTime.Today.ToShortDateString().Replace('/', '-') + ".log");
        }

        static string GetMessage(string formatString, params object[] args)
        {
            // Without arguments the text is used as is, so braces in an already formatted message
            // do not make String.Format throw.
            string msg = (args == null || args.Length == 0) ? formatString : String.Format(formatString, args);
            return string.Format("\r\n{0}\t{1}", DateTime.Now.ToShortTimeString(), msg);
        }
        
        static void Write(string s)
        {
            try
            {
                System.Diagnostics.Trace.Write(s);
                File.AppendAllText(GetFileName(), s);
            }
            catch { }
        }

        public static void Error(Exception ex, string formatString, params object[] args)
        {
            Write(string.Format("\r\n{0}\t{1}",GetMessage("Error " + formatString, args), ex));
        }

        public static void Warn(Exception ex, string formatString, params object[] args)
        {
            Write(string.Format("\r\n{0}\t{1}", GetMessage("Warn " + formatString, args), ex));
        }

        public static void Info(string formatString, params object[] args)
        {
            Write(GetMessage("Info " + formatString, args));
        }

        public static void Debug(string formatString, params object[] args)
        {
            Write(GetMessage("Debug " + formatString, args));
        }

        public static void Trace(string formatString, params object[] args)
        {
            Write(GetMessage("Trace " + formatString, args));
        }

    }
}

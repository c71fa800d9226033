using System;
using System.IO;

namespace IT
{
    /// <summary>
    /// Last-resort log for failures of the logger itself: one file a day in Log_IT beside the
    /// application; a failing write is dropped.
    /// </summary>
    internal static class LocalLog
    {
        public static void Error(Exception ex, string formatString, params object[] args)
        {
            try
            {
                string msg = (args == null || args.Length == 0) ? formatString : String.Format(formatString, args);
                string text = string.Format("\r\n{0}\tError {1}\r\n{2}", DateTime.Now.ToShortTimeString(), msg, ex);
                System.Diagnostics.Trace.Write(text);
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log_IT");
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Today.ToString("yyyy-MM-dd") + ".log"), text);
            }
            catch { }
        }
    }
}

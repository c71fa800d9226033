/*
 * Extension methods give any ILogger logging calls that prefix each message with the logger's
 * string form and pass the finished text to LocalLogger.
 */
using System;

namespace IT.Logger
{
    internal static class LogExtentions
    {
        public static string GetMsg(this ILogger obj, string formatStr, params object[] args)
        {
            // Example: a logger whose ToString returns "Conn", with formatStr "open {0}" and args
            // 5, gives "Conn.open 5".
            string res = string.Format("{0}.{1}", obj, string.Format(formatStr, args));
            return res;
        }

        public static void Error(this ILogger obj, Exception ex, string formatStr, params object[] args)
        {
            // The message is fully formatted here and passed on with no arguments, so LocalLogger
            // uses it verbatim instead of formatting it again.
            var msg = GetMsg(obj, formatStr, args);
            LocalLogger.Error(ex, msg);
        }

        public static void Warn(this ILogger obj, Exception ex, string formatStr, params object[] args)
        {
            var msg = GetMsg(obj, formatStr, args);
            LocalLogger.Error(ex, msg);
        }

        public static void Info(this ILogger obj, string formatStr, params object[] args)
        {
            var msg = GetMsg(obj, formatStr, args);
            LocalLogger.Info(msg);
        }

        public static void Debug(this ILogger obj, string formatStr, params object[] args)
        {
            var msg = GetMsg(obj, formatStr, args);
            LocalLogger.Info(msg);
        }

        public static void Trace(this ILogger obj, string formatStr, params object[] args)
        {
            var msg = GetMsg(obj, formatStr, args);
            LocalLogger.Info(msg);
        }
    }
}

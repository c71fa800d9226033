/*
 * Converts between the application's LogLevel and NLog's by ordinal, and sets a rule to accept
 * every level from a given minimum upward before reloading existing loggers.
 */
using System;
using System.Linq;
using NLog;
using NLog.Config;

namespace IT
{
    public enum TargetType { Console, File, Memory, Net }

    public static class NLogExtention
    {
        public static LogLevel ToNlog( this Log.LogLevel level ) { return LogLevel.FromOrdinal((int)level); }
        public static Log.LogLevel ToLoggerLevel( this LogLevel level ) { return (Log.LogLevel)level.GetHashCode(); }

        public static Log.LogLevel[] LogLevels = Enum.GetValues(typeof(Log.LogLevel)).Cast<Log.LogLevel>().ToArray();
        public static LogLevel[] NlogLevels = LogLevels.Select(i => i.ToNlog()).ToArray();


        public static LogLevel GetMinLevel( this LoggingRule rule ) { return rule.Levels.Min(); }
        /// <summary> Выставляем программам уровень лога </summary>
        public static void SetMinLevel( this LoggingRule rule, LogLevel value )
        {
            // Each known level below value is disabled and the rest enabled, so Warn on a rule
            // gives Warn, Error and Fatal.
            foreach( var logLevel in NlogLevels )
            {
                if( logLevel < value ) rule.DisableLoggingForLevel(logLevel);
                else rule.EnableLoggingForLevel(logLevel);
            }
            Logger.RefreshConfig();
        }
    }
}

using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using NLog.Config;
using NLog.LogReceiverService;
using NLog.Targets;
using NLog.Targets.Wrappers;
using LogLevel = IT.Log.LogLevel;

namespace IT
{
    /// <summary>
    /// Static facade over NLog: builds the default targets once, filters by MinLevel before
    /// formatting, and raises Message/MessageSmall on background tasks for every accepted entry.
    /// </summary>
    public class Logger
    {
        public static LoggingConfiguration Config { get { return LogManager.Configuration; } }

        public const string LAYOUT = "${date:format=dd HH\\:mm\\:ss\\.fff} : ${level} : ${message}";
        public const string LAYOUT_FULL = LAYOUT + "${newline}${exception:format=ToString}";
        static object _locker = new object();
        /// <summary> Сообщение </summary>
        public static event EventHandler<EventArgs<LogEventInfo>> Message;
        /// <summary> Маненькое Сообщение </summary>
        public static event EventHandler<EventArgs<LogLevel, string, Exception>> MessageSmall;

        static Logger _defLogger;
        /// <summary>
        /// Setup errors go to LocalLog instead of propagating, so a bad configuration can never
        /// stop the type from loading.
        /// </summary>
        static Logger()
        {
            try
            {
                IncludeIpInLog = true;
                // Renderers must be registered before any configuration is built, otherwise ${ip}
                // and ${user-data} would not resolve in layouts.
                ConfigurationItemFactory.Default.LayoutRenderers
                  .RegisterDefinition("ip", typeof(Log.IPRenderer));
                ConfigurationItemFactory.Default.LayoutRenderers
                  .RegisterDefinition("user-data", typeof(Log.UserDataRenderer));
                // Defaults are added only when no NLog configuration exists, so a config file
                // always wins.
                if( LogManager.Configuration == null )
                    InitDefaultTargers();
                // Подходизий уровень по умолчанию
                foreach( var level in Enum.GetValues(typeof(LogLevel)).Cast<LogLevel>().OrderBy(i => i) )
                {
                    // Touching Def here creates the default instance; MinLevel becomes the lowest
                    // level NLog already accepts, and stays Trace when none is enabled.
                    if( Def.Log.IsEnabled(level.ToNlog()) )
                    {
                        MinLevel = level;
                        break;
                    }
                }
            }
            catch( Exception ex ) { LocalLog.Error(ex, "Logger.Logger()"); }
        }
        /// <summary>
        /// Both default targets get a catch-all rule at Info, so Trace and Debug reach neither file
        /// nor network until SetMinLevel lowers them.
        /// </summary>
        static void InitDefaultTargers()
        {
            var file = new FileTarget() { //запись в файл
                CreateDirs = true,
                Encoding = System.Text.Encoding.Default,
                FileName = "${basedir}${logger}\\${shortdate}.log",
                Footer = "${time} : End logging",
                Layout = Logger.LAYOUT_FULL,
                Name = "file",
            };
            // ${logger} is the product name from Def, so each product writes to its own folder
            // with one file per day.
            AppendTarget(file, global::NLog.LogLevel.Info);
            var net = new NetworkTarget() {//Service Log Viewer
                Address = "tcp4://localhost:66666",
                KeepConnection = true,
                MaxMessageSize = 4096,
                Name = "NetTcp4",
                NewLine = true,
            };
            AppendTarget(net, global::NLog.LogLevel.Info);
        }
        #region static AppendConfig

        /// <summary>
        /// Reassigning Configuration makes NLog reload loggers; adding to the existing rule list
        /// alone would not take effect.
        /// </summary>
        public static void AppendRule( LoggingRule rule )
        {
            var c = LogManager.Configuration ?? new LoggingConfiguration();
            c.LoggingRules.Add(rule);
            LogManager.Configuration = c;
        }
        /// <summary> Вывести на LogTarget </summary>
        /// <param name="target">RichTextBoxTarget</param>
        public static LoggingRule AppendTarget(Target target, global::NLog.LogLevel level)
        {
            // "*" matches every logger name, so the target receives all products' messages at or
            // above level.
            LoggingRule rule = new LoggingRule("*", level, target);
            AppendRule(rule);
            return rule;
        }
        /// <summary> Добавить RichTextBoxTarget </summary>
        /// <param name="formName">Имя того где это будут выводиться</param>
        /// <param name="richTextBoxName">Имя контрола где это будет выводиться</param>
        /// <param name="name">Имя RichTextBoxTarget</param>
        public static LoggingRule InitTargetRtf(string formName, string richTextBoxName, global::NLog.LogLevel level, string name = "rtf")
        {
            try
            {
#if NLOG_WINDOWS_FORMS // RichTextBoxTarget is in NLog.Windows.Forms, which is not to be had here
                var target = new RichTextBoxTarget()
                {
                    AutoScroll = false,
                    ControlName = richTextBoxName,
                    FormName = formName,
                    Layout = LAYOUT,
                    MaxLines = 500,
                    Name = name,
                    UseDefaultRowColoringRules = true
                };
                // These rules apply only to Error and Warn lines; other levels keep the default
                // row coloring.
                target.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Error", "Red", "Empty"));
                target.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Warn", "Fuchsia", "Empty"));
                return AppendTarget(target, level);
#else
                throw new NotSupportedException("RichTextBoxTarget needs NLog.Windows.Forms");
#endif
            }
            catch( Exception ex )
            {
                // The error is logged, then rethrown, so the caller still sees the failure.
                Def.Error(ex, "static frmServer.InitMethodCallTarget()"); throw;
            }
        }
        /// <summary>
        /// Overload for the application's own LogLevel enum; converted by ordinal.
        /// </summary>
        public static LoggingRule InitTargetRtf(string formName, string richTextBoxName, LogLevel level, string name = "rtf") { return InitTargetRtf(formName, richTextBoxName, level.ToNlog(), name); }

        /// <summary> Добавить MemoryTarget </summary>
        public static System.Collections.Generic.IList<string> InitTargetMemory(global::NLog.LogLevel level, string name)
        {
            var target = new MemoryTarget()
            {
                Layout = LAYOUT,
                Name = name,
            };
            AppendTarget(target, level);
            // Returns the target's live list, which keeps filling as messages arrive; it holds
            // text formatted by LAYOUT, without exceptions.
            return target.Logs;
        }
        public static void RefreshConfig()
        {
            LogManager.ReconfigExistingLoggers();
        }
        #endregion

        [DefaultValue(true)]
        public static bool IncludeIpInLog { get; set; }

        #region static Func

        /// <summary>
        /// Only Console and File map to a target type; Memory and Net give null, which makes
        /// SetMinLevel do nothing.
        /// </summary>
        public static Type TypeByTargetType(TargetType targetType)
        {
            switch( targetType )
            {
                case TargetType.Console: return typeof(ConsoleTarget);
                case TargetType.File: return typeof(FileTarget);
            }
            return null;
        }

        /// <summary>
        /// Matches by exact runtime type, so subclasses of the target type are not found.
        /// </summary>
        public static LoggingRule[] RulesByTargetType(Type targetType)
        {
            if( targetType != null )
            {
                LoggingRule[] ret = Def.Log.Factory.Configuration.LoggingRules
                    .Where(i => i.Targets.Any(t => t.GetType() == targetType))
                    .ToArray();
                return ret;
            }
            return null;
        }
        /// <summary> Выставляем программам уровень лога для targetType </summary>
        public static void SetMinLevel(TargetType targetType, LogLevel level)
        {
            Type type = TypeByTargetType(targetType);
            if( type != null )
            {
                LoggingRule[] rules = RulesByTargetType(type);
                foreach( var rule in rules )
                    rule.SetMinLevel(level.ToNlog());
                if( level < MinLevel )
                    MinLevel = level;
                RefreshConfig();
            }
        }
        #endregion

        /// <summary>
        /// Checked before NLog's own filtering; a message below it is dropped without formatting
        /// and without events.
        /// </summary>
        public static LogLevel MinLevel { get; set; }

        public static Logger Def
        {
            get { return _defLogger ?? (_defLogger = new Logger()); }
        }

        private global::NLog.Logger _log = LogManager.GetLogger(Ap.ProductName);
        public virtual global::NLog.Logger Log { get { return _log; } }

        /// <summary>
        /// With args null the string is used as is, so braces in it are not parsed; a bad format
        /// string returns "" instead of throwing.
        /// </summary>
        protected virtual string GetMsg( string formatStr, params object[] args )
        {
            try
            {
                string msg = args == null ? formatStr : string.Format(formatStr, args);
                return msg;
            }
            catch( Exception ex )
            {
                LocalLog.Error(ex, "{0}.GetMsg({1})", this, formatStr);
            }
            return "";
        }
        public virtual void Error( Exception ex, string formatStr, params object[] args )
        {
            try
            {
                // Every log method swallows its own failures into LocalLog, so logging never
                // throws to the caller.
                if( MinLevel > LogLevel.Error )
                    return;
                string msg = GetMsg(formatStr, args);
                // Events fire before the NLog write and run asynchronously, so handlers may see
                // the message before it reaches the targets.
                OnMessage(LogLevel.Error, msg, ex);
                if( ex == null )
                    Log.Error(msg);
                else
                    Log.Error("{0}\r\n{1}", msg, ex);
            }
            catch( Exception ext )
            {
                LocalLog.Error(ext, "{0}.Error()", this);
            }
        }
        public virtual void Warn( Exception ex, string formatStr, params object[] args )
        {
            try
            {
                if( MinLevel > LogLevel.Warn )
                    return;
                string msg = GetMsg(formatStr, args);
                OnMessage(LogLevel.Warn, msg, ex);
                if( ex == null )
                    Log.Warn(msg);
                else
                    Log.Warn("{0}\r\n{1}", msg, ex);
            }
            catch( Exception ext )
            {
                LocalLog.Error(ext, "{0}.Warn()", this);
            }
        }
        public virtual void Info( string formatStr, params object[] args )
        {
            try
            {
                if( MinLevel > LogLevel.Info )
                    return;
                string msg = GetMsg(formatStr, args);
                OnMessage(LogLevel.Info, msg);
                Log.Info(msg);
            }
            catch( Exception ex )
            {
                LocalLog.Error(ex, "{0}.Info()", this);
            }
        }
        public virtual void Debug( string formatStr, params object[] args )
        {
            try
            {
                if( MinLevel > LogLevel.Debug )
                    return;
                string msg = GetMsg(formatStr, args);
                OnMessage(LogLevel.Debug, msg);
                Log.Debug(msg);
            }
            catch( Exception ex )
            {
                LocalLog.Error(ex, "{0}.Debug()", this);
            }
        }
        public virtual void Trace( string formatStr, params object[] args )
        {
            try
            {
                if( MinLevel > LogLevel.Trace )
                    return;
                string msg = GetMsg(formatStr, args);
                OnMessage(LogLevel.Trace, msg);
                Log.Trace(msg);
            }
            catch( Exception ex )
            {
                LocalLog.Error(ex, "Logger.Trace()");
            }
        }
        private void OnMessage( LogLevel level, string msg, Exception e = null )
        {
            try
            {
                // Each handler call runs on a thread-pool task; exceptions in handlers are not
                // observed here, and the order between messages is not kept.
                if( MessageSmall != null )
                    Task.Factory.StartNew(()=> MessageSmall(this, new EventArgs<LogLevel, string, Exception>(level, msg, e)));
                if( Message != null )
                    Task.Factory.StartNew((o) =>
                    {       
                        // The event entry always carries Def's logger name, even when raised from
                        // a derived instance.
                        Message(this, new EventArgs<LogEventInfo>(new LogEventInfo(level.ToNlog(), Def.Log.Name, msg) { Exception = e }));
                    }, null );
            }
            catch( Exception ex )
            { LocalLog.Error(ex, "Logger.OnMessage({0})", msg); }
        }
    }
}

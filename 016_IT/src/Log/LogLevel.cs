/*
 * Application log levels whose ordinals 0 to 5 match NLog's, so ToNlog converts by number;
 * Description gives Russian display text.
 */
using System.ComponentModel;

namespace IT.Log
{
    /// <summary> Уровни Еррор </summary>
    public enum LogLevel
    {
        [Description("Трассировка")]
        Trace = 0,
        [Description("Отладка")]
        Debug = 1,
        [Description("Информация")]
        Info = 2,
        [Description("Предупреждение")]
        Warn = 3,
        [Description("Ошибка")]
        Error = 4,
        [Description("Критичная ошибка")]
        Fatal = 5,
    }
}

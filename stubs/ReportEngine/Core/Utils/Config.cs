// Stand-in for the missing report engine: the engine's global settings. Parts that need more
// settings add them in their own file of this partial class.
using System.Reflection;

namespace FastReport.Utils
{
    public static partial class Config
    {
        /// <summary>Set by server code: no windows are shown.</summary>
        public static bool WebMode { get; set; }

        /// <summary>The engine's version.</summary>
        public static string Version => typeof(Config).Assembly.GetName().Version.ToString();
    }
}

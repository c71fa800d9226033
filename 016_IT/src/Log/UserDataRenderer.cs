using System;
using System.Text;
using NLog;
using NLog.LayoutRenderers;

namespace IT.Log
{
    /// <summary>
    /// ${user-data}: the user the process runs as, DOMAIN\name.
    /// </summary>
    [LayoutRenderer("user-data")]
    public class UserDataRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            builder.Append(Environment.UserDomainName).Append('\\').Append(Environment.UserName);
        }
    }
}

/*
 * NLog layout renderer for ${ip}: it looks the address up once per process and reuses the cached
 * text on every later log line.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using NLog;
using NLog.LayoutRenderers;

namespace IT.Log
{
    /// <summary>
    /// ${ip}: the first IPv4 address of this machine, or nothing when Logger.IncludeIpInLog is off.
    /// </summary>
    [LayoutRenderer("ip")]
    public class IPRenderer : LayoutRenderer
    {
        static string _ip;

        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            // The check comes before the lookup, so with the setting off no DNS query is made.
            if (!Logger.IncludeIpInLog)
                return;
            if (_ip == null)
            {
                // Set before the lookup, so a machine with no IPv4 address caches the empty string
                // and is not looked up again.
                _ip = "";
                foreach (var a in Dns.GetHostAddresses(Dns.GetHostName()))
                    if (a.AddressFamily == AddressFamily.InterNetwork)
                    {
                        _ip = a.ToString();
                        break;
                    }
            }
            builder.Append(_ip);
        }
    }
}

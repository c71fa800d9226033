/*
 * Holds the process-wide cloud backend host and moves a custom server address and API key between
 * the user config and AuthService. Reset reads the Auth/ConnectionInfo item and uses the stored
 * values only when both are non-empty; otherwise it falls back to the default host from the
 * resource strings. Save writes the current values back, and Delete wipes the item's properties
 * and children. The API key is stored as Base64 of its UTF-8 bytes, and a stored value that is not
 * valid Base64 makes Convert.FromBase64String throw FormatException.
 */
using FastReport.Utils;
using System;
using System.Net.Http;
using System.Text;

namespace FastReport.Cloud.FastReport
{
    public sealed class FRCloudOptions
    {
        private const string DefaultBackendHost = "https://fastreport.cloud";

        public static FRCloudOptions Instance { get; } = new FRCloudOptions();

        internal string BackendHost { get; set; } = DefaultBackendHost;

        public void ResetBackendHostAndApiKey()
        {
            XmlItem xml = Config.Root.FindItem("Auth").FindItem("ConnectionInfo");
            string customServer = xml.GetProp("Server");
            string customApiKey = GetDecodedString(xml.GetProp("ApiKey"));

            // A server without a key, or a key without a server, is ignored, and the default host
            // is used instead.
            if (customServer != string.Empty && customApiKey != string.Empty)
            {
                Instance.BackendHost = customServer;
                Auth.AuthService.Instance.User.ApiKey = customApiKey;
            }
            else
            {
                SetDefaultBackendHost();
            }

            // Runs on both branches, so the auth server host always comes from the resources.
            Auth.AuthService.Instance.Settings.Host = Res.Get("Forms,AccountWindow,AuthServer");
        }

        internal void SaveCustomServerInfo()
        {
            XmlItem xml = Config.Root.FindItem("Auth").FindItem("ConnectionInfo");
            string customServer = BackendHost;
            string customApiKey = GetEncodedString(Auth.AuthService.Instance.User.ApiKey);

            xml.SetProp("Server", customServer);
            xml.SetProp("ApiKey", customApiKey);
        }

        internal void DeleteCustomServerInfo()
        {
            XmlItem xml = Config.Root.FindItem("Auth").FindItem("ConnectionInfo");
            xml.ClearProps();
            xml.Clear();
        }

        internal string GetEncodedString(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        internal string GetDecodedString(string str)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(str));
        }

        internal void SetDefaultBackendHost()
        {
            BackendHost = Res.Get("Forms,ServerWindow,DefaultServerHost");
        }
    }
}

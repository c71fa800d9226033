/*
 * Starts the cloud server as a separate "dotnet" process on a loopback port and waits for its
 * first output line. SignIn then writes that server and an API key into the designer's config and
 * makes the client reload them, so it must follow the constructor and come before any client call.
 * Dispose stops the process and disposes every open form. It also clears the signed-in user's key
 * and deletes the temporary folder, so one instance's data never reaches the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using FastReport.Auth;
using FastReport.Cloud.FastReport;
using FastReport.Utils;
using Xunit;

namespace Cloud.Tests
{
    /// <summary>Starts the local cloud server (stubs/CloudServer) on a free port of 127.0.0.1 and points the client's settings at it.</summary>
    public sealed class CloudServer : IDisposable
    {
        private readonly Process process;

        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
        public string Host { get; }
        public string ApiKey { get; } = Guid.NewGuid().ToString("N");

        public CloudServer(params string[] subscriptions)
        {
            int port;
            // Binding port 0 makes the system choose a free port. Stopping the listener releases
            // that port so the server can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = "http://127.0.0.1:" + port;
            // tests/Cloud.Tests/bin/<Configuration>/net48 -> stubs/CloudServer/bin/<Configuration>/net8.0
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // With bin = …/tests/Cloud.Tests/bin/Debug/net48, the parent folder's name gives
            // "Debug". The five ".." below climb net48, Debug, bin, Cloud.Tests and tests to reach
            // the repository root.
            string configuration = Path.GetFileName(Path.GetDirectoryName(bin));
            string server = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "..", "stubs", "CloudServer", "bin", configuration, "net8.0", "CloudServer.dll"));
            // Both paths are quoted because the temporary folder may contain spaces. Each
            // subscription is appended below as its own --subscription argument.
            StringBuilder args = new StringBuilder($"\"{server}\" --port {port} --data \"{Path.Combine(Dir, "data")}\" --apikey {ApiKey}");
            foreach (string s in subscriptions)
                args.Append(" --subscription ").Append(s);
            ProcessStartInfo start = new ProcessStartInfo("dotnet", args.ToString())
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            // The child gets a copy of this process's environment, so the variable is dropped only
            // for the server.
            start.EnvironmentVariables.Remove("MONO_IOMAP");
            process = Process.Start(start);
            // ReadLine blocks until the server writes a line. It gives null if the process ends
            // without output, which fails the assertion with the DLL's path.
            string line = process.StandardOutput.ReadLine();
            Assert.True(line != null && line.Contains("listening"), "the cloud server did not start: " + server);
        }

        /// <summary>Writes the server and API key into the designer's settings and reads them into the client as the designer does.</summary>
        public void SignIn(string apiKey = null)
        {
            Config.Folder = Dir;
            XmlItem info = Config.Root.FindItem("Auth").FindItem("ConnectionInfo");
            info.SetProp("Server", Host);
            // The key is stored base64-encoded from UTF-8. Passing a different key, such as
            // "wrong", lets a test sign in with a key the server refuses.
            info.SetProp("ApiKey", Convert.ToBase64String(Encoding.UTF8.GetBytes(apiKey ?? ApiKey)));
            // Without this reset the client keeps the host and key it read before.
            FRCloudOptions.Instance.ResetBackendHostAndApiKey();
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            process.Dispose();
            // OpenForms is copied first because disposing a form removes it from that collection
            // while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            // AuthService.Instance is shared by all tests, so the key is cleared here rather than
            // left for the next server.
            AuthService.Instance.User.ApiKey = string.Empty;
            Directory.Delete(Dir, true);
        }
    }
}

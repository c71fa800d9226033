/*
 * Runs the service executable as a child process in a fresh temporary folder holding Reports and
 * Prepared, and gives tests an HttpClient bound to its address. The constructor picks a free
 * loopback port, starts the program (through mono on the Mono runtime) and waits for its first
 * output line to contain "listening" before any request is sent. TemplateUuid uploads the example
 * report once and reuses the result, and Dispose kills the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace FastReportService.Tests
{
    /// <summary>Starts the host program on a free port, in a temporary folder holding Reports/ (the example report, and a copy in Reports/Sub) and Prepared/.</summary>
    public sealed class HostFixture : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Null until TemplateUuid first uploads the template.
        /// </summary>
        private string templateUuid;

        public string Folder { get; }
        public string PreparedFolder => Path.Combine(Folder, "Prepared");
        public string BinFolder { get; } = Path.GetDirectoryName(new Uri(typeof(HostFixture).Assembly.CodeBase).LocalPath);
        public HttpClient Client { get; }

        public HostFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "frs-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "Reports", "Sub"));
            Directory.CreateDirectory(PreparedFolder);
            File.Copy(ExampleReport, Path.Combine(Folder, "Reports", "Example.frx"));
            File.Copy(ExampleReport, Path.Combine(Folder, "Reports", "Sub", "Copy.frx"));

            // Port 0 makes the system choose a free port; the listener is stopped so the host can
            // bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string url = "http://127.0.0.1:" + port + "/";

            string exe = Path.Combine(BinFolder, "FastReportService.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            // Under Mono the quoted exe path goes before the url as mono's first argument.
            process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + url)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            Task<string> started = process.StandardOutput.ReadLineAsync();
            // Start fails if no line arrives within 60 seconds, the output ends (null line) or the
            // line lacks "listening".
            if (!started.Wait(TimeSpan.FromSeconds(60)) || started.Result == null || !started.Result.Contains("listening"))
            {
                // The process and folder are cleaned up before throwing, and the host's error
                // output is put in the message.
                Stop();
                throw new InvalidOperationException("The host did not start: " + process.StandardError.ReadToEnd());
            }
            Client = new HttpClient { BaseAddress = new Uri(url), Timeout = TimeSpan.FromSeconds(60) };
        }

        public string ExampleReport => Path.Combine(BinFolder, "Reports", "Example.frx");

        /// <summary>The uuid of the example report put once as a template.</summary>
        public async Task<string> TemplateUuid()
        {
            // The first call uploads the example report; later calls return the stored uuid.
            if (templateUuid == null)
                templateUuid = await ReportServiceTests.PutTemplate(Client, File.ReadAllBytes(ExampleReport));
            return templateUuid;
        }

        private void Stop()
        {
            // Kills the host only if it is still running, waits up to 10 seconds, then deletes the
            // temporary folder with everything in it.
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit(10000);
            process.Dispose();
            Directory.Delete(Folder, true);
        }

        public void Dispose()
        {
            // The client is disposed before the host process is stopped.
            Client?.Dispose();
            Stop();
        }
    }
}

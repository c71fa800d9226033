/*
 * Starts the SqlServer stub with dotnet as a child process on a loopback port and gives it the 005
 * and 011 example folders as data. The constructor returns only after the stub's first output line
 * contains "listening". Server then holds its address for connection strings. Dispose ends the
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace ReportPrograms.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) on a free port of 127.0.0.1 over the examples' database
    /// scripts, and names the NTLM user file that integrated security needs under Mono.
    /// </summary>
    internal sealed class SqlServerStandIn : IDisposable
    {
        private readonly Process process;

        /// <summary>"127.0.0.1,port", as a connection string's Data Source.</summary>
        public string Server { get; }

        public SqlServerStandIn()
        {
            // Port 0 lets the operating system pick a free port. The probe is stopped at once so
            // the server can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = "127.0.0.1," + port;
            // tests/ReportPrograms.Tests/bin/<Configuration>/net48 -> stubs/SqlServer/...
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string stubs = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "..", "stubs", "SqlServer"));
            // The name of bin's parent folder is the build configuration, so the server build of
            // the same configuration is started.
            string server = Path.Combine(stubs, "bin", Path.GetFileName(Path.GetDirectoryName(bin)), "net8.0", "SqlServer.dll");
            // This is set in the test process, so processes started after this point inherit it.
            Environment.SetEnvironmentVariable("NTLM_USER_FILE", Path.Combine(stubs, "ntlm-user.txt"));
            ProcessStartInfo start = new ProcessStartInfo("dotnet",
                $"\"{server}\" --port {port} --data \"{Path.Combine(bin, "examples", "005")}\" --data \"{Path.Combine(bin, "examples", "011")}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            // MONO_IOMAP is not passed on to the server process.
            start.EnvironmentVariables.Remove("MONO_IOMAP");
            process = Process.Start(start);
            // ReadLine blocks until the first line arrives, and it returns null if the server
            // exits first.
            string line = process.StandardOutput.ReadLine();
            Assert.True(line != null && line.Contains("listening"), "the SQL Server stand-in did not start: " + server);
        }

        public void Dispose()
        {
            // The process is killed only while it still runs. WaitForExit makes sure it has ended
            // before the handle is released.
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            process.Dispose();
        }
    }
}

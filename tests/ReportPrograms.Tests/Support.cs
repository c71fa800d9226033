using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// the window tests share the process's one display connection and current folder
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReportPrograms.Tests
{
    /// <summary>A new folder, with copies of a program's example files; optionally the current folder while it lives.</summary>
    internal sealed class TempFolder : IDisposable
    {
        private readonly string previous;

        public string Path { get; }

        public TempFolder(string examples = null, bool current = false)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "report-programs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            if (examples != null)
                foreach (string f in Directory.GetFiles(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "examples", examples)))
                    System.IO.File.Copy(f, System.IO.Path.Combine(Path, System.IO.Path.GetFileName(f)));
            if (current)
            {
                previous = Environment.CurrentDirectory;
                Environment.CurrentDirectory = Path;
            }
        }

        public string File(string name) => System.IO.Path.Combine(Path, name);

        public void Dispose()
        {
            if (previous != null)
                Environment.CurrentDirectory = previous;
            Directory.Delete(Path, true);
        }
    }

    /// <summary>Plays the user while a window is modal: acts on each visible window that matches.</summary>
    internal sealed class WindowWatcher : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };

        public WindowWatcher(Func<Form, bool> match, Action<Form> act)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && match(x)).ToArray())
                    act(f);
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }

    /// <summary>Runs an exe under Mono in a working folder and returns its exit code and output.</summary>
    internal static class ProgramRun
    {
        /// <summary>This assembly as an exe (see ProgramUser); the loaded copy may be a shadow copy.</summary>
        public static string ProgramUser => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(typeof(ProgramUser).Assembly.Location));

        public static (int code, string output) Run(string exe, string args, string folder, IDictionary<string, string> environment = null)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            foreach (KeyValuePair<string, string> v in environment ?? new Dictionary<string, string>())
                psi.EnvironmentVariables[v.Key] = v.Value;
            using (Process p = Process.Start(psi))
            {
                System.Text.StringBuilder errors = new System.Text.StringBuilder();
                p.ErrorDataReceived += (s, e) => errors.AppendLine(e.Data);
                p.BeginErrorReadLine();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(60000))
                {
                    p.Kill();
                    throw new TimeoutException(exe + " " + args);
                }
                return (p.ExitCode, output + errors);
            }
        }
    }
}

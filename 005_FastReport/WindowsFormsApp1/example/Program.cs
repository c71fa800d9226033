// Example host of the resident report window (005): the host program sends the window
// WM_COPYDATA with "<report file> <arguments>". Mono has no SendMessage between processes, so the
// window runs in this process and the message goes through its WndProc. The host ends when no
// window of it is visible any more (the resident window hides itself instead of closing).
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using fastreport1;

namespace ReportHost
{
    internal class ResidentWindow : Form1
    {
        public ResidentWindow() : base(new string[0]) { }

        /// <summary>Delivers WM_COPYDATA with the text, as SendMessage would.</summary>
        public void Send(string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text);
            COPYDATASTRUCT cd = new COPYDATASTRUCT { cbData = bytes.Length, lpData = Marshal.AllocHGlobal(bytes.Length) };
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(cd));
            try
            {
                Marshal.Copy(bytes, 0, cd.lpData, bytes.Length);
                Marshal.StructureToPtr(cd, p, false);
                Message m = Message.Create(Handle, 0x004A, IntPtr.Zero, p);
                WndProc(ref m);
            }
            finally
            {
                Marshal.FreeHGlobal(cd.lpData);
                Marshal.FreeHGlobal(p);
            }
        }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: ReportHost <report.frx> [arguments...]   (run in the folder with sales.ini and the reports)");
                Environment.Exit(1);
            }
            Application.EnableVisualStyles();
            ResidentWindow window = new ResidentWindow();
            Timer watch = new Timer { Interval = 500 };
            watch.Tick += (s, e) =>
            {
                if (!Application.OpenForms.Cast<Form>().Any(f => f.Visible))
                    Application.ExitThread();
            };
            window.Shown += (s, e) => window.BeginInvoke((Action)(() =>
            {
                window.Send(string.Join(" ", args));
                watch.Start();
            }));
            Application.Run(window);
        }
    }
}

/*
 * Subclass of 005's Form1, built with an empty argument array. Send packs the text into a
 * COPYDATASTRUCT in unmanaged memory and calls WndProc directly with 0x004A, which is WM_COPYDATA.
 * The form therefore handles the message synchronously, on the calling thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using fastreport1;

namespace ReportPrograms.Tests
{
    /// <summary>005's resident window, with WM_COPYDATA delivered through its WndProc as SendMessage would.</summary>
    internal class ResidentWindow : Form1
    {
        public ResidentWindow() : base(new string[0]) { }

        public void Send(string text)
        {
            // The text is encoded with the system default encoding and is not null-terminated;
            // cbData carries its length.
            byte[] bytes = Encoding.Default.GetBytes(text);
            COPYDATASTRUCT cd = new COPYDATASTRUCT { cbData = bytes.Length, lpData = Marshal.AllocHGlobal(bytes.Length) };
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(cd));
            Marshal.Copy(bytes, 0, cd.lpData, bytes.Length);
            Marshal.StructureToPtr(cd, p, false);
            Message m = Message.Create(Handle, 0x004A, IntPtr.Zero, p);
            WndProc(ref m);
            Marshal.FreeHGlobal(cd.lpData);
            Marshal.FreeHGlobal(p);
        }
    }
}

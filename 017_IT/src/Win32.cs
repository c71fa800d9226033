/*
 * Wraps a raw window handle as an IWin32Window so it can be passed where WinForms expects an owner
 * window, with explicit conversions to and from IntPtr.
 */
namespace IT
{
    using System.Windows.Forms;
    class Win32:IWin32Window
    {
        public static explicit operator Win32(System.IntPtr p)
        {
            return new Win32(p);
        }
        public static explicit operator System.IntPtr(Win32 w)
        {
            return w.Handle;
        }

        public nint Handle { get; private set; }
        public Win32(nint handle) { Handle = handle; }

    }
}

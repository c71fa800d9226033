// Stand-in for the missing native-method class of the toolbar library's Schedule part: the
// FreeLibrary call that SafeLibraryHandle releases its module handle with.
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace FastReport.DevComponents.Schedule
{
    [SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        [DllImport("kernel32", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool FreeLibrary(IntPtr hModule);
    }
}

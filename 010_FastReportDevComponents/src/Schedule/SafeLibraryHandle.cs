/*
 * Owns a native library handle and releases it once through FreeLibrary on dispose or
 * finalization; zero and minus one count as invalid and are never freed.
 */
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Security.Permissions;
using FastReport.DevComponents.DotNetBar;
using FastReport.DevComponents.Schedule;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Security;
using System.Runtime.CompilerServices;

namespace FastReport.DevComponents.Schedule
{
  [SuppressUnmanagedCodeSecurity]
  [HostProtection(SecurityAction.LinkDemand, MayLeakOnAbort=true)]
  internal sealed class SafeLibraryHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// The private parameterless constructor lets P/Invoke marshalling create instances; passing
    /// true makes this object own the handle.
    /// </summary>
    private SafeLibraryHandle() : base(true) { }
    protected override bool ReleaseHandle()
    {
      return SafeNativeMethods.FreeLibrary(this.handle);
    }
  }
}

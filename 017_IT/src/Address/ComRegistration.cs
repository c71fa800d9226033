/*
 * Both methods find the class's key by its GUID. Registering creates the key and subkeys where
 * they are missing and overwrites their default values. Unregistering deletes only those four
 * subkeys and leaves the CLSID key and its other entries in place.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace IT.Address
{
    /// <summary>
    /// Adds to (and removes from) the class's CLSID key what makes a COM class an ActiveX control
    /// for hosts: the Control mark, MiscStatus, TypeLib and Version.
    /// </summary>
    internal static class ComRegistration
    {
        static string ClsidKey(Type t)
        {
            // The "B" format writes the GUID in braces with hyphens, the form used for CLSID key
            // names.
            return @"CLSID\" + t.GUID.ToString("B");
        }

        public static void RegisterControl(Type t)
        {
            using (var k = Registry.ClassesRoot.CreateSubKey(ClsidKey(t)))
            {
                k.CreateSubKey("Control").Close();
                using (var m = k.CreateSubKey("MiscStatus"))
                    m.SetValue("", "131457");
                using (var tl = k.CreateSubKey("TypeLib"))
                    tl.SetValue("", Marshal.GetTypeLibGuidForAssembly(t.Assembly).ToString("B"));
                var v = t.Assembly.GetName().Version;
                using (var ver = k.CreateSubKey("Version"))
                    ver.SetValue("", string.Format("{0}.{1}", v.Major, v.Minor));
            }
        }

        public static void UnregisterControl(Type t)
        {
            using (var k = Registry.ClassesRoot.OpenSubKey(ClsidKey(t), true))
            {
                // A class that was never registered has no key, so there is nothing to remove.
                if (k == null)
                    return;
                // With false, a missing subkey does not throw, so unregistering twice or after a
                // partial registration still works.
                foreach (var name in new[] { "Control", "MiscStatus", "TypeLib", "Version" })
                    k.DeleteSubKeyTree(name, false);
            }
        }
    }
}

using SkiaSharp;

namespace System.Drawing.Text
{
    /// <summary>
    /// The families Skia's font manager finds on this machine, under their GDI-style names.
    /// </summary>
    public sealed class InstalledFontCollection : FontCollection
    {
        public InstalledFontCollection()
        {
            foreach (var nativeName in SKFontManager.Default.FontFamilies)
            {
                foreach (var data in FontHelper.GetGdiCompatibleFamilyNames(nativeName))
                    families.Add(new FontFamily(nativeName, data, this, false));
            }
        }
    }
}

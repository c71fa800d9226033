using System.Drawing;
using SkiaSharp;

namespace FastReport.SkiaRenderer
{
    internal static class ColorExtensions
    {
        public static SKColor ColorToSKColor(this Color color)
        {
            return new SKColor(color.R, color.G, color.B, color.A);
        }
    }
}

namespace FastReport.Utils
{
    // LinearGradientBrush.cs imports this namespace; nothing of this library lives in it.
}

using SkiaSharp;

namespace System.Drawing
{
    /// <summary>
    /// A family name as GDI would list it, with the Skia weight, width and slant behind it.
    /// </summary>
    internal sealed class TypefaceData
    {
        public const int FontWidthNormal = (int)SKFontStyleWidth.Normal;
        public const int FontWeightRegular = (int)SKFontStyleWeight.Normal;
        public const int FontWeightBold = (int)SKFontStyleWeight.Bold;

        public string Name { get; }
        public int Weight { get; }
        public int Width { get; }
        public SKFontStyleSlant Slant { get; }

        public TypefaceData(string name)
            : this(name, FontWeightRegular, FontWidthNormal, SKFontStyleSlant.Upright)
        { }

        public TypefaceData(string name, int weight, int width, SKFontStyleSlant slant)
        {
            Name = name;
            Weight = weight;
            Width = width;
            Slant = slant;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace System.Drawing.Text
{
    /// <summary>
    /// A set of font families, each resolving its typefaces through Skia.
    /// </summary>
    public abstract class FontCollection
    {
        private protected readonly List<FontFamily> families = new List<FontFamily>();

        public FontFamily[] Families => families.ToArray();

        /// <summary>
        /// Case-insensitive; null when no family has the name.
        /// </summary>
        internal FontFamily? Find(string name)
        {
            return families.FirstOrDefault(f => f.Match(name));
        }

        internal FontFamily? Find(SKTypeface typeface, FontStyle style)
        {
            return families.FirstOrDefault(f => f.Match(typeface, style));
        }

        /// <summary>
        /// name is the GDI-style family name; Skia is asked by the native name and the style, and
        /// gives its nearest face (or its default one) when there is no exact match.
        /// </summary>
        internal SKTypeface GetTypeface(string name, string nativeName, int weight, int width, SKFontStyleSlant slant)
        {
            return SKTypeface.FromFamilyName(nativeName, weight, width, slant);
        }
    }
}

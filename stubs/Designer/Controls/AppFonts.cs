// The designer's font helpers under the obfuscated names the project's files call
// (OmQGuKaPTJ1VtR7Ys3K.AppFonts, DefaultSettings.FontHelper): they are TextMeasurement.TextMetrics,
// and each member here hands on to it.
using System.Drawing;
using TextMeasurement;

namespace OmQGuKaPTJ1VtR7Ys3K
{
    internal static partial class AppFonts
    {
        /// <summary>The default font.</summary>
        public static Font GetDefaultFont() => TextMetrics.DefaultFont;

        /// <summary>The size of a text in the default font.</summary>
        public static SizeF MeasureText(string text) => TextMetrics.MeasureText(text);

        /// <summary>The height of a line of the default font.</summary>
        public static int GetDefaultFontHeight() => TextMetrics.DefaultFontHeight;
    }
}

namespace DefaultSettings
{
    internal static partial class FontHelper
    {
        /// <summary>The size of a text in the default font.</summary>
        public static SizeF MeasureText(string text) => TextMetrics.MeasureText(text);
    }
}

/*
 * Writes a Font as name, size with a unit suffix, and a style part when the style is not Regular,
 * and parses the same shape back. The unitNames table serves both directions: ConvertTo appends
 * the suffix of the font's unit, and ConvertFrom peels trailing letters off the size and looks
 * them up again. The two nested converters only supply pick lists, the installed family names and
 * every unit except Display.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace System.Drawing
{
    /// <summary>
    /// Converts a Font to and from text such as "DejaVu Sans, 12pt, style=Bold, Italic"; the parts
    /// are split by the culture's list separator.
    /// </summary>
    public class FontConverter : TypeConverter
    {
        /// <summary>
        /// A suffix for each of the seven units; ConvertFrom matches them ignoring case, so "PT"
        /// reads as points.
        /// </summary>
        private static readonly (GraphicsUnit Unit, string Name)[] unitNames =
        {
            (GraphicsUnit.World, "world"), (GraphicsUnit.Display, "display"), (GraphicsUnit.Pixel, "px"),
            (GraphicsUnit.Point, "pt"), (GraphicsUnit.Inch, "in"), (GraphicsUnit.Document, "doc"),
            (GraphicsUnit.Millimeter, "mm")
        };

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is Font font && destinationType == typeof(string))
            {
                culture ??= CultureInfo.CurrentCulture;
                // Under en-US the separator is ", ", so a 12 pt bold DejaVu Sans gives "DejaVu
                // Sans, 12pt, style=Bold".
                var separator = culture.TextInfo.ListSeparator + " ";
                var text = font.Name + separator + font.Size.ToString(culture) + unitNames.First(u => u.Unit == font.Unit).Name;
                if (font.Style != FontStyle.Regular)
                    text += separator + "style=" + font.Style;
                return text;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Name and size are needed; a size without a unit is in points; empty text gives null.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is not string text)
                return base.ConvertFrom(context, culture, value);
            // Blank or whitespace-only text means no font rather than an error.
            if (text.Trim().Length == 0)
                return null;

            culture ??= CultureInfo.CurrentCulture;
            var separator = culture.TextInfo.ListSeparator;
            // Splits on the bare separator, so later parts keep a leading space; each one is
            // trimmed before use.
            var parts = text.Split(separator);
            // A name alone, such as "Arial", has no size and is an error, not a default.
            if (parts.Length < 2)
                throw new ArgumentException("A font needs a name and a size: " + text);
            var name = parts[0].Trim();
            var unit = GraphicsUnit.Point;
            var style = FontStyle.Regular;

            var sizeText = parts[1].Trim();
            // Walks back over trailing letters: "12pt" stops at end 2, giving unit "pt" and number
            // "12"; "10.5" keeps end 4 and the Point default.
            int end = sizeText.Length;
            while (end > 0 && char.IsLetter(sizeText[end - 1]))
                end--;
            var unitName = sizeText.Substring(end);
            if (unitName.Length > 0)
                unit = unitNames.First(u => u.Name.Equals(unitName, StringComparison.OrdinalIgnoreCase)).Unit;
            // Parsed with the same culture ConvertTo wrote it with, so "10,5" reads as 10.5 under
            // a comma-decimal culture.
            var size = float.Parse(sizeText.Substring(0, end), NumberStyles.Float, culture);
            if (parts.Length > 2)
            {
                // The style flags themselves are joined by ", ", which may be the separator too.
                var styleText = string.Join(separator, parts.Skip(2)).Trim();
                if (styleText.StartsWith("style=", StringComparison.OrdinalIgnoreCase))
                    styleText = styleText.Substring("style=".Length);
                // Enum.Parse ignores case and accepts the comma-separated list; an unknown name
                // throws ArgumentException.
                style = Enum.Parse<FontStyle>(styleText, true);
            }
            return new Font(name, size, style, unit);
        }

        /// <summary>
        /// Offers the installed family names for Font.Name.
        /// </summary>
        public sealed class FontNameConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // Only trims; the name is not checked against the installed families.
                return value is string name ? name.Trim() : base.ConvertFrom(context, culture, value);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Built fresh from FontFamily.Families on each call.
                return new StandardValuesCollection(FontFamily.Families.Select(f => f.Name).ToArray());
            }
        }

        /// <summary>
        /// Offers the units for Font.Unit, except Display, which is no font unit.
        /// </summary>
        public sealed class FontUnitConverter : EnumConverter
        {
            public FontUnitConverter() : base(typeof(GraphicsUnit))
            { }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // EnumConverter still converts any unit to and from text; only the offered list
                // leaves Display out.
                return new StandardValuesCollection(Enum.GetValues<GraphicsUnit>().Where(u => u != GraphicsUnit.Display).ToArray());
            }
        }
    }
}

/*
 * Describes a font as a family, em size, style, unit and two GDI flags, and turns that description
 * into SkiaSharp objects when they are needed. Constructors either take a resolved FontFamily or
 * resolve a family name through FontFamily. The shorter overloads chain down, filling in Regular
 * style, Point units, char set 1 and non-vertical. The SKTypeface and the line spacing are
 * computed lazily on first use and cached in private fields, so property reads after construction
 * may call into SkiaSharp. Equality, hashing and serialization work from the family name rather
 * than from the FontFamily object.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using SkiaSharp;

namespace System.Drawing
{
    /// <summary>
    /// An internal implementation of System.Drawing.Font class, based on SkiaSharp library.
    /// </summary>
    [TypeConverter(typeof(FontConverter))]
    public sealed class Font : MarshalByRefObject, ICloneable, IDisposable, ISerializable
    {
        /// <summary>
        /// Cache for InternalTypeface; it stays null until that property is first read.
        /// </summary>
        private SKTypeface typeface = default;
        /// <summary>
        /// Cached line spacing in pixels at 96 dpi, filled by GetHeight(float). Zero means not yet
        /// measured, so a face whose spacing really is zero is measured again on every call.
        /// </summary>
        private float spacing = 0;

        public byte GdiCharSet { get; }

        public bool GdiVerticalFont { get; }

        /// <summary>
        /// Rounds the 96 dpi height up, so a spacing of 18.4 px gives 19.
        /// </summary>
        public int Height => (int)Math.Ceiling(GetHeight());

        [TypeConverter(typeof(FontConverter.FontNameConverter))]
        public string Name => FontFamily.Name;

        public float Size { get; }

        /// <summary>
        /// Converts through inches: a 16 px font is 16 / 96 = 0.1667 in, which times 72 gives 12
        /// points.
        /// </summary>
        public float SizeInPoints => FontHelper.ConvertUnits(Unit, GraphicsUnit.Point, Size);

        public FontStyle Style { get; }

        public FontFamily FontFamily { get; }

        [TypeConverter(typeof(FontConverter.FontUnitConverter))]
        public GraphicsUnit Unit { get; }

        /// <summary>
        /// Returns the font name for public fonts, and an empty string for private fonts.
        /// </summary>
        public string OriginalFontName
        {
            get
            {
                if (!FontFamily.IsPrivate)
                    return Name;
                return "";
            }
        }

        /// <summary>
        /// Checks the system font.
        /// </summary>
        public bool IsSystemFont
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the system font name for system fonts, and empty string for non-system fonts.
        /// </summary>
        public string SystemFontName
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets a value indicating whether this System.Drawing.Font object is bold.
        /// </summary>
        public bool Bold => (Style & FontStyle.Bold) != 0;

        /// <summary>
        /// Gets a value indicating whether this System.Drawing.Font object is italic.
        /// </summary>
        public bool Italic => (Style & FontStyle.Italic) != 0;

        /// <summary>
        /// Gets a value indicating whether this System.Drawing.Font object is underlined.
        /// </summary>
        public bool Underline => (Style & FontStyle.Underline) != 0;

        /// <summary>
        /// Gets a value indicating whether this System.Drawing.Font object is strikeout.
        /// </summary>
        public bool Strikeout => (Style & FontStyle.Strikeout) != 0;

        /// <summary>
        /// Internal typeface to use in SkiaSharp drawing
        /// </summary>
        public SKTypeface InternalTypeface
        {
            get
            {
                // Resolved once per instance from the family and this font's style. Style and
                // FontFamily are get-only, so the cached face keeps matching them.
                if (typeface is null)
                    typeface = FontFamily.GetTypeface(Style);
                return typeface;
            }
        }

        /// <summary>
        /// Intializes a new instance from a previous font with a new style.
        /// </summary>
        public Font(Font prototype, FontStyle newStyle)
        {
            // The caches are not copied, so the new font looks up its own typeface for newStyle on
            // first use.
            FontFamily = prototype.FontFamily;
            Size = prototype.Size;
            Style = newStyle;
            Unit = prototype.Unit;
            GdiCharSet = prototype.GdiCharSet;
            GdiVerticalFont = prototype.GdiVerticalFont;
        }

        public Font(FontFamily family, float emSize)
            : this(family, emSize, FontStyle.Regular)
        { }


        public Font(FontFamily family, float emSize, FontStyle style)
            : this(family, emSize, style, GraphicsUnit.Point)
        { }

        public Font(FontFamily family, float emSize, GraphicsUnit unit)
            : this(family, emSize, FontStyle.Regular, unit)
        { }

        /// <summary>
        /// Char set 1 is the value passed down by every overload that does not take one.
        /// </summary>
        public Font(FontFamily family, float emSize, FontStyle style, GraphicsUnit unit)
            : this(family, emSize, style, unit, 1)
        { }

        public Font(FontFamily family, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet)
            : this(family, emSize, style, unit, gdiCharSet, false)
        { }

        public Font(FontFamily family, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        {
            FontFamily = family;
            Size = emSize;
            Style = style;
            Unit = unit;
            GdiCharSet = gdiCharSet;
            GdiVerticalFont = gdiVerticalFont;
        }

        public Font(string familyName, float emSize)
            : this(familyName, emSize, FontStyle.Regular)
        { }

        public Font(string familyName, float emSize, GraphicsUnit unit)
            : this(familyName, emSize, FontStyle.Regular, unit)
        { }

        public Font(string familyName, float emSize, FontStyle style)
            : this(familyName, emSize, style, GraphicsUnit.Point)
        { }

        public Font(string familyName, float emSize, FontStyle style, GraphicsUnit unit)
            : this(familyName, emSize, style, unit, 1)
        { }

        public Font(string familyName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet)
            : this(familyName, emSize, style, unit, gdiCharSet, false)
        { }

        public Font(string familyName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        : this(familyName, emSize, style, unit, gdiCharSet, gdiVerticalFont, null)
        { }

        public Font(string familyName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont, System.Drawing.Text.FontCollection fontCollection)
        {
            // The name is looked up in the given collection, or the installed fonts when it is
            // null, and falls back to FontFamilyMatcher. Because of that fallback, Name may end up
            // different from familyName.
            FontFamily = new FontFamily(familyName, fontCollection);
            Size = emSize;
            Style = style;
            Unit = unit;
            GdiCharSet = gdiCharSet;
            GdiVerticalFont = gdiVerticalFont;
        }

        ~Font()
        {
            Dispose(false);
        }

        /// <summary>
        /// A name starting with '@' marks a vertical face. Null or an empty string gives false,
        /// because the null-conditional length fails the comparison.
        /// </summary>
        private static bool IsVerticalName(string? familyName)
        {
            return familyName?.Length > 0 && familyName[0] == '@';
        }

        /// <summary>
        /// Rebuilds the font from the four values GetObjectData writes. GdiCharSet is not stored,
        /// so it is never assigned here and stays 0.
        /// </summary>
        private Font(SerializationInfo info, StreamingContext context)
        {
            FontFamily = new FontFamily(info.GetString("Name"));
            Style = (FontStyle)info.GetValue("Style", typeof(FontStyle));
            Unit = (GraphicsUnit)info.GetValue("Unit", typeof(GraphicsUnit));
            Size = info.GetSingle("Size");
            // Name reads FontFamily, which is why the family is assigned first; the vertical flag
            // comes from the resolved family name.
            GdiVerticalFont = IsVerticalName(Name);
        }

        void ISerializable.GetObjectData(SerializationInfo si, StreamingContext context)
        {
            si.AddValue("Name", Name);
            si.AddValue("Size", Size);
            si.AddValue("Style", Style);
            si.AddValue("Unit", Unit);
        }

        /// <summary>
        /// Returns null when the typeface is null or when the current FontFamilyMatcher finds no
        /// family for it; a font it does create uses Point units.
        /// </summary>
        public static Font? FromSKTypeface(SKTypeface typeface, float emSize, FontStyle style)
        {
            if (typeface is null)
                return null;

            var family = FontFamily.FontFamilyMatcher.GetFontFamilyForTypeface(typeface, style);
            if (family != null)
                return new Font(family, emSize, style);
            return null;
        }

        public object Clone()
        {
            // The clone shares the same FontFamily reference and copies the value settings, then
            // rebuilds its own caches on demand.
            return new Font(FontFamily, Size, Style, Unit, GdiCharSet, GdiVerticalFont);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
        }

        public override bool Equals([NotNullWhen(true)] object obj)
        {
            if (obj is not Font font)
                return false;
            // Compares by family name rather than FontFamily identity, so two fonts built
            // separately from the same name can be equal.
            return Name == font.Name &&
                    Size == font.Size &&
                    Style == font.Style &&
                    Unit == font.Unit &&
                    GdiCharSet == font.GdiCharSet &&
                    GdiVerticalFont == font.GdiVerticalFont;
        }

        public override int GetHashCode()
        {
            int hash = 1903003160;
            unchecked
            {
                // Hashes a subset of the fields that Equals compares, so equal fonts always share
                // a hash code.
                hash = (hash * -1521134295) + Name.GetHashCode();
                hash = (hash * -1521134295) + Size.GetHashCode();
                hash = (hash * -1521134295) + Style.GetHashCode();
                hash = (hash * -1521134295) + Unit.GetHashCode();
            }
            return hash;
        }

        public override string ToString()
        {
            // Unit is printed as its integer value, not as the enum name.
            return $"[{GetType().Name}: Name={Name}, Size={Size}, Units={(int)Unit}, GdiCharSet={GdiCharSet}, GdiVerticalFont={GdiVerticalFont}]";
        }

        public float GetHeight(Graphics graphics)
        {
            // GetHeight(float) divides by 96, so this returns the cached spacing multiplied by
            // graphics.FontScale.
            return GetHeight(graphics.FontScale * 96f);
        }

        public float GetHeight()
        {
            return GetHeight(96);
        }

        public float GetHeight(float dpi)
        {
            if (spacing == 0)
            {
                // Measures at the font's size in pixels (12 points becomes 16 px) with scale 1 and
                // no skew. The SKFont is disposed right after Spacing is read.
                using var skFont = InternalTypeface.ToFont(FontHelper.ConvertUnits(Unit, GraphicsUnit.Pixel, Size), 1, 0);
                spacing = skFont.Spacing;
            }
            // The spacing is treated as a 96 dpi value and scaled linearly: at 144 dpi a 16 px
            // spacing becomes 24.
            return spacing * dpi / 96f;
        }

        public void ToLogFont(object logFont)
        {
            ToLogFont(logFont, null);
        }

        public void ToLogFont(object logFont, Graphics graphics)
        {
        }
    }
}

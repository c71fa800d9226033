/*
 * Represents a font family as a name, a native name and a default weight, width and slant. For a
 * requested FontStyle it produces SkiaSharp typefaces by asking the font collection it came from.
 * Each public constructor finds an existing family, either in a collection or through the
 * replaceable FontFamilyMatcher, and copies that family's data with SetData. The installed
 * collection is created lazily once and shared by all families. Cell metrics are cached per style
 * in a per-instance table.
 */
using SkiaSharp;
using System.Collections;

namespace System.Drawing
{
    public sealed class FontFamily : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Cache of Metrics objects keyed by FontStyle, filled by GetMetrics.
        /// </summary>
        private readonly Hashtable metrics = new Hashtable();

        private System.Drawing.Text.FontCollection? _fontCollection;
        /// <summary>
        /// Shared installed collection, created lazily; read it only through InstalledFonts.
        /// </summary>
        private static System.Drawing.Text.FontCollection? installedFonts;

        private SKFontStyleSlant _slant;

        public string Name { get; private set; }
        public string NativeName { get; private set; }
        internal bool IsPrivate { get; private set; }

        private int _width = TypefaceData.FontWidthNormal;
        private int _weight = TypefaceData.FontWeightRegular;

        /// <summary>
        /// Lookup strategy used when a name is not found in a collection and when an SKTypeface is
        /// mapped back to a family. Assign FontFamilyMatcher to replace it.
        /// </summary>
        public interface IFontFamilyMatcher
        {
            FontFamily? GetFontFamilyOrDefault(string name);
            FontFamily? GetFontFamilyForTypeface(SKTypeface typeface, FontStyle style);
        }

        public class DefaultFontFamilyMatcher : IFontFamilyMatcher
        {
            public FontFamily? GetFontFamilyOrDefault(string name)
            {
                // An unknown name falls back to GenericSansSerif.
                return InstalledFonts.Find(name) ?? FontFamily.GenericSansSerif;
            }
            public FontFamily? GetFontFamilyForTypeface(SKTypeface typeface, FontStyle style)
            {
                return InstalledFonts.Find(typeface, style);
            }
        }

        private static readonly object lockObj = new object();

        public static IFontFamilyMatcher FontFamilyMatcher { get; set; } = new DefaultFontFamilyMatcher();

        internal FontFamily(string nativeName, TypefaceData gdiData, System.Drawing.Text.FontCollection fontCollection, bool isPrivate)
        {
            NativeName = nativeName;
            Name = gdiData.Name;
            _weight = gdiData.Weight;
            _width = gdiData.Width;
            _slant = gdiData.Slant;

            _fontCollection = fontCollection;
            IsPrivate = isPrivate;
        }

        public FontFamily(string name)
            : this(name, null)
        { }

        public FontFamily(string name, System.Drawing.Text.FontCollection? fontCollection)
        {
            // A null collection means the installed fonts, and a miss there goes to
            // FontFamilyMatcher. The collection copied by SetData therefore comes from the found
            // family and can differ from the one passed in.
            fontCollection ??= InstalledFonts;
            var ff = fontCollection.Find(name);
            if (ff == null)
                ff = FontFamilyMatcher.GetFontFamilyOrDefault(name);

            SetData(ff);
        }

        /// <summary>
        /// Copies every identifying field, including the source's collection, so this instance
        /// resolves typefaces exactly as the found family does. The metrics cache is not copied.
        /// </summary>
        internal void SetData(FontFamily? other)
        {
            _fontCollection = other._fontCollection;
            Name = other.Name;
            NativeName = other.NativeName;
            _slant = other._slant;
            _width = other._width;
            _weight = other._weight;
            IsPrivate = other.IsPrivate;
        }

        public void Dispose()
        {
        }

        public override bool Equals(object? obj)
        {
            if (obj is not FontFamily family)
                return false;

            // Compares names with case-sensitive equality, whereas Match(string) ignores case.
            return Name == family.Name;
        }

        public override int GetHashCode() => Name.GetHashCode();

        public override string ToString() => $"[{GetType().Name}: Name={Name}]";

        /// <summary>
        /// Static initializers run in textual order, so lockObj is already set when these fields
        /// call the generic constructor. That constructor reaches InstalledFonts and locks on
        /// lockObj, so moving these fields above it would make the lock fail.
        /// </summary>
        public static readonly FontFamily GenericMonospace = new FontFamily(System.Drawing.Text.GenericFontFamilies.Monospace);

        public static readonly FontFamily GenericSansSerif = new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif);

        public static readonly FontFamily GenericSerif = new FontFamily(System.Drawing.Text.GenericFontFamilies.Serif);

        public string GetName(int language)
        {
            return Name;
        }

        public bool IsStyleAvailable(FontStyle style)
        {
            // Availability is judged by the flags of the typeface the collection returns. Any
            // style other than the three listed cases, such as Underline or Bold|Underline,
            // returns true without checking.
            var skFont = GetTypeface(style);
            switch (style)
            {
                case FontStyle.Bold:
                    return skFont.IsBold;

                case FontStyle.Italic:
                    return skFont.IsItalic;

                case FontStyle.Bold | FontStyle.Italic:
                    return skFont.IsBold && skFont.IsItalic;

                default:
                    return true;
            }
        }

        public SKTypeface GetTypeface(FontStyle style)
        {
            int weight = _weight;
            // Bold raises the weight only when the family's own weight is regular; a family stored
            // with another weight keeps it. Italic always overrides the stored slant, and without
            // Italic the stored slant is kept.
            if (weight == TypefaceData.FontWeightRegular && (style & FontStyle.Bold) != 0)
                weight = TypefaceData.FontWeightBold;

            SKFontStyleSlant slant = _slant;
            if ((style & FontStyle.Italic) != 0)
                slant = SKFontStyleSlant.Italic;

            return GetTypeface(weight, _width, slant);
        }

        public SKTypeface GetTypeface(int weight, int width, SKFontStyleSlant slant)
        {
            // Resolution is delegated to this family's collection, using both the display name and
            // the native name.
            return _fontCollection.GetTypeface(Name, NativeName, weight, width, slant);
        }

        internal bool Match(string name)
        {
            return Name.Equals(name, StringComparison.OrdinalIgnoreCase);
        }

        internal bool Match(SKTypeface typeface, FontStyle style)
        {
            if (typeface is null)
                return false;

            // After the native name matches, only weight and width are compared, not slant. An
            // italic and an upright face of the same weight therefore both match.
            if (NativeName == typeface.FamilyName)
            {
                var tf = GetTypeface(style);
                if (tf.FontWeight == typeface.FontWeight && tf.FontWidth == typeface.FontWidth)
                    return true;
            }
            return false;
        }

        private static System.Drawing.Text.FontCollection InstalledFonts
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the collection
                // exists. The inner test stops a thread that waited on the lock from creating a
                // second collection.
                if(installedFonts is null) 
                {
                    lock (lockObj)
                    {
                        if (installedFonts is null)
                        {
                            installedFonts = new System.Drawing.Text.InstalledFontCollection();
                        }
                    }
                }
                return installedFonts;
            }
        }
        public static FontFamily[] Families => InstalledFonts.Families;

        public FontFamily(System.Drawing.Text.GenericFontFamilies genericFamily)
        {
            _fontCollection = InstalledFonts;

            // Tries the platform's preferred name first, then SkiaSharp's default family name, and
            // throws if neither is among the installed fonts.
            var typefaceName = NameFromGenericFamily(genericFamily);
            var ffGeneric = InstalledFonts.Find(typefaceName);
            if (ffGeneric != null)
            {
                SetData(ffGeneric);
                return;
            }

            typefaceName = SKTypeface.Default?.FamilyName ?? "";

            ffGeneric = InstalledFonts.Find(typefaceName);
            if (ffGeneric != null)
            {
                SetData(ffGeneric);
                return;
            }

            throw new Exception("Cannot create generic font " + genericFamily.ToString());
        }

        private static string NameFromGenericFamily(System.Drawing.Text.GenericFontFamilies genericFamily)
        {
            // Only PlatformID.Unix counts as Linux here; every other platform gets the
            // Windows-style names.
            var isLinux = Environment.OSVersion.Platform == PlatformID.Unix;
            switch (genericFamily)
            {
                case Text.GenericFontFamilies.Monospace:
                    return isLinux ? "Liberation Mono" : "Courier New";
                case Text.GenericFontFamilies.Serif:
                    return isLinux ? "DejaVu Serif" : "Times New Roman";
                case Text.GenericFontFamilies.SansSerif:
                default:
                    //win: Microsoft Sans Serif, lin: only DejaVu Sans
                    return isLinux ? "DejaVu Sans" : "Microsoft Sans Serif";
            }

        }

        public int GetCellAscent(FontStyle style)
        {
            Metrics metrics = GetMetrics(style);
            return metrics.CellAscent;
        }

        public int GetCellDescent(FontStyle style)
        {
            Metrics metrics = GetMetrics(style);

            return metrics.CellDescent;
        }

        public int GetEmHeight(FontStyle style)
        {
            Metrics metrics = GetMetrics(style);

            return metrics.EmHeight;
        }

        public int GetLineSpacing(FontStyle style)
        {
            Metrics metrics = GetMetrics(style);
            return metrics.LineSpacing;
        }

        private sealed class Metrics
        {
            public FontStyle Style { get; }
            public int CellAscent { get; }
            public int CellDescent { get; }
            public int EmHeight { get; }
            public int LineSpacing { get; }

            public Metrics(FontFamily family, FontStyle style)
            {
                Style = style;
                var skFont = family.GetTypeface(style);
                // Building the SKFont at a size equal to UnitsPerEm makes its metrics come out in
                // font design units, matching EmHeight.
                using var font = skFont.ToFont(skFont.UnitsPerEm, 1, 0);
                // SkiaSharp reports ascent as a negative offset above the baseline, so it is
                // negated.
                CellAscent = - (int)font.Metrics.Ascent;
                CellDescent = (int)font.Metrics.Descent;
                EmHeight = skFont.UnitsPerEm;
                // The three terms are summed before truncating: ascent -1854.4, descent 434.3 and
                // leading 67.2 give 2355.
                LineSpacing = (int)(- font.Metrics.Ascent + font.Metrics.Descent + font.Metrics.Leading);
            }
        }

        private Metrics GetMetrics(FontStyle style)
        {
            // Each style's metrics are computed once per family instance and then reused.
            if (!metrics.ContainsKey(style))
            {
                metrics[style] = new Metrics(this, style);
            }

            return metrics[style] as Metrics;
        }
    }
}

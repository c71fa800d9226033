/*
 * Provides two font helpers: building the list of GDI-style family names a SkiaSharp family should
 * expose, and converting lengths between GraphicsUnit values. Names come from the family's upright
 * styles. The family's main regular/bold pair is folded into the plain name, and other weights or
 * widths are listed under names of their own. Unit conversion goes through inches as a common
 * intermediate.
 */
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace System.Drawing
{
    internal static class FontHelper
    {
        public static TypefaceData[] GetGdiCompatibleFamilyNames(string familyName)
        {
            // Outside Windows and macOS only the plain family name is returned, with no per-style
            // entries.
            if (!(Runtime.InteropServices.RuntimeInformation.IsOSPlatform(Runtime.InteropServices.OSPlatform.Windows) || 
                Runtime.InteropServices.RuntimeInformation.IsOSPlatform(Runtime.InteropServices.OSPlatform.OSX)))
            {
                //undocumented support for *nix fonts
                //actually undocumented in GDI+, it works everywhere
                return new TypefaceData[] { new TypefaceData(familyName) };
            }

            var typefaces = new List<TypefaceData>();

            SKFontStyleSet styles = SKFontManager.Default.GetFontStyles(familyName);

            //Add typeface with regular widths and two GDI weights (400, 700)
            var widths = new List<int>();
            var weights = new List<int>();
            foreach (SKFontStyle styleSKFS in styles)
            {
                if (styleSKFS.Slant == SKFontStyleSlant.Upright)
                {
                    if (!widths.Contains(styleSKFS.Width))
                        widths.Add(styleSKFS.Width);
                    if (!weights.Contains(styleSKFS.Weight))
                        weights.Add(styleSKFS.Weight);
                }
            }
            weights.Sort();
            // One shared width is kept as is; otherwise the normal width is assumed. Exactly two
            // weights become the regular/bold pair; otherwise the regular and bold constants are
            // used. For example, upright weights 350 and 600 in a single width form that pair, and
            // both are covered by the plain name.
            var w = (widths.Count == 1) ? widths[0] : TypefaceData.FontWidthNormal;
            var w1 = (weights.Count == 2) ? weights[0] : TypefaceData.FontWeightRegular;
            var w2 = (weights.Count == 2) ? weights[1] : TypefaceData.FontWeightBold;
            // The plain name is always the first entry.
            typefaces.Add(new TypefaceData(familyName));

            for (int i = 0; i < styles.Count; i++)
            {
                var styleSKFS = styles[i];
                // Skips italic faces, the bold weight, and the regular weight at the chosen width.
                // Anything else, such as a third weight or a regular face at another width, gets
                // the family name plus its style name.
                if (styleSKFS.Slant == SKFontStyleSlant.Upright && 
                    styleSKFS.Weight != w2 &&
                    (styleSKFS.Weight != w1 || styleSKFS.Width != w))
                {
                    string gdiName = familyName + " " +  styles.GetStyleName(i);
                    // Duplicate names are skipped, so two styles sharing a style name yield one
                    // entry carrying the first style's data.
                    if (!typefaces.Where(x => x.Name == gdiName).Any())
                        typefaces.Add(new TypefaceData(gdiName, styleSKFS.Weight, styleSKFS.Width, styleSKFS.Slant));
                }
            }

            return typefaces.ToArray();
        }

        public static float ConvertUnits(GraphicsUnit fromUnit, GraphicsUnit toUnit, float nSrc)
        {
            float nInch;
            // Converts the source to inches first, using 75 per inch for Display, 300 for
            // Document, 96 for Pixel and World, 72 for Point and 25.4 for Millimeter.
            switch (fromUnit)
            {
                case GraphicsUnit.Display:
                    nInch = nSrc / 75;
                    break;

                case GraphicsUnit.Document:
                    nInch = nSrc / 300;
                    break;

                case GraphicsUnit.Inch:
                    nInch = nSrc;
                    break;

                case GraphicsUnit.Millimeter:
                    nInch = nSrc / 25.4f;
                    break;

                case GraphicsUnit.World:
                case GraphicsUnit.Pixel:
                    nInch = nSrc / 96;
                    break;

                case GraphicsUnit.Point:
                    nInch = nSrc / 72f;
                    break;

                default:
                    throw new ArgumentException("Invalid GraphicsUnit");
            }

            float nRet;
            // Scales inches back out with the same factors: 12 points is 12 / 72 = 0.1667 in,
            // which as Pixel is 16. An unknown unit on either side throws ArgumentException.
            switch (toUnit)
            {
                case GraphicsUnit.Display:
                    nRet = nInch * 75;
                    break;

                case GraphicsUnit.Document:
                    nRet = nInch * 300;
                    break;

                case GraphicsUnit.Inch:
                    nRet = nInch;
                    break;

                case GraphicsUnit.Millimeter:
                    nRet = nInch * 25.4f;
                    break;

                case GraphicsUnit.World:
                case GraphicsUnit.Pixel:
                    nRet = nInch * 96;
                    break;

                case GraphicsUnit.Point:
                    nRet = nInch * 72;
                    break;

                default:
                    throw new ArgumentException("Invalid GraphicsUnit");
            }

            return nRet;
        }
    }
}

/*
 * Checks the Font and FontFamily layer that sits on SkiaSharp typefaces. Family names resolve
 * regardless of case, the generic families map to the installed DejaVu faces, and unknown names
 * fall back to sans-serif. A Font has to pick the styled typeface and scale its height by
 * Graphics.FontScale. FontConverter has to turn a font into an invariant string and read it back.
 */
using System.ComponentModel;
using System.Drawing;
using SkiaSharp;
using Xunit;

namespace SystemDrawing.Tests
{
    public class FontTests
    {
        [Fact]
        public void FontFamily_FindsInstalledAndGenericFamilies()
        {
            // A lowercase name finds the installed family, and Name returns its proper
            // capitalisation.
            Assert.Equal("DejaVu Serif", new FontFamily("dejavu serif").Name);
            Assert.Equal("DejaVu Sans", FontFamily.GenericSansSerif.Name);
            Assert.Equal("DejaVu Serif", FontFamily.GenericSerif.Name);
            // GenericMonospace has to be one of the entries in Families.
            Assert.Contains(FontFamily.GenericMonospace, FontFamily.Families);
            // A name that is not installed falls back to the generic sans-serif family.
            Assert.Equal("DejaVu Sans", new FontFamily("No Such Family").Name);
        }

        [Fact]
        public void Font_ResolvesTheStyledTypefaceOfItsFamily()
        {
            var font = new Font("DejaVu Sans", 12, FontStyle.Bold);

            Assert.Equal("DejaVu Sans", font.InternalTypeface.FamilyName);
            Assert.True(font.InternalTypeface.IsBold);
            using var bitmap = new SKBitmap(1, 1);
            using var canvas = new SKCanvas(bitmap);
            using var graphics = new Graphics(canvas) { FontScale = 2 };
            // With FontScale 2 the height is expected to double; the comparison uses 3 decimal
            // places.
            Assert.Equal(font.GetHeight() * 2, font.GetHeight(graphics), 3);
        }

        [Fact]
        public void FontConverter_RoundTripsNameSizeUnitAndStyle()
        {
            var converter = TypeDescriptor.GetConverter(typeof(Font));
            Assert.IsType<FontConverter>(converter);

            var text = converter.ConvertToInvariantString(new Font("DejaVu Sans", 12, FontStyle.Bold | FontStyle.Italic));
            // The invariant form is "family, size plus unit, style=flags", with the styles
            // separated by commas.
            Assert.Equal("DejaVu Sans, 12pt, style=Bold, Italic", text);
            Assert.Equal(new Font("DejaVu Sans", 12, FontStyle.Bold | FontStyle.Italic), converter.ConvertFromInvariantString(text));
            // The unit "px" is parsed as GraphicsUnit.Pixel, and a missing style part means
            // Regular.
            Assert.Equal(new Font("DejaVu Serif", 10.5f, FontStyle.Regular, GraphicsUnit.Pixel), converter.ConvertFromInvariantString("DejaVu Serif, 10.5px"));
        }
    }
}

/*
 * Draws with System.Drawing brushes through the Graphics class that wraps a SkiaSharp SKCanvas,
 * then samples pixels to check the gradient colours. Render clears a new bitmap to transparent,
 * runs the drawing code, flushes the canvas and returns the bitmap, which the caller disposes.
 * AssertColor compares all four channels within a tolerance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SkiaSharp;
using Xunit;

namespace SystemDrawing.Tests
{
    public class BrushTests
    {
        private static SKBitmap Render(int width, int height, Action<Graphics> draw)
        {
            var bitmap = new SKBitmap(width, height);
            using var canvas = new SKCanvas(bitmap);
            canvas.Clear(SKColors.Transparent);
            using (var graphics = new Graphics(canvas))
                draw(graphics);
            canvas.Flush();
            return bitmap;
        }

        private static void AssertColor(Color expected, SKColor actual, int tolerance = 4)
        {
            Assert.True(Math.Abs(expected.R - actual.Red) <= tolerance && Math.Abs(expected.G - actual.Green) <= tolerance
                && Math.Abs(expected.B - actual.Blue) <= tolerance && Math.Abs(expected.A - actual.Alpha) <= tolerance,
                $"expected {expected}, got {actual}");
        }

        [Fact]
        public void LinearGradientBrush_WithBlend_GivesFactorColoursAlongTheStrip()
        {
            // With a width of 101, pixels 0 and 100 sit at the two ends and pixel 50 at the
            // middle.
            var strip = new RectangleF(0, 0, 101, 4);
            var brush = new LinearGradientBrush(strip, Color.Red, Color.Blue, LinearGradientMode.Horizontal);
            // At position 0.5 the factor 0.25 mixes in a quarter of blue: red 255×0.75 ≈ 191 and
            // blue 255×0.25 ≈ 64.
            brush.Blend = new Blend(3) { Factors = new[] { 0f, 0.25f, 1f }, Positions = new[] { 0f, 0.5f, 1f } };

            using var bitmap = Render(101, 4, g => g.FillRectangle(brush, strip));

            AssertColor(Color.Red, bitmap.GetPixel(0, 2));
            // A quarter of the way from red to blue at the middle position.
            AssertColor(Color.FromArgb(191, 0, 64), bitmap.GetPixel(50, 2));
            AssertColor(Color.Blue, bitmap.GetPixel(100, 2));
        }

        [Fact]
        public void LinearGradientBrush_InterpolationColorsReplaceTheTwoColours()
        {
            var strip = new RectangleF(0, 0, 101, 4);
            var brush = new LinearGradientBrush(strip, Color.Red, Color.Blue, LinearGradientMode.Horizontal);
            brush.InterpolationColors = new ColorBlend { Colors = new[] { Color.Black, Color.Lime, Color.White }, Positions = new[] { 0f, 0.5f, 1f } };
            // Setting InterpolationColors leaves Blend null, because the two cannot both apply.
            Assert.Null(brush.Blend);

            using var bitmap = Render(101, 4, g => g.FillRectangle(brush, strip));

            AssertColor(Color.Black, bitmap.GetPixel(0, 2));
            AssertColor(Color.Lime, bitmap.GetPixel(50, 2));
            AssertColor(Color.White, bitmap.GetPixel(100, 2));
        }

        [Fact]
        public void PathGradientBrush_CentreHasCentreColour_EdgeHasSurroundColour()
        {
            var path = new GraphicsPath();
            path.AddEllipse(new RectangleF(0, 0, 100, 100));
            // A single surround colour covers the whole edge of the ellipse.
            var brush = new PathGradientBrush(path) { CenterColor = Color.White, SurroundColors = new[] { Color.Blue } };

            using var bitmap = Render(100, 100, g => g.FillPath(brush, path));

            // The tolerances are wider here because pixel (50,2) lies just inside the edge, not
            // exactly on it.
            AssertColor(Color.White, bitmap.GetPixel(50, 50), 8);
            AssertColor(Color.Blue, bitmap.GetPixel(50, 2), 16);
            // Outside the ellipse nothing is drawn.
            Assert.Equal(0, bitmap.GetPixel(1, 1).Alpha);
        }
    }
}

/*
 * Measures text with GDI+, supplies lazily created fonts and the screen DPI, flood-fills bitmaps,
 * and captures a control's painted image into a bitmap. The font and DPI properties create their
 * value on first read and keep it in a static field for later calls. All text measurement goes
 * through MeasureTextWithFont, then MeasureTextWithGraphics, then MeasureCharacterBounds, each
 * adding a default argument. FloodFill and CaptureControlImage stand apart from the font code and
 * share no state with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Collections.Generic;

namespace TextMeasurement {
    internal static class TextMetrics {
        /// <summary>
        /// Values are distinct powers of two, so CaptureControlImage can combine them with a
        /// bitwise OR into one message argument.
        /// </summary>
        [Flags]
        private enum PrintFlags {
            NonClient = 2,
            Client = 4,
            EraseBackground = 8,
            Children = 16
        }

        /// <summary>
        /// Each font field stays null until its property is first read, and is then reused for the
        /// rest of the process.
        /// </summary>
        private static System.Drawing.Font defaultFont;
        private static System.Drawing.Font scaledDefaultFont;
        private static System.Drawing.Font systemFont;
        private static System.Drawing.Font arialFont;
        private static System.Drawing.Font courierFont;
        /// <summary>
        /// Zero means "not yet measured"; the Dpi getter fills it in on first use.
        /// </summary>
        private static int dpi;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int wMsg,
          IntPtr wParam, PrintFlags lParam);

        public static int Dpi {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (dpi == 0) {
                    dpi = GetDpi();
                }
                return dpi;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetDpi() {
            // Reads the horizontal resolution from a Graphics over a throwaway 1x1 bitmap,
            // truncating any fraction to an int.
            using (Bitmap bitmap = new Bitmap(1, 1)) {
                using (Graphics graphics = Graphics.FromImage(bitmap)) {
                    return (int)graphics.DpiX;
                }
            }
        }

        public static System.Drawing.Font DefaultFont {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (defaultFont == null) {
                    // The language is read only on the first call, so a later culture change does
                    // not change the cached font. Cultures other than "ja" and "zh" fall to the
                    // default case.
                    switch (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName) {
                        case "ja":
                            defaultFont = new System.Drawing.Font("MS UI Gothic", 9f);
                            break;
                        case "zh":
                            defaultFont = new System.Drawing.Font("SimSun", 9f);
                            break;
                        default:
                            defaultFont = new System.Drawing.Font("Tahoma", 8f);
                            break;
                    }
                }
                return defaultFont;
            }
        }

        /// <summary>
        /// Matches DefaultFont for "ja" and "zh", but for every other language it uses a different
        /// face at 10pt rather than 8pt.
        /// </summary>
        public static System.Drawing.Font SystemFont {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (systemFont == null) {
                    switch (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName) {
                        case "ja":
                            systemFont = new System.Drawing.Font("MS UI Gothic", 9f);
                            break;
                        case "zh":
                            systemFont = new System.Drawing.Font("SimSun", 9f);
                            break;
                        default:
                            systemFont = new System.Drawing.Font("Arial", 10f);
                            break;
                    }
                }
                return systemFont;
            }
        }

        public static System.Drawing.Font ArialFont {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (arialFont == null) {
                    arialFont = new System.Drawing.Font("Arial", 10f);
                }
                return arialFont;
            }
        }

        public static System.Drawing.Font CourierFont {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (courierFont == null) {
                    courierFont = new System.Drawing.Font("Courier New", 10f);
                }
                return courierFont;
            }
        }

        public static System.Drawing.Font ScaledDefaultFont {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (scaledDefaultFont == null) {
                    // The base point size is multiplied by 96 divided by the measured DPI. At 144
                    // DPI the factor is 0.667, so the 8pt default becomes about 5.33pt. At 96 DPI
                    // the factor is 1 and the size is unchanged.
                    float designerDpiScale = 96f / Dpi;
                    switch (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName) {
                        case "ja":
                            scaledDefaultFont = new System.Drawing.Font("MS UI Gothic", 9f * designerDpiScale);
                            break;
                        case "zh":
                            scaledDefaultFont = new System.Drawing.Font("SimSun", 9f * designerDpiScale);
                            break;
                        default:
                            scaledDefaultFont = new System.Drawing.Font("Tahoma", 8f * designerDpiScale);
                            break;
                    }
                }
                return scaledDefaultFont;
            }
        }

        /// <summary>
        /// Unlike the font properties, this value is measured again on each read and is not cached.
        /// </summary>
        public static int DefaultFontHeight {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                int num;
                using (Bitmap bitmap = new Bitmap(1, 1)) {
                    using (Graphics graphics = Graphics.FromImage(bitmap)) {
                        // "Wg" has both a tall capital and a descender, so the measured height
                        // spans a full line. Rounding turns a height such as 12.6 into 13.
                        num = (int)System.Math.Round(MeasureTextWithFont("Wg", DefaultFont).Height);
                    }
                }
                return num;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SizeF MeasureText(string s) {
            return MeasureTextWithFont(s, DefaultFont);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SizeF MeasureTextWithFont(string s, Font f) {
            using (Bitmap bitmap = new Bitmap(1, 1)) {
                using (StringFormat stringFormat = new StringFormat()) {
                    Graphics g = Graphics.FromImage(bitmap);
                    return MeasureTextWithGraphics(g, s, f, stringFormat);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SizeF MeasureTextWithGraphics(Graphics g, string str, Font font, StringFormat stringFormat) {
            // The 10000x10000 layout rectangle is only an upper bound. Text that fits inside it is
            // measured at its natural size.
            return MeasureCharacterBounds(g, str, font, new RectangleF(0, 0, 10000, 10000), stringFormat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SizeF MeasureCharacterBounds(Graphics g, string str, Font font, RectangleF rect, StringFormat stringFormat) {
            // Null or empty text returns a zero size without calling GDI+.
            if (string.IsNullOrEmpty(str)) {
                return new SizeF(0, 0);
            }
            CharacterRange[] ranges = new CharacterRange[] { new CharacterRange(0, str.Length) };
            StringFormatFlags flags = stringFormat.FormatFlags;
            // Without this flag, trailing spaces would not count toward the measured width, so "ab
            // " would measure the same as "ab".
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            stringFormat.SetMeasurableCharacterRanges(ranges);
            Region[] regions = g.MeasureCharacterRanges(str, font, rect, stringFormat);
            // Restores the caller's original flags, so the StringFormat keeps the formatting it
            // came in with.
            stringFormat.FormatFlags = flags;
            // Only one character range covering the whole string was set, so there is exactly one
            // region. Its bounds give the size of the text, and the region is disposed once read.
            RectangleF rectangleF = regions[0].GetBounds(g);
            regions[0].Dispose();
            return rectangleF.Size;
        }

        /// <summary>
        /// Performs a four-way fill with an explicit stack rather than recursion, so large areas
        /// cannot overflow the call stack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FloodFill(Bitmap bm, int x, int y, Color oldColor, Color newColor) {
            // With equal colours every filled pixel would still match oldColor, and the fill
            // would never stop, so this case returns at once.
            if (oldColor.ToArgb() == newColor.ToArgb())
                return;

            Stack<Point> pending = new Stack<Point>();
            pending.Push(new Point(x, y));
            while (pending.Count > 0) {
                Point p = pending.Pop();
                x = p.X;
                y = p.Y;

                // Neighbours are pushed without bounds checks, so off-bitmap points are dropped
                // here when popped. Colours are compared through ToArgb because Color equality
                // also compares whether a colour is named.
                if (x < 0 || y < 0 || x >= bm.Width || y >= bm.Height || bm.GetPixel(x, y).ToArgb() != oldColor.ToArgb())
                    continue;

                // The pixel is recoloured before its neighbours are visited so that a later visit
                // coming back to it stops at the colour test.
                bm.SetPixel(x, y, newColor);

                // Only the four edge neighbours are pushed, so regions that touch only diagonally
                // are not filled.
                pending.Push(new Point(x - 1, y));
                pending.Push(new Point(x + 1, y));
                pending.Push(new Point(x, y - 1));
                pending.Push(new Point(x, y + 1));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap CaptureControlImage(Control control, bool full) {
            // The bitmap matches the control's outer size and is returned to the caller, who owns
            // and must dispose it.
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap)) {
                IntPtr p = graphics.GetHdc();
                // Non-client area, client area and background are always requested; Children is
                // added only when full is true.
                PrintFlags flags = PrintFlags.NonClient | PrintFlags.Client | PrintFlags.EraseBackground;
                if (full)
                    flags |= PrintFlags.Children;
                // The control is asked to paint itself into the bitmap's device context through
                // its window handle, which creates the handle if it does not exist yet.
                SendMessage(control.Handle, 791, p, flags);
                // The device context must be released before the Graphics is disposed and before
                // the bitmap is used by other GDI+ calls.
                graphics.ReleaseHdc(p);
            }
            return bitmap;
        }
    }
}

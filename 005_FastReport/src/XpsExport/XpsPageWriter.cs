/*
 * Builds the markup of one report page as an XPS FixedPage element in an in-memory stream. The
 * caller must call BeginPage first, which stores the export, works out the margin offsets, opens
 * the FixedPage element and writes any watermark that belongs under the content. Next comes
 * ExportBandObjects once per band, which sends each report object to a writer for text, tables,
 * lines, shapes, check boxes, fills, borders or images. Last comes FinishPage, which writes
 * watermarks that go on top, closes the element and adds the stream to the export's package under
 * the FileName path. Every writer shares the offsetX/offsetY shift and the invariant numberFormat,
 * and each font or image it uses is registered through AddResource with resourceCount as the
 * index.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;
using FastReport.Export;
using FastReport.Export.OoXML;
using FastReport.Barcode;
using wdicd8sBDVfdYDfR5Yo;
using Sp1CYXsG68kuQCZlkhe;
using System.Drawing.Drawing2D;
using FastReport.Table;

namespace XpsExport
{
    /// <summary>
    /// Per-page writer derived from RYa1Z45KaTijSdSBTqN.ExportBase. One instance is built per page
    /// number and keeps that page's state from BeginPage to FinishPage.
    /// </summary>
    internal class XpsPageWriter : RYa1Z45KaTijSdSBTqN.ExportBase
    {
        /// <summary>
        /// Invariant number format used for every coordinate and size written. Decimals therefore
        /// always use a period and never clash with the commas that separate point coordinates in
        /// path data.
        /// </summary>
        private NumberFormatInfo numberFormat;
        /// <summary>
        /// Page number given to the constructor; it is used only to build the FileName part path.
        /// </summary>
        private int pageNumber;
        /// <summary>
        /// Index passed to AddResource for the next font or image. It goes up only when AddResource
        /// returns true, so it counts successful additions only.
        /// </summary>
        private int resourceCount;
        /// <summary>
        /// Export stored by BeginPage. Every writer method reads it, so none of them may run before
        /// BeginPage.
        /// </summary>
        private XPSExport export;
        /// <summary>
        /// Left page margin scaled by 3.776, added to each object's absolute X so content is drawn
        /// inside the margin.
        /// </summary>
        private float offsetX;
        /// <summary>
        /// Top page margin scaled by 3.776, added to each object's absolute Y.
        /// </summary>
        private float offsetY;
        /// <summary>
        /// Buffer for the page markup. BeginPage creates a new one, ExportBandObjects fills it, and
        /// FinishPage rewinds it and hands it to the package.
        /// </summary>
        private MemoryStream pageStream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetFileExtension()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetMimeType()
        {
            return null;
        }

        /// <summary>
        /// Part path for this page's markup, built from pageNumber; page 3 gives
        /// "/Resources/StartMaterialX3.fpages". FinishPage passes it through
        /// ExportUtils.UbjomveIUvZ before adding the stream.
        /// </summary>
        public override string FileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "/Resources/StartMaterialX" + pageNumber + ".fpages";
            }
        }

        /// <summary>
        /// Builds a hex colour string with alpha first and two uppercase digits per channel, then
        /// passes it through GXFoD4B53qG. Opaque red (A 255, R 255, G 0, B 0) gives "#FFFF0000"
        /// before that call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatArgb(Color color)
        {
            return GXFoD4B53qG("#" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"));
        }

        /// <summary>
        /// Same as FormatArgb but without the alpha byte, so opaque red gives "#FF0000". Gradient
        /// stops and the check box fill brush use it, so their transparency is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatRgb(Color color)
        {
            return GXFoD4B53qG("#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"));
        }

        /// <summary>
        /// Replaces XML special characters so the text can sit inside markup. Each pass finds the
        /// next special character from start with IndexOfAny, copies the plain run before it, then
        /// appends the entity. For a newline or carriage return nothing is appended, so those
        /// characters disappear: "a&lt;b\nc" becomes "a&amp;lt;bc". Empty text misses on the first
        /// search and returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String EscapeText(String text)
        {
            StringBuilder sb = new StringBuilder();
            int start = 0;
            while (true)
            {
                int index = text.IndexOfAny("&<>\"\n\r".ToCharArray(), start);
                if (index == -1)
                {
                    sb.Append(text.Substring(start));
                    break;
                }

                sb.Append(text.Substring(start, index - start));
                switch (text[index])
                {
                    case '&':
                        sb.Append("&amp;");
                        break;
                    case '<':
                        sb.Append("&lt;");
                        break;
                    case '>':
                        sb.Append("&gt;");
                        break;
                    case '\"':
                        sb.Append("&quot;");
                        break;
                }

                // Resumes just past the matched character, so back-to-back specials such as "&&"
                // are each replaced.
                start = ++index;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns true when the text is empty or is only white space; the font argument is not
        /// read. WriteGlyphs uses this to write nothing for blank words.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsBlank(String text, FontInfo font)
        {
            Boolean whole = true;
            foreach (Char ch in text)
            {
                if (whole && !Char.IsWhiteSpace(ch))
                    whole = false;
            }
            return whole;
        }

        /// <summary>
        /// Writes one word or run as a Glyphs element, followed by underline and strikeout paths
        /// when the font style asks for them. Both the em size and the baseline offset are
        /// font.CAEoSnHcVUQ times 1.32805. OriginY adds that offset to top, so top marks the top of
        /// the text line. A solid text fill becomes a Fill colour and a linear gradient becomes an
        /// opacity mask. For any other fill no Glyphs element is written, but underline and
        /// strikeout still are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteGlyphs(Stream stream, TextObject obj, FontInfo font, Color color, Single left, Single top, Single width, String text)
        {
            String transform = "";
            String indices = "";
            String unicode = "";
            String attributes = "";
            if (!IsBlank(text, font))
            {
                String glyphText = font.GetGlyphText(text, obj.RightToLeft);

                // A render transform is written only when the text is rotated or stretched;
                // otherwise transform stays empty and the glyphs are placed by their origin alone.
                if (obj.Angle != 0 || obj.FontWidthRatio != 1)
                {
                    Single angle = (Single)(obj.Angle * Math.PI / 180);
                    // Rounding to five places makes right angles exact: at 90 degrees cos becomes
                    // 0 and sin 1, which gives the matrix "0,1,-1,0,cx,cy" when FontWidthRatio is
                    // 1. The first term is cos times FontWidthRatio, so a ratio of 0.5 with no
                    // rotation makes it 0.5 and leaves the offsets at 0.
                    Single cos = (Single)Math.Round(Math.Cos(angle), 5);
                    Single sin = (Single)Math.Round(Math.Sin(angle), 5);
                    Single centerX = 0;
                    Single centerY = 0;
                    // The rotation centre is the object's centre on the page only when there is no
                    // width scaling; with scaling the offset terms stay 0.
                    if (obj.FontWidthRatio == 1)
                    {
                        centerX = obj.AbsLeft + offsetX + obj.Width / 2;
                        centerY = obj.AbsTop + offsetY + obj.Height / 2;
                    }

                    transform = " RenderTransform=\"" + GXFoD4B53qG((cos * obj.FontWidthRatio).ToString(numberFormat) + "," + sin.ToString(numberFormat) + "," + (-sin).ToString(numberFormat) + "," + cos.ToString(numberFormat) + "," + centerX.ToString(numberFormat) + "," + centerY.ToString(numberFormat));
                }

                // font.yjuoSXhq1Qk turns the glyph text into the indices part, which is inserted
                // into the element as it is.
                indices = font.yjuoSXhq1Qk(glyphText);
                // The escaped original text is added only when the export's humanReadable flag is
                // set.
                if (export.humanReadable)
                {
                    unicode = " xml:space=\"preserve\">" + GXFoD4B53qG(EscapeText(text));
                }

                if (obj.TextFill is SolidFill)
                {
                    ExportUtils.WriteLn(stream, "<Glyphs Fill=\"" + FormatArgb(color) + attributes + " FontUri=\"" + GXFoD4B53qG(font.FileName) + "\" FontRenderingEmSize=\"" + jyvoDfupGiA(font.CAEoSnHcVUQ * 1.32805f) + "\" BidiLevel=\"" + GXFoD4B53qG("0") + "\" OriginX=\"" + jyvoDfupGiA(left) + "\" OriginY=\"" + jyvoDfupGiA(top + font.CAEoSnHcVUQ * 1.32805f) + indices + unicode + transform + "\"/>");
                }

                else if (obj.TextFill is LinearGradientFill)
                {
                    LinearGradientFill gradient = obj.TextFill as LinearGradientFill;

                    // The mask runs straight down from top to the baseline position, with
                    // StartColor at offset 0 and EndColor at offset 1, both without alpha.
                    Single bottom = top + font.CAEoSnHcVUQ * 1.32805f;
                    Single startX = 0;

                    ExportUtils.WriteLn(stream, "<Glyphs" + attributes + " FontUri=\"" + GXFoD4B53qG(font.FileName) + "\" FontRenderingEmSize=\"" + jyvoDfupGiA(font.CAEoSnHcVUQ * 1.32805f) + "\" BidiLevel=\"" + GXFoD4B53qG("0") + "\" OriginX=\"" + jyvoDfupGiA(left) + "\" OriginY=\"" + jyvoDfupGiA(top + font.CAEoSnHcVUQ * 1.32805f) + indices + unicode + transform + "\">");
                    ExportUtils.yMToYSIQNqA(stream, "<Glyphs.OpacityMask><LinearGradientBrush StartPoint=\"" +
                        GXFoD4B53qG(startX.ToString(numberFormat) + "," + top.ToString(numberFormat)) + "\" EndPoint=\"" + GXFoD4B53qG(startX.ToString(numberFormat) + "," + bottom.ToString(numberFormat)) +
                            "\"><GradientStop Color=\"" + FormatRgb(gradient.EndColor) + "\" Offset=\"1\"/><GradientStop Color=\"" + FormatRgb(gradient.StartColor) + "\" Offset=\"0\"/>" +
                        "</LinearGradientBrush></Glyphs.OpacityMask>");
                    ExportUtils.WriteLn(stream, "</Glyphs>");
                }

                // The underline sits (CAEoSnHcVUQ + 2) times 1.32805 below top, spans the given
                // width from left and is CAEoSnHcVUQ / 16 thick. It gets the same transform as the
                // glyphs, so it rotates with them.
                if ((font.Style & (FontStyle.Underline)) == FontStyle.Underline)
                {
                    Single underline = top + (font.CAEoSnHcVUQ + 2) * 1.32805f;
                    ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"" + GXFoD4B53qG("M " + left.ToString(numberFormat) + "," + underline.ToString(numberFormat) + " L " + (left + width).ToString(numberFormat) + "," + underline.ToString(numberFormat)) + "\" Stroke=\"" + FormatArgb(color) + "\" StrokeThickness=\"" + GXFoD4B53qG((font.CAEoSnHcVUQ / 16).ToString(numberFormat)) + transform + "\"/>");
                }

                // The strikeout sits half of font.h6EoSwCRAtx, times 1.32805, below top and is
                // CAEoSnHcVUQ / 32 thick, half the underline thickness.
                if ((font.Style & (FontStyle.Strikeout)) == FontStyle.Strikeout)
                {
                    Single strikeout = top + (font.h6EoSwCRAtx / 2) * 1.32805f;
                    ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"" + GXFoD4B53qG("M " + left.ToString(numberFormat) + "," + strikeout.ToString(numberFormat) + " L " + (left + width).ToString(numberFormat) + "," + strikeout.ToString(numberFormat)) + "\" Stroke=\"" + FormatArgb(color) + "\" StrokeThickness=\"" + GXFoD4B53qG((font.CAEoSnHcVUQ / 32).ToString(numberFormat)) + transform + "\"/>");
                }
            }
        }

        /// <summary>
        /// Paints a component's background over its page rectangle. A solid fill with zero alpha
        /// writes nothing. A glass fill draws the upper half at opacity 1 - Blend (Blend 0.25 gives
        /// 0.75) and the lower half fully opaque in the same colour. A linear gradient runs
        /// straight down from the top edge to the bottom edge in absolute coordinates, StartColor
        /// at the top. Other fill types write nothing here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteFill(Stream stream, ReportComponentBase obj)
        {
            // Edges in page coordinates: the margin offsets added to the absolute bounds.
            Single x = offsetX + obj.AbsLeft;
            Single x1 = offsetX + obj.AbsRight;
            Single y = offsetY + obj.AbsTop;
            Single y1 = offsetY + obj.AbsBottom;

            if (obj.Fill is SolidFill)
            {
                if (obj.FillColor.A == 0) return;
                ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " H " + x1.ToString(numberFormat) + " V " + y1.ToString(numberFormat) + " H " + x.ToString(numberFormat) + " Z\" Fill=\"" + FormatArgb(obj.FillColor) + "\"/>");
            }

            else if (obj.Fill is GlassFill)
            {
                GlassFill glass = obj.Fill as GlassFill;
                ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " H " + x1.ToString(numberFormat) + " V " + (y1 - obj.Height / 2).ToString(numberFormat) + " H " + x.ToString(numberFormat) + " Z\" Opacity=\"" + GXFoD4B53qG((1 - glass.Blend).ToString(numberFormat)) + "\" Fill=\"" + FormatArgb(glass.Color) + "\"/>");
                ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + (y + obj.Height / 2).ToString(numberFormat) + " H " + x1.ToString(numberFormat) + " V " + y1.ToString(numberFormat) + " H " + x.ToString(numberFormat) + " Z\" Fill=\"" + FormatArgb(glass.Color) + "\"/>");
            }

            else if (obj.Fill is LinearGradientFill)
            {
                LinearGradientFill gradient = obj.Fill as LinearGradientFill;
                Single startX = 0;
                ExportUtils.yMToYSIQNqA(stream, "<Path>");
                ExportUtils.yMToYSIQNqA(stream, "<Path.Fill><LinearGradientBrush MappingMode=\"Absolute\" StartPoint=\"" + GXFoD4B53qG(startX.ToString(numberFormat) + "," + y.ToString(numberFormat)) + "\" EndPoint=\"" + GXFoD4B53qG(startX.ToString(numberFormat) + "," + y1.ToString(numberFormat)) + "\"><GradientStop Color=\"" + FormatRgb(gradient.EndColor) + "\" Offset=\"1\"/>" + "<GradientStop Color=\"" + FormatRgb(gradient.StartColor) + "\" Offset=\"0\"/></LinearGradientBrush></Path.Fill>");
                ExportUtils.yMToYSIQNqA(stream, "<Path.Data><PathGeometry Figures=\"M " + GXFoD4B53qG(x.ToString(numberFormat) + "," + y.ToString(numberFormat)) + " L " + GXFoD4B53qG(x1.ToString(numberFormat) + "," + y.ToString(numberFormat) + " " + x1.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " " + x.ToString(numberFormat) + "," + y1.ToString(numberFormat)) + " Z\" FillRule=\"EvenOdd\"/></Path.Data>");
                ExportUtils.yMToYSIQNqA(stream, "</Path>");
            }
        }

        /// <summary>
        /// Returns the StrokeDashArray attribute text for a line style: Dot gives the pattern "2
        /// 2", DashDot "6 2 2 2", and Solid an empty string. The returned text has no closing
        /// quote; the caller's next literal supplies it. A style not in the switch returns the
        /// attribute opening with no pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetDashArray(LineStyle style)
        {
            String sb = " StrokeDashArray=\"";
            switch (style)
            {
                case LineStyle.Solid:
                    return "";
                case LineStyle.Dot:
                    sb += GXFoD4B53qG("2 2");
                    break;
                case LineStyle.Dash:
                    sb += GXFoD4B53qG("6 2");
                    break;
                case LineStyle.DashDot:
                    sb += GXFoD4B53qG("6 2 2 2");
                    break;
                case LineStyle.DashDotDot:
                    sb += GXFoD4B53qG("6 2 2 2 2");
                    break;
            }

            return sb;
        }

        /// <summary>
        /// Draws a component's border and returns at once when it has no lines. When all four sides
        /// are on and match in colour, width and VY3VtEGxtG(), one closed rectangle is stroked
        /// using the border's own Color, Style and Width. Otherwise each enabled side is its own
        /// open path, in the order left, bottom, right, top, with that side's colour, dash pattern
        /// and width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteBorder(Stream stream, ReportComponentBase obj)
        {
            Border border = obj.Border;
            if (border.Lines == BorderLines.None) return;

            Single x = offsetX + obj.AbsLeft;
            Single x1 = offsetX + obj.AbsRight;
            Single y = offsetY + obj.AbsTop;
            Single y1 = offsetY + obj.AbsBottom;

            Boolean fill = border.Lines == BorderLines.All && border.BottomLine.Color == border.LeftLine.Color && border.BottomLine.Color == border.TopLine.Color && border.BottomLine.Color == border.RightLine.Color && border.BottomLine.VY3VtEGxtG() == border.LeftLine.VY3VtEGxtG() && border.BottomLine.VY3VtEGxtG() == border.TopLine.VY3VtEGxtG() && border.BottomLine.VY3VtEGxtG() == border.RightLine.VY3VtEGxtG() && border.BottomLine.Width == border.LeftLine.Width && border.BottomLine.Width == border.TopLine.Width && border.BottomLine.Width == border.RightLine.Width;

            if ((fill))
            {
                ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " H " + x1.ToString(numberFormat) + " V " + y1.ToString(numberFormat) + " H " + x.ToString(numberFormat) + " Z\" Stroke=\"" + FormatArgb(obj.Border.Color) + GetDashArray(obj.Border.Style) + "\" StrokeThickness=\"" + jyvoDfupGiA(obj.Border.Width) + "\"/>");
            }

            else
            {

                if ((border.Lines & (BorderLines.Left)) == BorderLines.Left)
                {
                    ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " V " + y1.ToString(numberFormat) + "\" Stroke=\"" + FormatArgb(border.LeftLine.Color) + GetDashArray(border.LeftLine.Style) + "\" StrokeThickness=\"" + jyvoDfupGiA(border.LeftLine.Width) + "\"/>");
                }

                if ((border.Lines & (BorderLines.Bottom)) == BorderLines.Bottom)
                {
                    ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " H " + x1.ToString(numberFormat) + "\" Stroke=\"" + FormatArgb(border.BottomLine.Color) + GetDashArray(border.BottomLine.Style) + "\" StrokeThickness=\"" + jyvoDfupGiA(border.BottomLine.Width) + "\"/>");
                }

                if ((border.Lines & (BorderLines.Right)) == BorderLines.Right)
                {
                    ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x1.ToString(numberFormat) + "," + y.ToString(numberFormat) + " V " + y1.ToString(numberFormat) + "\" Stroke=\"" + FormatArgb(border.RightLine.Color) + GetDashArray(border.RightLine.Style) + "\" StrokeThickness=\"" + jyvoDfupGiA(border.RightLine.Width) + "\"/>");
                }

                if ((border.Lines & (BorderLines.Top)) == BorderLines.Top)
                {
                    ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " H " + x1.ToString(numberFormat) + "\" Stroke=\"" + FormatArgb(border.TopLine.Color) + GetDashArray(border.TopLine.Style) + "\" StrokeThickness=\"" + jyvoDfupGiA(border.TopLine.Width) + "\"/>");
                }
            }
        }

        /// <summary>
        /// Draws a drop shadow as one L-shaped polygon along the right and bottom edges, pushed out
        /// by ShadowWidth; nothing is written when Shadow is off. For an object at left 0, top 0,
        /// width 100, height 50 with shadow 4 (before margin offsets), the points are (100,4),
        /// (104,4), (104,54), (4,54), (4,50), (100,50).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteShadow(Stream stream, ReportComponentBase obj)
        {
            if (obj.Border.Shadow)
            {
                Single y;
                Single x;
                Single num = obj.Border.ShadowWidth;
                x = offsetX + obj.AbsRight;
                y = offsetY + obj.AbsTop;

                ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"M " + x.ToString(numberFormat) + "," + (y + num).ToString(numberFormat) + " H " + (x + num).ToString(numberFormat) + " V " + (y + num + obj.Height).ToString(numberFormat) + " H " + (x + num - obj.Width).ToString(numberFormat) + " V " + (y + obj.Height).ToString(numberFormat) + " H " + x.ToString(numberFormat) + " Z\" Fill=\"" + FormatArgb(obj.Border.ShadowColor) + "\"/>");
            }
        }

        /// <summary>
        /// Starts a page. It stores the export, scales the margins into offsets, creates a new page
        /// buffer and opens the FixedPage element, sized from the page width and height times
        /// 3.776. It must run before ExportBandObjects and FinishPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void BeginPage(XPSExport xpsExport, ReportPage page)
        {
            export = xpsExport;
            offsetX = page.LeftMargin * 3.776f;
            offsetY = page.TopMargin * 3.776f;
            pageStream = new MemoryStream();

            ExportUtils.WriteLn(pageStream, "<FixedPage Width=\"" + jyvoDfupGiA(ExportUtils.GetPageWidth(page) * 3.776f) + "\" Height=\"" + jyvoDfupGiA(ExportUtils.GetPageHeight(page) * 3.776f) + "\" xmlns:av=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/addition\" xmlns=\"http://schemas.microsoft.com/xps/2005/06\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xml:lang=\"und\">");
            // Watermark image and text that are not set to show on top are written here, before
            // any band, so content written later covers them.
            if (page.Watermark.Enabled && !page.Watermark.ShowImageOnTop) WriteWatermarkImage(pageStream, page);
            if (page.Watermark.Enabled && !page.Watermark.ShowTextOnTop) WriteWatermarkText(pageStream, page);
        }

        /// <summary>
        /// Writes one band, then each object ForEachAllConvectedObjects yields for it, testing type
        /// conditions in order. Outlined text, texture-filled bands and shapes, and any component
        /// type not listed all reach the last branch, which writes them through WritePicture. Items
        /// that are not components become null in the cast and are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExportBandObjects(XPSExport xpsExport, Base band)
        {
            // The band itself goes through WriteBand, or is written as an image when its fill is a
            // TextureFill.
            if (!((band as BandBase).Fill is TextureFill)) WriteBand(pageStream, band as BandBase); else WritePicture(pageStream, rId, band as ReportComponentBase, "__DataBand__");

            foreach (Base contObj in band.ForEachAllConvectedObjects(xpsExport))
            {
                ReportComponentBase obj = contObj as ReportComponentBase;
                // A cellular text object is swapped for the table GetTable returns, so it is drawn
                // by WriteTable.
                if (obj is CellularTextObject) obj = (obj as CellularTextObject).GetTable();

                // A cell reached directly writes nothing; WriteTable writes the cells of a table
                // it is given. This test must stay ahead of the TextObject test, because cells are
                // TextObjects (WriteTable passes them to WriteText).
                if (obj is TableCell)
                {
                }

                else if (obj is TableBase) WriteTable(pageStream, obj as TableBase);
                else if (obj is TextObject && !(obj as TextObject).TextOutline.Enabled) WriteText(pageStream, obj as TextObject);
                else if (obj is BandBase && !(obj.Fill is TextureFill)) WriteBand(pageStream, obj as BandBase);
                else if (obj is LineObject) WriteLine(pageStream, obj as LineObject);
                else if (obj is ShapeObject && !(obj.Fill is TextureFill)) WriteShape(pageStream, obj as ShapeObject);
                else if (obj is PictureObject) WritePicture(pageStream, rId, obj as PictureObject, "__Image__");
                else if (obj is BarcodeObject) WritePicture(pageStream, rId, obj, "__Barcode__");
                else if (obj is ZipCodeObject) WritePicture(pageStream, rId, obj, "__ZipCode__");
                else if (obj is FastReport.MSChart.MSChartObject) WritePicture(pageStream, rId, obj, "__MSChart__");
                else if (obj is RichObject) WritePicture(pageStream, rId, obj, "__RichText__");
                else if (obj is CheckBoxObject) WriteCheckBox(pageStream, obj as CheckBoxObject);
                else if (obj != null) WritePicture(pageStream, rId, obj, "__DataBand__");
            }
        }

        /// <summary>
        /// Ends a page. It writes watermarks set to show on top, closes FixedPage and rewinds the
        /// buffer to position 0. It then adds the buffer to the package from
        /// xpsExport.NFgoDQqoRjN() under FileName passed through ExportUtils.UbjomveIUvZ. Last it
        /// calls X23oDMBSTdO with the export stored by BeginPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void FinishPage(XPSExport xpsExport, ReportPage page)
        {
            if (page.Watermark.Enabled && page.Watermark.ShowImageOnTop) WriteWatermarkImage(pageStream, page);
            if (page.Watermark.Enabled && page.Watermark.ShowTextOnTop) WriteWatermarkText(pageStream, page);
            ExportUtils.WriteLn(pageStream, "</FixedPage>");

            pageStream.Position = 0;
            xpsExport.NFgoDQqoRjN().AddStream(ExportUtils.UbjomveIUvZ(FileName), pageStream);
            X23oDMBSTdO(export);
        }

        /// <summary>
        /// Draws a check box: fill and border first, then the symbol as one path stroked in
        /// CheckColor, 1.5 times the border width thick. A box hidden when unchecked writes nothing
        /// at all. An unchecked box with no symbol keeps only its fill and border.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteCheckBox(Stream stream, CheckBoxObject obj)
        {
            if (obj.HideIfUnchecked && !obj.Checked) return;

            RectangleF r = new RectangleF(offsetX + obj.AbsLeft, offsetY + obj.AbsTop, obj.Width, obj.Height);

            WriteFill(stream, obj);
            WriteBorder(stream, obj);

            if (!obj.Checked && obj.UncheckedSymbol == UncheckedSymbol.None) return;

            ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"");
            // The symbol inset grows with the box. k is Width divided by five millimetres in
            // Units.Millimeters, and the rectangle shrinks by 4k on each side: a box 5 mm wide is
            // inset 4 units per side, one 10 mm wide 8 units.
            Single k = obj.Width / (Units.Millimeters * 5f);
            r.Inflate(-4f * k, -4f * k);
            if (obj.Checked)
            {
                switch (obj.CheckedSymbol)
                {
                    case CheckedSymbol.Check:
                        // Check mark: from the left edge at half height, down to 40% of the width
                        // at 90% of the height, then up to the right edge at 10% of the height.
                        ExportUtils.yMToYSIQNqA(stream, "M " + r.Left.ToString(numberFormat) + "," + (r.Top + r.Height / 10 * 5).ToString(numberFormat) + " L " + (r.Left + r.Width / 10 * 4).ToString(numberFormat) + "," + (r.Bottom - r.Height / 10).ToString(numberFormat) + " " + r.Right.ToString(numberFormat) + "," + (r.Top + r.Height / 10).ToString(numberFormat));
                        break;

                    case CheckedSymbol.Cross:
                        // Cross: two separate diagonals, each starting with its own M.
                        ExportUtils.yMToYSIQNqA(stream, "M " + r.Left.ToString(numberFormat) + "," + r.Top.ToString(numberFormat) + " L " + r.Right.ToString(numberFormat) + "," + r.Bottom.ToString(numberFormat) + " M " + r.Left.ToString(numberFormat) + "," + r.Bottom.ToString(numberFormat) + " L " + r.Right.ToString(numberFormat) + "," + r.Top.ToString(numberFormat));
                        break;

                    case CheckedSymbol.Plus:
                        ExportUtils.yMToYSIQNqA(stream, "M " + r.Left.ToString(numberFormat) + "," + (r.Top + r.Height / 2).ToString(numberFormat) + " L " + r.Right.ToString(numberFormat) + "," + (r.Top + r.Height / 2).ToString(numberFormat) + " M " + (r.Left + r.Width / 2).ToString(numberFormat) + "," + r.Top.ToString(numberFormat) + " L " + (r.Left + r.Width / 2).ToString(numberFormat) + "," + r.Bottom.ToString(numberFormat));
                        break;

                    case CheckedSymbol.Fill:
                        // Fill: a closed rectangle over the inset area. Below, it also gets a
                        // solid brush in addition to the stroke.
                        ExportUtils.yMToYSIQNqA(stream, "M " + r.Left.ToString(numberFormat) + "," + r.Top.ToString(numberFormat) + " L " + r.Right.ToString(numberFormat) + "," + r.Top.ToString(numberFormat) + " " + r.Right.ToString(numberFormat) + "," + r.Bottom.ToString(numberFormat) + " " + r.Left.ToString(numberFormat) + "," + r.Bottom.ToString(numberFormat) + " Z");
                        break;
                }
            }
            else
            {
                switch (obj.UncheckedSymbol)
                {
                    case UncheckedSymbol.Cross:
                        ExportUtils.yMToYSIQNqA(stream, "M " + r.Left.ToString(numberFormat) + "," + r.Top.ToString(numberFormat) + " L " + r.Right.ToString(numberFormat) + "," + r.Bottom.ToString(numberFormat) + " M " + r.Left.ToString(numberFormat) + "," + r.Bottom.ToString(numberFormat) + " L " + r.Right.ToString(numberFormat) + "," + r.Top.ToString(numberFormat));
                        break;

                    case UncheckedSymbol.Minus:
                        // Minus: one horizontal stroke at half height.
                        ExportUtils.yMToYSIQNqA(stream, "M " + r.Left.ToString(numberFormat) + "," + (r.Top + r.Height / 2).ToString(numberFormat) + " L " + r.Right.ToString(numberFormat) + "," + (r.Top + r.Height / 2).ToString(numberFormat));
                        break;
                }
            }
            ExportUtils.WriteLn(stream, "\" Stroke=\"" + FormatArgb(obj.CheckColor) + "\" StrokeThickness=\"" + jyvoDfupGiA(obj.Border.Width * 1.5f) + "\">");
            // Only the Fill symbol gets an interior brush; every other symbol is stroke only.
            if (obj.Checked && obj.CheckedSymbol == CheckedSymbol.Fill)
            {
                ExportUtils.WriteLn(stream, "<Path.Fill><SolidColorBrush Color=\"" + FormatRgb(obj.CheckColor) + "\"/></Path.Fill>");
            }

            ExportUtils.WriteLn(stream, "</Path>");
        }

        /// <summary>
        /// Writes a component as an image; nothing is written when width or height is zero or
        /// negative. A rectangle path over the page bounds is filled with an ImageBrush. Its
        /// Viewbox is the object's size from 0,0 and its Viewport is the same size at the page
        /// position, so the image is mapped without scaling. The image comes from
        /// ImageResource.SaveImage, and the relationId and prefix arguments are not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WritePicture(Stream stream, object relationId, ReportComponentBase obj, String prefix)
        {
            if (obj.Width > 0 && obj.Height > 0)
            {
                ImageResource image = new ImageResource(obj);

                Single x = offsetX + obj.AbsLeft;
                Single x1 = offsetX + obj.AbsRight;
                Single y = offsetY + obj.AbsTop;
                Single y1 = offsetY + obj.AbsBottom;

                String imageSource = image.SaveImage(export, obj, true);
                ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"");
                ExportUtils.yMToYSIQNqA(stream, "M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " L " + x1.ToString(numberFormat) + "," + y.ToString(numberFormat) + " " + x1.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " " + x.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " Z\">");
                ExportUtils.WriteLn(stream, "<Path.Fill>");
                ExportUtils.yMToYSIQNqA(stream, "<ImageBrush");
                ExportUtils.yMToYSIQNqA(stream, " ImageSource=\"" + GXFoD4B53qG(imageSource));
                ExportUtils.yMToYSIQNqA(stream, "\" Viewbox=\"0,0," + obj.Width.ToString(numberFormat) + "," + obj.Height.ToString(numberFormat) + "\" ViewboxUnits=\"Absolute\"");
                ExportUtils.yMToYSIQNqA(stream, " Viewport=\"" + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + "," + obj.Width.ToString(numberFormat) + "," + obj.Height.ToString(numberFormat) + "\" ViewportUnits=\"Absolute\"/>");
                ExportUtils.WriteLn(stream, "</Path.Fill></Path>");
                // The border is written after the image so it is drawn on top of it.
                WriteBorder(stream, obj);

                // Registers the image under the current index and moves to the next index only
                // when AddResource succeeds.
                if (AddResource(resourceCount, image)) resourceCount++;
            }
        }

        /// <summary>
        /// Draws a shape outline as one closed path stroked in the border colour and width; no fill
        /// is written here, and an unknown ShapeKind throws. The drawing box starts half a border
        /// width in from left and top and is narrower by the border width plus 1. Width 100 with
        /// border 2 starts 1 unit in and spans 97.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteShape(Stream stream, ShapeObject obj)
        {
            Single x = offsetX + (obj.AbsLeft + obj.Border.Width / 2);
            Single y = offsetY + (obj.AbsTop + obj.Border.Width / 2);
            Single width = obj.Width - obj.Border.Width - 1;
            Single height = obj.Height - obj.Border.Width - 1;
            Single x1 = x + width;
            Single y1 = y + height;

            ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"");
            Single radius;

            switch (obj.Shape)
            {
                case ShapeKind.Diamond:
                    ExportUtils.yMToYSIQNqA(stream, "M " + (x + (width / 2)).ToString(numberFormat) + "," + y.ToString(numberFormat) + " L " + x1.ToString(numberFormat) + "," + (y + height / 2).ToString(numberFormat) + " " + (x + (width / 2)).ToString(numberFormat) + "," + y1.ToString(numberFormat) + " " + x.ToString(numberFormat) + "," + (y + height / 2).ToString(numberFormat) + " ");
                    break;

                // Ellipse: an arc from the top centre to a point 0.1 to its right, with the
                // large-arc flag set, traces almost the whole ellipse; an arc whose end equals its
                // start would draw nothing. The closing Z bridges the gap. Radii are half the box
                // width and height.
                case ShapeKind.Ellipse:
                    x1 = x + width / 2;
                    width /= 2;
                    height /= 2;

                    ExportUtils.yMToYSIQNqA(stream, "M " + x1.ToString(numberFormat) + "," + y.ToString(numberFormat) + " A " + width.ToString(numberFormat) + "," + height.ToString(numberFormat) + " 0 1 1 " + (x1 + 0.1).ToString(numberFormat) + "," + y.ToString(numberFormat) + " ");
                    break;

                case ShapeKind.Rectangle:
                    ExportUtils.yMToYSIQNqA(stream, "M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " L " + x1.ToString(numberFormat) + "," + y.ToString(numberFormat) + " " + x1.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " " + x.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " ");
                    break;

                case ShapeKind.RoundRectangle:
                    // Corner radius: a quarter of the shorter side when Curve is 0, otherwise
                    // Curve times 10 capped at the shorter side. With width 97 and height 40,
                    // Curve 0 gives 10 and Curve 3 gives 30.
                    radius = Math.Min(width, height);

                    if (obj.Curve == 0) radius /= 4; else radius = Math.Min(radius, obj.Curve * 10);
                    ExportUtils.yMToYSIQNqA(stream, "M " + (x + radius).ToString(numberFormat) + "," + y.ToString(numberFormat) + " L " + (x1 - radius).ToString(numberFormat) + "," + y.ToString(numberFormat) +
                        " A " + radius.ToString(numberFormat) + "," + radius.ToString(numberFormat) + " 0 0 1 " + x1.ToString(numberFormat) + "," + (y + radius).ToString(numberFormat) + " L " + x1.ToString(numberFormat) + "," + (y1 - radius).ToString(numberFormat) +
                        " A " + radius.ToString(numberFormat) + "," + radius.ToString(numberFormat) + " 0 0 1 " + (x1 - radius).ToString(numberFormat) + "," + y1.ToString(numberFormat) + " L " + (x + radius).ToString(numberFormat) + "," + y1.ToString(numberFormat) +
                        " A " + radius.ToString(numberFormat) + "," + radius.ToString(numberFormat) + " 0 0 1 " + x.ToString(numberFormat) + "," + (y1 - radius).ToString(numberFormat) + " L " + x.ToString(numberFormat) + "," + (y + radius).ToString(numberFormat) +
                        " A " + radius.ToString(numberFormat) + "," + radius.ToString(numberFormat) + " 0 0 1 " + (x + radius).ToString(numberFormat) + "," + y.ToString(numberFormat) + " ");
                    break;

                // Triangle: bottom right, then bottom left, then the apex at top centre.
                case ShapeKind.Triangle:
                    ExportUtils.yMToYSIQNqA(stream, "M " + x1.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " L " + x.ToString(numberFormat) + "," + y1.ToString(numberFormat) + " " + (x + width / 2).ToString(numberFormat) + "," + y.ToString(numberFormat) + " ");
                    break;

                default:
                    throw new Exception("Unknown ShapeType");
            }

            ExportUtils.WriteLn(stream, "Z\" Stroke=\"" + FormatArgb(obj.Border.Color) + "\" StrokeThickness=\"" + jyvoDfupGiA(obj.Border.Width) + "\">");
            ExportUtils.WriteLn(stream, "</Path>");
        }

        /// <summary>
        /// Draws a straight line from the top-left corner of the object's bounds to its
        /// bottom-right corner, in the border colour and width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteLine(Stream stream, LineObject obj)
        {
            Single x = offsetX + obj.AbsLeft;
            Single x1 = offsetX + obj.AbsRight;
            Single y = offsetY + obj.AbsTop;
            Single y1 = offsetY + obj.AbsBottom;

            ExportUtils.yMToYSIQNqA(stream, "<Path Data=\"");
            ExportUtils.yMToYSIQNqA(stream, "M " + x.ToString(numberFormat) + "," + y.ToString(numberFormat) + " L " + x1.ToString(numberFormat) + "," + y1.ToString(numberFormat));
            ExportUtils.WriteLn(stream, "\" Stroke=\"" + FormatArgb(obj.Border.Color) + "\" StrokeThickness=\"" + jyvoDfupGiA(obj.Border.Width) + "\">");
            ExportUtils.WriteLn(stream, "</Path>");
        }

        /// <summary>
        /// Writes the band's border when HasBorder is true, then its fill when HasFill is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteBand(Stream stream, BandBase band)
        {
            if (band.HasBorder())
            {
                WriteBorder(stream, band);
            }

            if (band.HasFill())
            {
                WriteFill(stream, band);
            }
        }

        /// <summary>
        /// Writes a text object: fill, shadow and border, then every word that AdvancedTextRenderer
        /// lays out, as glyphs. The font size is multiplied by 96 / DrawUtils.ScreenDpi, so a size
        /// of 10 at 120 dpi is laid out at 8, and the renderer gets the same scale. With HTML tags
        /// each run uses its own font from run.GetFont() and its own colour; otherwise every word
        /// uses the object's font and TextColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteText(Stream stream, TextObject obj)
        {
            Single scale = 96f / DrawUtils.ScreenDpi;
            WriteFill(stream, obj);
            WriteShadow(stream, obj);
            WriteBorder(stream, obj);

            Boolean found;
            Graphics graphics = export.Report.KaejSflxNC();

            System.Drawing.Font font;
            font = new System.Drawing.Font(obj.Font.Name, obj.Font.Size * scale, obj.Font.Style);

            try
            {
                // The main font is registered even if every word later uses run fonts, and
                // resourceCount advances only on a successful add.
                FontInfo fontInfo = export.QAHotW2Ffpx().GetOrAddFont(export, font, out found);
                if (AddResource(resourceCount, fontInfo)) resourceCount++;
                using (GraphicCache cache = new GraphicCache())
                {
                    // Layout bounds are the object's page rectangle minus its padding.
                    RectangleF bounds = new RectangleF(offsetX + obj.AbsLeft + obj.Padding.Left, offsetY + obj.AbsTop + obj.Padding.Top, obj.Width - obj.Padding.Horizontal, obj.Height - obj.Padding.Vertical);
                    System.Drawing.StringFormat format = obj.GetStringFormat(cache, 0);
                    Brush brush = cache.GetBrush(obj.TextColor);
                    var renderer = new AdvancedTextRenderer(obj.Text, graphics, font, brush, null, bounds, format, obj.HorzAlign, obj.VertAlign, obj.LineHeight, obj.Angle, obj.FontWidthRatio, obj.ForceJustify, obj.Wysiwyg, obj.HasHtmlTags, true, scale, scale, obj.InlineImageCache);

                    foreach (AdvancedTextRenderer.Paragraph paragraph in renderer.Paragraphs)
                    {
                        foreach (AdvancedTextRenderer.Line line in paragraph.Lines)
                        {
                            foreach (AdvancedTextRenderer.Word word in line.Words)
                            {
                                // Each word is shifted sideways by a tenth of the font height:
                                // right for left-to-right text, left for right-to-left, and not at
                                // all when centred. A font height of 20 gives a shift of 2 or -2.
                                Single shift = font.Height * 0.1f;
                                if (obj.RightToLeft) shift = -shift;
                                if (obj.HorzAlign == HorzAlign.Center) shift = 0;

                                if (renderer.HtmlTags)
                                {
                                    foreach (AdvancedTextRenderer.Run run in word.Runs)
                                    {
                                        FontInfo runFont = export.QAHotW2Ffpx().GetOrAddFont(export, run.GetFont(), out found);
                                        if (AddResource(resourceCount, runFont)) resourceCount++;
                                        WriteGlyphs(stream, obj, runFont, run.Style.Color, shift + run.Left, run.Top, run.Width, run.Text);
                                    }
                                }

                                else WriteGlyphs(stream, obj, fontInfo, obj.TextColor, shift + word.Left, word.Top, word.Width, word.Text);
                            }
                        }
                    }
                }
            }

            finally
            {
                // The scaled font is disposed here even when font lookup or layout throws.
                if (font != null) font.Dispose();
            }
        }

        /// <summary>
        /// Writes a table cell by cell, then one border around the whole table. Columns form the
        /// outer loop: num adds each column's width after its cells, and num2 starts again at 0 for
        /// each column and adds each row height. Each cell therefore gets its offset inside the
        /// table before WriteText. With columns 30 and 40 wide and rows 10 and 15 high, cell (1,1)
        /// gets Left 30 and Top 10, and the frame is 70 by 25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteTable(Stream stream, TableBase table)
        {
            // The frame is a copy made with Assign, placed at the table's absolute position, so
            // the outer border gets the table's border settings.
            TableBase frame = new TableBase();
            frame.Assign(table);
            frame.Left = table.AbsLeft;
            frame.Top = table.AbsTop;

            Single num = 0f;
            Single num2 = 0f;

            for (Int32 i = 0; i < table.Columns.Count; i++)
            {
                num2 = 0;
                for (Int32 j = 0; j < table.RowCount; j++)
                {
                    // Cells covered by another cell's span are skipped, but the row height below
                    // still counts, so the following cells stay in place.
                    if (!table.IsInsideSpan(table[i, j]))
                    {
                        TableCell cell = table[i, j];
                        cell.Left = num;
                        cell.Top = num2;
                        WriteText(stream, cell);
                    }

                    num2 += table.Rows[j].Height;
                }

                num += table.Columns[i].Width;
            }
            // With no columns both totals stay 0 and the frame border has no size.
            frame.Width = num;
            frame.Height = num2;
            WriteBorder(stream, frame);
        }

        /// <summary>
        /// Writes the page watermark text as a TextObject that covers the whole page, starting at
        /// the negated margin offsets; nothing is written when GetTextObject returns null.
        /// Horizontal uses angle 0 and Vertical 270. The diagonals use the page diagonal's angle,
        /// atan(height / width) turned into degrees and cut to an integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteWatermarkText(Stream stream, ReportPage page)
        {
            TextObject text = page.Watermark.GetTextObject();
            if (text == null) return;

            RectangleF r = new RectangleF(-offsetX, -offsetY, ExportUtils.GetPageWidth(page) * 3.776f, ExportUtils.GetPageHeight(page) * 3.776f);
            text.Bounds = r;
            Int32 num = 0;
            switch (page.Watermark.TextRotation)
            {
                case WatermarkTextRotation.Horizontal:
                num = 0;
                break;

                case WatermarkTextRotation.Vertical:
                num = 270;
                break;

                case WatermarkTextRotation.ForwardDiagonal:
                // 57.2957... is degrees per radian. A page 210 by 297 gives atan(1.414) of about
                // 54.7, so ForwardDiagonal gets 360 - 54 = 306 and BackwardDiagonal gets 54.
                num = 360 - (int)(Math.Atan(r.Height / r.Width) * 57.29577951308232);
                break;

                case WatermarkTextRotation.BackwardDiagonal:
                num = (int)(Math.Atan(r.Height / r.Width) * 57.29577951308232);
                break;
            }
            text.Angle = num;

            WriteText(stream, text);
        }

        /// <summary>
        /// Writes the watermark image across the whole page, starting at the negated margin
        /// offsets, through WritePicture. Nothing is written when the picture has no image. The
        /// watermark's ImageSize sets the picture's SizeMode: Stretch, Zoom and Center map to their
        /// PictureBoxSizeMode values, and anything else to Normal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteWatermarkImage(Stream stream, ReportPage page)
        {
            PictureObject picture = page.Watermark.PictureObject;
            if (picture.Image == null) return;

            RectangleF r = new RectangleF(-offsetX, -offsetY, ExportUtils.GetPageWidth(page) * 3.776f, ExportUtils.GetPageHeight(page) * 3.776f);
            picture.Bounds = r;
            PictureBoxSizeMode normal = PictureBoxSizeMode.Normal;
            if (page.Watermark.ImageSize == WatermarkImageSize.Stretch)
            {
                normal = PictureBoxSizeMode.StretchImage;
            }
            else if (page.Watermark.ImageSize == WatermarkImageSize.Zoom)
            {
                normal = PictureBoxSizeMode.Zoom;
            }
            else if (page.Watermark.ImageSize == WatermarkImageSize.Center)
            {
                normal = PictureBoxSizeMode.CenterImage;
            }

            picture.SizeMode = normal;
            // Tile mode leaves SizeMode at Normal and sets the picture's Tile flag instead.
            picture.Tile = page.Watermark.ImageSize == WatermarkImageSize.Tile;
            WritePicture(stream, rId, picture, "__Watermark__");
        }

        /// <summary>
        /// Sets the invariant number format and the page number only. The export, offsets and page
        /// buffer stay unset until BeginPage runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal XpsPageWriter(Int32 pageNumber)
        {
            numberFormat = CultureInfo.InvariantCulture.NumberFormat;
            this.pageNumber = pageNumber;
        }
    }
}

/*
 * Writes one page of a prepared report as a markup file and walks the page's components to fill
 * it. Serialize stores the export context, scales the page margins into leftMargin and topMargin,
 * opens a file named from the page number, writes an opening element sized from the paper
 * dimensions, and closes it after the last component. Each component except table cells is routed
 * by its runtime type to a fill, border, shadow, shape, line, check box, text, table or picture
 * writer. Each writer adds the stored margins to the component's absolute position, so Serialize
 * must set them before any writer runs. Watermark picture and text go before or after the
 * components depending on their on-top flags.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Globalization;
using FastReport;
using FastReport.Utils;
using FastReport.Barcode;

namespace PageExport
{
    partial class PageXmlExporter : ExportBase
    {
        #region Private Fields

        /// <summary>
        /// Multiplies the font value qMH2xvFxM wherever SerializeOneWord turns it into a rendering
        /// size, a baseline offset or an underline position.
        /// </summary>
        const float dpiScale = 1.32805f;
        /// <summary>
        /// Multiplies the page margins and the paper width and height; component positions are not
        /// multiplied, only offset by the already scaled margins.
        /// </summary>
        const float dpiClass = 3.776f;
        /// <summary>
        /// Set once by the constructor and read only by FileName, so each instance always writes
        /// the same file.
        /// </summary>
        int pageNo;
        /// <summary>
        /// Counter passed to bsx by the picture and text writers and incremented whenever bsx
        /// returns true; nothing here resets it, so it keeps counting across every Serialize call
        /// on the same instance.
        /// </summary>
        int imageIndex;
        /// <summary>
        /// Assigned at the start of Serialize and later read by SerializePicture and
        /// SerializeTextObject, so calling either of them before Serialize would find it null.
        /// </summary>
        ExportContext export;
        /// <summary>
        /// Invariant-culture number format used by every ToString(ni) call, so coordinates always
        /// use a period as the decimal separator whatever the current thread culture is.
        /// </summary>
        NumberFormatInfo ni = CultureInfo.InvariantCulture.NumberFormat;
        /// <summary>
        /// Page left margin already multiplied by dpiClass; every writer adds it to a component's
        /// AbsLeft or AbsRight to get an x coordinate on the paper.
        /// </summary>
        float leftMargin;
        /// <summary>
        /// Page top margin already multiplied by dpiClass; added to AbsTop and AbsBottom in the
        /// same way leftMargin is added to x coordinates.
        /// </summary>
        float topMargin;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Both RelationType and ContentType report null for this exporter.
        /// </summary>
        public override string RelationType
        {
            get { return null; }
        }

        public override string ContentType
        {
            get { return null; }
        }

        /// <summary>
        /// Joins a fixed encoded prefix, the page number and ".xml"; Serialize appends the result
        /// to the path from export.vLGBW27M0(), so two instances built with the same page number
        /// write to the same file.
        /// </summary>
        public override string FileName
        {
            get { return EncodedTextDecoder.jd("LwBEAG8AYwB1AG0AZQBuAHQAcwAvADEALwBQAGEAZwBlAHMALwA=") + pageNo.ToString() + ".xml"; }
        }

        #endregion Public Properties

        #region Internal Methods

        internal PageXmlExporter(int pageNo)
        {
            this.pageNo = pageNo;
        }

        /// <summary>
        /// Entry point for one page; it must run before any private writer because it sets export,
        /// leftMargin and topMargin, which they all read. It writes the root element, the watermark
        /// layers and the components in drawing order, closes the file, and only then calls
        /// AlFAK0skF.
        /// </summary>
        internal void Serialize(ExportContext export, ReportPage page)
        {
            this.export = export;
            // The margins are multiplied by dpiClass here once, so the writers never need the page
            // again to position a component.
            this.leftMargin = page.LeftMargin * dpiClass;
            this.topMargin = page.TopMargin * dpiClass;

            // FileMode.Create replaces any file already at this path, so a repeated Serialize for
            // the same page overwrites the earlier output instead of appending to it.
            using (FileStream stream = new FileStream(export.vLGBW27M0() + FileName, FileMode.Create))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                // The root element carries the paper width and height multiplied by dpiClass, each
                // passed through bsv, and is closed by the last WriteLine inside this block.
                writer.WriteLine(EncodedTextDecoder.jd("") +
                    bsv(page.PaperWidth * dpiClass) +
                    EncodedTextDecoder.jd("IABIAGUAaQBnAGgAdAA9AA==") +
                    bsv(page.PaperHeight * dpiClass) +
                    EncodedTextDecoder.jd("IAB4AG0AbAA6AGwAYQBuAGcAPQAiAHUAbgBkACIAPgA="));

                // Watermark layers that are not flagged as on top are written before the
                // components, so later elements are drawn over them; the picture is always written
                // before the text.
                if (page.Watermark.Enabled && !page.Watermark.ShowImageOnTop)
                    SerializeWatermarkPicture(writer, page);
                if (page.Watermark.Enabled && !page.Watermark.ShowTextOnTop)
                    SerializeWatermarkText(writer, page);

                #region Objects

                // AllObjects is walked in its own order, and that order becomes the stacking order
                // in the file because each later element is drawn over the earlier ones.
                foreach (Base obj in page.AllObjects)
                {
                    // Any object that is not a ReportComponentBase becomes null here and is
                    // skipped by the check below.
                    ReportComponentBase report = obj as ReportComponentBase;

                    // The is test is false for null, so only a real CellularTextObject is swapped
                    // for the component returned by ZacBOZWsJ(), which then goes through the same
                    // type dispatch.
                    if (report is CellularTextObject)
                    {
                        report = (report as CellularTextObject).ZacBOZWsJ();
                    }

                    // Table cells are skipped because SerializeTableBase writes every visible cell
                    // when it reaches the owning table, so handling them here as well would write
                    // them twice.
                    if (report != null && !(report is FastReport.Table.TableCell))
                    {
                        // The first matching test wins, so a type that derives from another listed
                        // type must be tested before its base type if it needs its own writer.
                        if (report is FastReport.Table.TableBase)
                            SerializeTableBase(writer, report as FastReport.Table.TableBase);
                        else if (report is TextObject)
                            SerializeTextObject(writer, report as TextObject);
                        else if (report is BandBase)
                            SerializeBandBase(writer, report as BandBase);
                        else if (report is LineObject)
                            SerializeLine(writer, report as LineObject);
                        else if (report is ShapeObject)
                            SerializeShape(writer, report as ShapeObject);
                        else if (report is PictureObject)
                            SerializePicture(writer, bsw(), report as PictureObject, "");
                        else if (report is BarcodeObject)
                            SerializePicture(writer, bsw(), report, "");
                        else if (report is ZipCodeObject)
                            SerializePicture(writer, bsw(), report, "");
                        else if (report is FastReport.MSChart.MSChartObject)
                            SerializePicture(writer, bsw(), report, "");
                        else if (report is RichObject)
                            SerializePicture(writer, bsw(), report, "");
                        else if (report is CheckBoxObject)
                            SerializeCheckBox(writer, report as CheckBoxObject);
                        else if (report != null)
                            SerializePicture(writer, bsw(), report as ReportComponentBase, "");
                    }
                }

                #endregion Objects

                // On-top watermark layers are written after every component, so they are drawn
                // over the page content.
                if (page.Watermark.Enabled && page.Watermark.ShowImageOnTop)
                    SerializeWatermarkPicture(writer, page);
                if (page.Watermark.Enabled && page.Watermark.ShowTextOnTop)
                    SerializeWatermarkText(writer, page);

                // Closes the root element opened at the start of this block.
                writer.WriteLine(EncodedTextDecoder.jd("PAAvAEYAaQB4AGUAZABQAGEAZwBlAD4A"));
            }
            // Runs after both using blocks have been disposed, so by this point the page file is
            // already flushed and closed.
            AlFAK0skF(export);
        }
        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Produces an encoded prefix followed by the alpha, red, green and blue bytes in that
        /// order, each formatted with the same format string, and passes the joined text through
        /// bsu.
        /// </summary>
        private string Color2String(Color color)
        {
            return bsu(EncodedTextDecoder.jd("IwA=") +
                color.A.ToString(EncodedTextDecoder.jd("eAAyAA==")) +
                color.R.ToString(EncodedTextDecoder.jd("eAAyAA==")) +
                color.G.ToString(EncodedTextDecoder.jd("eAAyAA==")) +
                color.B.ToString(EncodedTextDecoder.jd("eAAyAA==")));
        }

        /// <summary>
        /// Same as Color2String but without the alpha byte; gradient stops and the check box fill
        /// use this form.
        /// </summary>
        private string Color2RgbString(Color color)
        {
            return bsu(EncodedTextDecoder.jd("IwA=") +
                color.R.ToString(EncodedTextDecoder.jd("eAAyAA==")) +
                color.G.ToString(EncodedTextDecoder.jd("eAAyAA==")) +
                color.B.ToString(EncodedTextDecoder.jd("eAAyAA==")));
        }

        /// <summary>
        /// Copies the text between matches unchanged and adds a replacement for each matched
        /// character; for example "a&lt;b" becomes "a", the replacement for '&lt;', then "b". An
        /// empty string returns empty, while a null text fails at IndexOfAny.
        /// </summary>
        private string EscapeXml(string text)
        {
            StringBuilder sb = new StringBuilder();
            int start = 0;
            while (true)
            {
                // The search starts at start, one past the last match, so each character is
                // examined once and the scan is linear in the text length.
                int index = text.IndexOfAny(EncodedTextDecoder.jd("JgA8AD4AIgA=").ToCharArray(), start);
                if (index == -1)
                    break;
                sb.Append(text.Substring(start, index - start));
                switch (text[index])
                {
                    case '&':
                        sb.Append(EncodedTextDecoder.jd("JgBhAG0AcAA7AA=="));
                        break;
                    case '<':
                        sb.Append(EncodedTextDecoder.jd("JgBsAHQAOwA="));
                        break;
                    case '>':
                        sb.Append(EncodedTextDecoder.jd("JgBnAHQAOwA="));
                        break;
                    case '"':
                        sb.Append(EncodedTextDecoder.jd(""));
                        break;
                }
                // Moves past the matched character so the next search cannot find it again.
                start = index + 1;
            }
            // Appends whatever follows the last match, which is the whole text when nothing
            // matched.
            sb.Append(text.Substring(start));
            return sb.ToString();
        }

        /// <summary>
        /// Returns true when every character is white space, and also for an empty string, because
        /// the loop never runs and result keeps its initial true; SerializeOneWord uses this to
        /// skip blank words.
        /// </summary>
        private bool IsWhiteSpaceOnly(string text, FontInfo font)
        {
            bool result = true;
            foreach (char ch in text)
            {
                if (result && !char.IsWhiteSpace(ch))
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// The Solid case returns an empty string, so a solid line adds no dash attribute at all;
        /// the other listed styles append a pattern to the attribute text held in result.
        /// </summary>
        private string GetDashArray(LineStyle style)
        {
            string result = EncodedTextDecoder.jd("UwB0AHIAbwBrAGUARABhAHMAaABBAHIAcgBhAHkAPQA=");
            switch (style)
            {
                case LineStyle.Solid:
                    return "";
                case LineStyle.Dot:
                    result += bsu(EncodedTextDecoder.jd("MQAuADAAIAAxAC4AMAA="));
                    break;
                case LineStyle.Dash:
                    result += bsu(EncodedTextDecoder.jd(""));
                    break;
                case LineStyle.DashDot:
                    result += bsu(EncodedTextDecoder.jd("MgAuADcANQAgADEALgAwACAAMQAuADAAIAAxAC4AMAA="));
                    break;
                case LineStyle.DashDotDot:
                    result += bsu(EncodedTextDecoder.jd("MgAuADcANQAgADEALgAwACAAMQAuADAAIAAxAC4AMAAgADEALgAwACAAMQAuADAA"));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Writes nothing for a fill type that is not solid, glass or linear gradient. All
        /// coordinates are page positions: absolute bounds plus the scaled margins.
        /// </summary>
        private void SerializeFill(StreamWriter writer, ReportComponentBase obj)
        {
            float l = leftMargin + obj.AbsLeft;
            float r = leftMargin + obj.AbsRight;
            float t = topMargin + obj.AbsTop;
            float b = topMargin + obj.AbsBottom;

            if (obj.Fill is SolidFill)
            {
                // A fully transparent solid fill writes no element, because it would not change
                // what is drawn.
                if (obj.FillColor.A == 0)
                    return;
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIARgAxACAATQAgAA==") +
                    l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + r.ToString(ni) +
                    EncodedTextDecoder.jd("IABWACAA") + b.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + l.ToString(ni) +
                    EncodedTextDecoder.jd("IAB6ACIAIABGAGkAbABsAD0A") + Color2String(obj.FillColor) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
            else if (obj.Fill is GlassFill)
            {
                GlassFill fill = obj.Fill as GlassFill;
                // A glass fill becomes two rectangles: the upper half painted with fill.Color at
                // opacity 1 - Blend, and the lower half at full colour. For example, Blend 0.2
                // gives opacity 0.8, and with t = 10 and Height 40 the halves split at y = 30.
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIARgAxACAATQAgAA==") +
                    l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + r.ToString(ni) +
                    EncodedTextDecoder.jd("IABWACAA") + (b - obj.Height / 2).ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + l.ToString(ni) +
                    EncodedTextDecoder.jd("IAB6ACIAIABPAHAAYQBjAGkAdAB5AD0A") + bsu((1 - fill.Blend).ToString(ni)) +
                    EncodedTextDecoder.jd("") + Color2String(fill.Color) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
                // The lower half starts at t plus half the height, where the upper rectangle
                // ended, so the two rectangles meet with no gap or overlap.
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIARgAxACAATQAgAA==") +
                    l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (t + obj.Height / 2).ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + r.ToString(ni) +
                    EncodedTextDecoder.jd("IABWACAA") + b.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + l.ToString(ni) +
                    EncodedTextDecoder.jd("IAB6ACIAIABGAGkAbABsAD0A") + Color2String(fill.Color) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
            else if (obj.Fill is LinearGradientFill)
            {
                LinearGradientFill fill = obj.Fill as LinearGradientFill;
                // Both gradient points use x = startX (0) and run from t to b, so the gradient is
                // always vertical and ignores any angle set on the fill.
                float startX = 0;
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoAD4A"));
                // EndColor is written as the first stop and StartColor as the second, so the
                // colour nearer the top of the fill is EndColor.
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoAC4ARgBpAGwAbAA+ADwATABpAG4AZQBhAHIARwByAGEAZABpAGUAbgB0AEIAcgB1AHMAaAAgAE0AYQBwAHAAaQBuAGcATQBvAGQAZQA9ACIAQQBiAHMAbwBsAHUAdABlACIAIABTAHQAYQByAHQAUABvAGkAbgB0AD0A") +
                    bsu(startX.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni)) +
                    EncodedTextDecoder.jd("IABFAG4AZABQAG8AaQBuAHQAPQA=") +
                    bsu(startX.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni)) +
                    EncodedTextDecoder.jd("PgA8AEwAaQBuAGUAYQByAEcAcgBhAGQAaQBlAG4AdABCAHIAdQBzAGgALgBHAHIAYQBkAGkAZQBuAHQAUwB0AG8AcABzAD4APABHAHIAYQBkAGkAZQBuAHQAUwB0AG8AcAAgAEMAbwBsAG8AcgA9AA==") +
                    Color2RgbString(fill.EndColor) +
                    EncodedTextDecoder.jd("IABPAGYAZgBzAGUAdAA9ACIAMAAiACAALwA+ADwARwByAGEAZABpAGUAbgB0AFMAdABvAHAAIABDAG8AbABvAHIAPQA=") +
                    Color2RgbString(fill.StartColor) +
                    EncodedTextDecoder.jd("IABPAGYAZgBzAGUAdAA9ACIAMQAiACAALwA+ADwALwBMAGkAbgBlAGEAcgBHAHIAYQBkAGkAZQBuAHQAQgByAHUAcwBoAC4ARwByAGEAZABpAGUAbgB0AFMAdABvAHAAcwA+ADwALwBMAGkAbgBlAGEAcgBHAHIAYQBkAGkAZQBuAHQAQgByAHUAcwBoAD4APAAvAFAAYQB0AGgALgBGAGkAbABsAD4A"));
                // The filled region is the object's rectangle, starting at the top-left corner and
                // then passing the top-right, bottom-right and bottom-left corners.
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoAC4ARABhAHQAYQA+ADwAUABhAHQAaABHAGUAbwBtAGUAdAByAHkAPgA8AFAAYQB0AGgARgBpAGcAdQByAGUAIABTAHQAYQByAHQAUABvAGkAbgB0AD0A") +
                    bsu(l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni)) +
                    EncodedTextDecoder.jd("") +
                    bsu(r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IAA=") + r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IAA=") + l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni)) +
                    EncodedTextDecoder.jd("IAAvAD4APAAvAFAAYQB0AGgARgBpAGcAdQByAGUAPgA8AC8AUABhAHQAaABHAGUAbwBtAGUAdAByAHkAPgA8AC8AUABhAHQAaAAuAEQAYQB0AGEAPgA="));
                writer.Write(EncodedTextDecoder.jd(""));
            }
        }

        /// <summary>
        /// Returns at once when no sides are set. Otherwise it writes one closed rectangle when all
        /// four sides look the same, or one open segment for each side that is set.
        /// </summary>
        private void SerializeBorder(StreamWriter writer, ReportComponentBase obj)
        {
            Border border = obj.Border;
            if (border.Lines == BorderLines.None)
                return;

            float l = leftMargin + obj.AbsLeft;
            float r = leftMargin + obj.AbsRight;
            float t = topMargin + obj.AbsTop;
            float b = topMargin + obj.AbsBottom;

            // All four sides must be present and share the same colour, the same VXllmWWCo() value
            // and the same width; a single difference switches to per-side segments.
            bool sameLines = border.Lines == BorderLines.All &&
                border.BottomLine.Color == border.LeftLine.Color &&
                border.BottomLine.Color == border.TopLine.Color &&
                border.BottomLine.Color == border.RightLine.Color &&
                border.BottomLine.VXllmWWCo() == border.LeftLine.VXllmWWCo() &&
                border.BottomLine.VXllmWWCo() == border.TopLine.VXllmWWCo() &&
                border.BottomLine.VXllmWWCo() == border.RightLine.VXllmWWCo() &&
                border.BottomLine.Width == border.LeftLine.Width &&
                border.BottomLine.Width == border.TopLine.Width &&
                border.BottomLine.Width == border.RightLine.Width;

            if (sameLines)
            {
                // The single rectangle takes its colour, dash pattern and width from obj.Border
                // itself, not from the individual side lines.
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIATQAgAA==") +
                    l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + r.ToString(ni) +
                    EncodedTextDecoder.jd("IABWACAA") + b.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + l.ToString(ni) +
                    EncodedTextDecoder.jd("IAB6ACIAIABTAHQAcgBvAGsAZQA9AA==") + Color2String(obj.Border.Color) +
                    GetDashArray(obj.Border.Style) +
                    EncodedTextDecoder.jd("") + bsv(obj.Border.Width) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
                // Returns here so the per-side segments below are not also written over the
                // rectangle.
                return;
            }

            // Each side is tested separately against the Lines flags, so Left and Top together
            // give exactly two segments, each drawn with its own line's colour, style and width.
            if ((border.Lines & BorderLines.Left) == BorderLines.Left)
            {
                // The left side runs from the top-left corner (l, t) straight down to b.
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIATQAgAA==") +
                    l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                    EncodedTextDecoder.jd("IABWACAA") + b.ToString(ni) +
                    EncodedTextDecoder.jd("IgAgAFMAdAByAG8AawBlAD0A") + Color2String(border.LeftLine.Color) +
                    GetDashArray(border.LeftLine.Style) +
                    EncodedTextDecoder.jd("") + bsv(border.LeftLine.Width) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
            // The bottom side runs from (l, b) across to r.
            if ((border.Lines & BorderLines.Bottom) == BorderLines.Bottom)
            {
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIATQAgAA==") +
                    l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + r.ToString(ni) +
                    EncodedTextDecoder.jd("IgAgAFMAdAByAG8AawBlAD0A") + Color2String(border.BottomLine.Color) +
                    GetDashArray(border.BottomLine.Style) +
                    EncodedTextDecoder.jd("") + bsv(border.BottomLine.Width) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
            // The right side runs from (r, t) straight down to b.
            if ((border.Lines & BorderLines.Right) == BorderLines.Right)
            {
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIATQAgAA==") +
                    r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                    EncodedTextDecoder.jd("IABWACAA") + b.ToString(ni) +
                    EncodedTextDecoder.jd("IgAgAFMAdAByAG8AawBlAD0A") + Color2String(border.RightLine.Color) +
                    GetDashArray(border.RightLine.Style) +
                    EncodedTextDecoder.jd("") + bsv(border.RightLine.Width) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
            // The top side runs from (l, t) across to r.
            if ((border.Lines & BorderLines.Top) == BorderLines.Top)
            {
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIATQAgAA==") +
                    l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                    EncodedTextDecoder.jd("IABIACAA") + r.ToString(ni) +
                    EncodedTextDecoder.jd("IgAgAFMAdAByAG8AawBlAD0A") + Color2String(border.TopLine.Color) +
                    GetDashArray(border.TopLine.Style) +
                    EncodedTextDecoder.jd("") + bsv(border.TopLine.Width) +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
        }

        /// <summary>
        /// Writes nothing unless the border has a shadow. The shadow is an L-shaped polygon along
        /// the right and bottom edges, offset by ShadowWidth.
        /// </summary>
        private void SerializeShadow(StreamWriter writer, ReportComponentBase obj)
        {
            if (!obj.Border.Shadow)
                return;

            float shadowWidth = obj.Border.ShadowWidth;
            float r = leftMargin + obj.AbsRight;
            float t = topMargin + obj.AbsTop;
            // With r = 200, t = 10, width 100, height 50 and shadow width 5, the polygon's corners
            // are (200,15), (205,15), (205,65), (105,65), (105,60) and (200,60).
            writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIARgAxACAATQAgAA==") +
                r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (t + shadowWidth).ToString(ni) +
                EncodedTextDecoder.jd("IABIACAA") + (r + shadowWidth).ToString(ni) +
                EncodedTextDecoder.jd("IABWACAA") + (t + shadowWidth + obj.Height).ToString(ni) +
                EncodedTextDecoder.jd("IABIACAA") + (r + shadowWidth - obj.Width).ToString(ni) +
                EncodedTextDecoder.jd("IABWACAA") + (t + obj.Height).ToString(ni) +
                EncodedTextDecoder.jd("IABIACAA") + r.ToString(ni) +
                EncodedTextDecoder.jd("IAB6ACIAIABGAGkAbABsAD0A") + Color2String(obj.Border.ShadowColor) +
                EncodedTextDecoder.jd("IAAvAD4A"));
        }

        /// <summary>
        /// Fill and border are written first so the symbol is drawn over them. The symbol path is
        /// then inset within the box and stroked with CheckColor.
        /// </summary>
        private void SerializeCheckBox(StreamWriter writer, CheckBoxObject obj)
        {
            // A box that is hidden when unchecked writes nothing at all, not even its fill or
            // border.
            if (obj.HideIfUnchecked && !obj.Checked)
                return;
            RectangleF rect = new RectangleF(leftMargin + obj.AbsLeft, topMargin + obj.AbsTop, obj.Width, obj.Height);
            SerializeFill(writer, obj);
            SerializeBorder(writer, obj);
            // An unchecked box with no unchecked symbol keeps its fill and border but writes no
            // symbol path.
            if (!obj.Checked && obj.UncheckedSymbol == UncheckedSymbol.None)
                return;

            writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIA"));
            // The inset grows with the box: a box exactly Units.Millimeters * 5 wide has scale 1
            // and is inset by 4 on each side, and a box twice that width is inset by 8.
            float scale = obj.Width / (Units.Millimeters * 5);
            rect.Inflate(-4 * scale, -4 * scale);
            if (obj.Checked)
            {
                switch (obj.CheckedSymbol)
                {
                    case CheckedSymbol.Check:
                        // The check mark is a two-segment polyline: from the left edge at half
                        // height, down to 40% of the width near the bottom, then up to the right
                        // edge near the top.
                        writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (rect.Top + rect.Height / 10 * 5).ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            (rect.Left + rect.Width / 10 * 4).ToString(ni) + EncodedTextDecoder.jd("LAA=") + (rect.Bottom - rect.Height / 10 * 1).ToString(ni) +
                            EncodedTextDecoder.jd("IAA=") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (rect.Top + rect.Height / 10 * 1).ToString(ni));
                        break;
                    case CheckedSymbol.Cross:
                        // The cross is two separate diagonals, each starting with its own move, so
                        // they are not joined into one stroke.
                        writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Top.ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Bottom.ToString(ni) +
                            EncodedTextDecoder.jd("IABNACAA") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Bottom.ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Top.ToString(ni));
                        break;
                    case CheckedSymbol.Plus:
                        // The plus is a horizontal stroke at half height and a vertical stroke at
                        // half width.
                        writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (rect.Top + rect.Height / 2).ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (rect.Top + rect.Height / 2).ToString(ni) +
                            EncodedTextDecoder.jd("IABNACAA") +
                            (rect.Left + rect.Width / 2).ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Top.ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            (rect.Left + rect.Width / 2).ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Bottom.ToString(ni));
                        break;
                    case CheckedSymbol.Fill:
                        // The fill symbol is the whole inset rectangle; it is closed so the solid
                        // fill added below can paint its inside.
                        writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Top.ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Top.ToString(ni) +
                            EncodedTextDecoder.jd("IAA=") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Bottom.ToString(ni) +
                            EncodedTextDecoder.jd("IAA=") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Bottom.ToString(ni) +
                            EncodedTextDecoder.jd("IAB6ACAA"));
                        break;
                }
            }
            else
            {
                switch (obj.UncheckedSymbol)
                {
                    case UncheckedSymbol.Cross:
                        writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Top.ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Bottom.ToString(ni) +
                            EncodedTextDecoder.jd("IABNACAA") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Bottom.ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + rect.Top.ToString(ni));
                        break;
                    case UncheckedSymbol.Minus:
                        writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                            rect.Left.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (rect.Top + rect.Height / 2).ToString(ni) +
                            EncodedTextDecoder.jd("IABMACAA") +
                            rect.Right.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (rect.Top + rect.Height / 2).ToString(ni));
                        break;
                }
            }
            // The stroke is CheckColor at one and a half times the border width; for example, a
            // border width of 2 gives a stroke width of 3.
            writer.WriteLine(EncodedTextDecoder.jd("IgAgAFMAdAByAG8AawBlAD0A") + Color2String(obj.CheckColor) +
                EncodedTextDecoder.jd("") + bsv(obj.Border.Width * 1.5f) +
                EncodedTextDecoder.jd("PgA="));
            if (obj.Checked)
            {
                // Only the fill symbol gets an interior colour; every other symbol is stroke only.
                if (obj.CheckedSymbol == CheckedSymbol.Fill)
                {
                    writer.WriteLine("<a:solidFill><a:srgbClr val=\"" + Color2RgbString(obj.CheckColor) + "\"/></a:solidFill>");
                }
            }
            writer.WriteLine("</a:path></a:pathLst></a:custGeom></p:spPr></p:sp>");
        }

        /// <summary>
        /// Writes the object's rectangle as a path filled with an image brush that points to the
        /// file name returned by bmc, with the border drawn over it.
        /// </summary>
        private void SerializePicture(StreamWriter writer, object index, ReportComponentBase obj, string link)
        {
            PictureRenderer imgHandler = new PictureRenderer(obj);
            float l = leftMargin + obj.AbsLeft;
            float r = leftMargin + obj.AbsRight;
            float t = topMargin + obj.AbsTop;
            float b = topMargin + obj.AbsBottom;
            // The image is produced by PictureRenderer.bmc before any markup is written, and its
            // returned file name becomes the brush's image source below.
            string fileName = imgHandler.bmc(export, obj, true);

            writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIA"));
            writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                EncodedTextDecoder.jd("IABMACAA") +
                r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                EncodedTextDecoder.jd("IAA=") +
                r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                EncodedTextDecoder.jd("IAA=") +
                l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                EncodedTextDecoder.jd("IAB6ACIAPgA="));
            writer.WriteLine(EncodedTextDecoder.jd(""));
            writer.Write(EncodedTextDecoder.jd("PABJAG0AYQBnAGUAQgByAHUAcwBoACAAVABpAGwAZQBNAG8AZABlAD0AIgBOAG8AbgBlACIAIABWAGkAZQB3AGIAbwB4AFUAbgBpAHQAcwA9ACIAQQBiAHMAbwBsAHUAdABlACIAIABWAGkAZQB3AHAAbwByAHQAVQBuAGkAdABzAD0AIgBBAGIAcwBvAGwAdQB0AGUAIgA="));
            writer.Write(EncodedTextDecoder.jd("IABJAG0AYQBnAGUAUwBvAHUAcgBjAGUAPQA=") + bsu(fileName));
            // The viewbox covers the object's own size starting from 0,0, while the viewport
            // places that same size at the page position (l, t), so the image is mapped at a scale
            // of 1:1.
            writer.Write(EncodedTextDecoder.jd("IABWAGkAZQB3AGIAbwB4AD0AIgAwACwAMAAsAA==") +
                obj.Width.ToString(ni) + EncodedTextDecoder.jd("LAA=") + obj.Height.ToString(ni) +
                EncodedTextDecoder.jd("IgA="));
            writer.Write(EncodedTextDecoder.jd("IABWAGkAZQB3AHAAbwByAHQAPQAiAA==") +
                l.ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                t.ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                obj.Width.ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                obj.Height.ToString(ni) +
                EncodedTextDecoder.jd("IgAgAC8APgA="));
            writer.WriteLine(EncodedTextDecoder.jd(""));
            // The border is written after the image so that it is drawn on top of the picture.
            SerializeBorder(writer, obj);
            // imageIndex advances only when bsx returns true for this renderer.
            if (bsx(imageIndex, imgHandler))
                imageIndex++;
        }

        /// <summary>
        /// The shape is inset by half the border width on the top-left, and shrunk by the full
        /// border width plus 1, so the stroke stays inside the object's bounds.
        /// </summary>
        private void SerializeShape(StreamWriter writer, ShapeObject obj)
        {
            float l = leftMargin + (obj.AbsLeft + obj.Border.Width / 2);
            float t = topMargin + (obj.AbsTop + obj.Border.Width / 2);
            // For example, Width 100 with border width 2, AbsLeft 10 and leftMargin 20 gives l =
            // 31, width = 97 and r = 128.
            float width = obj.Width - obj.Border.Width - 1;
            float height = obj.Height - obj.Border.Width - 1;
            float r = l + width;
            float b = t + height;

            writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIA"));

            switch (obj.Shape)
            {
                case ShapeKind.Diamond:
                    // The diamond's corners are the midpoints of the top, right, bottom and left
                    // edges of the inset rectangle.
                    writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                        (l + width / 2).ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (t + height / 2).ToString(ni) +
                        EncodedTextDecoder.jd("IAA=") +
                        (l + width / 2).ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IAA=") +
                        l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (t + height / 2).ToString(ni) +
                        EncodedTextDecoder.jd("IAA="));
                    break;

                case ShapeKind.Ellipse:
                    // The ellipse starts at the top centre, with radii equal to half the inset
                    // width and height.
                    r = l + width / 2;
                    width = width / 2;
                    height = height / 2;
                    // The arc ends 0.1 to the right of its start point, so the two points stay
                    // distinct; an arc whose end equals its start would have no extent.
                    writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                        r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IABBACAA") +
                        width.ToString(ni) + EncodedTextDecoder.jd("LAA=") + height.ToString(ni) +
                        EncodedTextDecoder.jd("IAAwACAAMQAgADAAIAA=") +
                        (r + 0.1).ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IAA="));
                    break;

                case ShapeKind.Rectangle:
                    writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                        l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IAA=") +
                        r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IAA=") +
                        l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IAA="));
                    break;

                case ShapeKind.RoundRectangle:
                    // The corner radius is limited by the shorter side. A Curve of 0 uses a
                    // quarter of that side, and any other Curve uses Curve * 10 capped by it; for
                    // example, with a width of 97 and a height of 47, Curve 0 gives 11.75 and
                    // Curve 2 gives 20.
                    float r1 = Math.Min(width, height);
                    if (obj.Curve == 0)
                        r1 = r1 / 4;
                    else
                        r1 = Math.Min(r1, obj.Curve * 10);
                    // The path runs clockwise from the top edge, with a straight segment along
                    // each side and a quarter arc of radius r1 at each corner, ending back at its
                    // start.
                    writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                        (l + r1).ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        (r - r1).ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IABBACAA") +
                        r1.ToString(ni) + EncodedTextDecoder.jd("LAA=") + r1.ToString(ni) +
                        EncodedTextDecoder.jd("IAAwACAAMAAgADEAIAA=") +
                        r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (t + r1).ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (b - r1).ToString(ni) +
                        EncodedTextDecoder.jd("IABBACAA") +
                        r1.ToString(ni) + EncodedTextDecoder.jd("LAA=") + r1.ToString(ni) +
                        EncodedTextDecoder.jd("IAAwACAAMAAgADEAIAA=") +
                        (r - r1).ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        (l + r1).ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IABBACAA") +
                        r1.ToString(ni) + EncodedTextDecoder.jd("LAA=") + r1.ToString(ni) +
                        EncodedTextDecoder.jd("IAAwACAAMAAgADEAIAA=") +
                        l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (b - r1).ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + (t + r1).ToString(ni) +
                        EncodedTextDecoder.jd("IABBACAA") +
                        r1.ToString(ni) + EncodedTextDecoder.jd("LAA=") + r1.ToString(ni) +
                        EncodedTextDecoder.jd("IAAwACAAMAAgADEAIAA=") +
                        (l + r1).ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IAA="));
                    break;

                case ShapeKind.Triangle:
                    // The triangle's base is the bottom edge and its apex is at the top centre.
                    writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                        r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni) +
                        EncodedTextDecoder.jd("IAA=") +
                        (l + width / 2).ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                        EncodedTextDecoder.jd("IAA="));
                    break;

                default:
                    // Any shape kind without a case stops the export with an exception instead of
                    // writing a path with no geometry.
                    throw new Exception(EncodedTextDecoder.jd("VQBuAHMAdQBwAHAAbwByAHQAZQBkACAAcwBoAGEAcABlACAAawBpAG4AZAA="));
            }

            writer.WriteLine(EncodedTextDecoder.jd("egAiACAAUwB0AHIAbwBrAGUAPQA=") + Color2String(obj.Border.Color) +
                EncodedTextDecoder.jd("") + bsv(obj.Border.Width) +
                EncodedTextDecoder.jd("IAA+AA=="));
            writer.WriteLine(EncodedTextDecoder.jd(""));
        }

        /// <summary>
        /// The line runs from the top-left corner to the bottom-right corner of the object's
        /// bounds, so it is horizontal only when the height is 0 and vertical only when the width
        /// is 0; only the border colour and width are applied, with no dash pattern.
        /// </summary>
        private void SerializeLine(StreamWriter writer, LineObject obj)
        {
            float l = leftMargin + obj.AbsLeft;
            float r = leftMargin + obj.AbsRight;
            float t = topMargin + obj.AbsTop;
            float b = topMargin + obj.AbsBottom;
            writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9ACIA"));
            writer.Write(EncodedTextDecoder.jd("TQAgAA==") +
                l.ToString(ni) + EncodedTextDecoder.jd("LAA=") + t.ToString(ni) +
                EncodedTextDecoder.jd("IABMACAA") +
                r.ToString(ni) + EncodedTextDecoder.jd("LAA=") + b.ToString(ni));

            writer.WriteLine(EncodedTextDecoder.jd("IgAgAFMAdAByAG8AawBlAD0A") + Color2String(obj.Border.Color) +
                EncodedTextDecoder.jd("") + bsv(obj.Border.Width) +
                EncodedTextDecoder.jd("IAA+AA=="));
            writer.WriteLine(EncodedTextDecoder.jd(""));
        }

        /// <summary>
        /// A band writes a border when aai() is true and a fill when NXblm4DDp() is true; the two
        /// checks are independent, so a band can write both, either or neither.
        /// </summary>
        private void SerializeBandBase(StreamWriter writer, BandBase obj)
        {
            if (obj.aai())
                SerializeBorder(writer, obj);
            if (obj.NXblm4DDp())
            {
                SerializeFill(writer, obj);
            }
        }

        private void SerializeTextObject(StreamWriter writer, TextObject obj)
        {
            // Font sizes are rescaled by 96 divided by DisplayInfo.KoE0OMtaM() before the layout
            // is measured, so the glyph positions match a 96-unit reference.
            float fontScale = 96f / DisplayInfo.KoE0OMtaM();

            // Fill, shadow and border are written before the text, so the glyphs are drawn over
            // them.
            SerializeFill(writer, obj);
            SerializeShadow(writer, obj);
            SerializeBorder(writer, obj);

            #region Text

            bool fake;
            // Measurement uses a Graphics for the desktop window; both it and the scaled font are
            // disposed once the object's text has been written.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            using (Font font = new Font(obj.Font.Name, obj.Font.Size * fontScale, obj.Font.Style))
            {
                // The font info for the whole object comes from export.XOZXB75c2().bym, and it is
                // used for every symbol when the layout has no per-fragment formatting.
                FontInfo plainFont = export.XOZXB75c2().bym(export, font, out fake);
                if (bsx(imageIndex, plainFont))
                    imageIndex++;

                using (GraphicCache cache = new GraphicCache())
                {
                    // The layout box is the object's page rectangle reduced by its padding on
                    // every side.
                    RectangleF textRect = new RectangleF(leftMargin + obj.AbsLeft + obj.Padding.Left,
                        topMargin + obj.AbsTop + obj.Padding.Top,
                        obj.Width - obj.Padding.Horizontal,
                        obj.Height - obj.Padding.Vertical);
                    StringFormat format = obj.vbPHW7MCb(cache, 0);
                    Brush textBrush = cache.GetBrush(obj.TextColor);
                    TextLayout paragraph = new TextLayout(obj.Text,
                                g, font, textBrush, textRect, format,
                                obj.HorzAlign, obj.VertAlign, obj.LineHeight,
                                obj.Angle, obj.FontWidthRatio, obj.ForceJustify, obj.Wysiwyg,
                                obj.HtmlTags, true);

                    // The text is written at the innermost level of the layout (line, then word,
                    // then symbol), with one glyph element per symbol or per fragment.
                    foreach (TextLayout.TextLine line in paragraph.H1eFEsP92())
                    {
                        foreach (TextLayout.TextWord word in line.ZZI8Fak8Z())
                        {
                            foreach (TextLayout.TextSymbol symbol in word.xEWYjI7vC())
                            {
                                // The horizontal nudge is 10% of the font height: positive for
                                // left-to-right text, negative for right-to-left text, and zero
                                // for centred text whatever the direction.
                                float shiftX = font.Height * 0.1f; // magic constant
                                if (obj.RightToLeft)
                                    shiftX = -shiftX;
                                if (obj.HorzAlign == HorzAlign.Center)
                                    shiftX = 0;
                                // When MhwJ4AfY6() is true, each fragment is written with its own
                                // font and colour, and each fragment font goes through bsx like
                                // the object's own font.
                                if (paragraph.MhwJ4AfY6())
                                {
                                    foreach (TextLayout.TextFragment fragment in symbol.EvDI2vOGQ())
                                    {
                                        FontInfo fragmentFont = export.XOZXB75c2().bym(export, fragment.XfH7k1INA(), out fake);
                                        if (bsx(imageIndex, fragmentFont))
                                            imageIndex++;
                                        SerializeOneWord(writer, obj, fragmentFont, fragment.iaSlXVuC3().hUiAD4LvX(), shiftX + fragment.ZMaO7kv2h(), fragment.t7gfBraLa(), fragment.afGe6FDh6(), fragment.xEWYjI7vC());
                                    }
                                }
                                else
                                {
                                    // Without fragments, every symbol is written with the object's
                                    // font and TextColor.
                                    SerializeOneWord(writer, obj, plainFont, obj.TextColor, shiftX + symbol.ZZI8Fak8Z(), symbol.ZMaO7kv2h(), symbol.xDDX08Vud(), symbol.hUiAD4LvX());
                                }
                            }
                        }
                    }
                }
            }

            #endregion Text

        }

        /// <summary>
        /// Writes one run of glyphs at (x, y), adding rotation or width scaling, a Unicode string,
        /// a gradient fill, and underline or strikeout lines when they apply. The text is turned
        /// into glyph text by font.bop, and its glyph indices come from font.DgqvCQmui.
        /// </summary>
        private void SerializeOneWord(StreamWriter writer, TextObject obj, FontInfo font, Color color, float x, float y, float width, string text)
        {
            string transform = "";
            string indices = "";
            string unicode = "";

            // Blank or empty runs write nothing, including no underline or strikeout.
            if (IsWhiteSpaceOnly(text, font))
                return;

            string glyphText = font.bop(text, obj.RightToLeft);
            // A transform is needed only for a rotated font or a font width ratio other than 1;
            // otherwise transform stays empty and adds nothing to the element.
            if (obj.Angle != 0 || obj.FontWidthRatio != 1)
            {
                float angle = (float)(obj.Angle * Math.PI / 180);
                // Rounding to five places turns values such as cos(90°) into an exact 0, so 90
                // degrees gives the matrix 0, 1, -1, 0, dx, dy.
                float cos = (float)Math.Round(Math.Cos(angle), 5);
                float sin = (float)Math.Round(Math.Sin(angle), 5);
                float dx = 0;
                float dy = 0;
                // The translation is the object's centre on the page only when the width ratio is
                // 1; when the width ratio differs, dx and dy stay 0.
                if (obj.FontWidthRatio == 1)
                {
                    dx = obj.AbsLeft + leftMargin + obj.Width / 2;
                    dy = obj.AbsTop + topMargin + obj.Height / 2;
                }
                transform = EncodedTextDecoder.jd("UgBlAG4AZABlAHIAVAByAGEAbgBzAGYAbwByAG0APQA=") +
                    bsu((cos * obj.FontWidthRatio).ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                        sin.ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                        (-sin).ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                        cos.ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                        dx.ToString(ni) + EncodedTextDecoder.jd("LAA=") +
                        dy.ToString(ni));
            }
            indices = font.DgqvCQmui(glyphText);
            // The escaped original text is added only when export.ocbPpMuul is set; otherwise only
            // the glyph indices are written.
            if (export.ocbPpMuul)
                unicode = EncodedTextDecoder.jd("IABVAG4AaQBjAG8AZABlAFMAdAByAGkAbgBnAD0A") + bsu(EscapeXml(text));

            if (!(obj.TextFill is LinearGradientFill))
            {
                // The glyph origin's y value is y plus font.qMH2xvFxM * dpiScale, the same value
                // that is written as the rendering size.
                writer.WriteLine(EncodedTextDecoder.jd("") + Color2String(color) +
                    EncodedTextDecoder.jd("IABGAG8AbgB0AFUAcgBpAD0A") + bsu(font.FileName) +
                    EncodedTextDecoder.jd("IABGAG8AbgB0AFIAZQBuAGQAZQByAGkAbgBnAEUAbQBTAGkAegBlAD0A") + bsv(font.qMH2xvFxM * dpiScale) +
                    EncodedTextDecoder.jd("IABTAHQAeQBsAGUAUwBpAG0AdQBsAGEAdABpAG8AbgBzAD0A") + bsu(EncodedTextDecoder.jd("TgBvAG4AZQA=")) +
                    EncodedTextDecoder.jd("IABPAHIAaQBnAGkAbgBYAD0A") + bsv(x) +
                    EncodedTextDecoder.jd("IABPAHIAaQBnAGkAbgBZAD0A") + bsv(y + font.qMH2xvFxM * dpiScale) +
                    indices + unicode + transform +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
            else
            {
                LinearGradientFill fill = obj.TextFill as LinearGradientFill;
                // The gradient runs vertically from the top of the run to its origin line, with
                // EndColor as the first stop, the same stop order used by SerializeFill.
                float endY = y + font.qMH2xvFxM * dpiScale;
                float startX = 0;
                writer.WriteLine(EncodedTextDecoder.jd("") +
                    EncodedTextDecoder.jd("IABGAG8AbgB0AFUAcgBpAD0A") + bsu(font.FileName) +
                    EncodedTextDecoder.jd("IABGAG8AbgB0AFIAZQBuAGQAZQByAGkAbgBnAEUAbQBTAGkAegBlAD0A") + bsv(font.qMH2xvFxM * dpiScale) +
                    EncodedTextDecoder.jd("IABTAHQAeQBsAGUAUwBpAG0AdQBsAGEAdABpAG8AbgBzAD0A") + bsu(EncodedTextDecoder.jd("TgBvAG4AZQA=")) +
                    EncodedTextDecoder.jd("IABPAHIAaQBnAGkAbgBYAD0A") + bsv(x) +
                    EncodedTextDecoder.jd("IABPAHIAaQBnAGkAbgBZAD0A") + bsv(y + font.qMH2xvFxM * dpiScale) +
                    indices + unicode + transform +
                    EncodedTextDecoder.jd("IAA+AA=="));
                writer.Write(EncodedTextDecoder.jd("PABHAGwAeQBwAGgAcwAuAEYAaQBsAGwAPgA8AEwAaQBuAGUAYQByAEcAcgBhAGQAaQBlAG4AdABCAHIAdQBzAGgAIABNAGEAcABwAGkAbgBnAE0AbwBkAGUAPQAiAEEAYgBzAG8AbAB1AHQAZQAiACAAUwB0AGEAcgB0AFAAbwBpAG4AdAA9AA==") +
                    bsu(startX.ToString(ni) + EncodedTextDecoder.jd("LAA=") + y.ToString(ni)) +
                    EncodedTextDecoder.jd("IABFAG4AZABQAG8AaQBuAHQAPQA=") +
                    bsu(startX.ToString(ni) + EncodedTextDecoder.jd("LAA=") + endY.ToString(ni)) +
                    EncodedTextDecoder.jd("PgA8AEwAaQBuAGUAYQByAEcAcgBhAGQAaQBlAG4AdABCAHIAdQBzAGgALgBHAHIAYQBkAGkAZQBuAHQAUwB0AG8AcABzAD4APABHAHIAYQBkAGkAZQBuAHQAUwB0AG8AcAAgAEMAbwBsAG8AcgA9AA==") +
                    Color2RgbString(fill.EndColor) +
                    EncodedTextDecoder.jd("IABPAGYAZgBzAGUAdAA9ACIAMAAiACAALwA+ADwARwByAGEAZABpAGUAbgB0AFMAdABvAHAAIABDAG8AbABvAHIAPQA=") +
                    Color2RgbString(fill.StartColor) +
                    EncodedTextDecoder.jd("IABPAGYAZgBzAGUAdAA9ACIAMQAiACAALwA+ADwALwBMAGkAbgBlAGEAcgBHAHIAYQBkAGkAZQBuAHQAQgByAHUAcwBoAC4ARwByAGEAZABpAGUAbgB0AFMAdABvAHAAcwA+ADwALwBMAGkAbgBlAGEAcgBHAHIAYQBkAGkAZQBuAHQAQgByAHUAcwBoAD4APAAvAEcAbAB5AHAAaABzAC4ARgBpAGwAbAA+AA=="));
                writer.WriteLine(EncodedTextDecoder.jd("PAAvAEcAbAB5AHAAaABzAD4A"));
            }

            if ((font.QMVaZA8ei & FontStyle.Underline) == FontStyle.Underline)
            {
                // The underline sits (qMH2xvFxM + 2) * dpiScale below y, with a stroke width of
                // qMH2xvFxM / 16, and it shares the glyphs' transform so it turns with them.
                float lineY = y + (font.qMH2xvFxM + 2) * dpiScale;
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9AA==") +
                    bsu(EncodedTextDecoder.jd("TQAgAA==") +
                        x.ToString(ni) + EncodedTextDecoder.jd("LAA=") + lineY.ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        (x + width).ToString(ni) + EncodedTextDecoder.jd("LAA=") + lineY.ToString(ni)) +
                    EncodedTextDecoder.jd("IABTAHQAcgBvAGsAZQA9AA==") + Color2String(color) +
                    EncodedTextDecoder.jd("") + bsu((font.qMH2xvFxM / 16).ToString(ni)) +
                    transform +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }

            if ((font.QMVaZA8ei & FontStyle.Strikeout) == FontStyle.Strikeout)
            {
                // The strikeout sits at half of font.FwI07tNFX times dpiScale below y, with a
                // stroke width of qMH2xvFxM / 32, half the underline's width.
                float lineY = y + font.FwI07tNFX / 2 * dpiScale;
                writer.Write(EncodedTextDecoder.jd("PABQAGEAdABoACAARABhAHQAYQA9AA==") +
                    bsu(EncodedTextDecoder.jd("TQAgAA==") +
                        x.ToString(ni) + EncodedTextDecoder.jd("LAA=") + lineY.ToString(ni) +
                        EncodedTextDecoder.jd("IABMACAA") +
                        (x + width).ToString(ni) + EncodedTextDecoder.jd("LAA=") + lineY.ToString(ni)) +
                    EncodedTextDecoder.jd("IABTAHQAcgBvAGsAZQA9AA==") + Color2String(color) +
                    EncodedTextDecoder.jd("") + bsu((font.qMH2xvFxM / 32).ToString(ni)) +
                    transform +
                    EncodedTextDecoder.jd("IAAvAD4A"));
            }
        }

        /// <summary>
        /// Writes every cell for which VY1QlmY07 returns false as a text object, then draws the
        /// border of a copied table resized to the whole grid.
        /// </summary>
        private void SerializeTableBase(StreamWriter writer, FastReport.Table.TableBase obj)
        {
            FastReport.Table.TableBase table = new FastReport.Table.TableBase();
            // The copy takes its settings from the original but is placed at the original's
            // absolute position, so its border is drawn where the table appears on the page.
            table.Assign(obj);
            table.Left = obj.AbsLeft;
            table.Top = obj.AbsTop;
            float l = 0;
            float t = 0;
            for (int x = 0; x < obj.Columns.Count; x++)
            {
                // The row offset restarts for every column, so each cell is placed at the sum of
                // the widths of the columns before it and the sum of the heights of the rows above
                // it.
                t = 0;
                for (int y = 0; y < obj.RowCount; y++)
                {
                    if (!obj.VY1QlmY07(obj[x, y]))
                    {
                        FastReport.Table.TableCell cell = obj[x, y];
                        // These assignments change the cells of the original table, not the cells
                        // of the copy.
                        cell.Left = l;
                        cell.Top = t;

                        SerializeTextObject(writer, cell);
                    }
                    t += obj.Rows[y].Height;
                }
                l += obj.Columns[x].Width;
            }
            // After the loops, l is the total column width and t the total row height; for
            // example, columns of 50 and 30 with two rows of 20 give an 80 by 40 border, and a
            // table with no columns gives 0 by 0.
            table.Width = l;
            table.Height = t;
            SerializeBorder(writer, table);
        }

        /// <summary>
        /// Stretches the watermark text over the whole paper, sets its angle from the rotation
        /// option, and writes it through the normal text writer.
        /// </summary>
        private void SerializeWatermarkText(StreamWriter writer, ReportPage obj)
        {
            TextObject text = obj.Watermark.wmAab4a3j();
            if (text == null)
            {
                return;
            }
            // The bounds start at the negated margins, so after the writers add the margins back,
            // the text covers the paper from its corner.
            RectangleF r = new RectangleF(-leftMargin, -topMargin, obj.PaperWidth * dpiClass, obj.PaperHeight * dpiClass);
            text.Bounds = r;
            int angle = 0;
            switch (obj.Watermark.TextRotation)
            {
                case WatermarkTextRotation.Horizontal:
                    angle = 0;
                    break;
                case WatermarkTextRotation.Vertical:
                    angle = 270;
                    break;
                case WatermarkTextRotation.ForwardDiagonal:
                    // The diagonal angles come from the paper's aspect ratio, truncated to whole
                    // degrees: a height/width of about 1.414 gives atan of about 54.7°, so 306 for
                    // forward and 54 for backward.
                    angle = 360 - (int)(Math.Atan(r.Height / r.Width) * 180 / Math.PI);
                    break;
                case WatermarkTextRotation.BackwardDiagonal:
                    angle = (int)(Math.Atan(r.Height / r.Width) * 180 / Math.PI);
                    break;
            }
            text.Angle = angle;
            SerializeTextObject(writer, text);
        }

        /// <summary>
        /// Writes nothing when the watermark has no image. Otherwise it stretches the picture over
        /// the whole paper, maps the watermark's image size option to a size mode, and writes it
        /// through SerializePicture.
        /// </summary>
        private void SerializeWatermarkPicture(StreamWriter writer, ReportPage obj)
        {
            PictureObject picture = obj.Watermark.iXuEFdXpd();
            if (picture.Image == null)
            {
                return;
            }

            RectangleF r = new RectangleF(-leftMargin, -topMargin, obj.PaperWidth * dpiClass, obj.PaperHeight * dpiClass);
            picture.Bounds = r;

            // Any image size without a matching case keeps Normal, and Tile also keeps Normal
            // while setting the Tile flag below.
            System.Windows.Forms.PictureBoxSizeMode isize = System.Windows.Forms.PictureBoxSizeMode.Normal;
            if (obj.Watermark.ImageSize == WatermarkImageSize.Stretch)
            {
                isize = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            }
            else if (obj.Watermark.ImageSize == WatermarkImageSize.Zoom)
            {
                isize = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            }
            else if (obj.Watermark.ImageSize == WatermarkImageSize.Center)
            {
                isize = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            }
            picture.SizeMode = isize;
            picture.Tile = obj.Watermark.ImageSize == WatermarkImageSize.Tile;

            SerializePicture(writer, bsw(), picture, "");
        }
        #endregion Private Methods
    }
}

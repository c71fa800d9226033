/*
 * Writes one presentation slide as XML. ExportPage opens the slide file and writes fixed header
 * markup. It then walks the objects on a report page and passes each one to a per-type exporter,
 * and finishes with closing markup and calls to bql and awi. Text, bands, tables and shapes become
 * text-box shapes built through SlideElement, and lines become connector markup. Pictures,
 * barcodes, charts, rich text, checkboxes and other components are drawn into bitmap files, and
 * each new file is registered with TLTHGgHMA. Static counters shared by every instance number
 * slides, shapes and relation ids, and the exporter's counter (read with ahl, set with ahm)
 * numbers image files.
 */
using System;
using System.Collections.Generic;
using FastReport.Export.OoXML;
using System.IO;
using FastReport.Utils;
using System.Drawing;
using FastReport;
using FastReport.Table;
using System.Drawing.Imaging;

namespace PowerPointExport
{
    partial class SlidePart : ExportPartBase
    {
        /// <summary>
        /// Multiplier that GetULongValue and GetLuongValue apply before truncating to an integer;
        /// for example, 10f gives 95238.1, stored as 95238.
        /// </summary>
        private const float pixelsPerEmu = 9523.81f;
        private const int schemeClrAccent1 = 0;
        /// <summary>
        /// Static, so all SlidePart instances in the process share this counter; each constructor
        /// call increments it before use, so the first slide made from 0 gets number 1.
        /// </summary>
        private static int slideNumber = 0;
        /// <summary>
        /// Static seed for shape ids; it is incremented in the constructor, so the first slide from
        /// 256 gets shape id 257.
        /// </summary>
        private static int shapeIdSeed = 256;
        /// <summary>
        /// Static counter shared by every slide. Each exporter passes relationIdSeed + 1 to the new
        /// SlideElement and increments the counter once the element is written, so consecutive
        /// elements get consecutive values.
        /// </summary>
        private static int relationIdSeed = 1;
        private int currentSlideNumber;
        private int currentShapeId;
        private PowerPoint2007Export ppt;
        /// <summary>
        /// Cache of checkbox images keyed by object name plus checked state, so repeated checkboxes
        /// with the same name and state reuse one image instead of writing a new file.
        /// </summary>
        public Dictionary<string, SlideElement> checkBounds = new Dictionary<string, SlideElement>();
        /// <summary>
        /// Scale between object size and bitmap pixels; at 1 a 100.4 by 20 object becomes a 100 by
        /// 20 bitmap.
        /// </summary>
        private float imageResolution = 1f;

        /// <summary>
        /// Takes the next slide number and shape id from the static seeds, so the construction
        /// order of slides fixes their numbering.
        /// </summary>
        internal SlidePart(PowerPoint2007Export ppt_export)
        {
            ppt = ppt_export;
            currentSlideNumber = ++slideNumber;
            currentShapeId = ++shapeIdSeed;
        }

        public override string RelationType
        {
            get { return StringDecoder.ia("aAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbwBwAGUAbgB4AG0AbABmAG8AcgBtAGEAdABzAC4AbwByAGcALwBvAGYAZgBpAGMAZQBEAG8AYwB1AG0AZQBuAHQALwAyADAAMAA2AC8AcgBlAGwAYQB0AGkAbwBuAHMAaABpAHAAcwAvAHMAbABpAGQAZQA="); }
        }

        public override string ContentType
        {
            get { return StringDecoder.ia(""); }
        }

        public override string FileName
        {
            // Built from the slide number, so each slide gets its own file name as long as the
            // numbers are distinct.
            get { return StringDecoder.ia("") + currentSlideNumber + StringDecoder.ia("LgB4AG0AbAA="); }
        }

        public int GetShapeId()
        {
            return currentShapeId;
        }

        /// <summary>
        /// Reads the exporter's image counter, which CreateAndExportImage increments before naming
        /// each image file.
        /// </summary>
        public int GetExportCounter()
        {
            return ppt.ahl();
        }

        public void SetExportCounter(int a)
        {
            ppt.ahm(a);
        }

        /// <summary>
        /// Truncates toward zero after scaling; a negative product has no meaningful ulong value,
        /// so callers should pass non-negative sizes.
        /// </summary>
        private ulong GetULongValue(float val)
        {
            return (ulong)(val * pixelsPerEmu);
        }

        private ulong GetLuongValue(float val)
        {
            return (ulong)(val * pixelsPerEmu);
        }

        /// <summary>
        /// Rewinds the static counters: this slide becomes number 1, and the shape seed and this
        /// slide's shape id both go back to 256. The shared ExportPartBase.TpUivHbaR value is also
        /// set to 0x80000000.
        /// </summary>
        internal void ResetCounters()
        {
            SlidePart.slideNumber = 1;
            currentSlideNumber = 1;
            currentShapeId = SlidePart.shapeIdSeed = 256;
            ExportPartBase.TpUivHbaR = 0x80000000;
        }

        private void ReportBand_Export(StreamWriter sw, BandBase b)
        {
            // A band is exported only when either check passes; otherwise nothing is written for
            // it.
            if (b.p5YFha1mP() || b.jqTiqRKaM())
            {
                // Reuses the text-box path by copying the band's bounds, fill and border into a
                // temporary TextObject with empty text, exported with relation id 0.
                using (TextObject tempTo = new TextObject())
                {
                    tempTo.Left = b.AbsLeft;
                    tempTo.Top = b.AbsTop;
                    tempTo.Width = b.Width;
                    tempTo.Height = b.Height;
                    tempTo.Fill = b.Fill;
                    tempTo.Border = b.Border;
                    tempTo.Text = "";
                    TextObject_Export(sw, 0, tempTo);
                }
            }
        }

        private void ShapeObject_Export(StreamWriter sw, ShapeObject so)
        {
            // The element's name is the shape's ToString result followed by the current
            // relationIdSeed, so each name differs while the seed keeps advancing.
            SlideElement res = new SlideElement(relationIdSeed + 1, 0, so.ToString() + StringDecoder.ia("IAA=") + relationIdSeed, so, ppt);
            string autoShapeType;
            // Maps the shape kind to a preset name for the shape markup; any kind not listed
            // throws, and no markup is written for that object.
            switch (so.Shape)
            {
                case ShapeKind.Diamond:
                    autoShapeType = StringDecoder.ia("ZABpAGEAbQBvAG4AZAA=");
                    break;
                case ShapeKind.Ellipse:
                    autoShapeType = StringDecoder.ia("");
                    break;
                case ShapeKind.Rectangle:
                    autoShapeType = StringDecoder.ia("cgBlAGMAdAA=");
                    break;
                case ShapeKind.RoundRectangle:
                    autoShapeType = StringDecoder.ia("");
                    break;
                case ShapeKind.Triangle:
                    autoShapeType = StringDecoder.ia("");
                    break;
                default:
                    throw new Exception(StringDecoder.ia("VQBuAHMAdQBwAHAAbwByAHQAZQBkACAAcwBoAGEAcABlACAAawBpAG4AZAA="));
            }
            // The shape carries no text, so a single empty run block (opened by sYwIfvLt5, closed
            // by wbCldE3Eb) is written with an 8-point font and the shape's fill color.
            using (Font font = new Font(StringDecoder.ia(""), 8))
            {
                res.sYwIfvLt5();
                res.ywM6yx2iS(font, so.FillColor, null);
                res.wbCldE3Eb();
            }
            a1vbEylep(sw, res, autoShapeType);
            relationIdSeed++;
        }

        private void TextObject_Export(StreamWriter sw, int r_id, TextObject to)
        {
            SlideElement res;
            // A hatch fill cannot be written as a plain fill, so the whole object is drawn to an
            // image file, and that image is registered under r_id before the text part is built.
            if (to.Fill is HatchFill)
            {
                res = CreateAndExportImage(to, r_id, StringDecoder.ia(""), false);
                TLTHGgHMA(r_id, res);
            }
            else
                res = new SlideElement(relationIdSeed + 1, 0, StringDecoder.ia("VABlAHgAdABCAG8AeAAgAA==") + relationIdSeed,
                  to, ppt);
            // Scales the font size by 96 over the value from DpiProvider.ihnTvcxyq; when that
            // value is 96, the size is unchanged.
            float k = 96 / DpiProvider.ihnTvcxyq();
            using (Graphics graph = Graphics.FromHwnd(System.IntPtr.Zero))
            {
                using (Font font = new Font(to.Font.Name, to.Font.Size * k, to.Font.Style))
                {
                    using (GraphicCache cache = new GraphicCache())
                    {
                        // Layout rectangle is the object's absolute bounds shrunk by its padding,
                        // so the text breaks as it would inside the drawn box.
                        RectangleF rect = new RectangleF(to.AbsLeft + to.Padding.Left,
                          to.AbsTop + to.Padding.Top,
                          to.Width - to.Padding.Horizontal,
                          to.Height - to.Padding.Vertical);
                        StringFormat format = to.EGSM7gDYG(cache, 0);
                        Brush textBrush = cache.GetBrush(to.TextColor);
                        TextLayout formattedText = new TextLayout(to.Text, graph, font, textBrush, rect, format,
                          to.HorzAlign, to.VertAlign, to.LineHeight, to.Angle, to.FontWidthRatio, to.ForceJustify, to.Wysiwyg, to.HtmlTags, true);
                        float fontHeight = font.Height;
                        // Empty text still needs one run block for the shape to be valid, so a
                        // block with just the font and text color is written.
                        if (formattedText.iBYas1T7R().Count == 0)
                        {
                            res.sYwIfvLt5();
                            res.ywM6yx2iS(font, to.TextColor, null);
                            res.wbCldE3Eb();
                        }
                        else
                        {
                            // Each laid-out line becomes one block bracketed by sYwIfvLt5 and
                            // wbCldE3Eb; the words of all its paragraphs go into that block.
                            foreach (TextLayout.TextLine line in formattedText.iBYas1T7R())
                            {
                              res.sYwIfvLt5();
                                foreach (TextLayout.TextParagraph paragraph in line.kF8Xvs2fJ())
                                {
                                    foreach (TextLayout.TextWord word in paragraph.vhDFTTKk8())
                                    {
                                        // When Ipq5xuDOS is true, each glyph is written with its
                                        // own font and color, keeping per-character styling;
                                        // otherwise each word uses the object's single font and
                                        // text color.
                                        if (formattedText.Ipq5xuDOS())
                                        {
                                            foreach (TextLayout.TextGlyph symbol in word.V4o2rXK4K())
                                            {
                                                using (Font symbolFont = symbol.ZdYbeNE8X())
                                                {
                                                    res.ywM6yx2iS(symbolFont, symbol.kF8Xvs2fJ().cqVtpri9K(), symbol.cqVtpri9K());
                                                }
                                            }
                                        }
                                        else
                                            res.ywM6yx2iS(font, to.TextColor, word.cqVtpri9K());
                                    }
                                }
                                res.wbCldE3Eb();
                            }
                        }
                    }
                }
            }
            // The shape is written only after all runs are collected; relationIdSeed advances
            // afterwards so the next element gets a new value.
            a1vbEylep(sw, res, StringDecoder.ia("cgBlAGMAdAA="));
            relationIdSeed++;
        }

        private void LineObject_Export(StreamWriter sw, LineObject lo)
        {
            SlideElement res = new SlideElement(relationIdSeed + 1, 0, StringDecoder.ia("TABpAG4AZQBPAGIAagBlAGMAdAAgAA==") + relationIdSeed,
              lo, ppt);
            // Writes a connector shape around the element's own markup from gx5P9hP0K and
            // swOrtqZdj. The preset name chosen depends on whether the line is diagonal.
            sw.WriteLine(StringDecoder.ia(""));
            res.gx5P9hP0K(sw);
            if (lo.Diagonal)
            {
                res.swOrtqZdj(sw, StringDecoder.ia("bABpAG4AZQA="));
            }
            else
            {
                res.swOrtqZdj(sw, StringDecoder.ia("cwB0AHIAYQBpAGcAaAB0AEMAbwBuAG4AZQBjAHQAbwByADEA"));
            }
            sw.WriteLine(StringDecoder.ia(""));
            // Fixed style block: the line, fill, effect and font references are written with
            // constant scheme colors, so the line's own color and width are not used here.
            sw.WriteLine(StringDecoder.ia("PABhADoAbABuAFIAZQBmACAAaQBkAHgAPQAiADEAIgA+AA=="));
            sw.WriteLine(StringDecoder.ia("PABhADoAcwBjAGgAZQBtAGUAQwBsAHIAIAB2AGEAbAA9ACIAYQBjAGMAZQBuAHQAMQAiACAALwA+AA=="));
            sw.WriteLine(StringDecoder.ia("PAAvAGEAOgBsAG4AUgBlAGYAPgA="));
            sw.WriteLine(StringDecoder.ia(""));
            sw.WriteLine(StringDecoder.ia("PABhADoAcwBjAGgAZQBtAGUAQwBsAHIAIAB2AGEAbAA9ACIAYQBjAGMAZQBuAHQAMQAiACAALwA+AA=="));
            sw.WriteLine(StringDecoder.ia(""));
            sw.WriteLine(StringDecoder.ia("PABhADoAZQBmAGYAZQBjAHQAUgBlAGYAIABpAGQAeAA9ACIAMAAiAD4A"));
            sw.WriteLine(StringDecoder.ia("PABhADoAcwBjAGgAZQBtAGUAQwBsAHIAIAB2AGEAbAA9ACIAYQBjAGMAZQBuAHQAMQAiACAALwA+AA=="));
            sw.WriteLine(StringDecoder.ia("PAAvAGEAOgBlAGYAZgBlAGMAdABSAGUAZgA+AA=="));
            sw.WriteLine(StringDecoder.ia(""));
            sw.WriteLine(StringDecoder.ia("PABhADoAcwBjAGgAZQBtAGUAQwBsAHIAIAB2AGEAbAA9ACIAdAB4ADEAIgAgAC8APgA="));
            sw.WriteLine(StringDecoder.ia("PAAvAGEAOgBmAG8AbgB0AFIAZQBmAD4A"));
            sw.WriteLine(StringDecoder.ia("PAAvAHAAOgBzAHQAeQBsAGUAPgA="));
            sw.WriteLine(StringDecoder.ia("PAAvAHAAOgBjAHgAbgBTAHAAPgA="));
            relationIdSeed++;
        }

        /// <summary>
        /// Renders any component to an image file and returns an element that points to it. The
        /// exporter's counter is incremented first, so every call writes a file with a new number.
        /// </summary>
        private SlideElement CreateAndExportImage(ReportComponentBase obj,
          int r_id, string ext, bool hasWhiteBackground)
        {
            ppt.ahm(ppt.ahl() + 1);
            string imageExt = StringDecoder.ia("");
            // PNG is the default; JPEG is used only when the exporter's ImageFormat is Jpeg.
            ImageFormat imgFormat = ImageFormat.Png;
            if (ppt.ImageFormat == PptImageFormat.Jpeg)
            {
                imageExt = StringDecoder.ia("");
                imgFormat = ImageFormat.Jpeg;
            }
            // File path is the exporter's folder from cUA1hgRK0, then the caller's prefix ext,
            // then the new counter value, then the extension; the returned element uses the same
            // name without the folder.
            string imageName = ppt.cUA1hgRK0() + StringDecoder.ia("LwA=") + ext + ppt.ahl() + StringDecoder.ia("LgA=") + imageExt;

            // create a bitmap and draw an object in it
            using (Image image = new Bitmap((int)Math.Round(obj.Width * imageResolution),
              (int)Math.Round(obj.Height * imageResolution)))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    using (GraphicCache cache = new GraphicCache())
                    {
                        // Shifts drawing by the object's absolute position, so an object drawn at
                        // its page coordinates lands at the bitmap's top-left corner.
                        g.TranslateTransform(-obj.AbsLeft * imageResolution,
                          -obj.AbsTop * imageResolution);
                        // Without the white clear, the bitmap keeps the initial pixels that new
                        // Bitmap creates, so uncovered areas are not painted white.
                        if (hasWhiteBackground)
                            g.Clear(System.Drawing.Color.White);
                        obj.Draw(new FRPaintEventArgs(g, imageResolution, imageResolution, cache));
                        image.Save(imageName, imgFormat);
                    }
                }
            }

            return new SlideElement(relationIdSeed + 1, r_id, ext + ppt.ahl() + StringDecoder.ia("LgA=") + imageExt, obj, ppt);
        }

        /// <summary>
        /// On return, refId holds r_id, incremented by one only when a new image was created;
        /// ExportPage feeds it back into its running index.
        /// </summary>
        private void CheckBoxObject_Export(StreamWriter sw, int r_id, CheckBoxObject cbObj, out int refId)
        {
            SlideElement res;

            // Key is the object's name followed by its Checked text, for example a box named
            // CheckBox1 that is ticked gives CheckBox1True.
            string chb_imageName = cbObj.Name + cbObj.Checked.ToString();
            if (!checkBounds.ContainsKey(chb_imageName))
            {
                r_id++;
                res = CreateAndExportImage(cbObj, r_id, StringDecoder.ia("YwBoAGIA"), false);
                TLTHGgHMA(r_id, res);

                checkBounds.Add(chb_imageName, res);
            }
            else
            {
                // Reuses the cached element and its image; DRWta0ptG is called with the current
                // object, and no new relation is registered.
                res = checkBounds[chb_imageName];
                res.DRWta0ptG(cbObj);
            }

            sw.WriteLine(StringDecoder.ia(""));
            // Markup is written from the element whether it was just created or taken from the
            // cache, so each checkbox still gets its own shape on the slide.
            res.sks8qQFmm(sw, relationIdSeed);
            res.gNfLMIyk6(sw);
            res.swOrtqZdj(sw, StringDecoder.ia("cgBlAGMAdAA="));
            sw.WriteLine(StringDecoder.ia(""));

            refId = r_id;
            relationIdSeed++;
        }

        private void ImageFile_Export(StreamWriter sw, int r_id, ReportComponentBase obj, string ext)
        {
            // Every image gets a white background except PictureObject, whose bitmap keeps its
            // initial pixels.
            SlideElement el = CreateAndExportImage(obj, r_id, ext, !(obj is PictureObject));
            sw.WriteLine(StringDecoder.ia(""));
            // Passes the exporter's current image counter, which CreateAndExportImage has just
            // incremented.
            el.sks8qQFmm(sw, ppt.ahl());
            el.gNfLMIyk6(sw);
            el.swOrtqZdj(sw, StringDecoder.ia("cgBlAGMAdAA="));
            sw.WriteLine(StringDecoder.ia(""));
            // Relationship is registered after the shape markup is written, under the r_id the
            // caller chose.
            TLTHGgHMA(r_id, el);
            relationIdSeed++;
        }

        private void TableBase_Export(StreamWriter sw, TableBase table)
        {
            // Draws the table in three layers: a background box with the table fill, then each
            // cell, then a border box on top.
            using (TextObject tempTo = new TextObject())
            {
                tempTo.Left = table.AbsLeft;
                tempTo.Top = table.AbsTop;
                float size = 0;
                // Width sums the first row's cell widths across all columns, capped at the table
                // width; for example, cells of 50 and 70 in a 100-wide table give 100.
                for (int i = 0; i < table.ColumnCount; i++)
                    size += table[i, 0].Width;
                tempTo.Width = size < table.Width ? size : table.Width;
                tempTo.Height = table.Height;
                tempTo.Fill = table.Fill;
                tempTo.Text = "";
                TextObject_Export(sw, 0, tempTo);
                float left = 0;
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    float top = 0;
                    for (int j = 0; j < table.RowCount; j++)
                    {
                        // Cells for which grCB8lS4s is true are skipped, but their row heights are
                        // still added to top, so the cells below keep their positions.
                        if (!table.grCB8lS4s(table[i, j]))
                        {
                            TableCell tempTc = table[i, j];
                            // Sets the cell's Left and Top to running offsets within the table.
                            // For example, with columns 50 and 70 wide, the second column's cells
                            // get Left 50. The cell object itself is changed.
                            tempTc.Left = left;
                            tempTc.Top = top;
                            TextObject_Export(sw, 0, tempTc);
                        }
                        top += table.Rows[j].Height;
                    }
                    left += table.Columns[i].Width;
                }
                // The final box gets a new SolidFill and the table's border, so the border is
                // drawn over the cells.
                tempTo.Fill = new FastReport.SolidFill();
                tempTo.Border = table.Border;
                TextObject_Export(sw, 0, tempTo);
            }
        }

        /// <summary>
        /// Call order matters: relations for the exporter's pages are registered first, then the
        /// slide XML is written, and awi runs only after the writer is closed.
        /// </summary>
        internal void ExportPage(PowerPoint2007Export exp,
          ReportPage page)
        {
            int index = 0;

            // Registers one relation per page in the list, numbered from 1. Each call passes the
            // list's first item, and index ends at the page count, so object relation ids continue
            // after it.
            foreach (ExportedPage l in exp.AQ5q7Rnxi())
            {
                TLTHGgHMA(++index, exp.AQ5q7Rnxi()[0] as ExportedPage);
            }
            using (StreamWriter sw = new StreamWriter(exp.cUA1hgRK0() + StringDecoder.ia("LwA=") + FileName))
            {
                sw.WriteLine(StringDecoder.ia("PAA/AHgAbQBsACAAdgBlAHIAcwBpAG8AbgA9ACIAMQAuADAAIgAgAGUAbgBjAG8AZABpAG4AZwA9ACIAVQBUAEYALQA4ACIAIABzAHQAYQBuAGQAYQBsAG8AbgBlAD0AIgB5AGUAcwAiAD8APgA=")); // XML header
                sw.WriteLine(StringDecoder.ia(""));
                sw.WriteLine(StringDecoder.ia("PABwADoAYwBTAGwAZAA+AA==")); // start slide element
                sw.WriteLine(StringDecoder.ia(""));
                sw.WriteLine(StringDecoder.ia("PABwADoAbgB2AEcAcgBwAFMAcABQAHIAPgA=")); // start nonVisualGroup element
                sw.WriteLine(StringDecoder.ia("PABwADoAYwBOAHYAUAByACAAaQBkAD0AIgAxACIAIABuAGEAbQBlAD0AIgAiACAALwA+AA==")); // start element nonVisualProps 
                sw.WriteLine(StringDecoder.ia("PABwADoAYwBOAHYARwByAHAAUwBwAFAAcgAgAC8APgA=")); // C NV grp props
                sw.WriteLine(StringDecoder.ia("PABwADoAbgB2AFAAcgAgAC8APgA=")); //nvPr
                sw.WriteLine(StringDecoder.ia("PAAvAHAAOgBuAHYARwByAHAAUwBwAFAAcgA+AA==")); // C NV grp
                sw.WriteLine(StringDecoder.ia(""));
                sw.WriteLine(StringDecoder.ia("PABhADoAeABmAHIAbQA+AA=="));
                sw.WriteLine(StringDecoder.ia("PABhADoAbwBmAGYAIAB4AD0AIgAwACIAIAB5AD0AIgAwACIAIAAvAD4A"));
                sw.WriteLine(StringDecoder.ia("PABhADoAZQB4AHQAIABjAHgAPQAiADAAIgAgAGMAeQA9ACIAMAAiACAALwA+AA==")); // xfrm grpSpPrXml
                sw.WriteLine(StringDecoder.ia("PABhADoAYwBoAE8AZgBmACAAeAA9ACIAMAAiACAAeQA9ACIAMAAiACAALwA+AA=="));
                sw.WriteLine(StringDecoder.ia("PABhADoAYwBoAEUAeAB0ACAAYwB4AD0AIgAwACIAIABjAHkAPQAiADAAIgAgAC8APgA=")); // xfrm grpSpPr
                sw.WriteLine(StringDecoder.ia("PAAvAGEAOgB4AGYAcgBtAD4A"));
                sw.WriteLine(StringDecoder.ia("PAAvAHAAOgBnAHIAcABTAHAAUAByAD4A")); // end element grpSpPr
                // The using block disposes the page once its objects are exported, so callers must
                // not use the page afterwards.
                using (page)
                {
                    foreach (Base b in page.AllObjects)
                    {
                        // Objects that are not ReportComponentBase become null here; all type
                        // tests below then fail and the object is skipped.
                        ReportComponentBase c = b as ReportComponentBase;
                        if (c is CellularTextObject)
                        {
                            // A cellular text object is replaced by the object aax returns and is
                            // exported through the branch for that object's type.
                            c = (c as CellularTextObject).aax();
                        }
                        // Table cells are skipped here because TableBase_Export writes them with
                        // table-relative positions.
                        if (!(c is TableCell))
                        {
                            if (c is TableBase)
                            {
                                TableBase_Export(sw, c as TableBase);
                            }
                            else if (c is TextObject)
                            {
                                // Each text object takes the next index as its relation id, though
                                // a relation is registered only if the text has a hatch fill.
                                TextObject_Export(sw, ++index, c as TextObject);
                            }
                            else if (c is BandBase)
                            {
                                ReportBand_Export(sw, c as BandBase);
                            }
                            else if (c is LineObject)
                            {
                                LineObject_Export(sw, c as LineObject);
                            }
                            else if (c is ShapeObject)
                            {
                                ShapeObject_Export(sw, c as ShapeObject);
                            }
                            else if (c is PictureObject)
                            {
                                ImageFile_Export(sw, ++index,
                                  c as PictureObject, StringDecoder.ia(""));
                            }
                            else if (c is FastReport.Barcode.BarcodeObject)
                            {
                                ImageFile_Export(sw, ++index,
                                  c as FastReport.Barcode.BarcodeObject, StringDecoder.ia(""));
                            }
                            else if (c is ZipCodeObject)
                            {
                                ImageFile_Export(sw, ++index,
                                  c as ZipCodeObject, StringDecoder.ia(""));
                            }
                            else if (c is FastReport.MSChart.MSChartObject)
                            {
                                ImageFile_Export(sw, ++index,
                                  c as FastReport.MSChart.MSChartObject, StringDecoder.ia(""));
                            }
                            else if (c is RichObject)
                            {
                                ImageFile_Export(sw, ++index,
                                  c as RichObject, StringDecoder.ia(""));
                            }
                            else if (c is CheckBoxObject)
                            {
                                // The checkbox returns the updated index through out, so a cache
                                // hit leaves index unchanged and the next object reuses the
                                // following number.
                                CheckBoxObject_Export(sw, index, c as CheckBoxObject, out index);
                            }
                            else if (c is ReportComponentBase)
                            {
                                // Catch-all for any other component. It must stay last, or it
                                // would catch the more specific types above.
                                ImageFile_Export(sw, ++index, c, StringDecoder.ia(""));
                            }
                        }
                    }
                }

                // Closes the shape tree and slide content elements before bql writes more markup,
                // then the last line closes the slide root element.
                sw.WriteLine(StringDecoder.ia("PAAvAHAAOgBzAHAAVAByAGUAZQA+AA=="));
                sw.WriteLine(StringDecoder.ia("PAAvAHAAOgBjAFMAbABkAD4A"));
                bql(sw);
                sw.WriteLine(StringDecoder.ia("PAAvAHAAOgBzAGwAZAA+AA=="));
            }

            awi(exp);
        }
    }
}

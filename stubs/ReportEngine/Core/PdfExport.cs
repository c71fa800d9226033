// Stand-in for the missing report engine: exports the prepared pages to PDF. Text is set in the
// PDF's standard Helvetica faces (WinAnsi encoding); fonts are not embedded.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export.Pdf
{
    public partial class PDFExport : ExportBase
    {
        /// <summary>The standards a PDF may claim to follow.</summary>
        public enum PdfStandard { None, PdfA_1a, PdfA_2a, PdfA_2b, PdfA_3a, PdfA_3b, PdfX_3, PdfX_4, PdfUA }

        public bool Compressed { get; set; } = true;
        public bool AllowPrint { get; set; } = true;
        /// <summary>
        /// This stub never reads EmbeddingFonts. Text always goes out in the four standard
        /// Helvetica faces with no font embedded, and characters above 255 print as '?'.
        /// FastReport's PDF export, by contrast, embeds the fonts the report uses when this is
        /// true.
        /// </summary>
        public bool EmbeddingFonts { get; set; } = true;
        public PdfStandard PdfCompliance { get; set; }
        public string Title { get; set; } = "";
        public string Author { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Keywords { get; set; } = "";
        public string Creator { get; set; } = "";
        public string Producer { get; set; } = "";

        private const float PixelsToPoints = 0.75f;
        private static readonly Encoding Ansi = Encoding.GetEncoding("ISO-8859-1");
        private readonly List<long> offsets = new List<long>();
        private Stream output;

        protected override void Write(PreparedPages pages, Stream stream)
        {
            output = stream;
            offsets.Clear();
            Raw("%PDF-1.7\n%\u00e2\u00e3\u00cf\u00d3\n");
            int fonts = 3, info = 7, metadata = 8, firstPage = 9;
            string[] faces = { "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique" };
            StringBuilder catalog = new StringBuilder("<< /Type /Catalog /Pages 2 0 R");
            // In this stub PdfCompliance only adds the XMP claim and the catalog entries. Nothing
            // else is changed to meet the named standard. PDF/A requires embedded fonts, which
            // this stub never writes, unlike FastReport's export.
            if (PdfCompliance != PdfStandard.None)
                catalog.Append(" /Metadata 8 0 R");
            if (PdfCompliance == PdfStandard.PdfUA || PdfCompliance.ToString().EndsWith("a"))
                catalog.Append(" /MarkInfo << /Marked true >> /Lang (en) /ViewerPreferences << /DisplayDocTitle true >>");
            Obj(1, catalog.Append(" >>").ToString());
            string kids = string.Join(" ", Enumerable.Range(0, pages.Count).Select(i => (firstPage + 2 * i) + " 0 R"));
            Obj(2, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            for (int i = 0; i < faces.Length; i++)
                Obj(fonts + i, "<< /Type /Font /Subtype /Type1 /BaseFont /" + faces[i] + " /Encoding /WinAnsiEncoding >>");
            Obj(info, "<< /Title " + Str(Title) + " /Author " + Str(Author) + " /Subject " + Str(Subject) +
                " /Keywords " + Str(Keywords) + " /Creator " + Str(Creator) + " /Producer " + Str(Producer) +
                " /CreationDate " + Str(DateTime.Now.ToString("'D:'yyyyMMddHHmmss", CultureInfo.InvariantCulture)) + " >>");
            byte[] xmp = Encoding.UTF8.GetBytes(Metadata());
            Stream(metadata, "/Type /Metadata /Subtype /XML", xmp, false);
            for (int i = 0; i < pages.Count; i++)
            {
                PreparedPage page = pages[i];
                float w = page.WidthInPixels * PixelsToPoints, h = page.HeightInPixels * PixelsToPoints;
                Obj(firstPage + 2 * i, string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R /F2 4 0 R /F3 5 0 R /F4 6 0 R >> >> /Contents {2} 0 R >>",
                    w, h, firstPage + 2 * i + 1));
                Stream(firstPage + 2 * i + 1, "", Ansi.GetBytes(Content(page, h)), Compressed);
            }
            long xref = output.Position;
            Raw("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets)
                Raw(o.ToString("D10") + " 00000 n \n");
            string id = Guid.NewGuid().ToString("N");
            Raw("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R /Info 7 0 R /ID [<" + id + "> <" + id + ">] >>\nstartxref\n" + xref + "\n%%EOF\n");
        }

        /// <summary>The XMP packet that names the standard the document claims.</summary>
        private string Metadata()
        {
            string claim = "";
            string s = PdfCompliance.ToString();
            if (s.StartsWith("PdfA_"))
                claim = $"<pdfaid:part>{s[5]}</pdfaid:part><pdfaid:conformance>{char.ToUpperInvariant(s[6])}</pdfaid:conformance>";
            else if (PdfCompliance == PdfStandard.PdfUA)
                claim = "<pdfuaid:part>1</pdfuaid:part>";
            return "<?xpacket begin=\"\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">" +
                "<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\" xmlns:pdfuaid=\"http://www.aiim.org/pdfua/ns/id/\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\">" +
                claim + "<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">" + System.Net.WebUtility.HtmlEncode(Title) + "</rdf:li></rdf:Alt></dc:title>" +
                "</rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>";
        }

        private string Content(PreparedPage page, float pageHeight)
        {
            StringBuilder sb = new StringBuilder();
            // Only fills, texts and border lines are drawn here. A picture object's image is never
            // written, and a shape object gets just its fill and border lines rather than its
            // shape. FastReport's PDF export draws both images and shapes.
            foreach (ReportComponentBase obj in page.Objects)
            {
                float x = obj.Left * PixelsToPoints, w = obj.Width * PixelsToPoints, hh = obj.Height * PixelsToPoints;
                float top = pageHeight - obj.Top * PixelsToPoints;
                if (Background && obj.FillColor.A > 0)
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0} rg {1:0.##} {2:0.##} {3:0.##} {4:0.##} re f\n", Rgb(obj.FillColor), x, top - hh, w, hh);
                if (obj is TextObject t && !string.IsNullOrEmpty(t.Text))
                    WriteText(sb, t, x, top, w, hh);
                Border b = obj.Border;
                if (b.Lines != BorderLines.None)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0} RG {1:0.##} w\n", Rgb(b.Color), b.Width * PixelsToPoints);
                    float bottom = top - hh, right = x + w;
                    if ((b.Lines & BorderLines.Left) != 0)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} m {0:0.##} {2:0.##} l S\n", x, top, bottom);
                    if ((b.Lines & BorderLines.Right) != 0)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} m {0:0.##} {2:0.##} l S\n", right, top, bottom);
                    if ((b.Lines & BorderLines.Top) != 0)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} m {2:0.##} {1:0.##} l S\n", x, top, right);
                    if ((b.Lines & BorderLines.Bottom) != 0)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} m {2:0.##} {1:0.##} l S\n", x, bottom, right);
                }
            }
            return sb.ToString();
        }

        private static void WriteText(StringBuilder sb, TextObject t, float x, float top, float w, float h)
        {
            float size = t.FontSize, leading = size * 1.15f;
            List<string> lines = TextLines(t.Text, size, t.WordWrap ? w - 4 : float.MaxValue);
            float y = top - 2 - size * 0.9f;
            float block = lines.Count * leading;
            if (t.VertAlign == VertAlign.Center)
                y -= Math.Max(0, (h - 4 - block) / 2);
            else if (t.VertAlign == VertAlign.Bottom)
                y -= Math.Max(0, h - 4 - block);
            int font = 1 + (t.Bold ? 1 : 0) + (t.Italic ? 2 : 0);
            sb.AppendFormat(CultureInfo.InvariantCulture, "q {0:0.##} {1:0.##} {2:0.##} {3:0.##} re W n BT /F{4} {5:0.##} Tf {6} rg\n",
                x, top - h, w, h, font, size, Rgb(t.TextColor));
            foreach (string line in lines)
            {
                float lx = x + 2;
                // bold faces run about a tenth wider
                float width = Measure(line, size) * (t.Bold ? 1.1f : 1f);
                if (t.HorzAlign == HorzAlign.Right)
                    lx = x + w - 2 - width;
                else if (t.HorzAlign == HorzAlign.Center)
                    lx = x + (w - width) / 2;
                sb.AppendFormat(CultureInfo.InvariantCulture, "1 0 0 1 {0:0.##} {1:0.##} Tm {2} Tj\n", lx, y, Str(line));
                y -= leading;
            }
            sb.Append("ET Q\n");
        }

        /// <summary>Splits text into lines at line breaks and, where it is wider than the box, between words.</summary>
        internal static List<string> TextLines(string text, float size, float width)
        {
            List<string> result = new List<string>();
            foreach (string para in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = "";
                foreach (string word in para.Split(' '))
                {
                    string next = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Measure(next, size) > width)
                    {
                        result.Add(line);
                        line = word;
                    }
                    else
                        line = next;
                }
                result.Add(line);
            }
            return result;
        }

        /// <summary>The approximate width of a line of Helvetica text, in points.</summary>
        internal static float Measure(string s, float size)
        {
            float em = 0;
            foreach (char c in s)
                em += "il.,;:'|!ftjI ".IndexOf(c) >= 0 ? 0.28f : "mwMW".IndexOf(c) >= 0 ? 0.85f : char.IsUpper(c) ? 0.67f : 0.53f;
            return em * size;
        }

        private static string Rgb(Color c) =>
            string.Format(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###}", c.R / 255f, c.G / 255f, c.B / 255f);

        /// <summary>A PDF string literal; characters outside Latin-1 become '?'.</summary>
        private static string Str(string s)
        {
            StringBuilder sb = new StringBuilder("(");
            foreach (char c in s ?? "")
            {
                if (c == '(' || c == ')' || c == '\\')
                    sb.Append('\\');
                sb.Append(c > 255 ? '?' : c);
            }
            return sb.Append(')').ToString();
        }

        private void Raw(string s)
        {
            byte[] b = Ansi.GetBytes(s);
            output.Write(b, 0, b.Length);
        }

        private void Begin(int number)
        {
            while (offsets.Count < number)
                offsets.Add(0);
            offsets[number - 1] = output.Position;
            Raw(number + " 0 obj\n");
        }

        private void Obj(int number, string body)
        {
            Begin(number);
            Raw(body + "\nendobj\n");
        }

        private void Stream(int number, string dict, byte[] data, bool deflate)
        {
            if (deflate)
            {
                MemoryStream ms = new MemoryStream();
                ms.WriteByte(0x78);
                ms.WriteByte(0x9C);
                using (DeflateStream d = new DeflateStream(ms, CompressionLevel.Optimal, true))
                    d.Write(data, 0, data.Length);
                uint a = Adler32(data);
                ms.Write(new[] { (byte)(a >> 24), (byte)(a >> 16), (byte)(a >> 8), (byte)a }, 0, 4);
                data = ms.ToArray();
                dict += " /Filter /FlateDecode";
            }
            Begin(number);
            Raw("<< " + dict + " /Length " + data.Length + " >>\nstream\n");
            output.Write(data, 0, data.Length);
            Raw("\nendstream\nendobj\n");
        }

        private static uint Adler32(byte[] data)
        {
            uint a = 1, b = 0;
            foreach (byte x in data)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }
    }
}

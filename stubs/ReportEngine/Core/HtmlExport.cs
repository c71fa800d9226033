// Stand-in for the missing report engine: exports the prepared pages to one HTML file, each page
// a box of its paper's size with the objects placed in it.
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export.Html
{
    public partial class HTMLExport : ExportBase
    {
        /// <summary>Pictures go into the file as data URIs.</summary>
        public bool EmbedPictures { get; set; }

        /// <summary>All pages in one document.</summary>
        public bool SinglePage { get; set; }

        /// <summary>Whether files beside the document go into a subfolder; the stand-in writes none.</summary>
        public bool SubFolder { get; set; } = true;

        protected override void Write(PreparedPages pages, Stream stream)
        {
            if (SaveStreams && stream == null)
            {
                SaveToGeneratedStreams(pages);
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(Report?.ReportInfo.Name ?? ""))
                .Append("</title>\n<style>.page{position:relative;margin:10px auto;background:#fff;box-shadow:0 0 4px #888;overflow:hidden}")
                .Append(".page div{position:absolute;overflow:hidden;white-space:pre-wrap;box-sizing:border-box}</style></head>\n<body style=\"background:#eee\">\n");
            foreach (PreparedPage page in pages)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "<div class=\"page\" style=\"width:{0}px;height:{1}px\">\n", page.WidthInPixels, page.HeightInPixels);
                foreach (ReportComponentBase obj in page.Objects)
                    WriteObject(sb, obj);
                sb.Append("</div>\n");
            }
            sb.Append("</body></html>\n");
            byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Css(Color c) => c.A == 0 ? "transparent" : $"rgba({c.R},{c.G},{c.B},{(c.A / 255f).ToString(CultureInfo.InvariantCulture)})";

        /// <summary>
        /// Only text objects get content here. Any other object, a picture included, becomes an
        /// empty box with just its fill and borders, and EmbedPictures is never read. The library's
        /// HTML export draws pictures, as data URIs when EmbedPictures is set.
        /// </summary>
        private static void WriteObject(StringBuilder sb, ReportComponentBase obj)
        {
            sb.AppendFormat(CultureInfo.InvariantCulture, "<div style=\"left:{0}px;top:{1}px;width:{2}px;height:{3}px;background:{4}",
                obj.Left, obj.Top, obj.Width, obj.Height, Css(obj.FillColor));
            foreach (BorderLines side in new[] { BorderLines.Left, BorderLines.Right, BorderLines.Top, BorderLines.Bottom })
                if ((obj.Border.Lines & side) != 0)
                    sb.AppendFormat(CultureInfo.InvariantCulture, ";border-{0}:{1}px solid {2}", side.ToString().ToLowerInvariant(), obj.Border.Width, Css(obj.Border.Color));
            if (obj is TextObject t)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, ";font-family:'{0}';font-size:{1}pt;color:{2};text-align:{3}",
                    t.FontName, t.FontSize, Css(t.TextColor), t.HorzAlign.ToString().ToLowerInvariant());
                if (t.Bold)
                    sb.Append(";font-weight:bold");
                if (t.Italic)
                    sb.Append(";font-style:italic");
                if (!t.WordWrap)
                    sb.Append(";white-space:pre");
                sb.Append("\">").Append(WebUtility.HtmlEncode(t.Text)).Append("</div>\n");
            }
            else
                sb.Append("\"></div>\n");
        }
    }
}

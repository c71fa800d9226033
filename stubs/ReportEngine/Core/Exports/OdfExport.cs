// Stand-in for the missing report engine: exports the prepared pages to OpenDocument files. The
// spreadsheet (.ods) has a table for each page, a row for each row of text objects and a cell for
// each column their left edges make; the text document (.odt) has a paragraph for each row, the
// objects' texts separated by tabs, each page after the first starting on a new page.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport.Export.Odf
{
    /// <summary>The package both OpenDocument exports write: mimetype, manifest and content.</summary>
    internal static class OdfPackage
    {
        public const string Namespaces =
            "xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:style=\"urn:oasis:names:tc:opendocument:xmlns:style:1.0\" " +
            "xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\" xmlns:table=\"urn:oasis:names:tc:opendocument:xmlns:table:1.0\" " +
            "xmlns:fo=\"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0\" office:version=\"1.2\"";

        public static void Write(Stream stream, string mediaType, string content)
        {
            ZipArchive zip = new ZipArchive { StoreFirstUncompressed = true };
            zip.AddStream("mimetype", new MemoryStream(Encoding.ASCII.GetBytes(mediaType)));
            zip.AddText("META-INF/manifest.xml",
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<manifest:manifest xmlns:manifest=\"urn:oasis:names:tc:opendocument:xmlns:manifest:1.0\" manifest:version=\"1.2\">\n" +
                "<manifest:file-entry manifest:full-path=\"/\" manifest:version=\"1.2\" manifest:media-type=\"" + mediaType + "\"/>\n" +
                "<manifest:file-entry manifest:full-path=\"content.xml\" manifest:media-type=\"text/xml\"/>\n</manifest:manifest>\n");
            zip.AddText("content.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<office:document-content " + Namespaces + ">\n" + content + "</office:document-content>\n");
            zip.SaveToStream(stream);
        }

        /// <summary>A text's lines, joined by line breaks.</summary>
        public static string Lines(string text) =>
            string.Join("<text:line-break/>", text.Replace("\r\n", "\n").Split('\n').Select(ExportLayout.Xml));
    }

    public partial class ODSExport : ExportBase
    {
        /// <summary>
        /// This stub fills cells with text alone, placed by the objects' left edges, while
        /// FastReport's spreadsheet export also writes cell styles such as fonts, borders and
        /// fills.
        /// </summary>
        protected override void Write(PreparedPages pages, Stream stream)
        {
            StringBuilder sb = new StringBuilder("<office:body><office:spreadsheet>\n");
            for (int p = 0; p < System.Math.Max(1, pages.Count); p++)
            {
                List<string[]> grid = p < pages.Count ? ExportLayout.Grid(ExportLayout.Rows(pages[p])) : new List<string[]>();
                if (grid.Count == 0)
                    grid.Add(new[] { "" });
                sb.Append("<table:table table:name=\"Page ").Append(p + 1).Append("\">")
                    .Append("<table:table-column table:number-columns-repeated=\"").Append(grid[0].Length).Append("\"/>\n");
                foreach (string[] row in grid)
                {
                    sb.Append("<table:table-row>");
                    foreach (string cell in row)
                    {
                        if (cell == "")
                            sb.Append("<table:table-cell/>");
                        else if (ExportLayout.IsNumber(cell, out double value))
                            sb.Append("<table:table-cell office:value-type=\"float\" office:value=\"").Append(ExportLayout.Xml(cell))
                                .Append("\"><text:p>").Append(ExportLayout.Xml(cell)).Append("</text:p></table:table-cell>");
                        else
                            sb.Append("<table:table-cell office:value-type=\"string\"><text:p>").Append(OdfPackage.Lines(cell)).Append("</text:p></table:table-cell>");
                    }
                    sb.Append("</table:table-row>\n");
                }
                sb.Append("</table:table>\n");
            }
            sb.Append("</office:spreadsheet></office:body>\n");
            OdfPackage.Write(stream, "application/vnd.oasis.opendocument.spreadsheet", sb.ToString());
        }
    }

    public partial class ODTExport : ExportBase
    {
        /// <summary>
        /// This stub keeps only the text and its bold and italic marks, while FastReport's text
        /// document export also keeps fonts, colors and the objects' layout.
        /// </summary>
        protected override void Write(PreparedPages pages, Stream stream)
        {
            StringBuilder sb = new StringBuilder("<office:automatic-styles>")
                .Append("<style:style style:name=\"PageBreak\" style:family=\"paragraph\"><style:paragraph-properties fo:break-before=\"page\"/></style:style>")
                .Append("<style:style style:name=\"B\" style:family=\"text\"><style:text-properties fo:font-weight=\"bold\"/></style:style>")
                .Append("<style:style style:name=\"I\" style:family=\"text\"><style:text-properties fo:font-style=\"italic\"/></style:style>")
                .Append("<style:style style:name=\"BI\" style:family=\"text\"><style:text-properties fo:font-weight=\"bold\" fo:font-style=\"italic\"/></style:style>")
                .Append("</office:automatic-styles>\n<office:body><office:text>\n");
            for (int p = 0; p < pages.Count; p++)
            {
                bool first = true;
                List<List<TextObject>> rows = ExportLayout.Rows(pages[p]);
                if (rows.Count == 0)
                    rows.Add(new List<TextObject>());
                foreach (List<TextObject> row in rows)
                {
                    sb.Append(p > 0 && first ? "<text:p text:style-name=\"PageBreak\">" : "<text:p>");
                    first = false;
                    for (int i = 0; i < row.Count; i++)
                    {
                        if (i > 0)
                            sb.Append("<text:tab/>");
                        string style = (row[i].Bold ? "B" : "") + (row[i].Italic ? "I" : "");
                        if (style == "")
                            sb.Append(OdfPackage.Lines(row[i].Text));
                        else
                            sb.Append("<text:span text:style-name=\"").Append(style).Append("\">").Append(OdfPackage.Lines(row[i].Text)).Append("</text:span>");
                    }
                    sb.Append("</text:p>\n");
                }
            }
            sb.Append("</office:text></office:body>\n");
            OdfPackage.Write(stream, "application/vnd.oasis.opendocument.text", sb.ToString());
        }
    }
}

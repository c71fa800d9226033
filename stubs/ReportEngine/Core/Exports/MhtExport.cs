// Stand-in for the missing report engine: exports the prepared pages to a web archive (.mht): a
// MIME multipart/related message whose one part is the HTML export's document, base64-encoded.
using System;
using System.IO;
using System.Text;
using FastReport.Export.Html;
using FastReport.Preview;

namespace FastReport.Export.Mht
{
    public partial class MHTExport : ExportBase
    {
        /// <summary>
        /// This stub packs only the HTML document as a single part and embeds no pictures, while
        /// FastReport's web archive export also stores the report's images as parts of the archive.
        /// </summary>
        protected override void Write(PreparedPages pages, Stream stream)
        {
            MemoryStream html = new MemoryStream();
            new HTMLExport().WriteDocument(pages, html);
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            StringBuilder sb = new StringBuilder();
            sb.Append("MIME-Version: 1.0\r\n")
                .Append("Content-Type: multipart/related; type=\"text/html\"; boundary=\"").Append(boundary).Append("\"\r\n")
                .Append("Date: ").Append(DateTime.UtcNow.ToString("r")).Append("\r\n\r\n")
                .Append("This is a multi-part message in MIME format.\r\n\r\n")
                .Append("--").Append(boundary).Append("\r\n")
                .Append("Content-Type: text/html; charset=\"utf-8\"\r\n")
                .Append("Content-Transfer-Encoding: base64\r\n")
                .Append("Content-Location: file:///index.html\r\n\r\n")
                .Append(Convert.ToBase64String(html.ToArray(), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n\r\n")
                .Append("--").Append(boundary).Append("--\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

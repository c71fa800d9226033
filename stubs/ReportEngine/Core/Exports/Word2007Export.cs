// Stand-in for the missing report engine: exports the prepared pages to a Word document (.docx):
// a paragraph for each row of text objects, the objects' texts separated by tabs (bold and italic
// kept), a page break before each page after the first; the paper size is the first page's.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport.Export.OoXML
{
    public partial class Word2007Export : ExportBase
    {
        private const float TwipsPerMillimeter = 1440 / 25.4f;

        /// <summary>
        /// This stub writes each row as tab-separated text with bold and italic only, while
        /// FastReport's Word export also keeps fonts, positions, pictures and borders.
        /// </summary>
        protected override void Write(PreparedPages pages, Stream stream)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n")
                .Append("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>");
            for (int p = 0; p < pages.Count; p++)
            {
                if (p > 0)
                    sb.Append("<w:p><w:r><w:br w:type=\"page\"/></w:r></w:p>");
                foreach (List<TextObject> row in ExportLayout.Rows(pages[p]))
                {
                    sb.Append("<w:p>");
                    for (int i = 0; i < row.Count; i++)
                    {
                        if (i > 0)
                            sb.Append("<w:r><w:tab/></w:r>");
                        string props = (row[i].Bold ? "<w:b/>" : "") + (row[i].Italic ? "<w:i/>" : "");
                        sb.Append("<w:r>").Append(props == "" ? "" : "<w:rPr>" + props + "</w:rPr>")
                            .Append(string.Join("<w:br/>", row[i].Text.Replace("\r\n", "\n").Split('\n')
                                .Select(line => "<w:t xml:space=\"preserve\">" + ExportLayout.Xml(line) + "</w:t>")))
                            .Append("</w:r>");
                    }
                    sb.Append("</w:p>");
                }
            }
            PreparedPage first = pages.FirstOrDefault() ?? new PreparedPage();
            sb.AppendFormat("<w:sectPr><w:pgSz w:w=\"{0}\" w:h=\"{1}\"/><w:pgMar w:top=\"567\" w:right=\"567\" w:bottom=\"567\" w:left=\"567\" w:header=\"0\" w:footer=\"0\" w:gutter=\"0\"/></w:sectPr>",
                (int)(first.PaperWidth * TwipsPerMillimeter), (int)(first.PaperHeight * TwipsPerMillimeter));
            sb.Append("</w:body></w:document>");

            ZipArchive zip = new ZipArchive();
            OoxmlPackage.AddContentTypes(zip, "word/document.xml", "wordprocessingml.document.main+xml");
            OoxmlPackage.AddRels(zip, "_rels/.rels", "officeDocument", "word/document.xml");
            zip.AddText("word/document.xml", sb.ToString());
            zip.SaveToStream(stream);
        }
    }
}

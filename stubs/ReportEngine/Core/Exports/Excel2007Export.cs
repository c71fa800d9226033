// Stand-in for the missing report engine: exports the prepared pages to an Excel workbook (.xlsx):
// a worksheet for each page, a row for each row of text objects, a cell for each column their
// left edges make; texts that are numbers become number cells, others inline strings.
using System.Collections.Generic;
using System.IO;
using System.Text;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport.Export.OoXML
{
    public partial class Excel2007Export : ExportBase
    {
        protected override void Write(PreparedPages pages, Stream stream)
        {
            int sheets = System.Math.Max(1, pages.Count);
            ZipArchive zip = new ZipArchive();
            List<string> types = new List<string> { "xl/workbook.xml", "spreadsheetml.sheet.main+xml" };
            List<string> rels = new List<string>();
            StringBuilder workbook = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n")
                .Append("<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"").Append(OoxmlPackage.Relationships).Append("\"><sheets>");
            for (int i = 1; i <= sheets; i++)
            {
                types.Add("xl/worksheets/sheet" + i + ".xml");
                types.Add("spreadsheetml.worksheet+xml");
                rels.Add("worksheet");
                rels.Add("worksheets/sheet" + i + ".xml");
                workbook.Append("<sheet name=\"Page ").Append(i).Append("\" sheetId=\"").Append(i).Append("\" r:id=\"rId").Append(i).Append("\"/>");
                zip.AddText("xl/worksheets/sheet" + i + ".xml", Sheet(i <= pages.Count ? ExportLayout.Grid(ExportLayout.Rows(pages[i - 1])) : new List<string[]>()));
            }
            OoxmlPackage.AddContentTypes(zip, types.ToArray());
            OoxmlPackage.AddRels(zip, "_rels/.rels", "officeDocument", "xl/workbook.xml");
            zip.AddText("xl/workbook.xml", workbook.Append("</sheets></workbook>").ToString());
            OoxmlPackage.AddRels(zip, "xl/_rels/workbook.xml.rels", rels.ToArray());
            zip.SaveToStream(stream);
        }

        /// <summary>
        /// Cells get no style, and strings are written inline rather than shared, so unlike
        /// FastReport's own Excel export this stub keeps none of the objects' fonts, fills, borders
        /// or merged cells; each cell holds only its text object's text.
        /// </summary>
        private static string Sheet(List<string[]> grid)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n")
                .Append("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < grid.Count; r++)
            {
                sb.Append("<row r=\"").Append(r + 1).Append("\">");
                for (int c = 0; c < grid[r].Length; c++)
                {
                    string text = grid[r][c];
                    if (text == "")
                        continue;
                    string cell = ColumnName(c) + (r + 1);
                    if (ExportLayout.IsNumber(text, out _))
                        sb.Append("<c r=\"").Append(cell).Append("\"><v>").Append(ExportLayout.Xml(text)).Append("</v></c>");
                    else
                        sb.Append("<c r=\"").Append(cell).Append("\" t=\"inlineStr\"><is><t xml:space=\"preserve\">").Append(ExportLayout.Xml(text)).Append("</t></is></c>");
                }
                sb.Append("</row>");
            }
            return sb.Append("</sheetData></worksheet>").ToString();
        }

        /// <summary>A column's letters: A..Z, AA, AB, ...</summary>
        private static string ColumnName(int index)
        {
            string name = "";
            for (int n = index + 1; n > 0; n = (n - 1) / 26)
                name = (char)('A' + (n - 1) % 26) + name;
            return name;
        }
    }
}

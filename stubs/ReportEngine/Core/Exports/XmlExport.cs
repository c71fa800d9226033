// Stand-in for the missing report engine: exports the prepared pages to an Excel 2003 XML
// spreadsheet: a worksheet for each page, a row for each row of text objects, a cell for each
// column their left edges make; texts that are numbers become number cells.
using System.IO;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export.Xml
{
    public partial class XMLExport : ExportBase
    {
        protected override void Write(PreparedPages pages, Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<?mso-application progid=\"Excel.Sheet\"?>\r\n")
                .Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" ")
                .Append("xmlns:x=\"urn:schemas-microsoft-com:office:excel\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n");
            for (int p = 0; p < pages.Count; p++)
            {
                sb.Append("<Worksheet ss:Name=\"Page ").Append(p + 1).Append("\">\r\n<Table>\r\n");
                foreach (string[] row in ExportLayout.Grid(ExportLayout.Rows(pages[p])))
                {
                    sb.Append("<Row>");
                    foreach (string cell in row)
                        sb.Append("<Cell><Data ss:Type=\"").Append(ExportLayout.IsNumber(cell, out _) ? "Number" : "String").Append("\">")
                            .Append(ExportLayout.Xml(cell)).Append("</Data></Cell>");
                    sb.Append("</Row>\r\n");
                }
                sb.Append("</Table>\r\n</Worksheet>\r\n");
            }
            if (pages.Count == 0)
                sb.Append("<Worksheet ss:Name=\"Page 1\"><Table/></Worksheet>\r\n");
            sb.Append("</Workbook>\r\n");
            byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

// Stand-in for the missing report engine: exports the prepared pages to CSV: a line for each row
// of text objects, a field for each column their left edges make, fields separated by ';' and
// quoted where they hold a separator, a quote or a line break.
using System.IO;
using System.Linq;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export.Csv
{
    public partial class CSVExport : ExportBase
    {
        private const string Separator = ";";

        protected override void Write(PreparedPages pages, Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string[] row in ExportLayout.Grid(ExportLayout.Rows(pages)))
                sb.Append(string.Join(Separator, row.Select(Quote))).Append("\r\n");
            byte[] bytes = new UTF8Encoding(true).GetPreamble().Concat(Encoding.UTF8.GetBytes(sb.ToString())).ToArray();
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Quote(string s) =>
            s.Contains(Separator) || s.Contains("\"") || s.Contains("\n") || s.Contains("\r") ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
    }
}

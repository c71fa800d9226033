// Stand-in for the missing report engine: what the table and text exports read from prepared
// pages: the text objects in reading order, grouped into rows by their top edge, and the columns
// that their left edges make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export
{
    internal static class ExportLayout
    {
        /// <summary>The page's text objects that hold text, in rows (top to bottom), each row left to right.</summary>
        public static List<List<TextObject>> Rows(PreparedPage page)
        {
            return page.Objects.OfType<TextObject>()
                .Where(t => !string.IsNullOrEmpty(t.Text))
                .GroupBy(t => Math.Round(t.Top))
                .OrderBy(g => g.Key)
                .Select(g => g.OrderBy(t => t.Left).ToList())
                .ToList();
        }

        /// <summary>The rows of all pages, page after page.</summary>
        public static List<List<TextObject>> Rows(IEnumerable<PreparedPage> pages) => pages.SelectMany(Rows).ToList();

        /// <summary>The cells of rows: one column for each distinct left edge, empty where a row has no object there.</summary>
        public static List<string[]> Grid(List<List<TextObject>> rows)
        {
            List<double> columns = rows.SelectMany(r => r).Select(t => Math.Round(t.Left)).Distinct().OrderBy(x => x).ToList();
            List<string[]> grid = new List<string[]>();
            foreach (List<TextObject> row in rows)
            {
                string[] cells = Enumerable.Repeat("", columns.Count).ToArray();
                foreach (TextObject t in row)
                {
                    int i = columns.IndexOf(Math.Round(t.Left));
                    cells[i] = cells[i] == "" ? t.Text : cells[i] + " " + t.Text;
                }
                grid.Add(cells);
            }
            return grid;
        }

        /// <summary>Whether a cell's text is a number (written with a point), for formats that type their cells.</summary>
        public static bool IsNumber(string text, out double value) =>
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        /// <summary>Text made safe for XML content and attribute values.</summary>
        public static string Xml(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s ?? "")
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    default:
                        if (c >= ' ' || c == '\t' || c == '\n' || c == '\r')
                            sb.Append(c);
                        break;
                }
            return sb.ToString();
        }
    }
}

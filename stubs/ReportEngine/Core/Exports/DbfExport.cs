// Stand-in for the missing report engine: exports the prepared pages to a dBase III table (.dbf):
// a record for each row of text objects, a character field (FIELD1, FIELD2, ...) for each column
// their left edges make, as wide as its longest text (at most 254); text in Latin-1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export.Dbf
{
    public partial class DBFExport : ExportBase
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        protected override void Write(PreparedPages pages, Stream stream)
        {
            List<string[]> grid = ExportLayout.Grid(ExportLayout.Rows(pages));
            int fields = grid.Count > 0 ? grid[0].Length : 0;
            int[] widths = new int[fields];
            foreach (string[] row in grid)
                for (int i = 0; i < fields; i++)
                    widths[i] = Math.Min(254, Math.Max(Math.Max(widths[i], 1), Clean(row[i]).Length));
            short headerLength = (short)(32 + 32 * fields + 1);
            short recordLength = (short)(1 + widths.Sum());
            DateTime today = DateTime.Today;

            BinaryWriter w = new BinaryWriter(stream, Latin1);
            w.Write((byte)0x03);
            w.Write((byte)(today.Year - 1900));
            w.Write((byte)today.Month);
            w.Write((byte)today.Day);
            w.Write(grid.Count);
            w.Write(headerLength);
            w.Write(recordLength);
            w.Write(new byte[20]);
            for (int i = 0; i < fields; i++)
            {
                byte[] name = new byte[11];
                Latin1.GetBytes("FIELD" + (i + 1), 0, ("FIELD" + (i + 1)).Length, name, 0);
                w.Write(name);
                w.Write((byte)'C');
                w.Write(new byte[4]);
                w.Write((byte)widths[i]);
                w.Write((byte)0);
                w.Write(new byte[14]);
            }
            w.Write((byte)0x0D);
            foreach (string[] row in grid)
            {
                w.Write((byte)' ');
                for (int i = 0; i < fields; i++)
                {
                    string value = Clean(row[i]);
                    value = value.Length > widths[i] ? value.Substring(0, widths[i]) : value.PadRight(widths[i]);
                    w.Write(Latin1.GetBytes(value));
                }
            }
            w.Write((byte)0x1A);
            w.Flush();
        }

        /// <summary>A field holds one line: line breaks become spaces.</summary>
        private static string Clean(string s) => s.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
    }
}

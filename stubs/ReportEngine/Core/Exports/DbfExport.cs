// Stand-in for the missing report engine: exports the prepared pages to a dBase III table (.dbf):
// a record for each row of text objects (with DataOnly, only those of data bands), a character
// field for each column their left edges make, as wide as its longest text (at most 254 bytes);
// the fields are FIELD1, FIELD2, ... or the names a file lists one a line; text in Encoding.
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

        /// <summary>The encoding of the records' text.</summary>
        public Encoding Encoding { get; set; } = Encoding.Default;

        /// <summary>Only the objects of data bands make records.</summary>
        public bool DataOnly { get; set; }

        /// <summary>The fields are named as the file FieldNamesFileName lists them, one a line.</summary>
        public bool LoadFieldNamesFromFile { get; set; }

        public string FieldNamesFileName { get; set; } = "";

        protected override void Write(PreparedPages pages, Stream stream)
        {
            List<List<TextObject>> rows = ExportLayout.Rows(pages);
            if (DataOnly && Report != null)
            {
                HashSet<string> data = new HashSet<string>(Report.Pages.SelectMany(p => p.AllObjects).OfType<DataBand>().SelectMany(b => b.Objects).Select(o => o.Name));
                rows = rows.Select(r => r.Where(t => data.Contains(t.Name)).ToList()).Where(r => r.Count > 0).ToList();
            }
            List<string[]> grid = ExportLayout.Grid(rows);
            int fields = grid.Count > 0 ? grid[0].Length : 0;
            string[] names = LoadFieldNamesFromFile && File.Exists(FieldNamesFileName)
                ? File.ReadAllLines(FieldNamesFileName).Select(n => n.Trim()).Where(n => n != "").ToArray() : new string[0];
            int[] widths = new int[fields];
            foreach (string[] row in grid)
                for (int i = 0; i < fields; i++)
                    widths[i] = Math.Min(254, Math.Max(Math.Max(widths[i], 1), Encoding.GetByteCount(Clean(row[i]))));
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
                string fieldName = i < names.Length ? names[i].Substring(0, Math.Min(10, names[i].Length)) : "FIELD" + (i + 1);
                Latin1.GetBytes(fieldName, 0, fieldName.Length, name, 0);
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
                    byte[] value = Encoding.GetBytes(Clean(row[i]));
                    byte[] field = Enumerable.Repeat((byte)' ', widths[i]).ToArray();
                    Array.Copy(value, field, Math.Min(value.Length, widths[i]));
                    w.Write(field);
                }
            }
            w.Write((byte)0x1A);
            w.Flush();
        }

        /// <summary>A field holds one line: line breaks become spaces.</summary>
        private static string Clean(string s) => s.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
    }
}

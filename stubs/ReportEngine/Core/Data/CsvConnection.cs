// Stand-in for the missing report engine: a connection over one CSV file, read as one table named
// after the file's base name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace FastReport.Data
{
    /// <summary>A connection that reads a CSV file as one table.</summary>
    public partial class CsvDataConnection : DataConnectionBase
    {
        /// <summary>The file to read.</summary>
        public string CsvFile { get; set; } = "";

        /// <summary>The code page of the file's text.</summary>
        public int Codepage { get; set; } = Encoding.UTF8.CodePage;

        /// <summary>What separates the fields of a line.</summary>
        public string Separator { get; set; } = ";";

        /// <summary>The first line holds the field names; else the fields are named Field1, Field2, ...</summary>
        public bool FieldNamesInFirstString { get; set; }

        /// <summary>Takes the quotes off quoted fields ("" in them stands for one quote).</summary>
        public bool RemoveQuotationMarks { get; set; } = true;

        /// <summary>Gives a column the type all its values have (integer, decimal, date, boolean); else every field stays a string.</summary>
        public bool ConvertFieldTypes { get; set; } = true;

        /// <summary>A CSV connection offers the one table of its current file: the tables become that one.</summary>
        public override void CreateAllTables()
        {
            Tables.RemoveAll(t => t.TableName != TableNameOf(CsvFile));
            base.CreateAllTables();
        }

        private static string TableNameOf(string file) => Path.GetFileNameWithoutExtension(file);

        protected override IEnumerable<DataTable> ReadTables()
        {
            List<string[]> rows = File.ReadAllLines(CsvFile, Encoding.GetEncoding(Codepage))
                .Where(l => l.Length > 0).Select(SplitLine).ToList();
            DataTable table = new DataTable(TableNameOf(CsvFile));
            int fields = rows.Count == 0 ? 0 : rows.Max(r => r.Length);
            string[] names = FieldNamesInFirstString && rows.Count > 0 ? rows[0] : new string[0];
            if (FieldNamesInFirstString && rows.Count > 0)
                rows.RemoveAt(0);
            for (int i = 0; i < fields; i++)
            {
                string name = i < names.Length && names[i].Trim() != "" ? names[i].Trim() : "Field" + (i + 1);
                table.Columns.Add(table.Columns.Contains(name) ? name + (i + 1) : name, ConvertFieldTypes ? TypeOf(rows, i) : typeof(string));
            }
            foreach (string[] r in rows)
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < r.Length; i++)
                    row[i] = r[i] == "" && table.Columns[i].DataType != typeof(string) ? DBNull.Value : Parse(r[i], table.Columns[i].DataType);
                table.Rows.Add(row);
            }
            return new[] { table };
        }

        /// <summary>Splits a line at the separator; a separator inside quotes does not split.</summary>
        internal string[] SplitLine(string line)
        {
            List<string> result = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"')
                {
                    if (quoted && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append(RemoveQuotationMarks ? "\"" : "\"\"");
                        i++;
                        continue;
                    }
                    quoted = !quoted;
                    if (!RemoveQuotationMarks)
                        field.Append(c);
                }
                else if (!quoted && string.CompareOrdinal(line, i, Separator, 0, Separator.Length) == 0)
                {
                    result.Add(field.ToString());
                    field.Clear();
                    i += Separator.Length - 1;
                }
                else
                    field.Append(c);
            }
            result.Add(field.ToString());
            return result.ToArray();
        }

        private static readonly Type[] Candidates = { typeof(long), typeof(decimal), typeof(DateTime), typeof(bool) };

        /// <summary>The first type that every non-empty value of a column parses as; string otherwise.</summary>
        private static Type TypeOf(List<string[]> rows, int column)
        {
            List<string> values = rows.Where(r => column < r.Length && r[column] != "").Select(r => r[column]).ToList();
            if (values.Count == 0)
                return typeof(string);
            return Candidates.FirstOrDefault(t => values.All(v => TryParse(v, t, out _))) ?? typeof(string);
        }

        private static bool TryParse(string s, Type type, out object value)
        {
            value = null;
            bool ok = false;
            if (type == typeof(long)) { ok = long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l); value = l; }
            else if (type == typeof(decimal)) { ok = decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d); value = d; }
            else if (type == typeof(DateTime)) { ok = DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t); value = t; }
            else if (type == typeof(bool)) { ok = bool.TryParse(s, out bool b); value = b; }
            return ok;
        }

        private static object Parse(string s, Type type) => type == typeof(string) ? s : TryParse(s, type, out object v) ? v : (object)DBNull.Value;
    }
}

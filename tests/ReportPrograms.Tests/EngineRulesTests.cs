/*
 * Checks how the CSV connection reads a file under its default options and under a set of options
 * given case by case. It also checks that a saved report file keeps typed parameter values, a
 * picture and a highlight condition. Finally it checks how the RTF export writes page size,
 * escaped text and page breaks. ReadCsv writes the text in the given encoding into a temp folder,
 * applies the options, calls CreateAllTables and returns the first table.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using FastReport;
using FastReport.Data;
using FastReport.Export.RichText;
using Xunit;

namespace ReportPrograms.Tests
{
    /// <summary>The rules the programs rest on: reading CSV files with their options, and the RTF of prepared pages.</summary>
    public class EngineRulesTests
    {
        private static DataTable ReadCsv(TempFolder dir, string text, Encoding encoding, Action<CsvDataConnection> options)
        {
            File.WriteAllText(dir.File("data.csv"), text, encoding);
            CsvDataConnection c = new CsvDataConnection { CsvFile = dir.File("data.csv") };
            // The options are applied before CreateAllTables, which builds the table.
            options(c);
            c.CreateAllTables();
            return c.Tables[0].Table;
        }

        [Fact]
        public void Csv_default_options_strip_quotes_keep_quoted_separators_and_type_the_columns()
        {
            using (TempFolder dir = new TempFolder())
            {
                // The first row's second field holds a separator inside quotes; the second row's
                // holds doubled quotes inside quotes.
                DataTable t = ReadCsv(dir, "1;\"Meier; Sohn\";2.5\n2;\"Say \"\"hi\"\"\";3\n", Encoding.UTF8, c => { });
                // The table is named after the file without its extension.
                Assert.Equal("data", t.TableName);
                // With no header line by default, the columns are numbered Field1 to Field3.
                Assert.Equal(new[] { "Field1", "Field2", "Field3" }, new[] { t.Columns[0].ColumnName, t.Columns[1].ColumnName, t.Columns[2].ColumnName });
                // With type conversion on, whole numbers are read as long, and the column holding
                // 2.5 and 3 as decimal.
                Assert.Equal(typeof(long), t.Columns[0].DataType);
                Assert.Equal(typeof(decimal), t.Columns[2].DataType);
                Assert.Equal("Meier; Sohn", t.Rows[0][1]);
                Assert.Equal("Say \"hi\"", t.Rows[1][1]);
            }
        }

        [Fact]
        public void Csv_with_the_printer_options_keeps_quotes_and_strings_and_reads_ascii()
        {
            using (TempFolder dir = new TempFolder())
            {
                // The text is written as UTF-8 without a byte order mark, so ü becomes two
                // non-ASCII bytes.
                DataTable t = ReadCsv(dir, "Nr|Name\n7|\"Jürgen\"\n", new UTF8Encoding(false), c =>
                {
                    // 20127 is the US-ASCII code page; each of the two bytes of ü decodes to '?',
                    // giving J??rgen.
                    c.Codepage = 20127;
                    c.Separator = "|";
                    c.FieldNamesInFirstString = true;
                    c.RemoveQuotationMarks = false;
                    c.ConvertFieldTypes = false;
                });
                Assert.Equal("Nr", t.Columns[0].ColumnName);
                // Type conversion is off, so even the number column stays string.
                Assert.Equal(typeof(string), t.Columns[0].DataType);
                Assert.Equal("7", t.Rows[0][0]);
                // The quotes stay part of the value because RemoveQuotationMarks is off.
                Assert.Equal("\"J??rgen\"", t.Rows[0][1]);
            }
        }

        [Fact]
        public void Report_file_keeps_typed_parameter_values_pictures_and_highlight_conditions()
        {
            Report report = new Report();
            report.LoadFromString(@"<Report><ReportPage Name=""Page1""><DataBand Name=""Data1""><PictureObject Name=""Picture1"" /><TextObject Name=""Text1"" /></DataBand></ReportPage></Report>");
            // Each parameter has a different value type, so the reload shows the type is kept and
            // not just text: the int comes back as 42, not "42".
            report.Parameters.Add(new Parameter { Name = "Logo", DataType = typeof(byte[]), Value = new byte[] { 1, 2, 250 } });
            report.Parameters.Add(new Parameter { Name = "Count", DataType = typeof(int), Value = 42 });
            report.Parameters.Add(new Parameter { Name = "Since", DataType = typeof(DateTime), Value = new DateTime(2024, 5, 17, 14, 5, 30) });
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(3, 2);
            // Puts one red pixel at (2, 1) in a 3 by 2 image; matching that pixel and the size
            // after reload shows the picture data came through.
            image.SetPixel(2, 1, System.Drawing.Color.Red);
            ((PictureObject)report.FindObject("Picture1")).Image = image;
            ((TextObject)report.FindObject("Text1")).Highlight.Add(new HighlightCondition { Expression = "[Count] > 10", TextColor = System.Drawing.Color.Green });

            Report copy = new Report();
            copy.LoadFromString(report.SaveToString());
            Assert.Equal(new byte[] { 1, 2, 250 }, copy.GetParameterValue("Logo"));
            Assert.Equal(42, copy.GetParameterValue("Count"));
            Assert.Equal(new DateTime(2024, 5, 17, 14, 5, 30), copy.GetParameterValue("Since"));
            System.Drawing.Bitmap picture = (System.Drawing.Bitmap)((PictureObject)copy.FindObject("Picture1")).Image;
            Assert.Equal(image.Size, picture.Size);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), picture.GetPixel(2, 1).ToArgb());
            HighlightCondition condition = Assert.Single(((TextObject)copy.FindObject("Text1")).Highlight);
            Assert.Equal(new object[] { "[Count] > 10", System.Drawing.Color.Green }, new object[] { condition.Expression, condition.TextColor });
        }

        [Fact]
        public void Rtf_has_a_section_of_its_paper_per_page_and_escaped_text()
        {
            Report report = new Report();
            // Two bands on a 100 by 50 mm page; StartNewPage on the second band puts it on a
            // second page.
            report.LoadFromString("<Report><ReportPage PaperWidth=\"100\" PaperHeight=\"50\">" +
                "<DataBand Height=\"100\"><TextObject Width=\"200\" Height=\"20\" Text=\"a{b}\\c Щ\" Bold=\"true\" /></DataBand>" +
                "<DataBand Height=\"100\" StartNewPage=\"true\"><TextObject Width=\"200\" Height=\"20\" Text=\"second\" /></DataBand></ReportPage></Report>");
            report.Prepare();
            MemoryStream ms = new MemoryStream();
            report.Export(new RTFExport(), ms);
            // ASCII decoding is enough because the export escapes non-ASCII text, as the Щ check
            // shows.
            string rtf = Encoding.ASCII.GetString(ms.ToArray());
            Assert.StartsWith("{\\rtf1", rtf);
            // 100 x 50 mm in twips (3.78 page pixels a millimeter, 15 twips a pixel)
            Assert.Contains("\\pgwsxn5670\\pghsxn2835", rtf);
            Assert.Contains("\\b a\\{b\\}\\\\c \\u1065?\\par", rtf);
            // Two pages give one section break between them, so the split yields two parts.
            Assert.Equal(1, rtf.Split(new[] { "\\sect\\sectd" }, StringSplitOptions.None).Length - 1);
            Assert.EndsWith("}\n", rtf);
        }
    }
}

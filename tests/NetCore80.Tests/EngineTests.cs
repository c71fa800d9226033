/*
 * Checks the FastReport engine behaviour the generator relies on. Report XML must load into typed
 * objects and survive a save and reload; Prepare must fill expressions and break pages when rows
 * overflow; a JSON connection must turn each array into a table. TableReport builds the shared
 * fixture in code: a 100 mm page with 10 mm margins, a 20 px header and footer, and one data band
 * over an in-memory table of numbered rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using FastReport;
using FastReport.Data;
using FastReport.Data.JsonConnection;
using FastReport.Utils;
using Xunit;

namespace NetCore80.Tests
{
    /// <summary>The engine rules the generator rests on: loading, expressions, pages.</summary>
    public class EngineTests
    {
        [Fact]
        public void Load_ConvertsEachAttributeType_AndSaveKeepsThem()
        {
            const string frx = @"<Report><Dictionary><JsonDataSourceConnection Name=""C""><TableDataSource Name=""t"" Alias=""T"" TableName=""items"">
<Column Name=""n"" DataType=""System.Int32"" /></TableDataSource></JsonDataSourceConnection></Dictionary>
<ReportPage Name=""P"" PaperWidth=""100.5"" Landscape=""true""><DataBand Name=""D"" Height=""20"" DataSource=""T"">
<TextObject Name=""X"" Left=""1.5"" Text=""a &amp; b"" HorzAlign=""Right"" TextColor=""#80FF0000"" FillColor=""Red"" /></DataBand></ReportPage></Report>";
            Report report = new Report();
            report.LoadFromString(frx);
            // The second pass repeats every check on the report reloaded from its own saved XML.
            for (int pass = 0; pass < 2; pass++)
            {
                ReportPage page = (ReportPage)report.Pages[0];
                DataBand band = (DataBand)page.Bands[0];
                TextObject text = (TextObject)band.Objects[0];
                Assert.Equal(100.5f, page.PaperWidth);
                Assert.Equal(297f, page.PaperHeight); // the file gives the paper as it is: Landscape read from it swaps nothing
                Assert.True(page.Landscape);
                Assert.Same(report.Dictionary.Connections[0].Tables[0], band.DataSource);
                Assert.Equal(typeof(int), band.DataSource.Columns[0].DataType);
                Assert.Equal(1.5f, text.Left);
                Assert.Equal("a & b", text.Text);
                Assert.Equal(HorzAlign.Right, text.HorzAlign);
                // #80FF0000 reads as alpha 0x80 first, then red, green and blue.
                Assert.Equal(Color.FromArgb(0x80, 255, 0, 0).ToArgb(), text.TextColor.ToArgb());
                Assert.Equal(Color.Red, text.FillColor);
                report.LoadFromString(report.SaveToString());
            }
            // turned off in the designer or the page setup, Landscape swaps the paper
            ReportPage portrait = (ReportPage)report.Pages[0];
            portrait.Landscape = false;
            Assert.Equal(new[] { 297f, 100.5f }, new[] { portrait.PaperWidth, portrait.PaperHeight });
            // An unknown element name makes loading fail with FormatException instead of being
            // skipped.
            Assert.Throws<FormatException>(() => report.LoadFromString("<Report><Nonsense /></Report>"));
        }

        private static Report TableReport(int rows, float bandHeight)
        {
            DataTable table = new DataTable("t");
            table.Columns.Add("n", typeof(int));
            // The rows hold the values 1 to rows, so the row number and the value match: row 6
            // prints "6: 6".
            for (int i = 1; i <= rows; i++)
                table.Rows.Add(i);
            Report report = new Report();
            report.RegisterData(table, "T");
            ReportPage page = new ReportPage { PaperHeight = 100, TopMargin = 10, BottomMargin = 10 };
            report.Pages.Add(page);
            page.Bands.Add(new PageHeaderBand { Height = 20 });
            page.PageHeader.Objects.Add(new TextObject { Text = "Head [Title] [Page]/[TotalPages]" });
            DataBand data = new DataBand { Height = bandHeight, DataSource = report.GetDataSource("T") };
            // [Unknown] names nothing, and the tests expect it to stay in the text as written.
            data.Objects.Add(new TextObject { Text = "[Row#]: [T.n] [Unknown]" });
            page.Bands.Add(data);
            page.Bands.Add(new PageFooterBand { Height = 20 });
            return report;
        }

        [Fact]
        public void Prepare_ReplacesParametersAndColumns()
        {
            Report report = TableReport(2, 20);
            report.SetParameterValue("Title", "Sales");
            report.Prepare();
            string[] texts = report.PreparedPages[0].Objects.OfType<TextObject>().Select(t => t.Text).ToArray();
            // The footer band holds no objects, so the prepared page has only the header text and
            // one text per row.
            Assert.Equal(new[] { "Head Sales 1/1", "1: 1 [Unknown]", "2: 2 [Unknown]" }, texts);
        }

        [Fact]
        public void Prepare_BreaksPageWhenRowsOverflow()
        {
            // 80 mm of usable height = 302.4 px: 20 px header, 20 px footer, so 262.4 px for rows of 50 px: 5 a page
            Report report = TableReport(12, 50);
            report.Prepare();
            Assert.Equal(3, report.PreparedPages.Count);
            // Five rows a page gives 5, 5 and 2 rows; adding the header text gives 6, 6 and 3
            // objects.
            Assert.Equal(new[] { 6, 6, 3 }, report.PreparedPages.Select(p => p.Objects.Count).ToArray());
            // No Title parameter is set here, so [Title] stays literal while [Page] and
            // [TotalPages] become 2 and 3.
            Assert.Equal("Head [Title] 2/3", ((TextObject)report.PreparedPages[1].Objects[0]).Text);
            TextObject firstOnPage2 = (TextObject)report.PreparedPages[1].Objects[1];
            Assert.Equal("6: 6 [Unknown]", firstOnPage2.Text);
            // Row 6 starts page 2 just under the header, at the 10 mm top margin in pixels plus
            // the header's 20 px height.
            Assert.Equal((10 * Units.Millimeters) + 20, firstOnPage2.Top, 3);
        }

        [Fact]
        public void Json_MakesATablePerArray()
        {
            JsonDataSourceConnection c = new JsonDataSourceConnection
            {
                ConnectionString = new JsonDataSourceConnectionStringBuilder { Json = "{\"a\":[{\"x\":1,\"y\":\"q;'\\\"\"}],\"o\":{\"b\":[{\"z\":2.5},{\"w\":true}]},\"s\":[1,2]}" }.ToString()
            };
            c.CreateAllTables();
            // The nested array under "o" and the array of plain numbers in "s" each get a table
            // too, named after their own key.
            Assert.Equal(new[] { "a", "b", "s" }, c.Tables.Select(t => t.Name).ToArray());
            TableDataSource a = c.Tables[0], b = c.Tables[1];
            a.Init();
            // Whole JSON numbers come back as long; fractional ones come back as decimal, as 2.5m
            // below shows.
            Assert.Equal(1L, a["x"]);
            Assert.Equal("q;'\"", a["y"]);
            Assert.Equal(2, b.RowCount);
            // The columns are the union of keys over all objects of the array, in first-seen
            // order.
            Assert.Equal(new[] { "z", "w" }, b.Columns.Select(x => x.Name).ToArray());
            b.Init();
            Assert.Equal(2.5m, b["z"]);
            // The first object of b has no "w", so reading that column on its row gives DBNull.
            Assert.Equal(DBNull.Value, b["w"]);
        }
    }
}

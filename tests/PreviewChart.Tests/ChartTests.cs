/*
 * Checks an MSChart object bound to a four-row sales table. Prepare must fill the chart copy on
 * the prepared page with one point per row, and an auto-series column must split the rows into
 * series. Chart settings and prepared points must round-trip through report and prepared-page
 * files, and the prepared chart must draw on a page. Load builds the report from XML with extra
 * attributes inserted into the chart element, then registers the table under the name of the
 * declared data source.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using FastReport;
using FastReport.MSChart;
using FastReport.Preview;
using Xunit;

namespace PreviewChart.Tests
{
    /// <summary>The chart object: loaded from a report file, prepared from its data source, drawn.</summary>
    public class ChartTests : IDisposable
    {
        private readonly Report report = new Report();
        /// <summary>
        /// Holds two regions by two months, in row order North Jan 10, South Jan 20, North Feb 30,
        /// South Feb 40; the tests read their expected points off this order.
        /// </summary>
        private readonly DataTable table = new DataTable("Sales");

        public ChartTests()
        {
            table.Columns.Add("Region");
            table.Columns.Add("Month");
            table.Columns.Add("Amount", typeof(double));
            table.Rows.Add("North", "Jan", 10.0);
            table.Rows.Add("South", "Jan", 20.0);
            table.Rows.Add("North", "Feb", 30.0);
            table.Rows.Add("South", "Feb", 40.0);
        }

        public void Dispose() => report.Dispose();

        /// <summary>
        /// chartAttributes is pasted raw into the MSChartObject start tag, so it must be empty or
        /// well-formed XML attributes.
        /// </summary>
        private MSChartObject Load(string chartAttributes)
        {
            report.LoadFromString(@"<Report><Dictionary><TableDataSource Name=""Sales"" /></Dictionary><ReportPage Name=""Page1""><ReportTitleBand Name=""Title"" Height=""300"">
<MSChartObject Name=""Chart1"" Width=""400"" Height=""250"" DataSource=""Sales"" " + chartAttributes + @">
<MSChartSeries Name=""Series1"" ChartType=""Line"" XValue=""[Sales.Month]"" YValue1=""[Sales.Amount]"" /></MSChartObject></ReportTitleBand></ReportPage></Report>");
            report.RegisterData(table, "Sales");
            return (MSChartObject)report.FindObject("Chart1");
        }

        [Fact]
        public void BoundChart_GetsOnePointPerRow_InThePreparedPage()
        {
            MSChartObject chart = Load("");
            Assert.Equal(SeriesChartType.Line, chart.Chart.Series[0].ChartType);
            report.Prepare();
            MSChartObject prepared = report.PreparedPages[0].Objects.OfType<MSChartObject>().Single();
            // The Y values follow the table's row order.
            Assert.Equal(new[] { 10.0, 20, 30, 40 }, prepared.Chart.Series[0].Points.Select(p => p.YValues[0]));
            Assert.Equal("Jan", prepared.Chart.Series[0].Points[0].AxisLabel);
            // Only the prepared copy gets points; the chart in the report design stays empty.
            Assert.Empty(chart.Chart.Series[0].Points);
        }

        [Fact]
        public void AutoSeriesColumn_MakesASeriesForEachValue_InSortOrder()
        {
            Load(@"AutoSeriesColumn=""[Sales.Region]"" AutoSeriesSortOrder=""Descending""");
            report.Prepare();
            Chart chart = report.PreparedPages[0].Objects.OfType<MSChartObject>().Single().Chart;
            // Descending order puts South before North.
            Assert.Equal(new[] { "South", "North" }, chart.Series.Select(s => s.Name));
            // South's rows are the Jan and Feb rows, with 20 and 40.
            Assert.Equal(new[] { 20.0, 40 }, chart.Series[0].Points.Select(p => p.YValues[0]));
            // Every generated series takes its chart type from the Line series in the template.
            Assert.All(chart.Series, s => Assert.Equal(SeriesChartType.Line, s.ChartType));
        }

        [Fact]
        public void ChartSettings_AndPreparedPoints_SurviveTheReportAndPreparedFiles()
        {
            MSChartObject chart = Load("");
            chart.Chart.BackColor = Color.LightYellow;
            chart.Chart.Titles.Add(new Title("Sales"));
            Report copy = new Report();
            // Because the copy is loaded from saved XML, these checks show BackColor and titles
            // are written to and read from the report file.
            copy.LoadFromString(report.SaveToString());
            Chart loaded = ((MSChartObject)copy.FindObject("Chart1")).Chart;
            Assert.Equal(Color.LightYellow.ToArgb(), loaded.BackColor.ToArgb());
            Assert.Equal("Sales", loaded.Titles.Single().Text);

            report.Prepare();
            using (MemoryStream fpx = new MemoryStream())
            {
                report.PreparedPages.Save(fpx);
                // Rewinds the stream after saving so Load reads from its first byte.
                fpx.Position = 0;
                copy.PreparedPages.Load(fpx);
            }
            // Four points, one per table row, came through the prepared-page file.
            Assert.Equal(4, copy.PreparedPages[0].Objects.OfType<MSChartObject>().Single().Chart.Series[0].Points.Count);
        }

        [Fact]
        public void PreparedChart_IsDrawnOnThePage()
        {
            Load("");
            report.Prepare();
            PreparedPage page = report.PreparedPages[0];
            // The bitmap is the page's size in pixels and drawing is at scale 1, so object
            // coordinates map straight to bitmap pixels.
            using (Bitmap bmp = new Bitmap((int)page.WidthInPixels, (int)page.HeightInPixels))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    page.Draw(g, 1);
                }
                MSChartObject c = page.Objects.OfType<MSChartObject>().Single();
                int colored = 0;
                // Samples every second pixel both ways inside the chart's bounds. A 400 by 250
                // chart gives 200 by 125 samples, and more than 100 of them must be non-white.
                for (int x = (int)c.Left; x < c.Right; x += 2)
                    for (int y = (int)c.Top; y < c.Bottom; y += 2)
                        if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                            colored++;
                Assert.True(colored > 100);
            }
        }
    }
}

/*
 * Tests how WhFrxDataUtil keeps label reports in step with the shared template origin.frx, kept in
 * a folder for each test. The constructor writes the template with a LabelText table of Title and
 * Weight columns and the parameters CustomParameters.Old and BasicParameters.Date.
 * UpdateFromOrigin brings the template's tables and parameters into a label, and UpdateOrigin
 * writes the label's custom parameters back to the template. Label builds a report whose band
 * expressions use Price, Qty and Code and which has its own CustomParameters.Width.
 */
using System;
using System.IO;
using System.Linq;
using FastReport;
using FastReport.Barcode;
using FastReport.Data;
using FastReport.QuareVex;
using Xunit;

namespace DesignerData.Tests
{
    /// <summary>The label helpers' work on the shared template origin.frx.</summary>
    public class LabelTemplateTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "labels-" + Guid.NewGuid().ToString("N"));

        public LabelTemplateTests()
        {
            Directory.CreateDirectory(dir);
            // FILE_PATH is static, so each test points it at its own folder before any helper
            // runs.
            WhFrxDataUtil.FILE_PATH = dir;
            Report origin = new Report();
            TableDataSource table = new TableDataSource { Name = "LabelText" };
            table.Columns.Add(new Column { Name = "Title", Alias = "Title" });
            table.Columns.Add(new Column { Name = "Weight", Alias = "Weight" });
            origin.Dictionary.DataSources.Add(table);
            // The dotted names are expected to create nested parameters, as the later lookups of
            // CustomParameters and BasicParameters.Date rely on.
            DataHelper.CreateParameter(origin.Dictionary, "CustomParameters.Old");
            DataHelper.CreateParameter(origin.Dictionary, "BasicParameters.Date");
            origin.Save(Path.Combine(dir, "origin.frx"));
        }

        public void Dispose() => Directory.Delete(dir, true);

        private static Report Label()
        {
            Report label = new Report();
            ReportPage page = new ReportPage();
            label.Pages.Add(page);
            page.SetDefaults();
            // First throws unless the page holds a DataBand, so SetDefaults must run before this
            // line.
            BandBase band = page.Bands.OfType<DataBand>().First();
            // The bracketed names Price, Qty and Code in these expressions are what the saving
            // test expects to become the label's parameters.
            band.Objects.Add(new TextObject { Name = "Text1", Text = "[Format(\"{0:N2}\", [Price])] x [Qty]" });
            band.Objects.Add(new BarcodeObject { Name = "Barcode1", Text = "[Code]" });
            // An empty LabelText table, which the template's version is expected to replace.
            label.Dictionary.DataSources.Add(new TableDataSource { Name = "LabelText" });
            DataHelper.CreateParameter(label.Dictionary, "CustomParameters.Width");
            return label;
        }

        [Fact]
        public void OpeningALabelTakesTheTemplatesTablesAndParameters()
        {
            Report label = Label();
            WhFrxDataUtil.UpdateFromOrigin(label);

            TableDataSource table = (TableDataSource)label.Dictionary.DataSources.Single();
            Assert.Equal(new[] { "Title", "Weight" }, table.Columns.Select(c => c.Name));
            // The copied table is expected to hold exactly one row.
            Assert.Equal(1, table.RowCount);
            // The template's Old replaces the label's own Width; the two are not merged.
            Assert.Equal(new[] { "Old" }, label.GetParameter("CustomParameters").Parameters.Select(p => p.Name));
            Assert.NotNull(label.GetParameter("BasicParameters.Date"));
        }

        [Fact]
        public void SavingALabelWritesItsCustomParametersToTheTemplateAndKeepsItsOwnExpressions()
        {
            Report label = Label();
            WhFrxDataUtil.UpdateOrigin(label);

            Report origin = new Report();
            origin.Load(Path.Combine(dir, "origin.frx"));
            // The label's Width replaces the template's Old, while BasicParameters.Date is kept.
            Assert.Equal(new[] { "Width" }, origin.GetParameter("CustomParameters").Parameters.Select(p => p.Name));
            Assert.NotNull(origin.GetParameter("BasicParameters.Date"));
            // After saving, the label loses its data sources. Its parameters are rebuilt from the
            // names in its expressions, in the order they appear.
            Assert.Empty(label.Dictionary.DataSources);
            Assert.Equal(new[] { "Price", "Qty", "Code" }, label.Parameters.Select(p => p.Name));
        }
    }
}

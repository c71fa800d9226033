/*
 * Drives the chart editor end to end. A report with one chart is opened in the designer, and a
 * double-click on the chart's spot in the page view opens the editor. A callback then sets private
 * editor controls and closes the editor with OK or Cancel. The tests check that OK writes the
 * settings into the chart and marks the report modified, while Cancel leaves both as they were.
 * Editor controls are reached by private field name through reflection, so renaming them in
 * ChartEditorControl breaks these tests.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ChartEditor;
using FastReport;
using FastReport.Forms;
using FastReport.MSChart;
using FastReport.Utils;
using ReportDesigner.ScriptPages;
using Xunit;

namespace PreviewChart.Tests
{
    /// <summary>The chart editor, opened by a double-click on a chart object in the designer's page view.</summary>
    public class ChartEditorTests : IDisposable
    {
        private readonly string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "chart-editor-" + Guid.NewGuid().ToString("N"));
        private readonly Report report = new Report();
        private readonly MSChartObject chart;

        public ChartEditorTests()
        {
            System.IO.Directory.CreateDirectory(dir);
            // Points the configuration folder at the temp folder, which Dispose deletes.
            Config.Folder = dir;
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Month");
            table.Columns.Add("Amount", typeof(double));
            report.LoadFromString(@"<Report><Dictionary><TableDataSource Name=""Sales"" Alias=""Sales"" /></Dictionary><ReportPage Name=""Page1""><ReportTitleBand Name=""Title"" Height=""300"">
<MSChartObject Name=""Chart1"" Width=""400"" Height=""250""><MSChartSeries Name=""Series1"" XValue=""[Sales.Month]"" YValue1=""[Sales.Amount]"" /></MSChartObject></ReportTitleBand></ReportPage></Report>");
            report.RegisterData(table, "Sales");
            chart = (MSChartObject)report.FindObject("Chart1");
        }

        public void Dispose()
        {
            // Copies the forms to an array first, since disposing a form takes it out of
            // Application.OpenForms while the loop walks it.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            System.IO.Directory.Delete(dir, true);
        }

        private static T Field<T>(ChartEditorControl editor, string name) =>
            (T)typeof(ChartEditorControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);

        /// <summary>Double-clicks the chart in the page view; while the editor is open, <paramref name="edit"/> works it and picks the closing button.</summary>
        private void DoubleClickChart(Func<ChartEditorForm, DialogResult> edit)
        {
            report.Design(false);
            ReportPageDesigner view = (ReportPageDesigner)report.Designer.Document.GetActivePageDesigner();
            // Probes a 100 by 100 grid of points 10 units apart and takes the first one the view's
            // hit test maps to the chart; First throws if none does.
            PointF p = Enumerable.Range(0, 100).SelectMany(x => Enumerable.Range(0, 100).Select(y => new PointF(x * 10, y * 10))).First(q => view.HitTest(q) == chart);
            // Converts the page point to a control point: scaled by the view's zoom, shifted by
            // 10, and shifted by AutoScrollPosition, which is negative once the view has scrolled.
            Point client = new Point((int)(p.X * view.Zoom) + 10 + view.AutoScrollPosition.X, (int)(p.Y * view.Zoom) + 10 + view.AutoScrollPosition.Y);
            Timer timer = new Timer { Interval = 50 };
            // The double-click below shows the editor modally and does not return until the editor
            // closes. The edit therefore has to run from this timer, which keeps ticking inside
            // the modal message loop.
            timer.Tick += (s, e) =>
            {
                ChartEditorForm form = report.Designer.ChartEditor;
                // Ticks before the editor is visible do nothing; the first tick that finds it
                // visible stops the timer and runs the edit once.
                if (form == null || !form.Visible)
                    return;
                timer.Stop();
                // Setting DialogResult on the modal form closes it, which lets the double-click
                // call return.
                form.DialogResult = edit(form);
            };
            timer.Start();
            // OnMouseDoubleClick is protected, so it is invoked by reflection with a left-button,
            // two-click event.
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 2, client.X, client.Y, 0) });
            timer.Dispose();
        }

        [Fact]
        public void EditorChanges_ReachTheChart_AndMarkTheReportModified()
        {
            DoubleClickChart(form =>
            {
                ComboBox sources = Field<ComboBox>(form.Editor, "dataSourceComboBox");
                sources.SelectedIndex = sources.Items.IndexOf("Sales");
                // The index cast assumes the palette box lists ChartColorPalette values in enum
                // order.
                Field<ComboBox>(form.Editor, "paletteBox").SelectedIndex = (int)ChartColorPalette.Pastel;
                Field<CheckBox>(form.Editor, "legendEnabledCheck").Checked = false;
                return DialogResult.OK;
            });
            Assert.Same(report.GetDataSource("Sales"), chart.DataSource);
            Assert.Equal(ChartColorPalette.Pastel, chart.Chart.Palette);
            Assert.False(chart.Chart.Legends[0].Enabled);
            Assert.True(report.Designer.Modified);
        }

        [Fact]
        public void Cancel_PutsTheChartBack()
        {
            DoubleClickChart(form =>
            {
                Field<ComboBox>(form.Editor, "paletteBox").SelectedIndex = (int)ChartColorPalette.Pastel;
                Field<FastReport.Controls.ColorComboBox>(form.Editor, "backColorBox").Color = Color.Red;
                return DialogResult.Cancel;
            });
            // Expects the chart's unedited palette and back color, showing that nothing from the
            // cancelled edit remains.
            Assert.Equal(ChartColorPalette.BrightPastel, chart.Chart.Palette);
            Assert.Equal(Color.White.ToArgb(), chart.Chart.BackColor.ToArgb());
            Assert.False(report.Designer.Modified);
        }
    }
}

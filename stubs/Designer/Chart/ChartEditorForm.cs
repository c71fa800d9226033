// Stand-in for the missing report engine's chart editor window: it shows the project's chart editor
// (ChartEditor.ChartEditorControl) on a chart object. The editor changes the object as the user
// works; Cancel puts the chart and the object's data settings back as they were.
using System.Drawing;
using System.Windows.Forms;
using ChartEditor;
using FastReport.Data;
using FastReport.MSChart;
using FastReport.Utils;

namespace FastReport.Forms
{
    internal class ChartEditorForm : BaseDialogForm
    {
        private readonly MSChartObject chart;
        private readonly string chartData, filter, autoSeriesColumn, autoSeriesColor;
        private readonly DataSourceBase dataSource;
        private readonly SortOrder sortOrder;
        private readonly bool alignXValues, autoSeriesForce;

        public ChartEditorForm(MSChartObject chart)
        {
            this.chart = chart;
            chartData = chart.ChartData;
            dataSource = chart.DataSource;
            filter = chart.Filter;
            autoSeriesColumn = chart.AutoSeriesColumn;
            autoSeriesColor = chart.AutoSeriesColor;
            sortOrder = chart.AutoSeriesSortOrder;
            alignXValues = chart.AlignXValues;
            autoSeriesForce = chart.AutoSeriesForce;
            Text = Res.Get("Forms,ChartEditor");
            ClientSize = new Size(540, 620);
            Editor = new ChartEditorControl { Location = new Point(8, 8), Size = new Size(524, 566), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            Controls.Add(Editor);
            Editor.Chart = chart;
            Editor.LoadChartAreaList();
            Localize();
        }

        /// <summary>The editor on the chart.</summary>
        public ChartEditorControl Editor { get; }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK)
                return;
            chart.ChartData = chartData;
            chart.DataSource = dataSource;
            chart.Filter = filter;
            chart.AutoSeriesColumn = autoSeriesColumn;
            chart.AutoSeriesColor = autoSeriesColor;
            chart.AutoSeriesSortOrder = sortOrder;
            chart.AlignXValues = alignXValues;
            chart.AutoSeriesForce = autoSeriesForce;
        }
    }
}

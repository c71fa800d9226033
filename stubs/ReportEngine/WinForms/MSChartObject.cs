// Stand-in for the missing report engine (Windows Forms side): the chart object. It keeps a chart
// (its look saved in the report file as ChartData) and one MSChartSeries for each series of it,
// whose XValue and YValue1 expressions ("[Source.Column]") give a point for each row of the chart's
// data source when the report is prepared. With AutoSeriesColumn, the first series is a template
// and each value of that column gets a series of its own. The prepared chart is drawn as a picture
// in the preview, when printing and in the image export.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using FastReport.Data;

namespace FastReport
{
    /// <summary>The order of values.</summary>
    public enum SortOrder { None, Ascending, Descending }
}

namespace FastReport.MSChart
{
    /// <summary>A series of the chart object: where its values come from, and the chart series it fills.</summary>
    public partial class MSChartSeries : Base
    {
        /// <summary>The X value of each point: an expression such as "[Sales.Month]".</summary>
        public string XValue { get; set; } = "";

        /// <summary>The Y value of each point.</summary>
        public string YValue1 { get; set; } = "";

        /// <summary>The chart series this one fills.</summary>
        public Series SeriesSettings
        {
            get
            {
                MSChartObject owner = Parent as MSChartObject;
                int index = owner == null ? -1 : owner.Series.IndexOf(this);
                return index < 0 || index >= owner.Chart.Series.Count ? null : owner.Chart.Series[index];
            }
        }

        /// <summary>How the series is drawn.</summary>
        public SeriesChartType ChartType
        {
            get => SeriesSettings?.ChartType ?? SeriesChartType.Column;
            set
            {
                if (SeriesSettings != null)
                    SeriesSettings.ChartType = value;
            }
        }
    }

    /// <summary>A chart in a report.</summary>
    public partial class MSChartObject : ReportComponentBase, IParent
    {
        private Chart chart = new Chart();
        private ObjectCollection<MSChartSeries> series;
        private bool prepared;

        public MSChartObject()
        {
            series = new ObjectCollection<MSChartSeries>(this);
            chart.ChartAreas.Add("Default");
            chart.Legends.Add("Default");
            Width = 300;
            Height = 200;
        }

        /// <summary>The chart drawn.</summary>
        public Chart Chart => chart;

        public ObjectCollection<MSChartSeries> Series => series;

        /// <summary>The rows that give the points.</summary>
        public DataSourceBase DataSource { get; set; }

        /// <summary>An expression rows must meet; kept for the editor, not applied by the stand-in engine.</summary>
        public string Filter { get; set; } = "";

        /// <summary>The column whose values each get a series (the first series is the template); empty for fixed series.</summary>
        public string AutoSeriesColumn { get; set; } = "";

        /// <summary>The column that gives an auto series its color (a color name or value).</summary>
        public string AutoSeriesColor { get; set; } = "";

        public SortOrder AutoSeriesSortOrder { get; set; }

        /// <summary>Whether the series' points are lined up by their X labels.</summary>
        public bool AlignXValues { get; set; }

        /// <summary>Whether auto series are made even when the data source has no rows.</summary>
        public bool AutoSeriesForce { get; set; }

        /// <summary>The chart as the report file keeps it: its serialized settings (with its points once prepared), in base64.</summary>
        public string ChartData
        {
            get
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    chart.Serializer.Content = prepared ? SerializationContents.All : SerializationContents.Appearance;
                    chart.Serializer.Save(stream);
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            set
            {
                using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(value)))
                {
                    chart.Serializer.Content = SerializationContents.All;
                    chart.Serializer.Load(stream);
                }
                prepared = chart.Series.Any(s => s.Points.Count > 0);
            }
        }

        /// <summary>Adds a series: a chart series for it is made when the chart has none at its place.</summary>
        public MSChartSeries AddSeries(SeriesChartType chartType)
        {
            MSChartSeries s = new MSChartSeries();
            AddChild(s);
            s.ChartType = chartType;
            return s;
        }

        public override bool AddChild(Base child)
        {
            if (!(child is MSChartSeries s))
                return false;
            series.Add(s);
            while (chart.Series.Count < series.Count)
                chart.Series.Add("Series" + (chart.Series.Count + 1));
            return true;
        }

        public override void RemoveChild(Base child)
        {
            int index = series.IndexOf(child as MSChartSeries);
            if (index < 0)
                return;
            series.RemoveAt(index);
            if (index < chart.Series.Count)
                chart.Series.RemoveAt(index);
        }

        public override IEnumerable<Base> GetChildObjects() => series;

        /// <summary>The prepared copy: the chart copied, its series filled from the data source's rows (once).</summary>
        internal override ReportComponentBase CloneForOutput()
        {
            MSChartObject copy = (MSChartObject)base.CloneForOutput();
            copy.chart = new Chart();
            FastReport.Utils.ChartCopyHelper.CopyChart(copy.chart, chart);
            copy.series = new ObjectCollection<MSChartSeries>(copy);
            copy.prepared = true;
            // a prepared chart (copied again for the preview) keeps its points
            if (!prepared)
                FillData(copy.chart);
            return copy;
        }

        private void FillData(Chart target)
        {
            foreach (Series s in target.Series)
                s.Points.Clear();
            DataSourceBase ds = DataSource;
            if (ds == null || series.Count == 0)
                return;
            int savedRow = ds.CurrentRowNo;
            if (ds.RowCount == 0)
                ds.Init();
            List<object[]> rows = new List<object[]>();
            for (ds.First(); ds.HasMoreRows; ds.Next())
                rows.Add(new object[] { AutoSeriesColumn == "" ? null : Eval(AutoSeriesColumn), AutoSeriesColor == "" ? null : Eval(AutoSeriesColor) }
                    .Concat(series.SelectMany(s => new[] { Eval(s.XValue), Eval(s.YValue1) })).ToArray());
            ds.CurrentRowNo = savedRow;

            if (AutoSeriesColumn == "")
            {
                for (int i = 0; i < series.Count && i < target.Series.Count; i++)
                    foreach (object[] row in rows)
                        target.Series[i].Points.AddXY(row[2 + i * 2], row[3 + i * 2]);
            }
            else
            {
                // the first series is the template of one series for each value of the auto series column
                Series template = target.Series[0];
                target.Series.Clear();
                IEnumerable<IGrouping<string, object[]>> groups = rows.GroupBy(r => Convert.ToString(r[0]));
                if (AutoSeriesSortOrder == SortOrder.Ascending)
                    groups = groups.OrderBy(g => g.Key);
                else if (AutoSeriesSortOrder == SortOrder.Descending)
                    groups = groups.OrderByDescending(g => g.Key);
                foreach (IGrouping<string, object[]> group in groups)
                {
                    Series s = target.Series.Add(group.Key);
                    s.ChartType = template.ChartType;
                    s.Color = ToColor(group.First()[1]);
                    foreach (object[] row in group)
                        s.Points.AddXY(row[2], row[3]);
                }
            }
            if (AlignXValues)
                target.AlignDataPointsByAxisLabel();
        }

        /// <summary>The value of "[Source.Column]" in the current row of its source; other text as it is.</summary>
        private object Eval(string expression)
        {
            string e = expression.Trim();
            if (e.StartsWith("[") && e.EndsWith("]"))
                e = e.Substring(1, e.Length - 2);
            int dot = e.LastIndexOf('.');
            DataSourceBase ds = dot > 0 ? Report?.GetDataSource(e.Substring(0, dot)) : null;
            if (ds == null || ds.CurrentRow == null)
                return expression;
            return ds[e.Substring(dot + 1)];
        }

        private static Color ToColor(object value)
        {
            if (value is Color c)
                return c;
            if (value == null || value is DBNull)
                return Color.Empty;
            if (value is int argb)
                return Color.FromArgb(argb);
            Color named = Color.FromName(value.ToString());
            return named.IsKnownColor ? named : Color.Empty;
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            chart.Printing.PrintPaint(g, Rectangle.Round(Bounds));
        }
    }
}

namespace FastReport.Utils
{
    /// <summary>Copies one chart's settings and points onto another.</summary>
    public static class ChartCopyHelper
    {
        public static void CopyChart(Chart target, Chart source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                source.Serializer.Content = SerializationContents.All;
                source.Serializer.Save(stream);
                stream.Position = 0;
                target.Serializer.Content = SerializationContents.All;
                target.Serializer.Load(stream);
            }
        }

        /// <summary>Copies one axis's settings onto another; the target keeps its name.</summary>
        public static void CopyAxis(Axis target, Axis source)
        {
            string name = target.Name;
            ChartSerializer.Copy(target, source);
            target.Name = name;
        }
    }
}

// Stand-in for the missing report engine: prepares a report. Each report page is laid out band by
// band: the report title once, the page header at the top of every page, each data band once per
// row of its data source, the report summary at the end, the page footer at the bottom of every
// page; a band that does not fit starts a new page. Text in square brackets is replaced by values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using FastReport.Data;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport
{
    internal partial class ReportEngine
    {
        private const string TotalPagesMark = "[TotalPages]";
        private readonly Report report;
        private ReportPage page;
        private PreparedPage current;
        private float curY;
        private float topOfPage;
        private DataSourceBase currentSource;
        private int rowNo;

        public ReportEngine(Report report) { this.report = report; }

        private float PageHeight => (page.PaperHeight - page.TopMargin - page.BottomMargin) * Units.Millimeters;

        /// <summary>Where the page footer starts: the space above it is free for other bands.</summary>
        private float FreeBottom => PageHeight - (page.PageFooter?.Height ?? 0);

        public void Run()
        {
            report.PreparedPages.Clear();
            bool first = true;
            foreach (ReportPage p in report.Pages.OfType<ReportPage>().Where(x => x.Visible))
            {
                page = p;
                StartPage(first ? page.ReportTitle : null);
                first = false;
                foreach (DataBand band in page.Bands.OfType<DataBand>())
                    RunDataBand(band);
                if (page.ReportSummary != null)
                    PrintBand(page.ReportSummary);
                EndPage();
            }
            int total = report.PreparedPages.Count;
            foreach (TextObject t in report.PreparedPages.SelectMany(x => x.Objects).OfType<TextObject>())
                t.Text = t.Text.Replace(TotalPagesMark, total.ToString());
        }

        private void RunDataBand(DataBand band)
        {
            DataSourceBase source = band.DataSource;
            if (source == null)
            {
                PrintBand(band);
                return;
            }
            source.Init();
            currentSource = source;
            rowNo = 1;
            for (source.First(); source.HasMoreRows; source.Next(), rowNo++)
                PrintBand(band);
            // the last row stays current, for code that reads the data source after preparing
            if (source.RowCount > 0)
                source.CurrentRowNo = source.RowCount - 1;
            currentSource = null;
        }

        /// <summary>Starts a prepared page: the report title, where given, then the page header.</summary>
        private void StartPage(BandBase title = null)
        {
            current = new PreparedPage
            {
                PaperWidth = page.PaperWidth,
                PaperHeight = page.PaperHeight,
                Landscape = page.Landscape,
                Name = page.Name
            };
            report.PreparedPages.Add(current);
            curY = 0;
            if (title != null && title.Visible)
                Output(title);
            if (page.PageHeader != null && page.PageHeader.Visible)
                Output(page.PageHeader);
            topOfPage = curY;
        }

        private void EndPage()
        {
            if (page.PageFooter != null)
            {
                curY = FreeBottom;
                Output(page.PageFooter);
            }
        }

        private void PrintBand(BandBase band)
        {
            if (!band.Visible)
                return;
            bool atTop = curY <= topOfPage;
            if ((band.StartNewPage && !atTop) || (curY + band.Height > FreeBottom && !atTop))
            {
                EndPage();
                StartPage();
            }
            Output(band);
        }

        /// <summary>Copies the band's objects onto the current prepared page at the current position.</summary>
        private void Output(BandBase band)
        {
            float left = page.LeftMargin * Units.Millimeters;
            float top = page.TopMargin * Units.Millimeters + curY;
            if (band.FillColor.A > 0)
                current.Objects.Add(new TextObject { Left = left, Top = top, Width = (page.PaperWidth - page.LeftMargin - page.RightMargin) * Units.Millimeters, Height = band.Height, FillColor = band.FillColor });
            foreach (ReportComponentBase obj in band.Objects.Where(o => o.Visible))
            {
                ReportComponentBase copy = obj.CloneForOutput();
                copy.Left += left;
                copy.Top += top;
                if (copy is TextObject text)
                    text.Text = Calc(text.Text);
                current.Objects.Add(copy);
            }
            OutputMarks(band, curY);
            curY += band.Height;
        }

        /// <summary>Replaces each [expression] of a text by its value; what is not known stays as it is.</summary>
        public string Calc(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < text.Length)
            {
                int open = text.IndexOf('[', pos);
                int close = open < 0 ? -1 : text.IndexOf(']', open + 1);
                if (close < 0)
                {
                    sb.Append(text, pos, text.Length - pos);
                    break;
                }
                sb.Append(text, pos, open - pos);
                string expr = text.Substring(open + 1, close - open - 1).Trim();
                sb.Append(TryGetValue(expr, out object value) ? Format(value) : text.Substring(open, close - open + 1));
                pos = close + 1;
            }
            return sb.ToString();
        }

        private bool TryGetValue(string expr, out object value)
        {
            value = null;
            switch (expr)
            {
                case "Page": value = report.PreparedPages.Count; return true;
                case "Date": value = DateTime.Today.ToShortDateString(); return true;
                case "Row#": value = rowNo; return currentSource != null;
            }
            Parameter p = report.Parameters[expr];
            if (p != null)
            {
                value = p.Value;
                return true;
            }
            int dot = expr.LastIndexOf('.');
            if (dot > 0)
            {
                DataSourceBase ds = report.GetDataSource(expr.Substring(0, dot));
                string column = expr.Substring(dot + 1);
                if (ds != null && ds.CurrentRow != null && (ds.Columns[column] != null || ds.CurrentRow.Table.Columns.Contains(column)))
                {
                    value = ds[column];
                    return true;
                }
            }
            return false;
        }

        private static string Format(object value)
        {
            if (value == null || value is DBNull)
                return "";
            return value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }
    }

    public abstract partial class ReportComponentBase
    {
        /// <summary>A copy of this object for the prepared pages.</summary>
        internal virtual ReportComponentBase CloneForOutput() => (ReportComponentBase)MemberwiseClone();
    }
}

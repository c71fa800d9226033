// Stand-in for the missing report engine (Windows Forms side): the preview control, which shows a
// report's prepared pages one at a time with a toolbar (print, pages, zoom), the preview window, and
// Report.Show / ShowPrepared.
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;

namespace FastReport.Preview
{
    /// <summary>Shows the prepared pages of a report, page by page, at a zoom.</summary>
    public partial class PreviewControl : UserControl
    {
        private readonly PageView view = new PageView();
        private readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        private Report report;
        private int pageNo;
        private float zoom = 1;

        /// <summary>The toolbar: the preview's own buttons; callers may add theirs.</summary>
        public Bar ToolBar { get; } = new Bar { Dock = DockStyle.Top };

        /// <summary>The report whose prepared pages are shown.</summary>
        public Report Report => report;

        public PreviewControl()
        {
            view.Dock = DockStyle.Fill;
            view.Owner = this;
            Controls.Add(view);
            Controls.Add(status);
            Controls.Add(ToolBar);
            AddButton("Print", () => { report?.Print(); });
            AddButton("|<", First);
            AddButton("<", Prior);
            AddButton(">", Next);
            AddButton(">|", Last);
            AddButton("Zoom in", () => Zoom = zoom * 1.25f);
            AddButton("Zoom out", () => Zoom = zoom / 1.25f);
            ShowStatus();
        }

        private void AddButton(string text, Action action)
        {
            ButtonItem b = new ButtonItem("btn" + ToolBar.Items.Count, text);
            b.Click += (s, e) => action();
            ToolBar.Items.Add(b);
        }

        /// <summary>The page shown, from 1.</summary>
        public int PageNo
        {
            get => pageNo + 1;
            set
            {
                int count = report?.PreparedPages.Count ?? 0;
                pageNo = Math.Max(0, Math.Min(value - 1, count - 1));
                view.AutoScrollPosition = Point.Empty;
                UpdateView();
            }
        }

        public int PageCount => report?.PreparedPages.Count ?? 0;

        /// <summary>The scale pages are drawn at: 1 is their size on paper.</summary>
        public float Zoom
        {
            get => zoom;
            set
            {
                zoom = Math.Max(0.1f, Math.Min(value, 8));
                UpdateView();
            }
        }

        public void First() => PageNo = 1;
        public void Prior() => PageNo = PageNo - 1;
        public void Next() => PageNo = PageNo + 1;
        public void Last() => PageNo = PageCount;

        /// <summary>Shows a report's prepared pages from the first.</summary>
        internal void SetReport(Report value)
        {
            report = value;
            PageNo = 1;
        }

        internal PreparedPage CurrentPage => PageCount > 0 ? report.PreparedPages[pageNo] : null;

        private void UpdateView()
        {
            PreparedPage page = CurrentPage;
            view.AutoScrollMinSize = page == null ? Size.Empty :
                new Size((int)(page.WidthInPixels * zoom) + 2 * PageView.Gap, (int)(page.HeightInPixels * zoom) + 2 * PageView.Gap);
            view.Invalidate();
            ShowStatus();
        }

        private void ShowStatus() =>
            status.Text = PageCount == 0 ? "No pages" : $"Page {PageNo} of {PageCount}   Zoom {Math.Round(zoom * 100)}%";

        /// <summary>The area the page is drawn in, scrolled where the page is larger.</summary>
        private class PageView : Panel
        {
            public const int Gap = 10;

            public PreviewControl Owner { get; set; }

            public PageView()
            {
                AutoScroll = true;
                BackColor = SystemColors.AppWorkspace;
                DoubleBuffered = true;
            }

            protected override void OnScroll(ScrollEventArgs se)
            {
                base.OnScroll(se);
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                PreparedPage page = Owner?.CurrentPage;
                if (page == null)
                    return;
                float zoom = Owner.Zoom;
                float w = page.WidthInPixels * zoom, h = page.HeightInPixels * zoom;
                float x = Math.Max(Gap, (ClientSize.Width - w) / 2) + AutoScrollPosition.X;
                float y = Gap + AutoScrollPosition.Y;
                e.Graphics.FillRectangle(Brushes.Gray, x + 3, y + 3, w, h);
                e.Graphics.FillRectangle(Brushes.White, x, y, w, h);
                e.Graphics.TranslateTransform(x, y);
                page.Draw(e.Graphics, zoom);
            }
        }
    }

    /// <summary>The window Report.Show opens when the report has no preview control of its own.</summary>
    public partial class PreviewForm : Form
    {
        public PreviewControl Preview { get; } = new PreviewControl { Dock = DockStyle.Fill };

        public PreviewForm(Report report)
        {
            Text = "Preview" + (string.IsNullOrEmpty(report.ReportInfo.Name) ? "" : " - " + report.ReportInfo.Name);
            Size = new Size(900, 750);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(Preview);
            Preview.SetReport(report);
        }
    }
}

namespace FastReport
{
    using FastReport.Preview;

    public partial class Report
    {
        /// <summary>A preview control the caller made: ShowPrepared fills it instead of opening a window.</summary>
        public PreviewControl Preview { get; set; }

        /// <summary>Prepares the report and shows it in a modal preview window.</summary>
        public void Show() => Show(true);

        /// <summary>Prepares the report and shows it; a modal window returns when it is closed.</summary>
        public void Show(bool modal)
        {
            Prepare();
            ShowPrepared(modal);
        }

        /// <summary>Shows the prepared pages in a modal window, or in the report's preview control.</summary>
        public void ShowPrepared() => ShowPrepared(true);

        public void ShowPrepared(bool modal)
        {
            if (Preview != null)
            {
                Preview.SetReport(this);
                return;
            }
            PreviewForm form = new PreviewForm(this);
            if (modal)
                using (form)
                    form.ShowDialog();
            else
                form.Show();
        }
    }
}

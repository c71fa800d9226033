// Stand-in for the missing report engine (Windows Forms side): the preview control, which shows each
// prepared report on a tab of its own (the project's preview tab, DockedPreviewTabs.PreviewTab) beside the
// outline of the report (PreparedPagesView.PreparedPagesTree), with a toolbar (print, open, save,
// export, find, pages, zoom, page setup, outline), the preview window, and Report.Show / ShowPrepared.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport.Export;
using PreparedPagesView;
using DockedPreviewTabs;

namespace FastReport.Preview
{
    /// <summary>Shows the prepared pages of a report, page by page, at a zoom.</summary>
    public partial class PreviewControl : UserControl
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly PreparedPagesTree outline = new PreparedPagesTree { Dock = DockStyle.Left, Width = 180, Visible = false };
        private readonly Splitter splitter = new Splitter { Dock = DockStyle.Left, Visible = false };
        private readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        private Report report;
        private float zoom = 1;
        private int pageNo, pageCount;

        /// <summary>The toolbar: the preview's own buttons; callers may add theirs.</summary>
        public Bar ToolBar { get; } = new Bar { Dock = DockStyle.Top };

        /// <summary>The report whose prepared pages are shown.</summary>
        public Report Report => report;

        /// <summary>The border color of the current page, and of the other pages.</summary>
        public Color ActivePageBorderColor { get; set; } = Color.FromArgb(255, 199, 60);
        public Color PageBorderColor { get; set; } = Color.Gray;

        public PreviewControl()
        {
            BackColor = SystemColors.AppWorkspace;
            outline.SetPreviewControl(this);
            Controls.Add(tabs);
            Controls.Add(splitter);
            Controls.Add(outline);
            Controls.Add(status);
            Controls.Add(ToolBar);
            tabs.SelectedIndexChanged += (s, e) => OnTabChanged();
            AddButton("Print", () => { if (report != null) report.PrintSettings.CurPage = PageNo; report?.Print(); });
            AddButton("Open", () => CurrentTab?.ShowOpenDialog());
            AddButton("Save", () => CurrentTab?.ShowSaveDialog());
            AddButton("Export", ShowExportMenu);
            AddButton("Find", () => CurrentTab?.ShowFindForm());
            AddButton("|<", First);
            AddButton("<", Prior);
            AddButton(">", Next);
            AddButton(">|", Last);
            AddButton("Zoom in", () => CurrentTab?.ZoomIn());
            AddButton("Zoom out", () => CurrentTab?.ZoomOut());
            AddButton("Page setup", () => CurrentTab?.EditPageSettings());
            AddButton("Outline", () => ShowOutline(!outline.Visible));
            ShowStatus();
        }

        private void AddButton(string text, Action action)
        {
            ButtonItem b = new ButtonItem("btn" + ToolBar.Items.Count, text);
            b.Click += (s, e) => action();
            ToolBar.Items.Add(b);
        }

        /// <summary>The tab shown.</summary>
        internal PreviewTab CurrentTab => tabs.SelectedTab?.Controls.OfType<PreviewTab>().FirstOrDefault();

        /// <summary>The page shown, from 1.</summary>
        public int PageNo
        {
            get => CurrentTab?.GetCurrentPage() ?? 1;
            set => CurrentTab?.GoToPage(value);
        }

        public int PageCount => CurrentTab?.GetPageCount() ?? 0;

        /// <summary>The scale pages are drawn at: 1 is their size on paper.</summary>
        public float Zoom
        {
            get => zoom;
            set
            {
                if (CurrentTab != null)
                    CurrentTab.SetZoom(value);
                else
                    zoom = value;
            }
        }

        public void First() => CurrentTab?.GoToFirstPage();
        public void Prior() => CurrentTab?.GoToPreviousPage();
        public void Next() => CurrentTab?.GoToNextPage();
        public void Last() => CurrentTab?.GoToLastPage();

        /// <summary>Goes to a place of a page (from 1): the offset below its top margin.</summary>
        public void PositionTo(int pageNo, PointF point) => CurrentTab?.ScrollToPageOffset(pageNo, point);

        /// <summary>Shows a report's prepared pages, on a tab that replaces all others.</summary>
        internal void SetReport(Report value)
        {
            foreach (TabPage page in tabs.TabPages.Cast<TabPage>().ToArray())
            {
                tabs.TabPages.Remove(page);
                // a tab clears its pages when disposed: keep the pages of the reports (the one shown and the one shown before)
                foreach (PreviewTab tab in page.Controls.OfType<PreviewTab>().Where(t => t.GetPreparedPages() == report?.PreparedPages || t.GetPreparedPages() == value.PreparedPages).ToArray())
                    page.Controls.Remove(tab);
                page.Dispose();
            }
            report = value;
            string name = report.ReportInfo.Name != "" ? report.ReportInfo.Name : report.FileName != "" ? System.IO.Path.GetFileNameWithoutExtension(report.FileName) : "Report";
            AddPreviewTab(report.PreparedPages, name);
        }

        internal PreparedPage CurrentPage => PageCount > 0 ? CurrentTab.GetPreparedPages()[PageNo - 1] : null;

        /// <summary>Adds a tab showing prepared pages, and shows it.</summary>
        internal void AddPreviewTab(PreparedPages pages, string text)
        {
            TabPage page = new TabPage(text);
            PreviewTab tab = new PreviewTab(this, pages, text) { Dock = DockStyle.Fill };
            tab.Resize += (s, e) => tab.RebuildLayout();
            page.Controls.Add(tab);
            tabs.TabPages.Add(page);
            tabs.SelectedTab = page;
            OnTabChanged();
        }

        /// <summary>The tab that shows the report's own prepared pages is not disposed: it would clear them, and the report keeps them.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (PreviewTab tab in tabs.TabPages.Cast<TabPage>().SelectMany(p => p.Controls.OfType<PreviewTab>()).ToArray())
                    if (tab.GetPreparedPages() == report?.PreparedPages)
                        tab.Parent.Controls.Remove(tab);
            base.Dispose(disposing);
        }

        private void OnTabChanged()
        {
            PreviewTab tab = CurrentTab;
            outline.PreparedPages = tab?.GetPreparedPages();
            ShowOutline(tab != null && tab.GetPreparedPages().Outline.Items.Any());
            if (tab != null)
            {
                zoom = tab.GetZoom();
                OnPageChanged(tab.GetCurrentPage(), tab.GetPageCount());
            }
        }

        private void ShowOutline(bool visible) => outline.Visible = splitter.Visible = visible;

        /// <summary>The zoom a new tab starts with.</summary>
        internal float GetZoom() => zoom;

        /// <summary>A tab changed its zoom.</summary>
        internal void OnZoomChanged(float value)
        {
            zoom = value;
            ShowStatus();
        }

        /// <summary>A tab changed its page or page count.</summary>
        internal void OnPageChanged(int page, int count)
        {
            pageNo = page;
            pageCount = count;
            ShowStatus();
        }

        /// <summary>Shows the link under the pointer; an empty one shows the page again.</summary>
        internal void ShowLinkInStatus(string link)
        {
            if (string.IsNullOrEmpty(link))
                ShowStatus();
            else
                status.Text = link;
        }

        private void ShowStatus() =>
            status.Text = pageCount == 0 ? "No pages" : $"Page {pageNo} of {pageCount}   Zoom {Math.Round(zoom * 100)}%";

        /// <summary>Offers the exports; the one chosen asks for its options and the file.</summary>
        private void ShowExportMenu()
        {
            if (report == null)
                return;
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (Func<ExportBase> make in new Func<ExportBase>[] { () => new Export.Pdf.PDFExport(), () => new Export.Html.HTMLExport(),
                () => new Export.RichText.RTFExport(), () => new Export.Csv.CSVExport(), () => new Export.Dbf.DBFExport(), () => new Export.Image.ImageExport() })
            {
                Func<ExportBase> m = make;
                menu.Items.Add(m().GetType().Name, null, (s, e) => { using (ExportBase export = m()) { export.CurPage = PageNo; export.Export(report); } });
            }
            menu.Show(this, PointToClient(Cursor.Position));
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

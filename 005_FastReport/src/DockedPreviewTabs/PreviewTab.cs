/*
 * Shows a set of prepared report pages in a dockable document tab, which the user can scroll,
 * zoom, search, edit and save. A PageLayout holds each page's bounds at the current zoom. Zoom
 * changes, loading and rebuilding all go through RebuildLayout, which refills that layout and
 * re-clamps the 1-based current page. Painting, mouse and keyboard handlers turn screen points
 * into layout coordinates by adding the scroll position, then into page or object coordinates by
 * subtracting page bounds and margins and dividing by zoom. The nested TextSearch keeps a page,
 * object and match cursor that DrawPages reads to highlight the current hit.
 */
namespace DockedPreviewTabs
{
    #region Imports

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using FastReport;
    using FastReport.Dock;
    using FastReport.Preview;
    using FastReport.Utils;
    using FastReport.Export.Email;

    #endregion Imports

    /// <summary>
    /// A preview tab that displays prepared report pages.
    /// </summary>
    internal class PreviewTab : DockContent
    {
        #region Fields

        /// <summary>
        /// Owning preview control: supplies the report, colors and zoom, and receives page, zoom
        /// and status-link notifications.
        /// </summary>
        private PreviewControl preview;
        private PreparedPages preparedPages;
        /// <summary>
        /// Page rectangles in scrolled-surface pixels at the current zoom; its Count, not
        /// preparedPages.Count, is what every emptiness check uses.
        /// </summary>
        private PageLayout layout;
        /// <summary>
        /// Current zoom factor, kept within 0.1 to 10 by SetZoom.
        /// </summary>
        private float zoom;
        /// <summary>
        /// 1-based number of the selected page; 0 only until the constructor's first GoToFirstPage.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Mouse position at the previous drag step, used to scroll by the delta while the left
        /// button is held.
        /// </summary>
        private Point lastMousePoint;
        private Cursor handCursor;
        private Cursor handMoveCursor;
        private TextSearch search;
        /// <summary>
        /// Report object under the mouse, tracked by OnMouseMove so that enter/leave, down and up
        /// events go to the same object.
        /// </summary>
        private ReportComponentBase activeObject;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds the tab for an existing PreparedPages instance and shows its first page.
        /// </summary>
        public PreviewTab(PreviewControl preview, PreparedPages preparedPages, string text)
        {
            this.preview = preview;
            this.preparedPages = preparedPages;
            // The layout must exist before SetZoom, because SetZoom ends in RebuildLayout, which
            // fills it.
            layout = new PageLayout();
            handCursor = ResourceLoader.GetCursor(StringDecoder.ia("SABhAG4AZAAuAGMAdQByAA=="));
            handMoveCursor = ResourceLoader.GetCursor(StringDecoder.ia("SABhAG4AZABNAG8AdgBlAC4AYwB1AHIA"));
            // Takes the preview's zoom and builds the layout. GoToFirstPage comes after, so its
            // clamp sees the real page count.
            SetZoom(preview.GetZoom());
            GoToFirstPage();
            // Opaque plus AllPaintingInWmPaint means the control paints no background of its own,
            // so DrawPages has to fill every pixel outside the pages itself.
            SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            DockableAreas = DockAreas.Document;
            Icon = Res.GetIcon(135);
            Text = text;
            Cursor = handCursor;
        }

        #endregion Constructors

        #region Private Methods

        private Report GetReport()
        {
            return preview.Report;
        }

        /// <summary>
        /// Converts AutoScrollPosition, which WinForms reports as negative offsets, into positive
        /// offsets of the viewport within the scrolled surface.
        /// </summary>
        private Point GetScrollPosition()
        {
            Point p = AutoScrollPosition;
            return new Point(-p.X, -AutoScrollPosition.Y);
        }

        /// <summary>
        /// Every programmatic scroll goes through here, so the selected page follows the viewport.
        /// </summary>
        private void SetScrollPosition(Point point)
        {
            AutoScrollPosition = point;
            UpdateCurrentPage();
        }

        private GraphicCache GetGraphicCache()
        {
            return GetReport().GraphicCache;
        }

        /// <summary>
        /// Paints the visible pages and the gap around them. When forPrint is true, only the
        /// background and the current-page selection border are drawn, which is how SetCurrentPage
        /// refreshes the selection mark without redrawing page contents.
        /// </summary>
        private void DrawPages(Graphics g, bool forPrint)
        {
            Brush backBrush = GetGraphicCache().GetBrush(preview.BackColor);

            if (GetPageCount() == 0)
            {
                g.FillRectangle(backBrush, DisplayRectangle);
                return;
            }

            // Only the pages whose rows cross the viewport, from its top edge to its bottom edge,
            // are processed.
            int start = layout.GetFirstVisiblePage(GetScrollPosition().Y);
            int end = layout.GetLastVisiblePage(GetScrollPosition().Y + ClientSize.Height);

            // fill the background outside the visible pages
            Rectangle rect;
            // Removing each visible page rectangle from a copy of the clip means the background
            // fill never paints under a page, which would flicker with an opaque, double-buffered
            // control.
            using (Region clip = g.Clip.Clone())
            {
                for (int i = start; i <= end; i++)
                {
                    rect = layout.GetPageBounds(i);
                    rect.Offset(-GetScrollPosition().X, -GetScrollPosition().Y);
                    clip.Exclude(rect);
                }

                g.FillRegion(backBrush, clip);
            }

            // draw selection and page borders
            rect = layout.GetPageBounds(GetCurrentPage() - 1);
            // The selection frame sits one pixel outside the current page's bounds, drawn with a
            // 2-pixel pen. It is drawn even when that page is scrolled out of view, which is
            // harmless.
            rect.Offset(-GetScrollPosition().X, -GetScrollPosition().Y);
            rect.Inflate(1, 1);

            Pen pen = GetGraphicCache().GetPen(preview.ActivePageBorderColor, 2, System.Drawing.Drawing2D.DashStyle.Solid);
            g.DrawRectangle(pen, rect);

            if (!forPrint)
            {
                for (int i = start; i <= end; i++)
                {
                    rect = layout.GetPageBounds(i);
                    rect.Offset(-GetScrollPosition().X, -GetScrollPosition().Y);

                    ReportPage page = preparedPages.GetCachedPage(i);

                    // Each page draws at its own origin: the transform moves drawing to the page's
                    // on-screen top-left, and the zoom is passed for both axes.
                    g.ResetTransform();
                    g.TranslateTransform(rect.Left, rect.Top);
                    FRPaintEventArgs e = new FRPaintEventArgs(g, GetZoom(), GetZoom(), GetGraphicCache());
                    // search.pageIndex is 1-based while i is 0-based, hence the i + 1 in the
                    // highlight test that follows.
                    page.Draw(e);

                    // draw search result
                    if (search != null && search.isSearching &&
                        search.pageIndex == i + 1)
                        page.DrawSearchHighlight(e, search.objectIndex, search.matchRanges[search.matchIndex]);

                    g.ResetTransform();
                    pen = GetGraphicCache().GetPen(preview.PageBorderColor, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    // Shrinking by one pixel keeps the 1-pixel border inside the page rectangle,
                    // since DrawRectangle covers width + 1 pixels.
                    rect.Width -= 1;
                    rect.Height -= 1;
                    g.DrawRectangle(pen, rect);
                }
            }
        }

        /// <summary>
        /// Clamps pageNumber into 1..page count, so GoToPage(7) with 5 pages selects 5 and
        /// GoToPage(0) selects 1. With no pages, currentPage still ends up 1.
        /// </summary>
        private void SetCurrentPage(int pageNumber, bool scroll)
        {
            if (pageNumber > GetPageCount())
                pageNumber = GetPageCount();

            if (pageNumber < 1)
                pageNumber = 1;

            bool changed = pageNumber != currentPage;
            // Assigned before scrolling so that the UpdateCurrentPage run inside SetScrollPosition
            // compares against the new page and does not switch back to a neighbour.
            currentPage = pageNumber;

            if (GetPageCount() == 0)
                return;

            if (scroll)
            {
                Rectangle rect = layout.GetPageBounds(currentPage - 1);
                // Leaves a 10-pixel gap above the page top, matching ScrollToPageOffset.
                rect.Y -= 10;
                SetScrollPosition(rect.Location);
            }

            if (changed)
            {
                // Only the selection frames change, so this draws directly with forPrint true
                // instead of invalidating the whole tab.
                using (Graphics g = CreateGraphics())
                {
                    DrawPages(g, true);
                }
                UpdatePageNumbers();
            }
        }

        /// <summary>
        /// Derives the current page from the page found at the viewport's top edge. The selection
        /// is left alone when that page shares a row with the already selected one, so a selected
        /// page beside it keeps its mark.
        /// </summary>
        private void UpdateCurrentPage()
        {
            int pageNumber = layout.GetPageAtHeight(GetScrollPosition().Y) + 1;
            if (!layout.AreOnSameRow(pageNumber - 1, GetCurrentPage() - 1))
                SetCurrentPage(pageNumber, false);
        }

        private void UpdatePageNumbers()
        {
            preview.OnPageChanged(currentPage, layout.Count);
        }

        /// <summary>
        /// The find dialog is shown modelessly, so it is disposed here when it closes rather than
        /// by a using block.
        /// </summary>
        private void FindForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            (sender as FindForm).Dispose();
        }

        /// <summary>
        /// Accepts only absolute URIs with an http, https, ftp or mailto scheme, after trimming. A
        /// null value yields false, and so does a relative path.
        /// </summary>
        private static bool IsBrowsableUrl(string value, out Uri uri)
        {
            if (!Uri.TryCreate(value == null ? null : value.Trim(), UriKind.Absolute, out uri))
                return false;

            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps ||
                uri.Scheme == Uri.UriSchemeFtp || uri.Scheme == Uri.UriSchemeMailto;
        }

        #endregion Private Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // The prepared pages are cleared only on explicit disposal, not during finalization.
            base.Dispose(disposing);

            if (disposing)
                preparedPages.Clear();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawPages(e.Graphics, false);
        }

        /// <summary>
        /// Selects the clicked page, starts a drag and forwards the press to the hovered object in
        /// that object's own coordinates.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (GetPageCount() == 0)
                return;

            // click - activate the page
            int index = layout.GetPageAt(GetScrollPosition().X + e.X, GetScrollPosition().Y + e.Y);

            // GetPageAt is given surface coordinates (scroll plus mouse). The page's rectangle is
            // then used to map the point into that page.
            ReportPage page = preparedPages.GetCachedPage(index);
            Rectangle rect = layout.GetPageBounds(index);
            SetCurrentPage(index + 1, false);

            // call the mouse down event of the active object
            Cursor = handMoveCursor;
            // lastMousePoint starts the drag that OnMouseMove continues while the left button is
            // down.
            lastMousePoint = e.Location;
            // The refresh flag is reset before the object's handler runs, so NeedsRefresh
            // afterwards reflects only what this event changed.
            page.SetNeedRefresh(false);
            if (activeObject != null)
            {
                // Example: page bounds at (20, 500), scroll (0, 300), mouse (150, 260) and zoom 2
                // give surface point (150, 560), page-relative (130, 60) and unzoomed (65, 30).
                // The margin, converted from millimetres, and the object's absolute position are
                // then subtracted.
                activeObject.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks,
                    (int)Math.Round((GetScrollPosition().X + e.X - rect.X) / GetZoom() -
                    page.LeftMargin * Units.Millimeters - activeObject.AbsLeft),
                    (int)Math.Round((GetScrollPosition().Y + e.Y - rect.Y) / GetZoom() -
                    page.TopMargin * Units.Millimeters - activeObject.AbsTop), e.Delta));
            }

            // clear text search highlight
            if (search != null && search.isSearching)
            {
                // Any click ends the search highlight; the next FindNext sets it again.
                search.isSearching = false;
                Refresh();
            }

            if (page.NeedsRefresh())
                Refresh();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (GetPageCount() == 0)
                return;

            // Hit-tests the page under the cursor, updates hover state, forwards the move, sets
            // cursor and status link, then drag-scrolls when the left button is held.
            int index = layout.GetPageAt(GetScrollPosition().X + e.X, GetScrollPosition().Y + e.Y);
            ReportPage page = preparedPages.GetCachedPage(index);
            Rectangle rect = layout.GetPageBounds(index);

            // call the mouse move event of a child control
            ReportComponentBase c = page.GetObjectAt(
                new PointF((GetScrollPosition().X + e.X - rect.X) / GetZoom(),
                (GetScrollPosition().Y + e.Y - rect.Y) / GetZoom()));
            // GetObjectAt is given an unzoomed, page-relative point without the margin subtraction
            // used for the event arguments below.
            page.SetNeedRefresh(false);

            // call mouse enter / mouse leave events
            if (c != activeObject)
            {
                // Leave is raised on the old object before enter on the new one. Both are skipped
                // while the pointer stays on the same object.
                if (activeObject != null)
                    activeObject.OnMouseLeave(EventArgs.Empty);

                if (c != null)
                    c.OnMouseEnter(EventArgs.Empty);
            }

            activeObject = c;

            if (activeObject != null)
            {
                activeObject.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks,
                    (int)Math.Round((GetScrollPosition().X + e.X - rect.X) / GetZoom() -
                    page.LeftMargin * Units.Millimeters - activeObject.AbsLeft),
                    (int)Math.Round((GetScrollPosition().Y + e.Y - rect.Y) / GetZoom() -
                    page.TopMargin * Units.Millimeters - activeObject.AbsTop), e.Delta));
            }

            // set cursor and hyperlink
            string link = "";
            // Objects whose cursor is the default show the tab's hand cursor instead. Moving off
            // all objects clears the status link with an empty string.
            Cursor cur = Cursors.Default;
            if (c != null)
            {
                cur = c.Cursor;
                link = c.Hyperlink.Value;
            }
            Cursor = cur == Cursors.Default ? handCursor : cur;
            preview.ShowLinkInStatus(link);

            // process scroll
            if (e.Button == MouseButtons.Left)
            {
                // Dragging moves the content with the mouse: moving the mouse 30 pixels down
                // scrolls the view 30 pixels up.
                SetScrollPosition(new Point(GetScrollPosition().X - (e.X - lastMousePoint.X),
                  GetScrollPosition().Y - (e.Y - lastMousePoint.Y)));
                lastMousePoint = e.Location;
            }

            if (page.NeedsRefresh())
                Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (GetPageCount() == 0)
                return;

            Cursor = handCursor;

            // call the mouse up event of a child control
            int index = layout.GetPageAt(GetScrollPosition().X + e.X, GetScrollPosition().Y + e.Y);
            // Restores the hand cursor, forwards the release, acts on the object's hyperlink,
            // raises its click and then, if the report asked for it, re-prepares.
            ReportPage page = preparedPages.GetCachedPage(index);
            Rectangle rect = layout.GetPageBounds(index);

            page.SetNeedRefresh(false);
            // Resetting the report flag first means a rebuild happens only when something during
            // this release requested one.
            GetReport().SetNeedRefresh(false);
            if (activeObject != null)
            {
                activeObject.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks,
                    (int)Math.Round((GetScrollPosition().X + e.X - rect.X) / GetZoom() -
                    page.LeftMargin * Units.Millimeters - activeObject.AbsLeft),
                    (int)Math.Round((GetScrollPosition().Y + e.Y - rect.Y) / GetZoom() -
                    page.TopMargin * Units.Millimeters - activeObject.AbsTop), e.Delta));

                Hyperlink l = activeObject.Hyperlink;
                switch (l.Kind)
                {
                    case HyperlinkKind.URL:
                        try
                        {
                            Uri uri;
                            // Only browsable schemes are launched, and any failure to start the
                            // process is ignored.
                            if (IsBrowsableUrl(l.Value, out uri))
                                System.Diagnostics.Process.Start(uri.AbsoluteUri);
                        }
                        catch
                        {
                        }
                        break;

                    case HyperlinkKind.PageNumber:
                        // The value is a 1-based page number; out-of-range numbers are clamped by
                        // SetCurrentPage.
                        GoToPage(int.Parse(l.Value));
                        break;

                    case HyperlinkKind.Bookmark:
                        // Bookmark page indexes are 0-based, hence the + 1; the offset is a
                        // vertical position within that page.
                        BookmarkLocation b = preparedPages.GetBookmarks().Find(l.Value);
                        if (b != null)
                            ScrollToPageOffset(b.PageIndex + 1, new PointF(0, b.Offset));
                        break;

                    case HyperlinkKind.DetailReport:
                        // Prepares the linked detail report separately and opens its pages in a
                        // new tab titled with the hyperlink value. The prepared target is cleared
                        // before r is disposed at the end of the using block.
                        using (Report r = l.GetDetailReport(true))
                        {
                            r.Prepare();
                            preview.AddPreviewTab(r.PreparedPages, l.Value);
                            r.SetPreparedTarget(null);
                        }
                        break;

                    case HyperlinkKind.DetailPage:
                        // Prepares only the named page of the current report, with the hyperlink's
                        // parameter applied, into a new PreparedPages, and shows it in a new tab.
                        ReportPage p = GetReport().FindObject(l.DetailPageName) as ReportPage;
                        if (p != null)
                        {
                            l.SetReportParameter(GetReport());
                            PreparedPages gt = new PreparedPages(GetReport());
                            GetReport().SetPreparedTarget(gt);
                            GetReport().PreparePage(p);
                            preview.AddPreviewTab(gt, l.Value);
                        }
                        break;
                }

                activeObject.OnClick(EventArgs.Empty);
            }

            // refresh display
            if (page.NeedsRefresh())
                Refresh();

            // reload preview
            if (GetReport().NeedsRefresh())
            {
                // Progress display is switched off only for this rebuild, and the user's setting
                // is restored afterwards.
                bool saved = Config.ReportSettings.ShowProgress;
                Config.ReportSettings.ShowProgress = false;
                RebuildPages();
                Config.ReportSettings.ShowProgress = saved;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (GetPageCount() == 0)
                return;

            // With Ctrl held, each wheel event changes zoom by 0.25 in the wheel's direction,
            // whatever the delta size. Without Ctrl, the control scrolls itself and only the
            // current page is re-derived.
            if ((ModifierKeys & Keys.Control) != 0)
            {
                SetZoom(GetZoom() + Math.Sign(e.Delta) * 0.25f);
            }
            else
                UpdateCurrentPage();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (GetPageCount() == 0)
                return;

            // Unmodified keys scroll by the scrollbars' small or large change, jump to the ends,
            // or zoom. With Ctrl, F opens the find dialog and P prints the current page.
            if ((e.KeyData & Keys.Control) == 0)
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        SetScrollPosition(new Point(GetScrollPosition().X, GetScrollPosition().Y - VerticalScroll.SmallChange));
                        break;

                    case Keys.Down:
                        SetScrollPosition(new Point(GetScrollPosition().X, GetScrollPosition().Y + VerticalScroll.SmallChange));
                        break;

                    case Keys.Left:
                        SetScrollPosition(new Point(GetScrollPosition().X - HorizontalScroll.SmallChange, GetScrollPosition().Y));
                        break;

                    case Keys.Right:
                        SetScrollPosition(new Point(GetScrollPosition().X + HorizontalScroll.SmallChange, GetScrollPosition().Y));
                        break;

                    case Keys.PageUp:
                        SetScrollPosition(new Point(GetScrollPosition().X, GetScrollPosition().Y - VerticalScroll.LargeChange));
                        break;

                    case Keys.PageDown:
                        SetScrollPosition(new Point(GetScrollPosition().X, GetScrollPosition().Y + VerticalScroll.LargeChange));
                        break;

                    case Keys.Home:
                        GoToFirstPage();
                        break;

                    case Keys.End:
                        GoToLastPage();
                        break;

                    case Keys.Add:
                        ZoomIn();
                        break;

                    case Keys.Subtract:
                        ZoomOut();
                        break;
                }
            else
                switch (e.KeyCode)
                {
                    case Keys.F:
                        ShowFindForm();
                        break;

                    case Keys.P:
                        CanPrintPage();
                        break;
                }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Marks arrow keys as input keys so they reach OnKeyDown instead of moving focus.
            return (keyData & Keys.Up) != 0 || (keyData & Keys.Down) != 0 ||
                (keyData & Keys.Left) != 0 || (keyData & Keys.Right) != 0;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);

            if (GetPageCount() == 0)
                return;

            // Horizontal scrolling cannot change which row is at the top, so only vertical
            // scrolling re-derives the current page.
            if (se.ScrollOrientation == ScrollOrientation.VerticalScroll)
                UpdateCurrentPage();
        }

        #endregion Protected Methods

        #region Public Methods

        public PreparedPages GetPreparedPages()
        {
            return preparedPages;
        }

        public int GetCurrentPage()
        {
            return currentPage;
        }

        public void GoToPage(int n)
        {
            SetCurrentPage(n, true);
        }

        public int GetPageCount()
        {
            return layout.Count;
        }

        public float GetZoom()
        {
            return zoom;
        }

        /// <summary>
        /// Clamps to 0.1..10. A step from the 0.1 floor up by 0.25 would give 0.35, so it snaps to
        /// 0.25 to stay on the quarter steps; stepping down from 0.25 gives 0, which clamps to 0.1.
        /// </summary>
        public void SetZoom(float val)
        {
            if (val < 0.1f)
                val = 0.1f;
            if (val > 10)
                val = 10;
            if (Math.Abs(zoom - 0.1f) < 0.001 && Math.Abs(val - 0.35f) < 0.001)
                val = 0.25f;

            zoom = val;

            // Pending window messages are processed before the preview is told about the new zoom
            // and the layout is rebuilt.
            Application.DoEvents();
            preview.OnZoomChanged(val);

            RebuildLayout();
        }

        /// <summary>
        /// Recomputes every page rectangle at the current zoom. It then sizes the scroll area, sets
        /// scroll steps and re-clamps the current page, which matters after pages were added or
        /// removed.
        /// </summary>
        public void RebuildLayout()
        {
            layout.Clear();
            for (int i = 0; i < preparedPages.Count; i++)
            {
                SizeF size = preparedPages.GetPageSize(i);
                layout.AddPage(size, GetZoom());
            }

            // Arranges pages into the client width minus a vertical scrollbar's width, so the
            // layout still fits once that scrollbar appears.
            layout.Arrange(ClientSize.Width - SystemInformation.VerticalScrollBarWidth);
            UpdatePageNumbers();

            AutoScrollMinSize = layout.GetLayoutSize();
            // Small steps are a fifth of a page step, for example 100 pixels when LargeChange is
            // 500.
            VerticalScroll.SmallChange = VerticalScroll.LargeChange / 5;
            HorizontalScroll.SmallChange = HorizontalScroll.LargeChange / 5;
            SetCurrentPage(GetCurrentPage(), false);
            Refresh();
        }

        /// <summary>
        /// Scrolls so that a point given in unzoomed page units, measured from the printable area's
        /// top-left inside the margins, sits 10 pixels below the viewport top. For example, page
        /// top 1000, top margin term 40, point.Y 60 and zoom 2 scroll to 1000 + 200 - 10 = 1190.
        /// </summary>
        public void ScrollToPageOffset(int pageNumber, PointF point)
        {
            if (GetPageCount() == 0)
                return;

            RectangleF rect = layout.GetPageBounds(pageNumber - 1);
            ReportPage page = preparedPages.GetCachedPage(pageNumber - 1);

            SetScrollPosition(
                new Point(
                    (int)Math.Round(rect.Left +
                    (page.LeftMargin * Units.Millimeters + point.X) * GetZoom()),
                    (int)Math.Round(rect.Top +
                    (page.TopMargin * Units.Millimeters + point.Y) * GetZoom()) - 10));

            // Called after scrolling so the requested page stays selected even if
            // UpdateCurrentPage picked a different one.
            SetCurrentPage(pageNumber, false);
        }

        public bool CanPrintPage()
        {
            if (GetPageCount() == 0)
                return false;

            // Prints only the current page and returns PrintPage's result; false when there are no
            // pages.
            return preparedPages.PrintPage(GetCurrentPage());
        }

        public void ShowSaveDialog()
        {
            if (GetPageCount() == 0)
                return;

            using (SaveFileDialog ofd = new SaveFileDialog())
            {
                ofd.Filter = Res.Get(StringDecoder.ia("c2Vsb25TABhAG4AZAAuAGMAcwB8AFIAZQBwbwBy"));
                ofd.DefaultExt = StringDecoder.ia("KgAuAGYAcAB4AA==");

                if (ofd.ShowDialog() == DialogResult.OK)
                    SaveToFile(ofd.FileName);
            }
        }

        public void SaveToFile(string fileName)
        {
            if (GetPageCount() == 0)
                return;

            // Saving is a no-op when the layout is empty, so nothing is written.
            preparedPages.Save(fileName);
        }

        public void SaveToStream(System.IO.Stream stream)
        {
            if (GetPageCount() == 0)
                return;

            preparedPages.Save(stream);
        }

        public void ShowOpenDialog()
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = Res.Get(StringDecoder.ia("c2Vsb25TABhAG4AZAAuAGMAcwB8AFIAZQBwbwBy"));

                if (ofd.ShowDialog() == DialogResult.OK)
                    LoadFromFile(ofd.FileName);
            }
        }

        public void LoadFromFile(string file_name)
        {
            using (System.IO.FileStream f = new System.IO.FileStream(file_name,
              System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                LoadFromStream(f);
            }
        }

        /// <summary>
        /// The stream replaces what the tab shows; the layout is rebuilt and the view returns to
        /// page 1.
        /// </summary>
        public void LoadFromStream(System.IO.Stream stream)
        {
            preparedPages.Load(stream);
            RebuildLayout();
            GoToFirstPage();
        }

        public void SendByEmail()
        {
            EmailExport exp = new EmailExport();
            exp.Account = Config.EmailSettings;
            if (exp.ShowDialog() == DialogResult.OK)
            {
                // Pending messages are processed after the dialog closes and before the send runs.
                Application.DoEvents();
                exp.SendEmail(GetReport());
            }
        }

        public void GoToFirstPage()
        {
            GoToPage(1);
        }

        public void GoToPreviousPage()
        {
            // No bounds checks are needed here or in GoToNextPage, since SetCurrentPage clamps, so
            // pressing previous on page 1 stays on page 1.
            GoToPage(GetCurrentPage() - 1);
        }

        public void GoToNextPage()
        {
            GoToPage(GetCurrentPage() + 1);
        }

        public void GoToLastPage()
        {
            GoToPage(layout.Count);
        }

        public void ZoomIn()
        {
            if (GetPageCount() == 0)
                return;

            SetZoom(GetZoom() + 0.25f);
        }

        public void ZoomOut()
        {
            if (GetPageCount() == 0)
                return;

            SetZoom(GetZoom() - 0.25f);
        }

        /// <summary>
        /// Fits the whole current page, using the side with the larger page-to-client ratio and a
        /// 20-pixel allowance. Example: page 800 x 1100, client 1000 x 600: ratios 0.8 and 1.83, so
        /// zoom = 580 / 1100 ≈ 0.53.
        /// </summary>
        public void ZoomToFitPage()
        {
            if (GetPageCount() == 0)
                return;

            SizeF size = preparedPages.GetPageSize(GetCurrentPage() - 1);

            if (size.Width / ClientSize.Width > size.Height / ClientSize.Height)
                SetZoom((ClientSize.Width - 20) / size.Width);
            else
                SetZoom((ClientSize.Height - 20) / size.Height);
        }

        public void ZoomToFitWidth()
        {
            if (GetPageCount() == 0)
                return;

            // Fits only the width with the same 20-pixel allowance, so a tall page may still need
            // vertical scrolling.
            SizeF size = preparedPages.GetPageSize(GetCurrentPage() - 1);
            SetZoom((ClientSize.Width - 20) / size.Width);
        }

        public void ShowFindForm()
        {
            if (GetPageCount() == 0)
                return;

            FindForm dlg = new FindForm();
            dlg.SetPreviewTab(this);
            dlg.FormClosed += FindForm_FormClosed;
            dlg.Show();
        }

        /// <summary>
        /// Each search replaces the previous context and starts at the current page. The return
        /// value says whether a first match was found and shown.
        /// </summary>
        public bool StartSearch(string text, bool matchCase, bool wholeWords)
        {
            if (GetPageCount() == 0)
                return false;

            search = new TextSearch(this);
            return search.Start(text, matchCase, wholeWords);
        }

        public bool HasSearchResult()
        {
            if (GetPageCount() == 0)
                return false;

            // Advances to the next match rather than only testing, so each call moves the
            // highlight.
            return search != null && search.FindNext();
        }

        /// <summary>
        /// Moves every object of the current prepared page onto one overlay band and lets the user
        /// edit that page in a modal designer. If the designer returns true, the edited page
        /// replaces the prepared one; the temporary report is disposed afterwards.
        /// </summary>
        public void ConvertToOverlay()
        {
            if (GetPageCount() == 0)
                return;

            using (Report r = new Report())
            {
                ReportPage p = preparedPages.GetPage(GetCurrentPage() - 1);

                // overlay
                OverlayBand overlay = new OverlayBand();
                overlay.Name = StringDecoder.ia("TwB2AGUAcgBsAGEAeQA=");
                // The overlay covers the printable area: paper size minus margins, converted from
                // millimetres.
                overlay.Width = (p.PaperWidth - p.LeftMargin - p.RightMargin) * Units.Millimeters;
                overlay.Height = (p.PaperHeight - p.TopMargin - p.BottomMargin) * Units.Millimeters;

                ObjectCollection objs = p.AllObjects;
                foreach (Base c in objs)
                {
                    // Bands that have their own border or fill are turned into text objects with
                    // cloned border and fill, so their look survives when the bands are cleared.
                    if (c is BandBase)
                    {
                        BandBase band = c as BandBase;
                        if (band.HasBorder() || band.HasFill())
                        {
                            TextObject textBand = new TextObject();
                            textBand.Bounds = band.Bounds;
                            textBand.Border = band.Border.Clone();
                            textBand.Fill = band.Fill.Clone();
                            overlay.Objects.Add(textBand);
                        }

                        for (int i = 0; i < band.Objects.Count; i++)
                        {
                            ReportComponentBase obj = band.Objects[i];
                            if (!(obj is BandBase))
                            {
                                // Anchoring and docking are dropped and the absolute position
                                // becomes the object's own position, since its new parent is the
                                // overlay rather than the band.
                                obj.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                                obj.Dock = DockStyle.None;
                                obj.Left = obj.AbsLeft;
                                obj.Top = obj.AbsTop;
                                overlay.Objects.Add(obj);
                                // Stepping i back keeps the loop on the same index, so it only
                                // advances if adding the object to the overlay took it out of
                                // band.Objects.
                                i--;
                            }
                        }
                    }
                }

                // The page is cleared, given the overlay and attached unprepared to the temporary
                // report, which makes it editable in the designer.
                p.Clear();
                p.Overlay = overlay;
                r.Pages.Add(p);
                p.SetReport(r);
                p.SetPrepared(false);

                if (r.DesignModal())
                {
                    p = r.Pages[0] as ReportPage;
                    preparedPages.ModifyPage(GetCurrentPage() - 1, p);
                    Refresh();
                }
            }
        }

        public void EditWatermark()
        {
            if (GetPageCount() == 0)
                return;

            ReportPage page = preparedPages.GetPage(GetCurrentPage() - 1);
            using (WatermarkForm dlg = new WatermarkForm())
            {
                dlg.SetWatermark(page.Watermark);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // A watermark that applies to all pages goes to every prepared page; otherwise
                    // only the current page is changed and written back.
                    if (dlg.AppliesToAllPages())
                        preparedPages.ApplyWatermarkToAll(dlg.GetWatermark());
                    else
                    {
                        page.Watermark = dlg.GetWatermark();
                        preparedPages.ModifyPage(GetCurrentPage() - 1, page);
                    }
                    Refresh();
                }
            }
        }

        public void RebuildPages()
        {
            layout.Clear();
            preparedPages.ClearPageViews();
            GetReport().PrepareAgain();
            RebuildLayout();
        }

        public void EditPageSettings()
        {
            if (GetPageCount() == 0)
                return;

            using (PageSetupForm dlg = new PageSetupForm())
            {
                ReportPage page = preparedPages.GetPage(GetCurrentPage() - 1);
                dlg.SetPage(page);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Refresh();
                    // Settings that apply to the report are copied onto the page's design-time
                    // original and the whole report is prepared again. Otherwise only this
                    // prepared page is updated and re-laid out.
                    if (dlg.AppliesToReport())
                    {
                        ReportPage p = page.OriginalComponent as ReportPage;
                        p.Landscape = page.Landscape;
                        p.PaperWidth = page.PaperWidth;
                        p.PaperHeight = page.PaperHeight;
                        p.LeftMargin = page.LeftMargin;
                        p.TopMargin = page.TopMargin;
                        p.RightMargin = page.RightMargin;
                        p.BottomMargin = page.BottomMargin;
                        RebuildPages();
                    }
                    else
                    {
                        preparedPages.ModifyPage(GetCurrentPage() - 1, page);
                        RebuildLayout();
                    }
                }
            }
        }

        #endregion Public Methods

        /// <summary>
        /// A search context object.
        /// </summary>
        private class TextSearch
        {
            /// <summary>
            /// Holds one search: text and options, plus a cursor of 1-based pageIndex, objectIndex
            /// within that page's AllObjects, and matchIndex within the object's match ranges.
            /// </summary>
            private PreviewTab tab;
            private string text;
            private bool matchCase;
            private bool wholeWords;
            public int pageIndex;
            public int objectIndex;
            public int matchIndex;
            public CharacterRange[] matchRanges;
            public bool isSearching;

            public TextSearch(PreviewTab tab)
            {
                this.tab = tab;
            }

            public bool Start(string text, bool matchCase, bool wholeWords)
            {
                this.text = text;
                this.matchCase = matchCase;
                this.wholeWords = wholeWords;
                pageIndex = tab.GetCurrentPage();
                // -1 so that the first FindNext increments to match 0.
                matchIndex = -1;
                return FindNext();
            }

            /// <summary>
            /// Resumes from the cursor and returns at the next match, after scrolling to its
            /// object. Each call re-runs SearchText on the current object; for an object with two
            /// matches, calls return matches 0 and 1, and the third moves on to the next object.
            /// </summary>
            public bool FindNext()
            {
                isSearching = true;

                while (pageIndex <= tab.GetPageCount())
                {
                    ReportPage page = tab.GetPreparedPages().GetPage(pageIndex - 1);
                    ObjectCollection all = page.AllObjects;

                    while (objectIndex < all.Count)
                    {
                        ISearchable obj = all[objectIndex] as ISearchable;
                        if (obj != null)
                        {
                            matchRanges = obj.SearchText(text, matchCase, wholeWords);
                            if (matchRanges != null)
                            {
                                matchIndex++;
                                if (matchIndex < matchRanges.Length)
                                {
                                    tab.ScrollToPageOffset(pageIndex, (obj as ComponentBase).AbsBounds.Location);
                                    tab.Refresh();
                                    return true;
                                }
                            }
                        }

                        // Both after the last match of an object and when an object has none, the
                        // match cursor resets and the next object is tried.
                        matchIndex = -1;
                        objectIndex++;
                    }

                    objectIndex = 0;
                    pageIndex++;
                }

                // After the last page the cursor wraps to page 1, so a later search starts from
                // the beginning, and the highlight is switched off.
                pageIndex = 1;
                isSearching = false;
                return false;
            }
        }
    }
}

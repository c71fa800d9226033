/*
 * Shows one set of prepared report pages as a tab in a tab control, with navigation, zoom, save
 * and load, email, watermark, page setup and overlay commands. The tab owns a PreviewView that
 * draws the pages, and it holds the PreviewControl and the PreparedPages passed to its
 * constructor. Most commands are forwarded to the view or applied to preparedPages at the current
 * page. Most commands return early, doing nothing or returning false, while IsLoading() reports
 * true. Page numbers are 1-based, so page edits index preparedPages with GetPageNumber() - 1.
 */
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Preview;
using FastReport.Utils;
using FastReport.Export.Email;
using DevComponents.DotNetBar;

namespace ReportPreviewTabs
{
    /// <summary>
    /// Tab item whose attached control is its own PreviewView, so selecting the tab shows that
    /// view.
    /// </summary>
    class PreviewTab : DevComponents.DotNetBar.TabItem
    {
        /// <summary>
        /// Created in the constructor and never replaced; every Get/Set forwarder below depends on
        /// it.
        /// </summary>
        private PreviewView view;
        private FastReport.Preview.PreviewControl preview;
        /// <summary>
        /// Page store that navigation, saving, loading and page edits all read or change; it is
        /// cleared when the tab is disposed.
        /// </summary>
        private FastReport.Preview.PreparedPages preparedPages;
        /// <summary>
        /// Stored and returned only; nothing in this class reads it.
        /// </summary>
        private bool locked;
        private UIStyle uiStyle;

        /// <summary>
        /// The report comes from the PreviewControl, not from preparedPages; SendByEmail uses it.
        /// </summary>
        public FastReport.Report GetReport()
        {
            return preview.Report;
        }

        /// <summary>
        /// The context is kept by the view; RunScript replaces it before each run.
        /// </summary>
        public ScriptContext GetScriptContext()
        {
            return GetView().IQw5XBn1W();
        }

        public void SetScriptContext(ScriptContext context)
        {
            GetView().qvBpSaf43(context);
        }

        private PreviewView GetView()
        {
            return view;
        }

        public FastReport.Preview.PreviewControl GetPreviewControl()
        {
            return preview;
        }

        public FastReport.Preview.PreparedPages GetPreparedPages()
        {
            return preparedPages;
        }

        public int GetPageNumber()
        {
            return GetView().d2CW0EgeB();
        }

        public void SetPageNumber(int pageNumber)
        {
            GetView().FMEIZaltP(pageNumber);
        }

        public int GetPageCount()
        {
            return GetView().vd();
        }

        public float GetZoom()
        {
            return GetView().l65l4IHoM();
        }

        public void SetZoom(float zoom)
        {
            GetView().GrMGYC9g0(zoom);
        }

        public bool IsLoading()
        {
            return GetView().vf();
        }

        public bool GetLocked()
        {
            return locked;
        }

        public void SetLocked(bool value)
        {
            locked = value;
        }

        public UIStyle GetUIStyle()
        {
            return uiStyle;
        }

        /// <summary>
        /// Keeps the style and passes it to the view in two forms: a DotNetBar color scheme style
        /// and an Office 2007 color table.
        /// </summary>
        public void SetUIStyle(UIStyle style)
        {
            uiStyle = style;
            GetView().ColorSchemeStyle = UIStyleUtils.GetDotNetBarStyle(style);
            GetView().Office2007ColorTable = UIStyleUtils.GetOffice2007ColorScheme(style);
        }

        /// <summary>
        /// The properties dialog is shown modeless, so it is disposed here when it closes rather
        /// than by a using block.
        /// </summary>
        private void OnPropertiesDialogClosed(object sender, FormClosedEventArgs e)
        {
            (sender as PropertiesDialog).Dispose();
        }

        /// <summary>
        /// When disposing, the base item is disposed first and then preparedPages is cleared;
        /// anyone else holding the same PreparedPages sees it empty afterward.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                preparedPages.Clear();
            }
        }

        public void ReloadView()
        {
            GetView().TvsmqSlB4();
        }

        public void ScrollTo(int pageNo, PointF position)
        {
            GetView().qBoYRtXVL(pageNo, position);
        }

        public void RedrawView()
        {
            GetView().dr6eg5aok();
        }

        /// <summary>
        /// The view goes into the control's Controls and the tab into its Tabs; the tab's
        /// AttachedControl already points at the view.
        /// </summary>
        public void AddToTabControl(DevComponents.DotNetBar.TabControl tabControl)
        {
            tabControl.Controls.Add(GetView());
            tabControl.Tabs.Add(this);
        }

        public void FocusView()
        {
            GetView().Focus();
        }

        public void RefreshView()
        {
            GetView().Refresh();
        }

        public void RebuildPages()
        {
            GetView().Mlb8ESoq0();
        }

        /// <summary>
        /// Returns false while loading; otherwise passes the 1-based current page number to
        /// preparedPages.
        /// </summary>
        public bool ExportCurrentPage()
        {
            if (IsLoading())
                return false;

            return preparedPages.XVx6Teaca(GetPageNumber());
        }

        /// <summary>
        /// Returns before any dialog is shown while loading; the file is written only when the user
        /// confirms.
        /// </summary>
        public void SaveWithDialog()
        {
            if (IsLoading())
                return;

            using (SaveFileDialog d = new SaveFileDialog())
            {
                d.Filter = Res.Get(StringHelper.ii(""));
                d.DefaultExt = StringHelper.ii("KgAuAGYAcAB4AA==");
                if (d.ShowDialog() == DialogResult.OK)
                {
                    SaveToFile(d.FileName);
                }
            }
        }

        /// <summary>
        /// Skipped silently while loading; the caller gets no sign that nothing was written.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            if (IsLoading())
                return;

            preparedPages.Save(fileName);
        }

        public void SaveToStream(System.IO.Stream stream)
        {
            if (IsLoading())
                return;

            preparedPages.Save(stream);
        }

        /// <summary>
        /// Unlike saving, loading does not check IsLoading().
        /// </summary>
        public void LoadWithDialog()
        {
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.Filter = Res.Get(StringHelper.ii(""));
                if (d.ShowDialog() == DialogResult.OK)
                {
                    LoadFromFile(d.FileName);
                }
            }
        }

        public void LoadFromFile(string fileName)
        {
            // FileMode.Open requires an existing file and throws otherwise; the stream is closed
            // once loading finishes.
            using (System.IO.FileStream s = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                LoadFromStream(s);
            }
        }

        /// <summary>
        /// The view is reloaded after the pages change so it reflects the new pages, then it moves
        /// to page 1.
        /// </summary>
        public void LoadFromStream(System.IO.Stream stream)
        {
            preparedPages.Load(stream);
            ReloadView();
            GoToFirstPage();
        }

        /// <summary>
        /// The account comes from the global Config and the address, CC, subject and body from the
        /// report's email settings. The user can edit these in the dialog before sending.
        /// </summary>
        public void SendByEmail()
        {
            EmailExport email = new EmailExport(GetReport());
            email.Account = Config.EmailSettings;
            email.Address = GetReport().EmailSettings.Hfkm5Wa64();
            email.CC = GetReport().EmailSettings.YfqY3hiVw();
            email.Subject = GetReport().EmailSettings.Subject;
            email.MessageBody = GetReport().EmailSettings.Message;

            if (email.ShowDialog() == DialogResult.OK)
            {
                // Handles pending window messages, such as repainting under the closed dialog,
                // before the blocking send.
                Application.DoEvents();
                email.SendEmail(GetReport());
            }
        }

        public void GoToFirstPage()
        {
            SetPageNumber(1);
        }

        /// <summary>
        /// No range check here: on page 1 this requests page 0, so any clamping is left to the
        /// view's setter.
        /// </summary>
        public void GoToPreviousPage()
        {
            SetPageNumber(GetPageNumber() - 1);
        }

        public void GoToNextPage()
        {
            SetPageNumber(GetPageNumber() + 1);
        }

        public void GoToLastPage()
        {
            SetPageNumber(GetPageCount());
        }

        /// <summary>
        /// Steps by 0.25, e.g. 1.0 becomes 1.25; there is no upper limit here, and ZoomOut likewise
        /// has no lower limit.
        /// </summary>
        public void ZoomIn()
        {
            if (IsLoading())
                return;

            SetZoom(GetZoom() + 0.25f);
        }

        public void ZoomOut()
        {
            if (IsLoading())
                return;

            SetZoom(GetZoom() - 0.25f);
        }

        /// <summary>
        /// Chooses the tighter of the two fits. For a 210 x 297 page in an 800 x 600 client,
        /// 210/800 = 0.26 is less than 297/600 = 0.495, so height limits it and zoom = (600 - 20) /
        /// 297 ≈ 1.95. The 20 keeps a margin around the page.
        /// </summary>
        public void FitToPage()
        {
            if (IsLoading())
                return;

            SizeF pa = preparedPages.GetPageSize(GetPageNumber() - 1);
            if (pa.Width / GetView().ClientSize.Width > pa.Height / GetView().ClientSize.Height)
            {
                SetZoom((GetView().ClientSize.Width - 20) / pa.Width);
            }
            else
            {
                SetZoom((GetView().ClientSize.Height - 20) / pa.Height);
            }
        }

        /// <summary>
        /// Also leaves room for a vertical scroll bar; with an 800 client width and a 17 scroll
        /// bar, zoom = 763 / page width.
        /// </summary>
        public void FitToWidth()
        {
            if (IsLoading())
                return;

            SizeF pa = preparedPages.GetPageSize(GetPageNumber() - 1);
            SetZoom((GetView().ClientSize.Width - 20 - SystemInformation.VerticalScrollBarWidth) / pa.Width);
        }

        public void ShowPropertiesDialog()
        {
            if (IsLoading())
                return;

            // Owned by the form that holds the preview control and shown modeless;
            // OnPropertiesDialogClosed disposes it.
            PropertiesDialog dialog = new PropertiesDialog();
            dialog.Owner = preview.FindForm();
            dialog.azt(this);
            dialog.FormClosed += OnPropertiesDialogClosed;
            dialog.Show();
        }

        /// <summary>
        /// Returns false while loading; each run creates a fresh ScriptContext bound to this tab
        /// and replaces the previous one.
        /// </summary>
        public bool RunScript(string script, bool first, bool last)
        {
            if (IsLoading())
                return false;

            SetScriptContext(new ScriptContext(this));
            return GetScriptContext().UuI1UV0Xg(script, first, last);
        }

        public bool HasScript()
        {
            if (IsLoading())
                return false;

            // The null check comes first so qf() is never called on a missing context.
            return (GetScriptContext() != null) && GetScriptContext().qf();
        }

        /// <summary>
        /// Moves every object of the current page into one OverlayBand, runs the page through a
        /// temporary report, and stores the result back in preparedPages.
        /// </summary>
        public void ApplyOverlay()
        {
            if (IsLoading())
                return;

            using (FastReport.Report r = new Report())
            {
                ReportPage p = preparedPages.GetPage(GetPageNumber() - 1);
                OverlayBand b = new OverlayBand();
                b.Name = StringHelper.ii("TwB2AGUAcgBsAGEAeQA=");
                // The band spans the printable area; a 210 paper width with margins of 10 and 10
                // gives 190 millimetres, converted with Units.Millimeters.
                b.Width = (p.PaperWidth - p.LeftMargin - p.RightMargin) * Units.Millimeters;
                b.Height = (p.PaperHeight - p.TopMargin - p.BottomMargin) * Units.Millimeters;

                ObjectCollection objects = p.AllObjects;
                foreach (Base c in objects)
                {
                    if (c is BandBase)
                    {
                        BandBase band = c as BandBase;
                        // For bands that pass either check, a TextObject with the band's bounds
                        // and cloned border and fill stands in for the band itself.
                        if (band.L8ZmBcQ1Q() || band.NFfYocWeU())
                        {
                            TextObject bandObject = new TextObject();
                            bandObject.Bounds = band.Bounds;
                            bandObject.Border = band.Border.Clone();
                            bandObject.Fill = band.Fill.Clone();

                            b.Objects.Add(bandObject);
                        }

                        for (int j = 0; j < band.Objects.Count; j++)
                        {
                            ReportComponentBase obj = band.Objects[j];
                            if (!(obj is BandBase))
                            {
                                // Anchor and dock are reset so the absolute Left and Top set next
                                // stay as given inside the overlay band.
                                obj.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                                obj.Dock = DockStyle.None;
                                obj.Left = obj.AbsLeft;
                                obj.Top = obj.AbsTop;
                                b.Objects.Add(obj);

                                // Adding obj to b.Objects takes it out of band.Objects, so the
                                // next object shifts into index j; without this step it would be
                                // skipped.
                                j--;
                            }
                        }
                    }
                }
                // The page is cleared and gets only the overlay. It then runs in the temporary
                // report r, and it replaces the current prepared page only if r.RLov7hOYf() is
                // true.
                p.Clear();
                p.Overlay = b;
                r.Pages.Add(p);
                p.SetReport(r);
                p.M2oSctc2x(false);
                if (r.RLov7hOYf())
                {
                    p = r.Pages[0] as ReportPage;
                    preparedPages.ModifyPage(GetPageNumber() - 1, p);
                    RefreshView();
                }
            }
        }

        /// <summary>
        /// The dialog starts from the current page's watermark. On OK, when f.NiOsuHgBT() is true
        /// the result goes to preparedPages.CRiaPd49L; otherwise it is set on the current page and
        /// written back with ModifyPage.
        /// </summary>
        public void EditWatermark()
        {
            if (IsLoading())
                return;

            ReportPage p = preparedPages.GetPage(GetPageNumber() - 1);
            using (WatermarkDialog f = new WatermarkDialog())
            {
                f.jonq3MiJt(p.Watermark);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (f.NiOsuHgBT())
                    {
                        preparedPages.CRiaPd49L(f.FJ7OBDZji());
                    }
                    else
                    {
                        p.Watermark = f.FJ7OBDZji();
                        preparedPages.ModifyPage(GetPageNumber() - 1, p);
                    }

                    RefreshView();
                }
            }
        }

        /// <summary>
        /// RefreshView runs before either branch. When f.aza() is true, orientation, paper size and
        /// margins are copied to the page two OriginalComponent levels up and the view is redrawn.
        /// If that page is not a ReportPage, the method returns with nothing copied. Otherwise only
        /// the current prepared page is replaced and the view is reloaded.
        /// </summary>
        public void EditPageSetup()
        {
            if (IsLoading())
                return;

            using (PageSetupDialog f = new PageSetupDialog())
            {
                ReportPage p = preparedPages.GetPage(GetPageNumber() - 1);
                f.eVuROkrq3(p);

                if (f.ShowDialog() == DialogResult.OK)
                {
                    RefreshView();

                    if (f.aza())
                    {
                        ReportPage p2 = p.OriginalComponent.OriginalComponent as ReportPage;
                        if (p2 == null)
                            return;

                        p2.Landscape = p.Landscape;
                        p2.PaperWidth = p.PaperWidth;
                        p2.PaperHeight = p.PaperHeight;
                        p2.LeftMargin = p.LeftMargin;
                        p2.TopMargin = p.TopMargin;
                        p2.RightMargin = p.RightMargin;
                        p2.BottomMargin = p.BottomMargin;

                        RedrawView();
                    }
                    else
                    {
                        preparedPages.ModifyPage(GetPageNumber() - 1, p);
                        ReloadView();
                    }
                }
            }
        }

        /// <summary>
        /// The fields are set before the view is built, because PreviewView receives this tab. The
        /// view must exist before SetZoom, SetUIStyle and GoToFirstPage, which all go through
        /// GetView(). Zoom and UI style are taken from the preview control.
        /// </summary>
        public PreviewTab(FastReport.Preview.PreviewControl preview, FastReport.Preview.PreparedPages preparedPages, string text)
        {
            this.preview = preview;
            this.preparedPages = preparedPages;
            this.view = new PreviewView(this);
            this.view.Dock = DockStyle.Fill;
            this.AttachedControl = this.view;
            this.Text = text;
            this.SetZoom(preview.Zoom);
            this.SetUIStyle(preview.UIStyle);
            this.GoToFirstPage();
        }
    }
}

// Stand-in for the missing report designer: the pieces the document tab (ReportPagesDesigner)
// is built on: its panel, the page designers (a page view that draws bands and objects and selects
// them on click, and the script editor), the undo history and the script editor host.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Designer;
using FastReport.Utils;

namespace ReportDesigner.ScriptPages
{
    /// <summary>The panel a document of the designer lives on.</summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class DesignerPanelBase : Panel
    {
        /// <summary>The workspace: the control the document's parts go on.</summary>
        protected Control GetWorkspace() => this;
    }

    /// <summary>Designs one kind of page; the document shows one for the active page.</summary>
    public abstract class PageDesigner : UserControl, IDesignerPlugin
    {
        protected PageDesigner(Designer designer) { Designer = designer; }

        public Designer Designer { get; }

        public PageBase Page { get; set; }

        /// <summary>Fills the designer's object list from the page; with resetSelection, the page becomes the selection.</summary>
        public virtual void FillObjects(bool resetSelection)
        {
            Designer.Objects.Clear();
            if (Page != null)
            {
                Designer.Objects.Add(Page);
                Designer.Objects.AddRange(Page.AllObjects);
            }
            if (resetSelection || Designer.SelectedObjects.Any(o => !Designer.Objects.Contains(o)))
            {
                Designer.SelectedObjects.Clear();
                if (Page != null)
                    Designer.SelectedObjects.Add(Page);
            }
            Invalidate();
        }

        public virtual void CancelPaste() { }
        public virtual void PageActivated() => Invalidate();
        public virtual void PageDeactivated() { }
        public virtual void SelectionChanged() => Invalidate();
        public virtual void UpdateContent() => Invalidate();
        public virtual void Lock() { }
        public virtual void Unlock() { }
        public virtual void Localize() { }
        public virtual void UpdateUIStyle() => BackColor = FastReport.Utils.UIStyleUtils.GetControlColor(Designer.UIStyle);
        public virtual void SaveState() { }
        public virtual void RestoreState() { }
    }

    /// <summary>Shows a report page on paper: its bands one under another, each with its objects; a click selects.</summary>
    public partial class ReportPageDesigner : PageDesigner
    {
        private const int CaptionHeight = 16;
        private readonly Dictionary<Base, RectangleF> places = new Dictionary<Base, RectangleF>();

        public ReportPageDesigner(Designer designer) : base(designer)
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        private static int Rank(BandBase band) =>
            band is ReportTitleBand ? 0 : band is PageHeaderBand ? 1 : band is DataBand ? 2 : band is ReportSummaryBand ? 3 : 4;

        /// <summary>Where each band and object of the page stands, in page pixels.</summary>
        private void Layout(ReportPage page)
        {
            places.Clear();
            float left = page.LeftMargin * Units.Millimeters, y = page.TopMargin * Units.Millimeters;
            float width = (page.PaperWidth - page.LeftMargin - page.RightMargin) * Units.Millimeters;
            places[page] = new RectangleF(0, 0, page.PaperWidth * Units.Millimeters, Math.Max(page.PaperHeight * Units.Millimeters, y));
            foreach (BandBase band in page.Bands.Where(b => !(b is ChildBand)).OrderBy(Rank).SelectMany(WithSubBands))
            {
                y += CaptionHeight;
                places[band] = new RectangleF(left, y, width, band.Height);
                foreach (ReportComponentBase obj in band.Objects)
                    places[obj] = new RectangleF(left + obj.Left, y + obj.Top, obj.Width, obj.Height);
                y += band.Height;
            }
            places[page] = new RectangleF(0, 0, places[page].Width, Math.Max(places[page].Height, y + page.BottomMargin * Units.Millimeters));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!(Page is ReportPage page))
                return;
            Layout(page);
            Graphics g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X + 10, AutoScrollPosition.Y + 10);
            g.ScaleTransform(Zoom, Zoom);
            RectangleF paper = places[page];
            AutoScrollMinSize = new Size((int)(paper.Width * Zoom) + 20, (int)(paper.Height * Zoom) + 20);
            g.FillRectangle(Brushes.White, paper);
            g.DrawRectangle(Pens.Gray, paper.X, paper.Y, paper.Width, paper.Height);
            foreach (BandBase band in page.Bands.SelectMany(WithSubBands).Distinct())
            {
                RectangleF r = places[band];
                g.FillRectangle(Brushes.Gainsboro, r.X, r.Y - CaptionHeight, r.Width, CaptionHeight);
                g.DrawString(band.Name + " (" + band.GetType().Name + ")", Font, Brushes.Black, r.X + 2, r.Y - CaptionHeight + 1);
                g.DrawRectangle(Pens.Silver, r.X, r.Y, r.Width, r.Height);
                DrawGrid(g, r);
                foreach (ReportComponentBase obj in band.Objects)
                {
                    RectangleF o = places[obj];
                    System.Drawing.Drawing2D.GraphicsState state = g.Save();
                    g.TranslateTransform(o.X - obj.Left, o.Y - obj.Top);
                    obj.Draw(g);
                    obj.DrawBorder(g);
                    g.Restore(state);
                    g.DrawRectangle(Pens.LightGray, o.X, o.Y, o.Width, o.Height);
                }
            }
            foreach (Base sel in Designer.SelectedObjects.Where(s => s != page && places.ContainsKey(s)))
            {
                RectangleF r = places[sel];
                using (Pen pen = new Pen(Color.Blue, 2))
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
        }

        /// <summary>The object at a point of the page: an object before its band, the page where nothing else is.</summary>
        public Base HitTest(PointF point)
        {
            if (!(Page is ReportPage page))
                return Page;
            Layout(page);
            Base hit = places.Keys.OfType<ReportComponentBase>().Where(o => !(o is BandBase)).LastOrDefault(o => places[o].Contains(point));
            return hit ?? (Base)places.Keys.OfType<BandBase>().FirstOrDefault(b => places[b].Contains(point)) ?? page;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // the page view takes the focus from an edit box, so the designer's keys act on the page again
            Select();
            Base hit = HitTest(new PointF((e.X - AutoScrollPosition.X - 10) / Zoom, (e.Y - AutoScrollPosition.Y - 10) / Zoom));
            Designer.SelectedObjects.Clear();
            if (hit != null)
                Designer.SelectedObjects.Add(hit);
            Designer.SelectionChanged(null);
            if (e.Button == MouseButtons.Right && hit != null)
                Designer.ShowContextMenu(hit, this, e.Location);
        }

        /// <summary>Pastes the clipboard into a band of the page: the pasted objects go into the band, at its top left, and become the selection.</summary>
        internal void Paste(BandBase band)
        {
            Designer.SelectedObjects.Clear();
            DesignerOperations.Paste(Page, (page, parent, obj) =>
            {
                // an object's children came with it: only the object itself is put into the band
                if (parent == null && obj is ReportComponentBase c)
                {
                    band.Objects.Add(c);
                    Designer.SelectedObjects.Add(c);
                }
                return true;
            });
            FillObjects(false);
            Designer.SelectionChanged(null);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Base hit = HitTest(new PointF((e.X - AutoScrollPosition.X - 10) / Zoom, (e.Y - AutoScrollPosition.Y - 10) / Zoom));
            if (hit != null)
                Designer.EditObject(hit);
        }
    }

    /// <summary>The script tab: an editor of the report's script.</summary>
    public class DialogPageDesigner : PageDesigner
    {
        private readonly RichTextBox editor = new RichTextBox { Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10), AcceptsTab = true };

        public DialogPageDesigner(Designer designer) : base(designer)
        {
            Controls.Add(editor);
            editor.TextChanged += (s, e) => { if (editor.Modified) Designer.Document?.MarkModified(); };
        }

        public string Script
        {
            get => editor.Text;
            set => editor.Text = value ?? "";
        }

        /// <summary>The text box of the script.</summary>
        public RichTextBox Edit => editor;

        /// <summary>The script's text with its own undo and redo.</summary>
        public RichTextBox Source => editor;

        /// <summary>Whether the editor can undo.</summary>
        public bool CanUndo() => editor.CanUndo;

        /// <summary>Whether the editor can redo.</summary>
        public bool CanRedo() => editor.CanRedo;
    }

    /// <summary>The undo history of the report: a copy of the report after each change.</summary>
    internal class ScriptUndoHistory : IDisposable
    {
        private readonly ReportPagesDesigner owner;
        private readonly List<string> undo = new List<string>();
        private readonly List<string> redo = new List<string>();

        public ScriptUndoHistory(ReportPagesDesigner owner) { this.owner = owner; }

        /// <summary>Records the report as it is now, after an action.</summary>
        public void AddUndo(string action, string objectName) => undo.Add(owner.Report.SaveToString());

        /// <summary>Forgets what could be redone.</summary>
        public void ClearRedo() => redo.Clear();

        /// <summary>Forgets the whole history.</summary>
        public void Clear()
        {
            undo.Clear();
            redo.Clear();
        }

        /// <summary>The number of recorded states, the first being the baseline.</summary>
        public int UndoCount() => undo.Count;

        /// <summary>The number of states that can be redone.</summary>
        public int RedoCount() => redo.Count;

        /// <summary>Steps back over actions and restores the report as it was before them.</summary>
        public void Undo(int actionsCount)
        {
            for (int i = 0; i < actionsCount && undo.Count > 1; i++)
            {
                redo.Add(undo[undo.Count - 1]);
                undo.RemoveAt(undo.Count - 1);
            }
            owner.Report.LoadFromString(undo[undo.Count - 1]);
        }

        /// <summary>Steps forward over undone actions.</summary>
        public void Redo(int actionsCount)
        {
            for (int i = 0; i < actionsCount && redo.Count > 0; i++)
            {
                undo.Add(redo[redo.Count - 1]);
                redo.RemoveAt(redo.Count - 1);
            }
            owner.Report.LoadFromString(undo[undo.Count - 1]);
        }

        public void Dispose() => Clear();
    }

    /// <summary>Hosts the script editor's services; the stand-in compiles no script.</summary>
    internal class ScriptEditorHost : IDisposable
    {
        public ScriptEditorHost(bool readOnly) { ReadOnly = readOnly; }

        public bool ReadOnly { get; }

        public void Dispose() { }
    }
}

namespace FastReport
{
    public abstract partial class PageBase
    {
        /// <summary>The page designer that shows pages of this kind.</summary>
        public virtual Type GetPageDesignerType() => typeof(ReportDesigner.ScriptPages.ReportPageDesigner);
    }

    /// <summary>An object that prints another page of the report in its place.</summary>
    public partial class SubreportObject : ReportComponentBase
    {
        public ReportPage ReportPage { get; set; }
    }
}

namespace FastReport.Dialog
{
    /// <summary>A dialog page: a form shown before the report is prepared; the stand-in shows none.</summary>
    public partial class DialogPage : PageBase
    {
        public override void SetDefaults()
        {
            Width = 300;
            Height = 200;
        }
    }
}

// Stand-in for the missing report engine (Windows Forms side): what the preview tab reads and calls
// on the prepared pages. A prepared page is handed out as a report page (margins of its report
// page, the prepared objects in one band under the margins), drawn, hit-tested and searched there;
// a changed page is written back. Also the graphic cache, the paint arguments, the objects' mouse
// events and hyperlinks, watermarks, the outline as a settings tree, and the preview's cursors.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>An object whose text the preview can search.</summary>
    public interface ISearchable
    {
        CharacterRange[] SearchText(string text, bool matchCase, bool wholeWords);
    }

    public enum HyperlinkKind { URL, PageNumber, Bookmark, DetailReport, DetailPage, Custom }

    public partial class Hyperlink
    {
        public HyperlinkKind Kind { get; set; }

        /// <summary>The page of this report a detail-page link prepares.</summary>
        public string DetailPageName { get; set; } = "";

        /// <summary>The report file a detail-report link prepares.</summary>
        public string DetailReportName { get; set; } = "";

        /// <summary>The parameter a detail link passes its value in.</summary>
        public string ReportParameter { get; set; } = "";

        /// <summary>The detail report, loaded from its file, with the link's value in its parameter.</summary>
        internal Report GetDetailReport(bool setParameter)
        {
            Report r = new Report();
            r.Load(DetailReportName);
            if (setParameter)
                SetReportParameter(r);
            return r;
        }

        /// <summary>Passes the link's value to a report in its parameter.</summary>
        internal void SetReportParameter(Report report)
        {
            if (ReportParameter != "")
                report.SetParameterValue(ReportParameter, Value);
        }
    }

    public abstract partial class ComponentBase
    {
        /// <summary>The left edge on the page, below the margin.</summary>
        public float AbsLeft => Left + (Parent is ComponentBase c && !(Parent is PageBase) ? c.AbsLeft : 0);

        public float AbsTop => Top + (Parent is ComponentBase c && !(Parent is PageBase) ? c.AbsTop : 0);

        public RectangleF AbsBounds => new RectangleF(AbsLeft, AbsTop, Width, Height);
    }

    public abstract partial class ReportComponentBase
    {
        private Cursor cursor;

        /// <summary>The pointer shown over the object in the preview.</summary>
        public Cursor Cursor { get => cursor ?? Cursors.Default; set => cursor = value; }

        public AnchorStyles Anchor { get; set; } = AnchorStyles.Top | AnchorStyles.Left;
        public DockStyle Dock { get; set; }

        public HyperlinkKind HyperlinkKind { get => Hyperlink.Kind; set => Hyperlink.Kind = value; }

        public event MouseEventHandler MouseDown, MouseMove, MouseUp;
        public event EventHandler MouseEnter, MouseLeave, Click;

        public void OnMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        public void OnMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        public void OnMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        public void OnMouseEnter(EventArgs e) => MouseEnter?.Invoke(this, e);
        public void OnMouseLeave(EventArgs e) => MouseLeave?.Invoke(this, e);
        public void OnClick(EventArgs e) => Click?.Invoke(this, e);
    }

    public abstract partial class BandBase
    {
        /// <summary>Whether the band has a border.</summary>
        internal bool HasBorder() => Border.Lines != BorderLines.None;

        /// <summary>Whether the band has a fill.</summary>
        internal bool HasFill() => FillColor.A > 0;
    }

    /// <summary>A band drawn over the whole printable area of a page.</summary>
    public partial class OverlayBand : BandBase { }

    /// <summary>Text drawn across a page.</summary>
    public class Watermark
    {
        public bool Enabled { get; set; }
        public string Text { get; set; } = "";
        public Color TextColor { get; set; } = Color.FromArgb(60, Color.Gray);

        public Watermark Clone() => (Watermark)MemberwiseClone();

        internal void Draw(Graphics g, float width, float height)
        {
            if (!Enabled || string.IsNullOrEmpty(Text))
                return;
            GraphicsState state = g.Save();
            g.TranslateTransform(width / 2, height / 2);
            g.RotateTransform(-45);
            using (Font font = new Font("Arial", 60))
            using (Brush brush = new SolidBrush(TextColor))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Text, font, brush, PointF.Empty, format);
            g.Restore(state);
        }
    }

    public abstract partial class Base
    {
        /// <summary>The object this one was made from: the report page of a prepared page.</summary>
        public Base OriginalComponent { get; internal set; }
    }

    public partial class ReportPage
    {
        private Watermark watermark;
        private bool needRefresh;

        public Watermark Watermark { get => watermark ?? (watermark = new Watermark()); set => watermark = value; }

        /// <summary>The band drawn over the page.</summary>
        public OverlayBand Overlay
        {
            get => Bands.OfType<OverlayBand>().FirstOrDefault();
            set
            {
                Bands.Remove(Overlay);
                if (value != null)
                    Bands.Add(value);
            }
        }

        /// <summary>All objects of the page, in drawing order.</summary>
        public new ObjectCollection AllObjects => new ObjectCollection(base.AllObjects);

        /// <summary>Whether the page is a prepared page handed out by the prepared pages.</summary>
        internal bool IsPrepared { get; set; }

        public void Clear() => Bands.Clear();

        public void SetReport(Report report) => Parent = report;

        internal void SetPrepared(bool prepared) => IsPrepared = prepared;

        /// <summary>Asks for the page to be drawn again, or clears the request.</summary>
        internal void SetNeedRefresh(bool value) => needRefresh = value;

        internal bool NeedsRefresh() => needRefresh;

        private PointF MarginOffset => new PointF(LeftMargin * Units.Millimeters, TopMargin * Units.Millimeters);

        /// <summary>Draws the paper, its objects and its watermark; the graphics' origin is the paper's top left corner.</summary>
        public void Draw(FRPaintEventArgs e)
        {
            Graphics g = e.Graphics;
            GraphicsState state = g.Save();
            g.ScaleTransform(e.ScaleX, e.ScaleY);
            g.FillRectangle(Brushes.White, 0, 0, PaperWidth * Units.Millimeters, PaperHeight * Units.Millimeters);
            g.TranslateTransform(MarginOffset.X, MarginOffset.Y);
            foreach (BandBase band in Bands)
            {
                GraphicsState bandState = g.Save();
                g.TranslateTransform(band.Left, band.Top);
                foreach (ReportComponentBase obj in band.Objects)
                {
                    obj.Draw(g);
                    obj.DrawBorder(g);
                }
                g.Restore(bandState);
            }
            g.ResetTransform();
            g.Restore(state);
            state = g.Save();
            g.ScaleTransform(e.ScaleX, e.ScaleY);
            Watermark.Draw(g, PaperWidth * Units.Millimeters, PaperHeight * Units.Millimeters);
            g.Restore(state);
        }

        /// <summary>Marks a search match: the object at that index of AllObjects.</summary>
        internal void DrawSearchHighlight(FRPaintEventArgs e, int objectIndex, CharacterRange range)
        {
            if (!(AllObjects.ElementAtOrDefault(objectIndex) is ComponentBase obj))
                return;
            RectangleF r = obj.AbsBounds;
            r.Offset(MarginOffset);
            using (Brush b = new SolidBrush(Color.FromArgb(80, Color.Orange)))
                e.Graphics.FillRectangle(b, r.X * e.ScaleX, r.Y * e.ScaleY, r.Width * e.ScaleX, r.Height * e.ScaleY);
        }

        /// <summary>The topmost object at a point of the paper, or null.</summary>
        internal ReportComponentBase GetObjectAt(PointF point)
        {
            point.X -= MarginOffset.X;
            point.Y -= MarginOffset.Y;
            return AllObjects.OfType<ReportComponentBase>().Where(o => !(o is BandBase)).LastOrDefault(o => o.AbsBounds.Contains(point));
        }
    }

    public partial class TextObject : ISearchable
    {
        /// <summary>Every place of the text in this object's text; null when there is none.</summary>
        public CharacterRange[] SearchText(string text, bool matchCase, bool wholeWords)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(Text))
                return null;
            List<CharacterRange> found = new List<CharacterRange>();
            StringComparison cmp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int i = Text.IndexOf(text, cmp); i >= 0; i = Text.IndexOf(text, i + 1, cmp))
            {
                bool wordStart = i == 0 || !char.IsLetterOrDigit(Text[i - 1]);
                int end = i + text.Length;
                bool wordEnd = end >= Text.Length || !char.IsLetterOrDigit(Text[end]);
                if (!wholeWords || (wordStart && wordEnd))
                    found.Add(new CharacterRange(i, text.Length));
            }
            return found.Count > 0 ? found.ToArray() : null;
        }
    }

    public partial class Report
    {
        private GraphicCache graphicCache;
        private PreparedPages preparedTarget;
        private bool needRefresh;

        public GraphicCache GraphicCache => graphicCache ?? (graphicCache = new GraphicCache());

        /// <summary>Asks the preview to prepare the report again, or clears the request.</summary>
        internal void SetNeedRefresh(bool value) => needRefresh = value;

        internal bool NeedsRefresh() => needRefresh;

        /// <summary>Prepares the report again.</summary>
        internal void PrepareAgain() => Prepare();

        /// <summary>The prepared pages the next single-page preparing goes to; null for the report's own.</summary>
        internal void SetPreparedTarget(PreparedPages pages) => preparedTarget = pages;

        /// <summary>Prepares only the given page, into the pages SetPreparedTarget set.</summary>
        internal void PreparePage(ReportPage page)
        {
            List<PreparedPage> saved = new List<PreparedPage>(PreparedPages);
            List<PageBase> hidden = Pages.Where(p => p != page && p.Visible).ToList();
            hidden.ForEach(p => p.Visible = false);
            try
            {
                Prepare();
                if (preparedTarget != null && preparedTarget != PreparedPages)
                {
                    preparedTarget.Clear();
                    PreparedPages.ForEach(preparedTarget.Add);
                    PreparedPages.Clear();
                    PreparedPages.AddRange(saved);
                }
            }
            finally
            {
                hidden.ForEach(p => p.Visible = true);
            }
        }

        /// <summary>Opens this report in the designer; true when it was designed.</summary>
        internal bool DesignModal() => Design(true);
    }
}

namespace FastReport.Preview
{
    public partial class PreparedPage
    {
        private Watermark watermark;

        public Watermark Watermark { get => watermark ?? (watermark = new Watermark()); set => watermark = value; }

        /// <summary>Draws the page's watermark over what is drawn; one unit is one pixel of the page times scale.</summary>
        internal void DrawWatermark(Graphics g, float scale)
        {
            GraphicsState state = g.Save();
            g.ScaleTransform(scale, scale);
            Watermark.Draw(g, WidthInPixels, HeightInPixels);
            g.Restore(state);
        }
    }

    public partial class PreparedPages
    {
        private readonly ConditionalWeakTable<PreparedPage, ReportPage> views = new ConditionalWeakTable<PreparedPage, ReportPage>();

        /// <summary>The page as a report page, made once and kept for drawing and hit-testing.</summary>
        internal ReportPage GetCachedPage(int index) => views.GetValue(this[index], p => GetPage(IndexOf(p)));

        /// <summary>A copy of a prepared page as a report page: the margins of its report page, its objects in one band under them.</summary>
        public ReportPage GetPage(int index)
        {
            PreparedPage source = this[index];
            ReportPage original = report?.Pages.OfType<ReportPage>().FirstOrDefault(p => p.Name == source.Name);
            ReportPage page = new ReportPage
            {
                Name = source.Name,
                Landscape = source.Landscape,
                PaperWidth = source.PaperWidth,
                PaperHeight = source.PaperHeight,
                OriginalComponent = original,
                Watermark = source.Watermark.Clone(),
                IsPrepared = true
            };
            if (original != null)
            {
                page.LeftMargin = original.LeftMargin;
                page.TopMargin = original.TopMargin;
                page.RightMargin = original.RightMargin;
                page.BottomMargin = original.BottomMargin;
            }
            page.Parent = report;
            ChildBand band = new ChildBand { Left = -page.LeftMargin * Units.Millimeters, Top = -page.TopMargin * Units.Millimeters, Width = source.WidthInPixels, Height = source.HeightInPixels };
            page.Bands.Add(band);
            foreach (ReportComponentBase obj in source.Objects)
                band.Objects.Add(obj.CloneForOutput());
            return page;
        }

        /// <summary>The size of a page in pixels.</summary>
        public SizeF GetPageSize(int index) => new SizeF(this[index].WidthInPixels, this[index].HeightInPixels);

        /// <summary>Writes a changed page back: its paper, watermark and objects (at their places on the paper).</summary>
        public void ModifyPage(int index, ReportPage page)
        {
            PreparedPage target = this[index];
            target.PaperWidth = page.PaperWidth;
            target.PaperHeight = page.PaperHeight;
            target.Landscape = page.Landscape;
            target.Watermark = page.Watermark.Clone();
            List<ReportComponentBase> objects = page.AllObjects.OfType<ReportComponentBase>().Where(o => !(o is BandBase)).ToList();
            target.Objects.Clear();
            foreach (ReportComponentBase obj in objects)
            {
                ReportComponentBase copy = obj.CloneForOutput();
                copy.Left = obj.AbsLeft + page.LeftMargin * Units.Millimeters;
                copy.Top = obj.AbsTop + page.TopMargin * Units.Millimeters;
                target.Objects.Add(copy);
            }
            views.Remove(target);
        }

        /// <summary>Forgets the pages made for drawing, before the report is prepared again.</summary>
        internal void ClearPageViews()
        {
            foreach (PreparedPage p in this)
                views.Remove(p);
        }

        /// <summary>Puts a watermark on every page.</summary>
        internal void ApplyWatermarkToAll(Watermark watermark)
        {
            foreach (PreparedPage p in this)
            {
                p.Watermark = watermark.Clone();
                views.Remove(p);
            }
        }

        /// <summary>Prints one page (from 1) on the report's printer.</summary>
        internal bool PrintPage(int pageNo)
        {
            if (report == null || pageNo < 1 || pageNo > Count)
                return false;
            report.PrintSettings.PageRange = PageRange.Current;
            report.PrintSettings.CurPage = pageNo;
            report.Print();
            return true;
        }

        /// <summary>The outline as the outline tree reads it.</summary>
        internal PageOutlineData GetOutlineData() => new PageOutlineData(this);
    }

    /// <summary>The outline as a settings tree: an item for each entry, with its Text, Page (index) and Offset.</summary>
    internal class PageOutlineData
    {
        private readonly PreparedPages pages;

        public PageOutlineData(PreparedPages pages) { this.pages = pages; }

        /// <summary>The root item; its children are the top entries.</summary>
        public XmlItem GetRootItem()
        {
            XmlItem root = new XmlItem { Name = "Outline" };
            foreach (OutlineEntry e in pages.Outline.Items)
                Add(root, e);
            return root;
        }

        private void Add(XmlItem parent, OutlineEntry entry)
        {
            XmlItem item = parent.Add("Item");
            item.SetProp("Text", Converter.ToXml(entry.Text));
            item.SetProp("Page", pages.IndexOf(entry.Page).ToString(CultureInfo.InvariantCulture));
            item.SetProp("Offset", entry.Offset.ToString(CultureInfo.InvariantCulture));
            foreach (OutlineEntry child in entry.Children.Where(c => pages.Contains(c.Page)))
                Add(item, child);
        }
    }
}

namespace FastReport.Utils
{
    /// <summary>What a page is drawn on, and at which scale.</summary>
    public class FRPaintEventArgs
    {
        public Graphics Graphics { get; }
        public float ScaleX { get; }
        public float ScaleY { get; }
        public GraphicCache Cache { get; }

        public FRPaintEventArgs(Graphics g, float scaleX, float scaleY, GraphicCache cache)
        {
            Graphics = g;
            ScaleX = scaleX;
            ScaleY = scaleY;
            Cache = cache;
        }
    }

    /// <summary>Brushes and pens made once and kept, by color (and width and style).</summary>
    public class GraphicCache : IDisposable
    {
        private readonly Dictionary<Color, Brush> brushes = new Dictionary<Color, Brush>();
        private readonly Dictionary<Tuple<Color, float, DashStyle>, Pen> pens = new Dictionary<Tuple<Color, float, DashStyle>, Pen>();

        public Brush GetBrush(Color color)
        {
            if (!brushes.TryGetValue(color, out Brush b))
                brushes.Add(color, b = new SolidBrush(color));
            return b;
        }

        public Pen GetPen(Color color, float width, DashStyle style)
        {
            Tuple<Color, float, DashStyle> key = Tuple.Create(color, width, style);
            if (!pens.TryGetValue(key, out Pen p))
                pens.Add(key, p = new Pen(color, width) { DashStyle = style });
            return p;
        }

        public void Dispose()
        {
            foreach (Brush b in brushes.Values)
                b.Dispose();
            foreach (Pen p in pens.Values)
                p.Dispose();
            brushes.Clear();
            pens.Clear();
        }
    }

    public partial class XmlItem
    {
        public XmlItem Parent { get; private set; }

        public int Count => Items.Count;

        public XmlItem this[int index] => Items[index];

        /// <summary>Adds a child item of that name.</summary>
        public XmlItem Add(string name)
        {
            XmlItem item = new XmlItem { Name = name, Parent = this };
            Items.Add(item);
            return item;
        }
    }

    /// <summary>Values to and from the text of report and settings files.</summary>
    public static partial class Converter
    {
        public static string ToXml(string s) => s;

        public static string FromXml(string s) => s;

        /// <summary>A value as invariant text; a font as "name, size, style".</summary>
        public static string ToString(object value)
        {
            if (value is Font f)
                return string.Format(CultureInfo.InvariantCulture, "{0}, {1}pt{2}", f.Name, f.Size, f.Style == FontStyle.Regular ? "" : ", style=" + f.Style);
            return value is IFormattable x ? x.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "";
        }

        public static object FromString(Type type, string value) =>
            type.IsEnum ? Enum.Parse(type, value) : System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
    }

    /// <summary>The engine's embedded resources: none are here, so cursors are the default one and streams are missing.</summary>
    public static partial class ResourceLoader
    {
        public static Cursor GetCursor(string name) => Cursors.Default;

        public static Stream GetStream(string name) => typeof(ResourceLoader).Assembly.GetManifestResourceStream("FastReport.Resources." + name);
    }
}

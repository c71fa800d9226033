// Stand-in for the missing report engine: pages, bands and text objects of the object model.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FastReport.Data;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>Base of report pages.</summary>
    public abstract partial class PageBase : ComponentBase
    {
        /// <summary>The page's name as its tab shows it.</summary>
        public string PageName => Name;
    }

    /// <summary>A report page: paper size and margins in millimeters, and its bands.</summary>
    public partial class ReportPage : PageBase, IParent
    {
        private bool landscape;

        /// <summary>Turning it on or off swaps the paper's width and height (not while a file is read, which gives both).</summary>
        public bool Landscape
        {
            get => landscape;
            set
            {
                if (value != landscape && !FrxSerializer.Reading)
                {
                    float width = PaperWidth;
                    PaperWidth = PaperHeight;
                    PaperHeight = width;
                }
                landscape = value;
            }
        }

        public float PaperWidth { get; set; } = 210;
        public float PaperHeight { get; set; } = 297;
        public float LeftMargin { get; set; } = 10;
        public float TopMargin { get; set; } = 10;
        public float RightMargin { get; set; } = 10;
        public float BottomMargin { get; set; } = 10;

        public ObjectCollection<BandBase> Bands { get; }

        public ReportPage() { Bands = new ObjectCollection<BandBase>(this); }

        public ReportTitleBand ReportTitle => Bands.OfType<ReportTitleBand>().FirstOrDefault();
        public PageHeaderBand PageHeader => Bands.OfType<PageHeaderBand>().FirstOrDefault();
        public PageFooterBand PageFooter => Bands.OfType<PageFooterBand>().FirstOrDefault();
        public ReportSummaryBand ReportSummary => Bands.OfType<ReportSummaryBand>().FirstOrDefault();

        public override bool AddChild(Base child)
        {
            if (!(child is BandBase band))
                return false;
            Bands.Add(band);
            return true;
        }

        public override IEnumerable<Base> GetChildObjects() => Bands;

        public override void RemoveChild(Base child) => Bands.Remove(child as BandBase);

        protected override string BaseName => "Page";

        /// <summary>A new page gets a report title, a page header, a data band and a page footer.</summary>
        public override void SetDefaults()
        {
            float width = (PaperWidth - LeftMargin - RightMargin) * Units.Millimeters;
            foreach (BandBase band in new BandBase[] { new ReportTitleBand { Height = 37.8f }, new PageHeaderBand { Height = 28.35f },
                new DataBand { Height = 75.6f }, new PageFooterBand { Height = 18.9f } })
            {
                band.Width = width;
                Bands.Add(band);
                band.CreateUniqueName();
            }
        }
    }

    /// <summary>A band: a strip of the page that holds report objects.</summary>
    public abstract partial class BandBase : ReportComponentBase, IParent
    {
        public ObjectCollection<ReportComponentBase> Objects { get; }

        /// <summary>Starts a new page before this band is printed.</summary>
        public bool StartNewPage { get; set; }

        protected BandBase()
        {
            Objects = new ObjectCollection<ReportComponentBase>(this);
            Flags = Flags.None;
        }

        public override bool AddChild(Base child)
        {
            if (!(child is ReportComponentBase c) || child is BandBase)
                return false;
            Objects.Add(c);
            return true;
        }

        public override IEnumerable<Base> GetChildObjects() => Objects;

        public override void RemoveChild(Base child) => Objects.Remove(child as ReportComponentBase);
    }

    public partial class ReportTitleBand : BandBase { }
    public partial class PageHeaderBand : BandBase { }
    public partial class PageFooterBand : BandBase { }
    public partial class ReportSummaryBand : BandBase { }

    /// <summary>A band printed once for each row of its data source.</summary>
    public partial class DataBand : BandBase
    {
        private DataSourceBase dataSource;

        /// <summary>The name a report file gives the data source; it is looked up when the data source is asked for.</summary>
        internal string DataSourceReference { get; set; } = "";

        /// <summary>The data source: set in code, or found in the report's dictionary by the name the file gives.</summary>
        public DataSourceBase DataSource
        {
            get => dataSource ?? Report?.GetDataSource(DataSourceReference);
            set => dataSource = value;
        }
    }

    /// <summary>A rectangle of text with expressions in square brackets.</summary>
    public partial class TextObject : ReportComponentBase
    {
        public string Text { get; set; } = "";
        public HorzAlign HorzAlign { get; set; }
        public VertAlign VertAlign { get; set; }
        public bool WordWrap { get; set; } = true;
        public Color TextColor { get; set; } = Color.Black;
        public string FontName { get; set; } = "Arial";
        public float FontSize { get; set; } = 10;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
    }
}

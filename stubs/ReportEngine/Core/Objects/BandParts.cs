// Stand-in for the missing report engine: what the designer's band menus set on bands: child bands,
// page flags, keeping data together, and data bands nested in a data band (detail bands); objects
// and data bands given a band or page as parent join it.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace FastReport
{
    public abstract partial class BandBase
    {
        public bool PrintOnBottom { get; set; }
        public bool CanBreak { get; set; }

        /// <summary>The list of bands this band stands in: its page's, or its master data band's.</summary>
        private List<BandBase> Siblings => (Parent as ReportPage)?.Bands ?? (Parent as DataBand)?.Bands;

        /// <summary>The band printed right after this one: it stands next in the same list of bands.</summary>
        public ChildBand Child
        {
            get
            {
                List<BandBase> bands = Siblings;
                int i = bands == null ? -1 : bands.IndexOf(this);
                return i >= 0 && i + 1 < bands.Count ? bands[i + 1] as ChildBand : null;
            }
            set
            {
                List<BandBase> bands = Siblings;
                if (bands == null)
                    return;
                ChildBand old = Child;
                if (old != null)
                    bands.Remove(old);
                if (value != null)
                {
                    value.Parent = Parent;
                    value.Width = Width;
                    bands.Insert(bands.IndexOf(this) + 1, value);
                }
            }
        }

        /// <summary>Whether the band may start a new page or be printed at the page's bottom: not page headers and footers.</summary>
        public bool MLfr19hwx() => !(this is PageHeaderBand || this is PageFooterBand);

        /// <summary>The size a new band of this kind gets.</summary>
        public SizeF GetPreferredSize() => new SizeF(Width, 37.8f);
    }

    public abstract partial class ReportComponentBase
    {
        /// <summary>The object this one stands in; an object given a band as parent joins the band's objects.</summary>
        [System.ComponentModel.Browsable(false)]
        public new Base Parent
        {
            get => base.Parent;
            set
            {
                if (value is BandBase band && !(this is BandBase) && !band.Objects.Contains(this))
                {
                    base.Parent?.RemoveChild(this);
                    band.Objects.Add(this);
                }
                else
                    base.Parent = value;
            }
        }
    }

    /// <summary>A band printed after the band before it.</summary>
    public partial class ChildBand : BandBase { }

    public partial class DataBand
    {
        private ObjectCollection<BandBase> bands;

        public bool KeepTogether { get; set; }
        public bool KeepDetail { get; set; }

        /// <summary>The detail bands of this band, printed for each of its rows.</summary>
        public ObjectCollection<BandBase> Bands => bands ?? (bands = new ObjectCollection<BandBase>(this));

        /// <summary>The band or page this one stands in; a data band given a data band as parent becomes its detail band, given a page one of its bands.</summary>
        public new Base Parent
        {
            get => base.Parent;
            set
            {
                if (value is DataBand master && !master.Bands.Contains(this))
                {
                    base.Parent?.RemoveChild(this);
                    Width = master.Width;
                    master.Bands.Add(this);
                }
                else if (value is ReportPage page && !page.Bands.Contains(this))
                {
                    base.Parent?.RemoveChild(this);
                    page.Bands.Add(this);
                }
                else
                    base.Parent = value;
            }
        }

        public override bool AddChild(Base child)
        {
            if (child is DataBand || child is ChildBand)
            {
                Bands.Add((BandBase)child);
                return true;
            }
            return base.AddChild(child);
        }

        public override IEnumerable<Base> GetChildObjects() => base.GetChildObjects().Concat(Bands);

        public override void RemoveChild(Base child)
        {
            if (child is BandBase band)
                Bands.Remove(band);
            else
                base.RemoveChild(child);
        }
    }
}

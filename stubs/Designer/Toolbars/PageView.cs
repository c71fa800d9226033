// Stand-in for the missing report designer: what the toolbars and context menus ask of the page
// view: its zoom, its workspace, and where in an object a point of the view lies.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;

namespace FastReport.Design
{
    /// <summary>A page designer that has a workspace the user works in.</summary>
    public interface ActiveDesignerPage
    {
        Control GetWorkspace();
    }
}

namespace ReportDesigner.ScriptPages
{
    public partial class ReportPageDesigner : ActiveDesignerPage
    {
        private float zoom = 1;

        /// <summary>The scale the page is shown at, 1 being 100%.</summary>
        public float Zoom
        {
            get => zoom;
            set
            {
                zoom = value;
                Invalidate();
            }
        }

        public Control GetWorkspace() => this;

        /// <summary>A band, then its child band and its detail bands, each with theirs.</summary>
        private static IEnumerable<BandBase> WithSubBands(BandBase band)
        {
            yield return band;
            if (band.Child != null)
                foreach (BandBase b in WithSubBands(band.Child))
                    yield return b;
            if (band is DataBand data)
                foreach (BandBase detail in data.Bands.Where(b => !(b is ChildBand)))
                    foreach (BandBase b in WithSubBands(detail))
                        yield return b;
        }

        /// <summary>A point of the view in page pixels from an object's top left corner.</summary>
        internal PointF PointInObject(Base obj, Point location)
        {
            if (Page is ReportPage page)
                Layout(page);
            PointF p = new PointF((location.X - AutoScrollPosition.X - 10) / Zoom, (location.Y - AutoScrollPosition.Y - 10) / Zoom);
            return places.TryGetValue(obj, out RectangleF r) ? new PointF(p.X - r.X, p.Y - r.Y) : p;
        }
    }
}

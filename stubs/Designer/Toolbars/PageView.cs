// Stand-in for the missing report designer: what the toolbars and context menus ask of the page
// view: its zoom, its workspace, and where in an object a point of the view lies.
using System.Drawing;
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

// Stand-in for the missing report designer: the page view's grid (the workspace options' grid,
// drawn in each band) and moving the selected object with the mouse, snapped to the grid when the
// options say so.
using System;
using System.Drawing;
using System.Windows.Forms;
using DesignerWorkspace;
using FastReport;

namespace ReportDesigner.ScriptPages
{
    public partial class ReportPageDesigner
    {
        private Point lastHover;
        private ReportComponentBase moving;
        private PointF movingFrom;
        private bool moved;

        /// <summary>Draws the grid in an area of the page (in page pixels).</summary>
        private void DrawGrid(Graphics g, RectangleF area) => WorkspaceOptions.Grid.DrawGrid(g, area, 1);

        /// <summary>A position snapped to the grid, when snapping to it is on.</summary>
        private static float Snap(float value)
        {
            float step = WorkspaceOptions.Grid.GetStepSize();
            if (!WorkspaceOptions.Snap || !WorkspaceOptions.SnapToGrid || step <= 0)
                return value;
            return (float)Math.Round(value / step) * step;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left)
            {
                lastHover = e.Location;
                return;
            }
            if (Designer.SelectedObjects.Count != 1 || !(Designer.SelectedObjects[0] is ReportComponentBase obj) || obj is BandBase)
                return;
            if (moving != obj)
            {
                moving = obj;
                movingFrom = new PointF(obj.Left, obj.Top);
            }
            obj.Left = Snap(movingFrom.X + (e.X - lastHover.X) / Zoom);
            obj.Top = Snap(movingFrom.Y + (e.Y - lastHover.Y) / Zoom);
            moved = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (moved)
                Designer.SetModified(null, "Move");
            moving = null;
            moved = false;
            lastHover = e.Location;
        }
    }
}

// Stand-in for the missing report designer's controls: a caption followed by a line to the right
// edge, that heads a group of controls in its dialogs.
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class LabelLine : Control
    {
        public LabelLine()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            TabStop = false;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size text = TextRenderer.MeasureText(e.Graphics, Text, Font);
            TextRenderer.DrawText(e.Graphics, Text, Font, Point.Empty, ForeColor);
            int y = Height / 2;
            int x = Text == "" ? 0 : text.Width + 2;
            if (x < Width)
                e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
        }
    }
}

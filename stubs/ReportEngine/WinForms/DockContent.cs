// Stand-in for the docking library's document window (FastReport.Dock.DockContent): a scrolling
// control with a caption and an icon, which the preview puts on a tab of its own.
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Dock
{
    [System.Flags]
    public enum DockAreas { Float = 1, DockLeft = 2, DockRight = 4, DockTop = 8, DockBottom = 16, Document = 32 }

    [System.ComponentModel.ToolboxItem(false)]
    public class DockContent : ScrollableControl
    {
        public DockContent()
        {
            AutoScroll = true;
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }

        /// <summary>Where the window may be docked.</summary>
        public DockAreas DockableAreas { get; set; } = DockAreas.Document;

        /// <summary>The icon its tab shows.</summary>
        public Icon Icon { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}

// Stand-in for the missing report designer: the members of its form base, screen-scaling helpers,
// resources and settings tree that the cloud dialogs call.
using System.Drawing;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Forms
{
    public partial class BaseForm
    {
        /// <summary>Sizes that depend on the screen resolution; the derived forms scale theirs here.</summary>
        public virtual void UpdateDpiDependencies()
        {
        }

        /// <summary>The image of an index for this form's screen resolution.</summary>
        public Bitmap GetImage(int index) => Res.GetImage(index, UIUtils.Dpi(this));

        /// <summary>The image list for this form's screen resolution.</summary>
        public ImageList GetImages() => Res.GetImages();
    }
}

namespace FastReport.Utils
{
    public static partial class UIUtils
    {
        /// <summary>The screen resolution a control is drawn at (96 is 100%).</summary>
        public static int Dpi(Control control)
        {
            using (Graphics g = control.CreateGraphics())
                return (int)g.DpiX;
        }

        /// <summary>A size in pixels at 96 dpi, scaled to the control's resolution.</summary>
        public static int LogicalToDevice(Control control, int value) => value * Dpi(control) / 96;

        public static Size LogicalToDevice(Control control, Size value) =>
            new Size(LogicalToDevice(control, value.Width), LogicalToDevice(control, value.Height));

        public static Point LogicalToDevice(Control control, Point value) =>
            new Point(LogicalToDevice(control, value.X), LogicalToDevice(control, value.Y));

        /// <summary>Draws a list item of an owner-drawn combo box: its image (if any) and its text.</summary>
        public static void DrawImageAndText(Control control, DrawItemEventArgs e, Image image, string text)
        {
            Rectangle r = e.Bounds;
            if (image != null)
            {
                e.Graphics.DrawImage(image, r.X + 2, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                r.X += image.Width + 4;
                r.Width -= image.Width + 4;
            }
            TextRenderer.DrawText(e.Graphics, text, e.Font, r, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public static partial class Res
    {
        /// <summary>The icon of an index for a screen resolution.</summary>
        public static Icon GetIcon(int index, int dpi) => GetIcon(index);
    }

    public partial class XmlItem
    {
        /// <summary>Removes every property.</summary>
        public void ClearProps() => props.Clear();

        /// <summary>Removes every child item.</summary>
        public void Clear() => Items.Clear();
    }
}

using System.Drawing;
using System.Windows.Forms;
using FastReport.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A custom window for Mono version
    /// </summary>
    public class PopupWindow : BaseForm
    {
        private Form ownerForm;
        private PopupWindowHelper popupHelper;

        /// <summary>
        /// Display of the popup menu
        /// </summary>
        /// <param name="ctl">The Control binding</param>
        /// <param name="pt">The point of display</param>
        public void Show(Control ctl, Point pt)
        {
            // Converts the control-relative point to screen coordinates before clamping.
            this.Show(ctl.PointToScreen(pt));
        }

        /// <summary>
        /// Display of the popup menu
        /// </summary>
        /// <param name="ctl">The Control binding</param>
        /// <param name="x">Point along the X axis</param>
        /// <param name="y">Point along the Y axis</param>
        public void Show(Control ctl, int x, int y)
        {
            this.Show(ctl, new Point(x, y));
        }

        /// <summary>
        /// Display of the popup menu
        /// </summary>
        /// <param name="pt">The point of display</param>
        public void Show(Point pt)
        {
            // Keeps the window inside the working area of the screen holding the point. With a
            // right edge of 1920 and a width of 300, X 1800 becomes 1620. Only the right and
            // bottom edges are checked.
            Rectangle screenRect = Screen.GetWorkingArea(pt);
            if (pt.X + this.Width > screenRect.Right)
                pt.X = screenRect.Right - this.Width;
            if (pt.Y + this.Height > screenRect.Bottom)
                pt.Y = screenRect.Bottom - this.Height;
            popupHelper.ShowPopup(ownerForm, this, pt);
        }

        /// <summary>
        /// Create an instance of a class
        /// </summary>
        /// <param name="ownerForm">Create a binding form</param>
        public PopupWindow(Form ownerForm)
            : base()
        {
            this.ownerForm = ownerForm;
            popupHelper = new PopupWindowHelper();
            // Attaches the helper to the owner's window messages. Reading Handle creates the
            // owner's handle if it does not exist yet.
            popupHelper.AssignHandle(ownerForm.Handle);
            popupHelper.PopupCancel += PopupCancel;
            // Manual start position lets Show place the window exactly at the clamped point, with
            // no control box or taskbar entry.
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// A handling of some events of the special binding window
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Data on the event arguments</param>
        protected virtual void PopupCancel(object sender, PopupCancelEventArgs e)
        {
        }
    }
}

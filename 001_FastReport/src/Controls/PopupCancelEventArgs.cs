using System;
using System.Windows.Forms;
using System.Drawing;

namespace FastReport.Controls
{
    /// <summary>
    /// Event data
    /// </summary>
    public class PopupCancelEventArgs : EventArgs
    {
        /// <summary>
        /// Cancel starts false on every new instance, and handlers may set it.
        /// </summary>
        private bool cancel;
        private Point location;
        private Form popup;

        /// <summary>
        /// Create a class instance
        /// </summary>
        /// <param name="popup">A form of the window</param>
        /// <param name="location">Coordinates on the screen</param>
        public PopupCancelEventArgs(Form popup, Point location)
        {
            this.popup = popup;
            this.location = location;
            this.cancel = false;
        }

        /// <summary>
        /// A form of the window
        /// </summary>
        public Form Popup
        {
            get { return popup; }
        }

        /// <summary>
        /// Receiving window coordinates on the screen by parameter
        /// </summary>
        public Point CursorLocation
        {
            // Returns the point given to the constructor.
            get { return location; }
        }

        /// <summary>
        /// Setting values or receiving a flag of popup menu closing
        /// </summary>
        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }
}

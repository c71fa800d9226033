// Stand-in for the missing report designer's controls: shows a popup window for its owner form and
// closes it when the user leaves it (it loses focus, or the owner moves or is resized), unless a
// PopupCancel handler cancels that; raises PopupClosed when the popup has closed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    internal class PopupWindowHelper : NativeWindow
    {
        private const int WM_MOVE = 0x0003, WM_SIZE = 0x0005;
        private Form popup;

        public event PopupCancelEventHandler PopupCancel;

        public event PopupClosedEventHandler PopupClosed;

        /// <summary>Shows the popup at a screen point, owned by the owner form.</summary>
        public void ShowPopup(Form owner, Form popup, Point location)
        {
            this.popup = popup;
            popup.Location = location;
            popup.Deactivate += Popup_Deactivate;
            popup.FormClosed += Popup_FormClosed;
            popup.Show(owner);
        }

        /// <summary>Closes the popup unless a handler cancels.</summary>
        public void ClosePopup()
        {
            if (popup == null || popup.IsDisposed)
                return;
            PopupCancelEventArgs e = new PopupCancelEventArgs(popup, Cursor.Position);
            PopupCancel?.Invoke(this, e);
            if (!e.Cancel)
                popup.Close();
        }

        private void Popup_Deactivate(object sender, EventArgs e) => ClosePopup();

        private void Popup_FormClosed(object sender, FormClosedEventArgs e)
        {
            Form closed = popup;
            closed.Deactivate -= Popup_Deactivate;
            closed.FormClosed -= Popup_FormClosed;
            popup = null;
            PopupClosed?.Invoke(this, new PopupClosedEventArgs(closed));
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if ((m.Msg == WM_MOVE || m.Msg == WM_SIZE) && popup != null)
                ClosePopup();
        }
    }

    /// <summary>Data of the popup closed event: the popup that closed.</summary>
    internal class PopupClosedEventArgs : EventArgs
    {
        public PopupClosedEventArgs(Form popup) { Popup = popup; }

        public Form Popup { get; }
    }
}

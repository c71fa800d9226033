using System;
using System.Drawing;
using System.Windows.Forms;
using IT.Address.UC;

namespace IT.Address
{
    /// <summary>
    /// Dialog that hosts one page of the picker for ControlAddress. Ok is open while the page is
    /// ready; the page's own Ready (double click or Enter in its list) confirms as well.
    /// </summary>
    internal class frmPopUp : Form
    {
        private readonly UserControl uc;
        private readonly Button btn_Ok;
        private readonly Button btn_Cancel;

        private frmPopUp(UserControl uc, string caption)
        {
            this.uc = uc;
            Text = caption;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(Math.Max(uc.Width, 400), uc.Height + 40);

            btn_Ok = new Button { Name = "btn_Ok", Text = "Ok", DialogResult = DialogResult.OK };
            btn_Cancel = new Button { Name = "btn_Cancel", Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(btn_Cancel);
            buttons.Controls.Add(btn_Ok);
            uc.Dock = DockStyle.Fill;
            Controls.Add(uc);
            Controls.Add(buttons);
            CancelButton = btn_Cancel;

            var page = uc as UC_Base;
            if (page != null)
            {
                page.CheckReady += (s, e) => SetControlState();
                page.Ready += (s, e) => DialogResult = DialogResult.OK;
            }
            Shown += (s, e) => SetControlState();
        }

        private void SetControlState()
        {
            var page = uc as UC_Base;
            btn_Ok.Enabled = page == null || page.IsReady;
        }

        /// <summary>
        /// Shows the page modally; true when the user confirmed it.
        /// </summary>
        public static bool Show(UserControl uc, string caption, IWin32Window owner)
        {
            using (var f = new frmPopUp(uc, caption))
                return f.ShowDialog(owner) == DialogResult.OK;
        }
    }
}

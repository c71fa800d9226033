// Stand-in for the missing report designer: the base of its OK/Cancel dialogs.
using System.Drawing;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Forms
{
    public partial class BaseDialogForm : BaseForm
    {
        protected Button btnOk;
        protected Button btnCancel;

        public BaseDialogForm()
        {
            btnOk = new Button { Name = "btnOk", DialogResult = DialogResult.OK, Size = new Size(75, 23) };
            btnCancel = new Button { Name = "btnCancel", DialogResult = DialogResult.Cancel, Size = new Size(75, 23) };
            btnOk.Anchor = btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
        }

        /// <summary>Sets the texts of the dialog.</summary>
        public virtual void Localize()
        {
            btnOk.Text = Res.Get("Buttons,OK");
            btnCancel.Text = Res.Get("Buttons,Cancel");
        }

        /// <summary>Keeps the buttons in the bottom right corner.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (btnCancel == null)
                return;
            btnCancel.Location = new Point(ClientSize.Width - btnCancel.Width - 8, ClientSize.Height - btnCancel.Height - 8);
            btnOk.Location = new Point(btnCancel.Left - btnOk.Width - 6, btnCancel.Top);
        }
    }
}

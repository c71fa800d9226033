// Stand-in for the account window of the cloud sign-in: it shows the account page (sign in or
// out, the server and its API key) and keeps the server and key in the settings on OK.
using System.Windows.Forms;
using FastReport.Cloud.FastReport;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Auth
{
    public class AuthForm : BaseForm
    {
        private readonly AuthFormOptions page = new AuthFormOptions();

        public AuthForm()
        {
            Text = Res.Get("Forms,AccountWindow");
            ClientSize = page.ClientSize;
            Button ok = new Button { Text = Res.Get("Buttons,Ok"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = Res.Get("Buttons,Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            page.tc1.Dock = DockStyle.Fill;
            Controls.Add(page.tc1);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            page.Init();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            page.Done(DialogResult);
            if (DialogResult == DialogResult.OK)
            {
                if (AuthService.Instance.User.ApiKey != string.Empty)
                    FRCloudOptions.Instance.SaveCustomServerInfo();
                else
                    FRCloudOptions.Instance.DeleteCustomServerInfo();
            }
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                page.Dispose();
            base.Dispose(disposing);
        }
    }
}

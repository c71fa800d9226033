// Stand-in for the missing report engine (Windows Forms side): the preview's find, watermark and
// page setup dialogs, and the e-mail export, with the fields and choices their callers read.
using System;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using FastReport.Export.Email;

namespace FastReport.Preview
{
    /// <summary>Finds a text in the prepared pages of a preview tab: the first match, then the next ones.</summary>
    internal class FindForm : Form
    {
        private readonly TextBox text = new TextBox { Left = 10, Top = 10, Width = 260 };
        private readonly CheckBox matchCase = new CheckBox { Text = "Match case", Left = 10, Top = 40, Width = 120 };
        private readonly CheckBox wholeWords = new CheckBox { Text = "Whole words", Left = 140, Top = 40, Width = 130 };
        private readonly Button find = new Button { Text = "Find next", Left = 195, Top = 70 };
        private readonly Label status = new Label { Left = 10, Top = 75, Width = 180 };
        private DockedPreviewTabs.PreviewTab tab;
        private bool started;

        public FindForm()
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(280, 105);
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { text, matchCase, wholeWords, find, status });
            AcceptButton = find;
            text.TextChanged += (s, e) => started = false;
            matchCase.CheckedChanged += (s, e) => started = false;
            wholeWords.CheckedChanged += (s, e) => started = false;
            find.Click += (s, e) => FindNext();
        }

        /// <summary>The tab searched.</summary>
        internal void SetPreviewTab(DockedPreviewTabs.PreviewTab tab) => this.tab = tab;

        private void FindNext()
        {
            bool found = started ? tab.HasSearchResult() : tab.StartSearch(text.Text, matchCase.Checked, wholeWords.Checked);
            started = found;
            status.Text = found ? "" : "Not found";
        }
    }

    /// <summary>Edits a page's watermark text, for that page or for all pages.</summary>
    internal class WatermarkForm : Form
    {
        private readonly CheckBox enabled = new CheckBox { Text = "Enabled", Left = 10, Top = 10 };
        private readonly TextBox text = new TextBox { Left = 10, Top = 40, Width = 260 };
        private readonly CheckBox allPages = new CheckBox { Text = "Apply to all pages", Left = 10, Top = 70, Width = 200 };
        private Watermark watermark;

        public WatermarkForm()
        {
            Text = "Watermark";
            ClientSize = new Size(280, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button ok = new Button { Text = "OK", Left = 110, Top = 105, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 195, Top = 105, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { enabled, text, allPages, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows a copy of the watermark.</summary>
        internal void SetWatermark(Watermark value)
        {
            watermark = value.Clone();
            enabled.Checked = watermark.Enabled;
            text.Text = watermark.Text;
        }

        /// <summary>Whether the watermark goes on all pages.</summary>
        internal bool AppliesToAllPages() => allPages.Checked;

        /// <summary>The watermark as edited.</summary>
        internal Watermark GetWatermark()
        {
            watermark.Enabled = enabled.Checked;
            watermark.Text = text.Text;
            return watermark;
        }
    }

    /// <summary>Edits the paper and margins of a page (millimeters), for the page or for the report.</summary>
    internal class PageSetupForm : Form
    {
        private readonly NumericUpDown[] boxes = new NumericUpDown[6];
        private readonly CheckBox landscape = new CheckBox { Text = "Landscape", Left = 10, Top = 190 };
        private readonly CheckBox toReport = new CheckBox { Text = "Apply to the report", Left = 130, Top = 190, Width = 150 };
        private ReportPage page;

        public PageSetupForm()
        {
            Text = "Page Setup";
            ClientSize = new Size(290, 255);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            string[] names = { "Width", "Height", "Left", "Top", "Right", "Bottom" };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Left = 10, Top = 13 + i * 29, Width = 100 });
                Controls.Add(boxes[i] = new NumericUpDown { Left = 120, Top = 10 + i * 29, Width = 100, Maximum = 5000, DecimalPlaces = 1 });
            }
            Button ok = new Button { Text = "OK", Left = 120, Top = 220, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 205, Top = 220, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { landscape, toReport, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormClosed += (s, e) => { if (DialogResult == DialogResult.OK) Apply(); };
        }

        /// <summary>Shows the page's paper and margins.</summary>
        internal void SetPage(ReportPage value)
        {
            page = value;
            float[] v = { page.PaperWidth, page.PaperHeight, page.LeftMargin, page.TopMargin, page.RightMargin, page.BottomMargin };
            for (int i = 0; i < v.Length; i++)
                boxes[i].Value = (decimal)v[i];
            landscape.Checked = page.Landscape;
        }

        /// <summary>Whether the report's page gets the settings and the report is prepared again.</summary>
        internal bool AppliesToReport() => toReport.Checked;

        private void Apply()
        {
            page.PaperWidth = (float)boxes[0].Value;
            page.PaperHeight = (float)boxes[1].Value;
            page.LeftMargin = (float)boxes[2].Value;
            page.TopMargin = (float)boxes[3].Value;
            page.RightMargin = (float)boxes[4].Value;
            page.BottomMargin = (float)boxes[5].Value;
            page.Landscape = landscape.Checked;
        }
    }
}

namespace FastReport.Utils
{
    public static partial class Config
    {
        /// <summary>The mail account reports are sent from.</summary>
        public static EmailSettings EmailSettings { get; } = new EmailSettings();
    }
}

namespace FastReport.Export.Email
{
    /// <summary>A mail account: the SMTP host and the sender.</summary>
    public class EmailSettings
    {
        public string Host { get; set; } = "";
        public int Port { get; set; } = 25;
        public string Address { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public bool EnableSSL { get; set; }
    }

    /// <summary>Sends the prepared report as a PDF attachment through the account's SMTP host.</summary>
    public class EmailExport
    {
        public EmailSettings Account { get; set; } = new EmailSettings();
        public string Address { get; set; } = "";
        public string Subject { get; set; } = "";
        public string MessageBody { get; set; } = "";

        /// <summary>Asks for the recipient and the subject.</summary>
        public DialogResult ShowDialog()
        {
            // This stub asks only for the recipient and the subject; the engine's e-mail export
            // dialog also lets the user change the mail account and other message settings.
            using (Form f = new Form { Text = "Send by e-mail", ClientSize = new Size(300, 110), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                TextBox to = new TextBox { Left = 80, Top = 10, Width = 210, Text = Address };
                TextBox subject = new TextBox { Left = 80, Top = 40, Width = 210, Text = Subject };
                Button ok = new Button { Text = "OK", Left = 130, Top = 75, DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", Left = 215, Top = 75, DialogResult = DialogResult.Cancel };
                f.Controls.AddRange(new Control[] { new Label { Text = "To", Left = 10, Top = 13 }, to, new Label { Text = "Subject", Left = 10, Top = 43 }, subject, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                DialogResult result = f.ShowDialog();
                Address = to.Text;
                Subject = subject.Text;
                return result;
            }
        }

        public void SendEmail(Report report)
        {
            using (System.IO.MemoryStream pdf = new System.IO.MemoryStream())
            using (MailMessage message = new MailMessage(Account.Address, Address, Subject, MessageBody))
            using (SmtpClient client = new SmtpClient(Account.Host, Account.Port) { EnableSsl = Account.EnableSSL })
            {
                // The attachment here is always a PDF named report.pdf; the engine's EmailExport
                // sends the report in whatever format its Export property selects.
                report.Export(new FastReport.Export.Pdf.PDFExport(), pdf);
                pdf.Position = 0;
                message.Attachments.Add(new Attachment(pdf, "report.pdf", "application/pdf"));
                if (Account.UserName != "")
                    client.Credentials = new System.Net.NetworkCredential(Account.UserName, Account.Password);
                client.Send(message);
            }
        }
    }
}

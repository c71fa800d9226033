// Stand-in for the missing report engine (Windows Forms side): printing. There is no printer here:
// the stand-in printer takes the pages of a PrintDocument through a print controller that writes each
// page as a PNG file into a folder named by the setting "PrinterFolder" (one subfolder per printer).
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport.Preview;

namespace FastReport.Utils
{
    public static partial class Config
    {
        /// <summary>Where the stand-in printer writes its pages: the app setting "PrinterFolder", relative to the working folder; "printer" when unset.</summary>
        public static string PrinterFolder => Path.GetFullPath(ConfigurationManager.AppSettings["PrinterFolder"] ?? "printer");
    }
}

namespace FastReport
{
    using FastReport.Print;

    /// <summary>How a report is printed.</summary>
    public partial class PrintSettings
    {
        /// <summary>The printer the job goes to; empty takes the default printer.</summary>
        public string Printer { get; set; } = "";

        /// <summary>Whether the print dialog opens before printing.</summary>
        public bool ShowDialog { get; set; } = true;
    }

    public partial class Report
    {
        public PrintSettings PrintSettings { get; } = new PrintSettings();

        /// <summary>Prints the report, preparing it first when it has no prepared pages; with PrintSettings.ShowDialog the print dialog opens first.</summary>
        public void Print()
        {
            if (PreparedPages.Count == 0)
                Prepare();
            if (PrintSettings.ShowDialog)
                using (PrintDialogForm dialog = new PrintDialogForm(PrintSettings))
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
            PrintPrepared();
        }

        /// <summary>Prints the prepared pages on the printer PrintSettings names.</summary>
        public void PrintPrepared()
        {
            if (PreparedPages.Count == 0)
                return;
            string name = ReportInfo.Name != "" ? ReportInfo.Name : FileName != "" ? Path.GetFileNameWithoutExtension(FileName) : "Report";
            using (ReportPrintDocument doc = new ReportPrintDocument(PreparedPages) { DocumentName = name })
            {
                doc.PrintController = new FilePrintController(PrintSettings.Printer);
                doc.Spool();
            }
        }
    }
}

namespace FastReport.Print
{
    /// <summary>A print job of prepared pages: each page is drawn on the graphics the print controller gives.</summary>
    internal class ReportPrintDocument : PrintDocument
    {
        private readonly PreparedPages pages;
        private int index;

        public ReportPrintDocument(PreparedPages pages) { this.pages = pages; }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // printer graphics count in hundredths of an inch, page objects in pixels of 1/96 inch
            pages[index].Draw(e.Graphics, 100f / 96f);
            index++;
            e.HasMorePages = index < pages.Count;
        }

        /// <summary>Runs the job as the stand-in printer's spooler: each page, at its own paper size, through the print controller.</summary>
        public void Spool()
        {
            index = 0;
            PrintEventArgs job = new PrintEventArgs();
            OnBeginPrint(job);
            if (job.Cancel)
                return;
            PrintController.OnStartPrint(this, job);
            PrintPageEventArgs e;
            do
            {
                PreparedPage page = pages[index];
                // paper size in hundredths of an inch
                Rectangle paper = new Rectangle(0, 0, (int)Math.Round(page.PaperWidth / 0.254f), (int)Math.Round(page.PaperHeight / 0.254f));
                Graphics g = PrintController.OnStartPage(this, new PrintPageEventArgs(null, paper, paper, null));
                e = new PrintPageEventArgs(g, paper, paper, null);
                OnPrintPage(e);
                PrintController.OnEndPage(this, e);
            }
            while (e.HasMorePages && !e.Cancel);
            OnEndPrint(job);
            PrintController.OnEndPrint(this, job);
        }
    }

    /// <summary>The stand-in printer's controller: each page becomes a 96 dpi PNG file named after the document and the page number.</summary>
    internal class FilePrintController : PrintController
    {
        private readonly string folder;
        private string prefix;
        private int pageNo;
        private Bitmap bitmap;
        private Graphics graphics;

        public FilePrintController(string printer)
        {
            if (string.IsNullOrEmpty(printer))
                printer = "Default";
            folder = Path.Combine(Utils.Config.PrinterFolder, Safe(printer));
        }

        private static string Safe(string name) =>
            new string(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());

        public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
        {
            Directory.CreateDirectory(folder);
            prefix = Safe(document.DocumentName) + " " + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff");
            pageNo = 0;
        }

        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            bitmap = new Bitmap(Math.Max(1, (int)Math.Round(e.PageBounds.Width * 0.96)), Math.Max(1, (int)Math.Round(e.PageBounds.Height * 0.96)));
            bitmap.SetResolution(96, 96);
            graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);
            graphics.ScaleTransform(0.96f, 0.96f);
            return graphics;
        }

        public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
        {
            graphics.Dispose();
            pageNo++;
            bitmap.Save(Path.Combine(folder, prefix + " p" + pageNo + ".png"), ImageFormat.Png);
            bitmap.Dispose();
        }
    }

    /// <summary>A plain print dialog: the printer to print on. The stand-in printer's folder lists the printers used so far.</summary>
    internal class PrintDialogForm : Form
    {
        private readonly PrintSettings settings;
        private readonly ComboBox printer = new ComboBox { Left = 80, Top = 16, Width = 240 };

        public PrintDialogForm(PrintSettings settings)
        {
            this.settings = settings;
            Text = "Print";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(340, 90);
            Controls.Add(new Label { Text = "Printer:", Left = 12, Top = 19, Width = 64 });
            if (Directory.Exists(Utils.Config.PrinterFolder))
                printer.Items.AddRange(Directory.GetDirectories(Utils.Config.PrinterFolder).Select(Path.GetFileName).ToArray());
            printer.Text = settings.Printer != "" ? settings.Printer : "Default";
            Controls.Add(printer);
            Button ok = new Button { Text = "OK", Left = 164, Top = 54, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 245, Top = 54, DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                settings.Printer = printer.Text == "Default" ? "" : printer.Text;
            base.OnFormClosed(e);
        }
    }
}

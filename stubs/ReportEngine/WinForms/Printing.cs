// Stand-in for the missing report engine (Windows Forms side): printing. There is no printer here:
// the stand-in printer takes the pages of a PrintDocument through a print controller that writes each
// page as a PNG file into a folder named by the setting "PrinterFolder" (one subfolder per printer).
// The print dialog is the project's (PrintSettingsDialogs/PrinterSettingsForm).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport.Preview;
using PrintSettingsDialogs;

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
                using (PrinterSettingsForm dialog = new PrinterSettingsForm())
                {
                    dialog.SetReport(this);
                    dialog.SetPrintOnly(true);
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                }
            PrintPrepared();
        }

        /// <summary>Prints the prepared pages that PrintSettings chooses, in its order and copies, on the printer it names.</summary>
        public void PrintPrepared()
        {
            List<PreparedPage> pages = PagesToPrint();
            if (pages.Count == 0)
                return;
            string name = ReportInfo.Name != "" ? ReportInfo.Name : FileName != "" ? Path.GetFileNameWithoutExtension(FileName) : "Report";
            using (ReportPrintDocument doc = new ReportPrintDocument(pages) { DocumentName = name })
            {
                doc.PrintController = new FilePrintController(PrintSettings.Printer);
                doc.Spool();
            }
        }

        /// <summary>The pages of the page range (odd or even ones only, when so set), reversed when so set, each copy in turn (collated) or each page's copies together.</summary>
        private List<PreparedPage> PagesToPrint()
        {
            PrintSettings s = PrintSettings;
            HashSet<int> numbers = new HashSet<int>();
            if (s.PageRange == PageRange.Current)
                numbers.Add(s.CurPage);
            else if (s.PageRange == PageRange.PageNumbers)
                foreach (string part in s.PageNumbers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] ends = part.Split('-');
                    if (!int.TryParse(ends[0].Trim(), out int from))
                        continue;
                    int to = ends.Length == 1 ? from : int.TryParse(ends[1].Trim(), out int last) ? last : PreparedPages.Count;
                    for (int i = from; i <= to; i++)
                        numbers.Add(i);
                }
            List<PreparedPage> pages = PreparedPages.Where((p, i) =>
                (s.PageRange == PageRange.All || numbers.Contains(i + 1)) &&
                (s.PrintPages == PrintPages.All || (s.PrintPages == PrintPages.Odd) == ((i + 1) % 2 == 1))).ToList();
            if (s.Reverse)
                pages.Reverse();
            int copies = Math.Max(1, s.Copies);
            return s.Collate
                ? Enumerable.Range(0, copies).SelectMany(c => pages).ToList()
                : pages.SelectMany(p => Enumerable.Repeat(p, copies)).ToList();
        }
    }
}

namespace FastReport.Print
{
    /// <summary>A print job of prepared pages: each page is drawn on the graphics the print controller gives.</summary>
    internal class ReportPrintDocument : PrintDocument
    {
        private readonly List<PreparedPage> pages;
        private int index;

        public ReportPrintDocument(List<PreparedPage> pages) { this.pages = pages; }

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
}

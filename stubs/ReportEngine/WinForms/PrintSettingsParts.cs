// Stand-in for the missing report engine (Windows Forms side): the print settings that the print
// dialog (PrintSettingsDialogs/PrinterSettingsForm) shows and sets. The stand-in printer takes the
// page range, odd/even pages, order, copies and collation; the rest is kept for the dialog.
using System.Drawing.Printing;

namespace FastReport
{
    /// <summary>Which of the chosen pages are printed.</summary>
    public enum PrintPages { All, Odd, Even }

    /// <summary>How pages are put on the sheets: one a sheet, split over sheets, or scaled several to a sheet.</summary>
    public enum PrintMode { Default, Split, Scale }

    /// <summary>How many pages go on a sheet in the scale print mode.</summary>
    public enum PagesOnSheet { One, Two, Four, Eight }

    public partial class PrintSettings
    {
        public bool SavePrinterWithReport { get; set; }
        public bool PrintToFile { get; set; }
        public string PrintToFileName { get; set; } = "";
        public PageRange PageRange { get; set; }

        /// <summary>Page numbers and ranges, such as "1,3-5", for PageRange.PageNumbers.</summary>
        public string PageNumbers { get; set; } = "";

        /// <summary>The page the preview shows (from 1), for PageRange.Current.</summary>
        public int CurPage { get; set; } = 1;

        public int Copies { get; set; } = 1;
        public bool Collate { get; set; } = true;
        public PrintPages PrintPages { get; set; }
        public bool Reverse { get; set; }
        public Duplex Duplex { get; set; } = Duplex.Default;
        public int PaperSource { get; set; } = 7;
        public PrintMode PrintMode { get; set; }
        public float PrintOnSheetWidth { get; set; } = 210;
        public float PrintOnSheetHeight { get; set; } = 297;
        public int PrintOnSheetRawPaperSize { get; set; }
        public PagesOnSheet PagesOnSheet { get; set; }
    }
}

namespace FastReport.Utils
{
    public static partial class Config
    {
        public static PreviewSettings PreviewSettings { get; } = new PreviewSettings();
    }

    /// <summary>The settings of the preview.</summary>
    public class PreviewSettings
    {
        /// <summary>Whether the print dialog offers printing to a file.</summary>
        public bool AllowPrintToFile { get; set; } = true;
    }
}

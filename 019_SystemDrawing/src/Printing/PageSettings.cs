namespace System.Drawing.Printing
{
    /// <summary>
    /// Settings of one printed page.
    /// </summary>
    public class PageSettings : ICloneable
    {
        /// <summary>
        /// Takes the default page of the printer.
        /// </summary>
        public PageSettings()
        {
            var defaults = new PrinterSettings().DefaultPageSettings;
            PrinterSettings = defaults.PrinterSettings;
            Landscape = defaults.Landscape;
            PaperSize = defaults.PaperSize;
            PaperSource = defaults.PaperSource;
        }

        internal PageSettings(PrinterSettings printerSettings, bool landscape, PaperSize paperSize, PaperSource paperSource)
        {
            PrinterSettings = printerSettings;
            Landscape = landscape;
            PaperSize = paperSize;
            PaperSource = paperSource;
        }

        public PrinterSettings PrinterSettings { get; set; }

        public bool Landscape { get; set; }

        public PaperSize PaperSize { get; set; }

        public PaperSource PaperSource { get; set; }

        /// <summary>
        /// Dots per inch at which the print controller rasterizes content that the PDF can't hold
        /// as vectors.
        /// </summary>
        public int Resolution { get; set; } = 72;

        /// <summary>
        /// The page in hundredths of an inch, turned on its side when Landscape.
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                return Landscape
                    ? new Rectangle(0, 0, PaperSize.Height, PaperSize.Width)
                    : new Rectangle(0, 0, PaperSize.Width, PaperSize.Height);
            }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

namespace System.Drawing.Printing
{
    /// <summary>
    /// A print job: Print raises PrintPage for each page until a handler stops asking for more,
    /// and the PrintController writes the pages (StandardPrintController: a PDF at
    /// OutputFileName).
    /// </summary>
    public class PrintDocument
    {
        public PrinterSettings PrinterSettings { get; set; } = new PrinterSettings();

        public PageSettings DefaultPageSettings => PrinterSettings.DefaultPageSettings;

        public PrintController PrintController { get; set; } = new StandardPrintController();

        public string OutputFileName { get; set; }

        public event EventHandler<PrintEventArgs> BeginPrint;

        public event EventHandler<PrintEventArgs> EndPrint;

        public event EventHandler<QueryPageSettingsEventArgs> QueryPageSettings;

        public event EventHandler<PrintPageEventArgs> PrintPage;

        /// <summary>
        /// Each page gets its own copy of DefaultPageSettings, which QueryPageSettings may change.
        /// A PDF has no hardware margins, so the margin bounds are the page bounds. Cancel in
        /// BeginPrint prints nothing; Cancel on a page ends the job after that page.
        /// </summary>
        public void Print()
        {
            var printArgs = new PrintEventArgs();
            BeginPrint?.Invoke(this, printArgs);
            if (printArgs.Cancel)
                return;

            PrintController.OnStartPrint(this, printArgs);
            try
            {
                bool morePages;
                do
                {
                    var queryArgs = new QueryPageSettingsEventArgs((PageSettings)DefaultPageSettings.Clone());
                    QueryPageSettings?.Invoke(this, queryArgs);
                    if (queryArgs.Cancel)
                        break;

                    var bounds = queryArgs.PageSettings.Bounds;
                    var pageArgs = new PrintPageEventArgs(null, bounds, bounds, queryArgs.PageSettings);
                    try
                    {
                        pageArgs.SetGraphics(PrintController.OnStartPage(this, pageArgs));
                        PrintPage?.Invoke(this, pageArgs);
                        PrintController.OnEndPage(this, pageArgs);
                    }
                    finally
                    {
                        pageArgs.Dispose();
                    }
                    morePages = pageArgs.HasMorePages && !pageArgs.Cancel;
                }
                while (morePages);
            }
            finally
            {
                PrintController.OnEndPrint(this, printArgs);
                EndPrint?.Invoke(this, printArgs);
            }
        }
    }
}

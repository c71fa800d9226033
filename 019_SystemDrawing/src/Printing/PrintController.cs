namespace System.Drawing.Printing
{
    /// <summary>
    /// Where PrintDocument.Print sends the job: it opens and closes the job and each page, and
    /// gives the Graphics a page is drawn on.
    /// </summary>
    public abstract class PrintController
    {
        public abstract void OnStartPrint(PrintDocument document, PrintEventArgs e);

        public abstract Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e);

        public abstract void OnEndPage(PrintDocument document, PrintPageEventArgs e);

        public abstract void OnEndPrint(PrintDocument document, PrintEventArgs e);
    }
}

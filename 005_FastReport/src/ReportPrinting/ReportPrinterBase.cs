using System;
using System.Drawing.Printing;
using FastReport;
using FastReport.Utils;
using FastReport.Export;
using Pagination;

namespace ReportPrinting
{
        /// <summary>
        /// Defines a base object for printer objects.
        /// </summary>
    internal abstract class ReportPrinterBase
    {
            Report FReport;
            PrintDocument FPrintDoc;
            PageCursor FPages;
            ReportPage FCurrentPage;
            int FCurrentPageNo;
            int FPrintedPageCount;

            /// <summary>
            /// Occurs when new document is starting to print.
            /// </summary>
            public abstract void QueryPageSettings(object sender, QueryPageSettingsEventArgs e);

            /// <summary>
            /// Occurs when new page is starting to print.
            /// </summary>
            public abstract void OnPrintPage(object sender, PrintPageEventArgs e);

            /// <summary>
            /// Initializes a new instance of the <see cref="ReportPrinterBase"/> class.
            /// </summary>
            public ReportPrinterBase(Report report, PrintDocument doc, int curPage)
            {
                FReport = report;
                FPrintDoc = doc;
                FPages = new PageCursor(report, curPage);

                // assign printer settings
                if (!string.IsNullOrEmpty(report.PrintSettings.Printer))
                    FPrintDoc.PrinterSettings.PrinterName = report.PrintSettings.Printer;
                if (report.PrintSettings.PrintToFile)
                {
                    FPrintDoc.PrinterSettings.PrintFileName = report.PrintSettings.PrintToFileName;
                    FPrintDoc.PrinterSettings.PrintToFile = true;
                }
                if (!string.IsNullOrEmpty(report.ReportInfo.Name))
                    FPrintDoc.DocumentName = report.ReportInfo.Name;
                else
                    FPrintDoc.DocumentName = report.FileName;
                if (report.PrintSettings.Copies < 1)
                    report.PrintSettings.Copies = 1;
                FPrintDoc.PrinterSettings.Copies = (short)report.PrintSettings.Copies;
                FPrintDoc.PrinterSettings.Collate = report.PrintSettings.Collate;
            }

            /// <summary>
            /// Gets a report instance.
            /// </summary>
            public Report GetReport()
            {
                return FReport;
            }

            /// <summary>
            /// Gets a printed document.
            /// </summary>
            public PrintDocument GetPrintDocument()
            {
                return FPrintDoc;
            }

            /// <summary>
            /// Gets a list of pages to be printed.
            /// </summary>
            public PageCursor GetPageCursor()
            {
                return FPages;
            }

            /// <summary>
            /// Gets the current page being processed.
            /// </summary>
            public ReportPage GetCurrentPage()
            {
                return FCurrentPage;
            }

            /// <summary>
            /// Sets the current page being processed.
            /// </summary>
            public void SetCurrentPage(ReportPage value)
            {
                FCurrentPage = value;
            }

            /// <summary>
            /// Gets the index of current page being processed.
            /// </summary>
            public int GetPageIndex()
            {
                return FCurrentPageNo;
            }

            /// <summary>
            /// Sets the index of current page being processed.
            /// </summary>
            public void SetPageIndex(int value)
            {
                FCurrentPageNo = value;
            }

            /// <summary>
            /// Retrieves the next page to be printed.
            /// </summary>
            /// <returns>Report page.</returns>
            protected ReportPage GetNextPage()
            {
                FCurrentPageNo = 0;
                if (GetPageCursor().GetNextPageIndex(ref FCurrentPageNo))
                    return GetReport().PreparedPages.GetPage(FCurrentPageNo);
                else
                    return null;
            }

            /// <summary>
            /// Checks if document has pages to be printed.
            /// </summary>
            protected bool HasMorePages()
            {
                return GetPageCursor().GetCount() > 0;
            }

            /// <summary>
            /// Sets the paper size in QueryPageSettingsEventArgs argument.
            /// </summary>
            /// <param name="page">Report page.</param>
            /// <param name="e">Event args.</param>
            protected void SetPaperSizeFromPage(ReportPage page, QueryPageSettingsEventArgs e)
            {
                float w = page.PaperWidth;
                float h = page.PaperHeight;
                if (page.Landscape)
                {
                    // swap sizes
                    w = page.PaperHeight;
                    h = page.PaperWidth;
                }

                MatchPaperSize(w, h, e);
            }

            /// <summary>
            /// Sets the specified paper size in QueryPageSettingsEventArgs argument.
            /// </summary>
            /// <param name="w">Paper width.</param>
            /// <param name="h">Paper height.</param>
            /// <param name="e">Event args.</param>
            protected void MatchPaperSize(float w, float h, QueryPageSettingsEventArgs e)
            {
                float printerW, printerH;

                foreach (PaperSize size in e.PageSettings.PrinterSettings.PaperSizes)
                {
                    // size.Width and size.Height are in 1/100 or inch, we need mm
                    printerW = size.Width / 100f * 25.4f;
                    printerH = size.Height / 100f * 25.4f;

                    if (Math.Abs(w - printerW) < 5 && Math.Abs(h - printerH) < 5)
                    {
                        e.PageSettings.PaperSize = size;
                        return;
                    }
                }

                // if we can't find a correct paper size, insert a custom size
                PaperSize customSize = new PaperSize();
                customSize.Width = (int)Math.Round(w / 25.4f * 100);
                customSize.Height = (int)Math.Round(h / 25.4f * 100);
                e.PageSettings.PaperSize = customSize;
            }

            /// <summary>
            /// Sets the paper source in QueryPageSettingsEventArgs argument.
            /// </summary>
            /// <param name="page">Report page.</param>
            /// <param name="e">Event args.</param>
            protected void SetPaperSource(ReportPage page, QueryPageSettingsEventArgs e)
            {
                int paperSource = GetReport().PrintSettings.PaperSource;
                if (paperSource == (int)System.Drawing.Printing.PaperSourceKind.AutomaticFeed)
                    paperSource = GetPageIndex() == 0 ? page.FirstPageSource : page.OtherPagesSource;

                if (paperSource == (int)System.Drawing.Printing.PaperSourceKind.AutomaticFeed)
                    return;

                foreach (PaperSource source in e.PageSettings.PrinterSettings.PaperSources)
                {
                    if (source.RawKind == paperSource)
                    {
                        e.PageSettings.PaperSource = source;
                        return;
                    }
                }
            }

            /// <summary>
            /// Fires the OnProgress event.
            /// </summary>
            /// <param name="e">Event args.</param>
            protected void ReportProgress(PrintPageEventArgs e)
            {
                FPrintedPageCount++;
                Config.ReportSettings.OnProgress(GetReport(), String.Format(Res.Get(ResourceKeys.GetKey("")), FPrintedPageCount),
                FPrintedPageCount, 0);
            }

            /// <summary>
            /// Checks if user cancels the operation.
            /// </summary>
            /// <param name="e">Event args.</param>
            protected void CheckAborted(PrintPageEventArgs e)
            {
                if (GetReport().Aborted)
                    e.Cancel = true;
            }
    }
}

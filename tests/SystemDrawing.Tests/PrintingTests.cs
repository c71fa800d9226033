/*
 * Exercises printing end to end and inspects printer settings objects. A three-page job goes
 * through StandardPrintController into a PDF file, which is checked by scanning its raw text for
 * page objects and media boxes. A new PrinterSettings is checked for its paper sizes, its paper
 * source and a default page whose bounds follow orientation.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace SystemDrawing.Tests
{
    public class PrintingTests
    {
        [Fact]
        public void StandardPrintController_WritesAPdfPageForEachPrintedPage()
        {
            // A folder named by a fresh GUID keeps runs apart, and the finally block deletes it
            // recursively even when an assertion fails.
            var dir = Path.Combine(Path.GetTempPath(), "sdtests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var file = Path.Combine(dir, "out.pdf");
                var document = new PrintDocument { PrintController = new StandardPrintController(), OutputFileName = file };
                int query = 0, printed = 0;
                // QueryPageSettings is raised once per page, so only the second page, where the
                // counter reaches 2, is landscape.
                document.QueryPageSettings += (s, e) => e.PageSettings.Landscape = ++query == 2;
                document.PrintPage += (s, e) =>
                {
                    Assert.NotNull(e.Graphics);
                    // HasMorePages stays true while printed is 1 or 2; the third call ends the
                    // job, giving three pages.
                    e.HasMorePages = ++printed < 3;
                };

                document.Print();

                // Latin1 maps each byte to one char, so binary streams in the PDF cannot break the
                // regex scans.
                var pdf = Encoding.Latin1.GetString(File.ReadAllBytes(file));
                Assert.StartsWith("%PDF", pdf);
                // The lookahead skips the /Pages tree node so that only page objects are counted.
                Assert.Equal(3, Regex.Matches(pdf, @"/Type /Page\b(?!s)").Count);
                // The landscape page of A4 is 842 by 595 points; the others stay upright.
                var boxes = Regex.Matches(pdf, @"/MediaBox \[0 0 (\d+) (\d+)\]").Select(m => m.Groups[1].Value + "x" + m.Groups[2].Value).ToList();
                Assert.Equal(new[] { "595x842", "842x595", "595x842" }, boxes);
                // A landscape setting made for one page must not reach the document's defaults.
                Assert.False(document.DefaultPageSettings.Landscape);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PrinterSettings_ListsPaperSizesAndDefaultsToA4FromTheTray()
        {
            var settings = new PrinterSettings();

            var sizes = settings.PaperSizes.Cast<PaperSize>().ToList();
            var a4 = sizes.Single(p => p.Kind == PaperKind.A4);
            // Sizes are in hundredths of an inch: A4 is 8.27 by 11.69 inches.
            Assert.Equal((827, 1169), (a4.Width, a4.Height));
            Assert.Contains(sizes, p => p.Kind == PaperKind.Letter && p.Width == 850 && p.Height == 1100);
            // The printer lists one source, automatic feed, yet the default page reports a form
            // source named Tray.
            Assert.Equal(PaperSourceKind.AutomaticFeed, Assert.Single(settings.PaperSources.Cast<PaperSource>()).Kind);

            var page = settings.DefaultPageSettings;
            // The getter returns the same instance each time, so the Landscape change below is
            // made on the stored defaults.
            Assert.Same(page, settings.DefaultPageSettings);
            Assert.Equal(PaperKind.A4, page.PaperSize.Kind);
            Assert.Equal((PaperSourceKind.FormSource, "Tray"), (page.PaperSource.Kind, page.PaperSource.SourceName));
            Assert.Equal(new Rectangle(0, 0, 827, 1169), page.Bounds);
            page.Landscape = true;
            // Landscape swaps width and height in Bounds.
            Assert.Equal(new Rectangle(0, 0, 1169, 827), page.Bounds);
            // A new PageSettings takes the printer's untouched defaults.
            Assert.False(new PageSettings().Landscape);
            Assert.Equal(PaperKind.A4, new PageSettings().PaperSize.Kind);
        }
    }
}

/*
 * Runs Printer.exe under Mono as a separate process, with a job argument that picks pdf, pdfA,
 * rtf, print, show or design. Each run works in a TempFolder that holds copies of the 015 example
 * files, and the tests check exit codes, files written there and the process output. Jobs that
 * only write files start Printer directly. Jobs that open windows start this test assembly as an
 * exe instead. It calls Printer's entry point and logs "window: " plus the title of each window
 * before answering it. The folder is removed in Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace ReportPrograms.Tests
{
    /// <summary>015 Printer, run as a process on its example: a delivery note from DataSet XML and CSV.</summary>
    public class PrinterTests : IDisposable
    {
        /// <summary>
        /// These arguments name the report, the DataSet XML and the first CSV file, and each test
        /// appends them after its own job and output arguments.
        /// </summary>
        private const string Data = "--rep=Lieferschein.frx --data=lieferung.xml --csv1=adressen.csv";
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder.
        /// </summary>
        private readonly TempFolder dir = new TempFolder("015");

        public void Dispose() => dir.Dispose();

        private static string Printer => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Printer.exe");

        /// <summary>This assembly run as an exe: it runs Printer and answers its windows.</summary>
        private static string PrinterUser => ProgramRun.ProgramUser;

        /// <summary>
        /// The working folder is dir.Path, so relative names such as out.pdf and Lieferschein.frx
        /// resolve inside the temp folder.
        /// </summary>
        private (int code, string output) Run(string exe, string args) => ProgramRun.Run(exe, args, dir.Path);

        [Fact]
        public void Pdf_job_writes_the_prepared_report_as_pdf()
        {
            Assert.Equal(0, Run(Printer, "--job=pdf --out=out.pdf " + Data).code);
            string pdf = File.ReadAllText(dir.File("out.pdf"));
            Assert.StartsWith("%PDF-", pdf);
            // "/Count 1" in the PDF page tree means the prepared report has exactly one page.
            Assert.Contains("/Count 1", pdf);
            // A plain pdf job carries no PDF/A identification, unlike the pdfA job below.
            Assert.DoesNotContain("pdfaid:part", pdf);
        }

        [Fact]
        public void PdfA_job_writes_a_pdf_that_claims_pdfa_3b()
        {
            Assert.Equal(0, Run(Printer, "--job=pdfA --out=out.pdf " + Data).code);
            // This is the PDF/A identification in the XMP metadata: part 3, conformance level B.
            Assert.Contains("<pdfaid:part>3</pdfaid:part><pdfaid:conformance>B</pdfaid:conformance>", File.ReadAllText(dir.File("out.pdf")));
        }

        [Fact]
        public void Rtf_job_writes_the_report_as_rtf()
        {
            Assert.Equal(0, Run(Printer, "--job=rtf --out=out.rtf " + Data).code);
            string rtf = File.ReadAllText(dir.File("out.rtf"));
            Assert.StartsWith("{\\rtf1", rtf);
            // Text from the bound data reaching the RTF shows that the data sources were filled,
            // not only the report layout.
            Assert.Contains("Schrauben M6 x 40", rtf);
            Assert.Contains("Meier GmbH", rtf);
        }

        [Fact]
        public void Print_job_prints_each_page_to_the_printer()
        {
            (int code, string output) = Run(PrinterUser, "--job=print " + Data);
            // Passing the output as the message shows Printer's stdout and stderr whenever the
            // exit code is not 0.
            Assert.True(code == 0, output);
            Assert.Contains("window: Print", output);
            // The printer writes pages as PNG files under printer/Default in the working folder.
            // Assert.Single requires exactly one printed page.
            string[] pages = Directory.GetFiles(Path.Combine(dir.Path, "printer", "Default"), "Lieferschein *.png");
            using (Image page = Image.FromFile(Assert.Single(pages)))
                Assert.Equal(new Size(794, 1122), page.Size);
        }

        [Fact]
        public void Show_job_previews_the_report_and_ends_when_the_preview_closes()
        {
            (int code, string output) = Run(PrinterUser, "--job=show " + Data);
            Assert.True(code == 0, output);
            // ProgramUser logs the preview's title and then closes the window. Exit code 0 shows
            // that Printer ended once the preview closed.
            Assert.Contains("window: Preview - Lieferschein", output);
        }

        [Fact]
        public void Design_job_opens_the_designer_and_ends_when_it_closes()
        {
            (int code, string output) = Run(PrinterUser, "--job=design " + Data);
            Assert.True(code == 0, output);
            // Only the appearance of a window is checked here; its title is not pinned.
            Assert.Contains("window: ", output);
        }

        [Fact]
        public void Without_job_or_with_a_missing_report_the_error_box_shows_and_the_exit_code_is_minus_one()
        {
            (int code, string output) = Run(PrinterUser, "--rep=Lieferschein.frx");
            // A process exit status keeps only its low 8 bits, so an exit code of -1 is read here
            // as 255.
            Assert.Equal(255, code);
            Assert.Contains("window: FEHLER", output);

            (code, output) = Run(PrinterUser, "--job=pdf --out=out.pdf --rep=Missing.frx");
            Assert.Equal(255, code);
            Assert.Contains("window: FEHLER", output);
        }

        [Fact]
        public void Each_csv_file_registers_its_table_by_base_name_read_as_ascii_with_quotes_kept()
        {
            // File.WriteAllText writes UTF-8, and the file is pipe-separated. Its table name is
            // expected to be "Position", the file's base name.
            File.WriteAllText(dir.File("Position.csv"), "Artikel|Menge\nDübel 8 mm|50\n");
            Assert.Equal(0, Run(Printer, "--job=rtf --out=out.rtf --rep=Lieferschein.frx --csv1=adressen.csv --csv2=Position.csv").code);
            string rtf = File.ReadAllText(dir.File("out.rtf"));
            Assert.Contains("Meier GmbH", rtf);
            // The quotes around the field in adressen.csv are kept in the value and printed.
            Assert.Contains("\"12345 Musterstadt\"", rtf);
            // the two bytes of "ü" in UTF-8 are no US-ASCII letters
            Assert.Contains("D??bel 8 mm", rtf);
            // The Menge value 50 from the new Position.csv appears in the report, which shows the
            // table was registered under its base name.
            Assert.Contains("50 Stk.", rtf);
        }
    }
}

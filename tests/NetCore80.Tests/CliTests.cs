/*
 * Runs the command-line report generator in-process by invoking its entry point with arguments,
 * then checks its exit codes and output files. For each test, Args writes a one-band JSON report
 * template and its data into a fresh temp folder and builds the template, data and output options.
 * PdfText turns a PDF into searchable text by appending the inflated content of its compressed
 * streams. Anything Main throws arrives wrapped in TargetInvocationException, because the call
 * goes through reflection.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

namespace NetCore80.Tests
{
    /// <summary>The command-line generator, run through its Main.</summary>
    public class CliTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("cli").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Holds three rows, so every rendering test expects exactly the lines Row Alpha, Row Bravo
        /// and Row Charlie.
        /// </summary>
        internal const string Json = "{\"items\":[{\"name\":\"Alpha\"},{\"name\":\"Bravo\"},{\"name\":\"Charlie\"}]}";

        internal const string Template = @"<Report><Dictionary><JsonDataSourceConnection Name=""Data"" /></Dictionary>
<ReportPage><DataBand Height=""20"" DataSource=""items""><TextObject Width=""200"" Height=""20"" Text=""Row [items.name]"" /></DataBand></ReportPage></Report>";

        /// <summary>
        /// Main must return int for this cast. It takes its arguments as one string array, so that
        /// array is wrapped in an object array.
        /// </summary>
        private static int Run(params string[] args) =>
            (int)Assembly.Load("FastReportCliGenerator").EntryPoint.Invoke(null, new object[] { args });

        private string[] Args(string template, string output, params string[] more)
        {
            // Both files are rewritten on each call, so a test that deletes d.json, as
            // BadFormatOrMissingFiles_Throw does, must do so after calling Args.
            File.WriteAllText(Path.Combine(dir, "t.frx"), template);
            File.WriteAllText(Path.Combine(dir, "d.json"), Json);
            string[] a = { "--template=" + Path.Combine(dir, "t.frx"), "--data=" + Path.Combine(dir, "d.json"), "--output=" + Path.Combine(dir, output) };
            return a.Concat(more).ToArray();
        }

        /// <summary>The text of a PDF with its deflated streams unpacked.</summary>
        internal static string PdfText(byte[] pdf)
        {
            string raw = Encoding.Latin1.GetString(pdf);
            StringBuilder sb = new StringBuilder(raw);
            for (int i = raw.IndexOf("stream\n"); i >= 0; i = raw.IndexOf("stream\n", i + 1))
            {
                int start = i + 7, end = raw.IndexOf("\nendstream", start);
                // Skips matches whose next byte is not 0x78, the first byte of a zlib header for a
                // 32 KB window. This drops uncompressed streams and the match that "endstream"
                // followed by a newline also produces.
                if (end < 0 || pdf[start] != 0x78)
                    continue;
                // DeflateStream reads raw deflate, so the two zlib header bytes are skipped and
                // the four-byte Adler-32 checksum is left off the end. For a stream running from
                // byte 100 to a newline at 150, it inflates bytes 102 to 145.
                using var z = new DeflateStream(new MemoryStream(pdf, start + 2, end - start - 6), CompressionMode.Decompress);
                // The inflated text is appended after the raw text, so one Contains call covers
                // both the PDF's plain objects and its page content.
                sb.Append(new StreamReader(z, Encoding.Latin1).ReadToEnd());
            }
            return sb.ToString();
        }

        [Fact]
        public void Pdf_HoldsEachRow()
        {
            Assert.Equal(0, Run(Args(Template, "out.pdf", "--title=T1")));
            byte[] pdf = File.ReadAllBytes(Path.Combine(dir, "out.pdf"));
            string text = PdfText(pdf);
            Assert.StartsWith("%PDF-", text);
            Assert.Contains("/FlateDecode", text);
            Assert.Contains("/Title (T1)", text);
            Assert.Contains("pdfuaid:part", text);
            foreach (string row in new[] { "Row Alpha", "Row Bravo", "Row Charlie" })
                Assert.Contains("(" + row + ") Tj", text);
        }

        [Fact]
        public void Html_HoldsEachRow()
        {
            Assert.Equal(0, Run(Args(Template, "out.html", "--format=HTML")));
            string html = File.ReadAllText(Path.Combine(dir, "out.html"));
            Assert.Contains("<html>", html);
            foreach (string row in new[] { "Row Alpha", "Row Bravo", "Row Charlie" })
                Assert.Contains(row, html);
        }

        [Fact]
        public void ExitCodes()
        {
            Assert.Equal(0, Run("--help"));
            Assert.Equal(0, Run());
            string[] noOutput = Args(Template, "x.pdf");
            // Passes only the template and data, with no --output, and expects exit code 1.
            Assert.Equal(1, Run(noOutput[0], noOutput[1]));
            string noJson = @"<Report><ReportPage><DataBand Height=""20""><TextObject Text=""x"" /></DataBand></ReportPage></Report>";
            // Expects exit code 2 for a template whose dictionary has no JSON connection.
            Assert.Equal(2, Run(Args(noJson, "x.pdf")));
        }

        [Fact]
        public void BadFormatOrMissingFiles_Throw()
        {
            // An unknown --format value surfaces as ArgumentException inside the reflection
            // wrapper.
            Assert.IsType<ArgumentException>(Assert.Throws<TargetInvocationException>(() => Run(Args(Template, "x.doc", "--format=doc"))).InnerException);
            string[] a = Args(Template, "x.pdf");
            File.Delete(Path.Combine(dir, "d.json"));
            Assert.IsType<FileNotFoundException>(Assert.Throws<TargetInvocationException>(() => Run(a)).InnerException);
        }
    }
}

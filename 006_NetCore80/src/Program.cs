/*
 * Fills an FRX report template with data from a JSON file and writes the prepared report as a PDF
 * or a single HTML file. Main turns the arguments into a dictionary through ParseArgs and answers
 * --version or --help first. It then checks the required paths and the format, loads the template,
 * and points its first JSON connection at the file's text. Finally it prepares and exports the
 * report. The exit code is 0 for success, help or version, 1 for missing required arguments, and 2
 * for errors caught during generation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using FastReport;
using FastReport.Data.JsonConnection;
using FastReport.Export.Html;
using FastReport.Export.Pdf;

namespace NetCore8._0
{
    internal class Program
    {
        /// <summary>
        /// Version is checked before help, so passing both prints only the version line.
        /// </summary>
        static int Main(string[] args)
        {
            var cli = ParseArgs(args);

            if (cli.ContainsKey("version"))
            {
                Console.WriteLine(GetVersion());
                return 0;
            }

            // A count of zero also covers arguments that were given but none of which start with
            // "--", since ParseArgs skips those.
            if (cli.ContainsKey("help") || cli.Count == 0)
            {
                PrintHelp();
                return 0;
            }

            // A bare flag such as --data is stored as "true", so it passes this check and is then
            // looked up as a file named "true".
            if (!cli.TryGetValue("template", out var templatePath) ||
                !cli.TryGetValue("data", out var dataPath) ||
                !cli.TryGetValue("output", out var outputPath))
            {
                Console.Error.WriteLine("❌ Missing required arguments.\n");
                PrintHelp();
                return 1;
            }

            // Optional PDF metadata; an absent key leaves the variable null, which the export step
            // replaces with a default.
            cli.TryGetValue("title", out var cliPdfTitle);
            cli.TryGetValue("author", out var cliPdfAuthor);
            cli.TryGetValue("subject", out var cliPdfSubject);
            cli.TryGetValue("keywords", out var cliPdfKeywords);
            cli.TryGetValue("creator", out var cliPdfCreator);
            cli.TryGetValue("producer", out var cliPdfProducer);

            // These checks sit outside the try block, so a missing file or bad format ends the
            // process with an unhandled exception instead of exit code 2. The data file is checked
            // before the template.
            if (!File.Exists(dataPath))
                throw new FileNotFoundException("Data file not found: " + dataPath);

            if (!File.Exists(templatePath))
                throw new FileNotFoundException("Template not found: " + templatePath);

            // The format is lowercased, so "PDF" becomes "pdf". The output path's extension is not
            // compared with it.
            var format = cli.TryGetValue("format", out var fmt)
                ? fmt.ToLowerInvariant()
                : "pdf";

            if (format != "pdf" && format != "html")
                throw new ArgumentException("Unsupported format: '" + format + "'. Use pdf or html.");

            try
            {
                var jsonText = File.ReadAllText(dataPath);

                // The builder carries the whole JSON text inline in the connection string, not a
                // path to the file.
                var jsonConnection = new JsonDataSourceConnectionStringBuilder
                {
                    Json = jsonText
                };

                JsonDataSourceConnection DataSourceConnection = null;

                // Always load a fresh report (avoid reusing a prepared instance)
                using (var report = new Report())
                {
                    // Every later step works on this freshly loaded report and disposes it when
                    // the using block ends.
                    report.Load(templatePath);

                    // Find first connection in report that is of this type:
                    foreach (var connection in report.Dictionary.Connections)
                    {
                        // Only the first JSON connection in the template's dictionary is rewired;
                        // any further JSON connections keep the template's own settings.
                        if (connection is JsonDataSourceConnection jdsc)
                        {
                            DataSourceConnection = jdsc;
                            break;
                        }
                    }


                    if (DataSourceConnection == null)
                    {
                        throw new Exception("No JSON data connection found in report.");
                    }

                    // This replaces whatever source the template was saved with. It must happen
                    // before the tables are rebuilt and the report is prepared, or the pages would
                    // be built from the old data.
                    DataSourceConnection.ConnectionString = jsonConnection.ToString();

                    // Update the schema based on the data supplied.
                    DataSourceConnection.CreateAllTables();

                    report.Prepare();

                    // FileMode.Create truncates an existing file. The stream is opened before
                    // exporting, so an export that throws can leave a partial file behind.
                    using (var stream = new FileStream(outputPath, FileMode.Create))
                    {
                        if (format == "pdf")
                        {
                            using (var export = new PDFExport())
                            {
                                export.Compressed = true;
                                export.AllowPrint = true;
                                export.EmbeddingFonts = true;
                                // The PDF/UA standard is applied to the exported document.
                                export.PdfCompliance = PDFExport.PdfStandard.PdfUA;
                                export.ShowProgress = false;

                                export.Title = cliPdfTitle ?? "";
                                export.Author = cliPdfAuthor ?? "";
                                export.Subject = cliPdfSubject ?? "";
                                export.Keywords = cliPdfKeywords ?? "";
                                // Creator and Producer fall back to the version string, while the
                                // other metadata fields fall back to empty strings.
                                export.Creator = cliPdfCreator ?? GetVersion();
                                export.Producer = cliPdfProducer ?? GetVersion();

                                report.Export(export, stream);
                                Console.WriteLine("Generated PDF: " + outputPath);
                            }
                        }
                        else
                        {
                            using (var export = new HTMLExport())
                            {
                                // Pictures go into the HTML itself; with SubFolder off, no side
                                // folder is used, so the output is one file.
                                export.EmbedPictures = true;
                                export.SinglePage = true; // no big dropdown page list
                                export.SubFolder = false;
                                export.ShowProgress = false;

                                report.Export(export, stream);
                                Console.WriteLine("Generated HTML: " + outputPath);
                            }
                        }
                    }

                    report.Dispose();
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // The stack trace and the inner exception are written to stderr; a null inner
                // exception prints an empty line.
                Console.Error.WriteLine("Error generating report: " + ex.Message);
                Console.Error.WriteLine(ex.StackTrace);
                Console.Error.WriteLine(ex.InnerException);
                return 2;
            }
        }

        // --key=value parser
        private static Dictionary<string, string> ParseArgs(string[] args)
        {
            // Keys ignore case, so --Template and --template match. A repeated key keeps its last
            // value.
            var dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            foreach (var arg in args)
                if (arg.StartsWith("--"))
                {
                    // Only the first '=' splits, so "--title=a=b" gives key "title" and value
                    // "a=b". "--flag" with no '=' becomes "true".
                    var kv = arg.Substring(2).Split('=', 2);
                    if (kv.Length == 1)
                        dict[kv[0]] = "true";
                    else
                        dict[kv[0]] = kv[1];
                }

            return dict;
        }

        private static string GetVersion()
        {
            var ver = Assembly.GetExecutingAssembly().GetName().Version;
            return $"FastReportCliGenerator version {ver}";
        }

        /// <summary>
        /// Help always goes to stdout, even when it follows the missing-arguments error on stderr.
        /// </summary>
        private static void PrintHelp()
        {
            Console.WriteLine();
            Console.WriteLine(GetVersion() + "\n");
            Console.WriteLine
                (@"
Usage:
  FastReportCliGenerator \
    --template=<file.frx> \
    --data=<data.json> \
    --output=<output.html|pdf> \
    [--format=html|pdf]

Options:
  --template   Path to FRX template (required)
  --data       Path to JSON data file (required)
  --output     Output file path (required)
  --format     html or pdf (default)

  --title      PDF document title (document id or number)
  --author     PDF document author (company)
  --subject    PDF document subject (document type)
  --keywords   PDF document keywords
  --creator    PDF document creator (application name)
  --producer   PDF document producer (version)

  --version    Show version and exit
  --help       Show this help

Examples:
  FastReportCliGenerator \
    --template=factura.frx \
    --data=factura.json \
    --output=factura.pdf \
    --format=pdf \
    --title='Factura 2025-001' \
    --author='TaldaNix ERP' \
    --subject='Factura cliente ACME' \
    --keywords='factura,cliente,acme'

  FastReportCliGenerator \
    --template=invoice.frx \
    --data=invoice.json \
    --output=invoice.pdf \
    --format=pdf
");
        }
    }
}

/*
 * Runs one FastReport job chosen from command-line arguments and then quits, using a WinForms
 * window only as the host for dialogs, preview and designer. On load the form reads key/value
 * arguments, registers an optional XML data set and up to ten pipe-separated CSV tables with a new
 * report, and loads the report file. It then prints, previews, opens the designer, or exports to
 * PDF, PDF/A-3b or RTF. Any failure is shown in an error box and sets exit code -1. The report is
 * disposed in every case, and the application exits once the handler returns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using Microsoft.Extensions.Configuration;

namespace Printer
{
    /// <summary>
    /// The form's only behavior is its Load handler, which InitializeComponent wires up, so
    /// constructing and running the form is enough to start the job.
    /// </summary>
    public class Printer_Form : Form
    {
        private IContainer components;
        public Printer_Form()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Reads arguments such as job=pdf rep=invoice.frx out=invoice.pdf csv1=C:\in\items.csv;
        /// AddCommandLine also accepts --key=value and /key value. Keys that are not given come
        /// back null, and each step below is skipped when its key is null.
        /// </summary>
        private void Printer_Form_Load(object sender, EventArgs e)
        {
            // Aufrufparameter runterladen
            string[] args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            // Skip(1) drops the executable path, which GetCommandLineArgs returns as its first
            // element.
            IConfigurationRoot configuration = new ConfigurationBuilder()
                .AddCommandLine(args)
                .Build();
            // The value is compared with == below, so it is case-sensitive, and an unrecognized
            // job does nothing but exit with code 0.
            String job = configuration["job"]; // print, show, design, pdf, pdfA, rtf
            String rep = configuration["rep"];
            String outfile = configuration["out"];
            String data = configuration["data"];
            String csv1 = configuration["csv1"];
            String csv2 = configuration["csv2"];
            String csv3 = configuration["csv3"];
            String csv4 = configuration["csv4"];
            String csv5 = configuration["csv5"];
            String csv6 = configuration["csv6"];
            String csv7 = configuration["csv7"];
            String csv8 = configuration["csv8"];
            String csv9 = configuration["csv9"];
            String csv10 = configuration["csv10"];
            if (job != null)
            {
                Report report = new Report();
                try
                {
                    if (data != null)
                    {
                        // The whole XML data set is registered under the single name "xml",
                        // whatever tables it contains.
                        DataSet xmldata = new DataSet();
                        xmldata.ReadXml(data);
                        report.RegisterData(xmldata, "xml");
                    }
                    // Datenquelle für CSV-Datei erstellen
                    CsvDataConnection connection = new CsvDataConnection();
                    // One connection is reused for every CSV file, so these settings apply to all
                    // of them: fields are split at "|", the first line holds column names,
                    // quotation marks are kept and values are left unconverted.
                    connection.Codepage = 20127;
                    connection.Separator = "|";
                    connection.FieldNamesInFirstString = true;
                    connection.RemoveQuotationMarks = false;
                    connection.ConvertFieldTypes = false;
                    DataTable dataTable;
                    // Each csvN block repoints the connection, rebuilds its tables and registers
                    // only the first one, named after the file without its extension, so
                    // csv3=C:\in\items.csv becomes the data source "items".
                    if (csv1 != null)
                    {
                        connection.CsvFile = csv1;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv1));
                    }
                    if (csv2 != null)
                    {
                        connection.CsvFile = csv2;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv2));
                    }
                    if (csv3 != null)
                    {
                        connection.CsvFile = csv3;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv3));
                    }
                    if (csv4 != null)
                    {
                        connection.CsvFile = csv4;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv4));
                    }
                    if (csv5 != null)
                    {
                        connection.CsvFile = csv5;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv5));
                    }
                    if (csv6 != null)
                    {
                        connection.CsvFile = csv6;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv6));
                    }
                    if (csv7 != null)
                    {
                        connection.CsvFile = csv7;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv7));
                    }
                    if (csv8 != null)
                    {
                        connection.CsvFile = csv8;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv8));
                    }
                    if (csv9 != null)
                    {
                        connection.CsvFile = csv9;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv9));
                    }
                    if (csv10 != null)
                    {
                        connection.CsvFile = csv10;
                        connection.CreateAllTables();
                        dataTable = connection.Tables[0].Table;
                        report.RegisterData(dataTable, Path.GetFileNameWithoutExtension(csv10));
                    }
                    // REP-File laden
                    if (rep != null)
                    {
                        // When rep is absent no layout is loaded, and the job below works on the
                        // new, empty report.
                        report.Load(rep);
                    }
                    // REP-File drucken
                    this.ShowInTaskbar = true;
                    // The window is restored to normal state before any print dialog, preview or
                    // designer opens from it.
                    this.WindowState = FormWindowState.Normal;
                    // Print and preview both call Prepare first, which builds the pages from the
                    // layout and the registered data.
                    if (job == "print")
                    {
                        // Report entwickeln
                        report.Prepare();
                        report.Print();
                    }
                    // REP-File anzeigen
                    if (job == "show")
                    {
                        // Report entwickeln
                        report.Prepare();
                        report.Show();
                    }
                    // REP-File bearbeiten
                    if (job == "design")
                    {
                        // The true argument makes the designer modal, so the handler waits until
                        // it is closed before disposing the report and exiting.
                        report.Design(true);
                    }
                    // REP-File rendern in PDF
                    if (job == "pdf")
                    {
                        report.Prepare();
                        // Report exportieren als PDF
                        FastReport.Export.Pdf.PDFExport PDFexport = new FastReport.Export.Pdf.PDFExport();
                        // Export renders the prepared pages to the file named by the out argument.
                        report.Export(PDFexport, outfile);
                    }
                    // REP-File rendern in PDF A-3b konform
                    if (job == "pdfA")
                    {
                        report.Prepare();
                        // Report exportieren als PDF/A-3b
                        FastReport.Export.Pdf.PDFExport PDFexport = new FastReport.Export.Pdf.PDFExport();
                        // PDF/A-3b compliance is the only difference from the pdf job.
                        PDFexport.PdfCompliance = FastReport.Export.Pdf.PDFExport.PdfStandard.PdfA_3b;
                        report.Export(PDFexport, outfile);
                    }
                    // REP-File rendern in RTF
                    if (job == "rtf")
                    {
                        report.Prepare();
                        // Report exportieren
                        FastReport.Export.RichText.RTFExport RTFexport = new FastReport.Export.RichText.RTFExport();
                        // schreiben
                        report.Export(RTFexport, outfile);
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is shown, and the dialog blocks until it is
                    // confirmed.
                    MessageBox.Show(ex.Message, "FEHLER", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.ExitCode = -1;
                }
                finally
                {
                    // The report is released even when a step above throws.
                    report.Dispose();
                }
            }
            else
            {
                MessageBox.Show("Printer Aufrufparameter fehlen!", "FEHLER", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A missing job or a failed step sets a non-zero exit code.
                Environment.ExitCode = -1;
            }
            // Exit ends the message loop started by Application.Run, so the process terminates
            // right after the job instead of leaving the nearly empty form open.
            Application.Exit();
        }
        /// <summary>
        /// The component container is released only on explicit disposal, after which the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds a 248×0 client area, takes the icon from the form's resources and attaches the
        /// Load handler, where all the work happens.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Printer_Form));
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(248, 0);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "Printer_Form";
            this.Text = "Printer";
            Load += new System.EventHandler(Printer_Form_Load);
            ResumeLayout(false);
        }
    }
}

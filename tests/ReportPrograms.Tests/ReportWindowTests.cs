/*
 * Tests the resident report window of 005 through ResidentWindow, which hands it WM_COPYDATA
 * messages. A message is a report file name followed by a filter or an argument. Each test starts
 * a SqlServerStandIn and copies the 005 examples into a TempFolder. It then writes sales.ini,
 * which gives the server address and the database name "sales". The tests check text objects from
 * the window's prepared report, report.log, printed PNG files, an error box and an exported PDF.
 * The sms test runs in a child process through ProgramUser, because it needs MONO_IOMAP and a
 * click on a preview toolbar button.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using fastreport1;
using Xunit;

namespace ReportPrograms.Tests
{
    /// <summary>005: the resident report window runs the report another program names in WM_COPYDATA.</summary>
    public class ReportWindowTests
    {
        /// <summary>sales.ini names the SQL Server stand-in and its database "sales" (the example's sales.sql).</summary>
        private static void WriteSalesIni(TempFolder dir, SqlServerStandIn server) => File.WriteAllText(dir.File("sales.ini"), server.Server + "\nsales\n");

        /// <summary>
        /// The private "report" field is read by reflection on every call. Only the first prepared
        /// page is searched.
        /// </summary>
        private static TextObject[] PreparedTexts(ResidentWindow window) =>
            ((Report)typeof(Form1).GetField("report", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).PreparedPages[0].Objects.OfType<TextObject>().ToArray();

        [Fact]
        public void A_report_name_filters_its_data_source_and_the_preview_shows_the_rows_of_the_server()
        {
            using (SqlServerStandIn server = new SqlServerStandIn())
            using (TempFolder dir = new TempFolder("005", current: true))
            using (ResidentWindow window = new ResidentWindow())
            {
                WriteSalesIni(dir, server);
                window.Show();
                window.Send("etiket.frx code='1001'");
                // Send returns while the preview is still open, which means it is not modal, so it
                // is found by its title and closed here.
                Form preview = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Print Preview");
                preview.Close();
                // The filter code='1001' keeps the Tea row and drops Rice, so the filter reached
                // the query.
                Assert.Contains(PreparedTexts(window), t => t.Text == "Tea 500 g");
                Assert.DoesNotContain(PreparedTexts(window), t => t.Text == "Rice 1 kg");
                // report.log records the select command with the filter appended as a where
                // clause.
                Assert.Contains("SelectCommand:SELECT code, name, price FROM barcode where code='1001'", File.ReadAllText(dir.File("report.log")));
            }
        }

        [Fact]
        public void A_filter_the_server_rejects_shows_the_error_box_and_logs_its_message()
        {
            using (SqlServerStandIn server = new SqlServerStandIn())
            using (TempFolder dir = new TempFolder("005", current: true))
            using (ResidentWindow window = new ResidentWindow())
            {
                WriteSalesIni(dir, server);
                window.Show();
                bool errorBox = false;
                // The error box is modal, so the watcher closes it on a timer tick while Send is
                // still running. errorBox records that it appeared.
                using (new WindowWatcher(f => f.GetType().Name == "MessageBoxForm", f => { errorBox = true; f.Close(); }))
                    window.Send("etiket.frx nope='1'");
                string log = File.ReadAllText(dir.File("report.log"));
                Assert.True(errorBox);
                // The server rejects the unknown column "nope", and its SQLite error text is
                // written to the log.
                Assert.Contains("error:SQLite Error 1: 'no such column: nope'", log);
                // The connection string is logged with its password masked.
                Assert.Contains("Password=*****", log);
            }
        }

        [Fact]
        public void The_receipt_prints_without_a_dialog_to_the_printer_the_company_row_names()
        {
            using (SqlServerStandIn server = new SqlServerStandIn())
            using (TempFolder dir = new TempFolder("005", current: true))
            using (ResidentWindow window = new ResidentWindow())
            {
                WriteSalesIni(dir, server);
                window.Show();
                window.Send("factorpos.frx 4711");
                // The receipt goes without a dialog to the printer named Receipt, which writes
                // exactly one PNG under printer/Receipt.
                Assert.Single(Directory.GetFiles(dir.File(Path.Combine("printer", "Receipt")), "factorpos *.png"));
                Assert.Contains(PreparedTexts(window), t => t.Text == "Saffron 1 g");
            }
        }

        [Fact]
        public void The_sms_button_of_the_preview_exports_the_report_as_pdf()
        {
            // the handler reads sms\sms.ini beside the program: this assembly is the program here (see ProgramUser)
            string smsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sms");
            using (SqlServerStandIn server = new SqlServerStandIn())
            using (TempFolder dir = new TempFolder("005"))
            {
                try
                {
                    WriteSalesIni(dir, server);
                    Directory.CreateDirectory(smsFolder);
                    // An empty sms.ini is enough for the handler to run.
                    File.WriteAllText(Path.Combine(smsFolder, "sms.ini"), "");
                    // where the code's c:\output lands under MONO_IOMAP: a folder "c:" in the working folder
                    string output = Path.Combine(dir.Path, "c:", "output");
                    Directory.CreateDirectory(output);
                    (int code, string said) = ProgramRun.Run(ProgramRun.ProgramUser, "factors.frx 4711", dir.Path,
                        new Dictionary<string, string> { ["REPORT_PROGRAM"] = "005", ["MONO_IOMAP"] = "all" });
                    Assert.True(code == 0, said);
                    // ProgramUser prints the preview's page count and the text of the first
                    // toolbar button before it clicks that button.
                    Assert.Contains("pages: 1", said);
                    Assert.Contains("button: sms", said);
                    // The click is expected to export exactly one PDF into the mapped output
                    // folder.
                    string pdf = Assert.Single(Directory.GetFiles(output, "output*.pdf"));
                    Assert.StartsWith("%PDF-", File.ReadAllText(pdf));
                }
                finally
                {
                    // smsFolder lies outside the temp folder, so it is removed here even when an
                    // assertion fails.
                    if (Directory.Exists(smsFolder))
                        Directory.Delete(smsFolder, true);
                }
            }
        }
    }
}

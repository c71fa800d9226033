using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ReportPrograms.Tests
{
    /// <summary>005: the resident report window runs the report another program names in WM_COPYDATA.</summary>
    public class ReportWindowTests
    {
        /// <summary>The server named in sales.ini is this machine, which has none: the connection fails at once.</summary>
        private static void WriteSalesIni(TempFolder dir) => File.WriteAllText(dir.File("sales.ini"), "localhost\nsales;Connect Timeout=1\n");

        [Fact]
        public void A_report_name_filters_its_data_source_and_without_server_the_error_is_logged()
        {
            using (TempFolder dir = new TempFolder("005", current: true))
            using (ResidentWindow window = new ResidentWindow())
            {
                WriteSalesIni(dir);
                window.Show();
                bool errorBox = false;
                using (new WindowWatcher(f => f.GetType().Name == "MessageBoxForm", f => { errorBox = true; f.Close(); }))
                    window.Send("etiket.frx code='1001'");
                string log = File.ReadAllText(dir.File("report.log"));
                Assert.True(errorBox);
                Assert.Contains("SelectCommand:SELECT code, name, price FROM barcode where code='1001'", log);
                Assert.Contains("error:", log);
                Assert.Contains("Password=*****", log);
            }
        }

        [Fact]
        public void The_sms_button_of_the_preview_exports_the_report_as_pdf()
        {
            // the handler reads sms\sms.ini beside the program: this assembly is the program here (see ProgramUser)
            string smsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sms");
            using (TempFolder dir = new TempFolder())
            {
                try
                {
                    WriteSalesIni(dir);
                    // a report whose bands read no table of its server connection
                    File.WriteAllText(dir.File("factors.frx"),
                        "<Report><Dictionary><MsSqlDataConnection Name=\"Connection\"><TableDataSource Name=\"barcode\" TableName=\"barcode\" /></MsSqlDataConnection><Parameter Name=\"FactorCode\" /></Dictionary>" +
                        "<ReportPage Name=\"Page1\"><ReportTitleBand Height=\"40\"><TextObject Width=\"300\" Height=\"30\" Text=\"Factor [FactorCode]\" /></ReportTitleBand></ReportPage></Report>");
                    Directory.CreateDirectory(smsFolder);
                    File.WriteAllText(Path.Combine(smsFolder, "sms.ini"), "");
                    // where the code's c:\output lands under MONO_IOMAP: a folder "c:" in the working folder
                    string output = Path.Combine(dir.Path, "c:", "output");
                    Directory.CreateDirectory(output);
                    (int code, string said) = ProgramRun.Run(ProgramRun.ProgramUser, "factors.frx 1001", dir.Path,
                        new Dictionary<string, string> { ["REPORT_PROGRAM"] = "005", ["MONO_IOMAP"] = "all" });
                    Assert.True(code == 0, said);
                    Assert.Contains("pages: 1", said);
                    Assert.Contains("button: sms", said);
                    string pdf = Assert.Single(Directory.GetFiles(output, "output*.pdf"));
                    Assert.StartsWith("%PDF-", File.ReadAllText(pdf));
                }
                finally
                {
                    if (Directory.Exists(smsFolder))
                        Directory.Delete(smsFolder, true);
                }
            }
        }
    }
}

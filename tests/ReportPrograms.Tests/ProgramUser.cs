using System;
using System.Linq;
using System.Windows.Forms;
using FastReport.Preview;

namespace ReportPrograms.Tests
{
    /// <summary>
    /// Plays the user of a program for the tests, in a process of its own: run as
    /// "mono ReportPrograms.Tests.exe ARGUMENTS", this assembly is the program's start.
    /// With REPORT_PROGRAM=005 it is the host of 005's resident window: it sends the window the arguments
    /// as WM_COPYDATA and clicks the first toolbar button of the preview that opens. Otherwise it runs
    /// 015 Printer's Main with the arguments and answers each window Printer opens besides its own
    /// form: a dialog with its default button, any other window by closing it. It prints what it did.
    /// </summary>
    public static class ProgramUser
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (Environment.GetEnvironmentVariable("REPORT_PROGRAM") == "005")
                return ClickFirstPreviewButton(string.Join(" ", args));
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !(x is Printer.Printer_Form)).ToArray())
                {
                    Console.WriteLine("window: " + f.Text);
                    if (f.AcceptButton != null)
                        f.AcceptButton.PerformClick();
                    else
                        f.Close();
                }
            };
            timer.Start();
            typeof(Printer.Printer_Form).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return Environment.ExitCode;
        }

        private static int ClickFirstPreviewButton(string message)
        {
            using (ResidentWindow window = new ResidentWindow())
            {
                window.Show();
                window.Send(message);
                Form preview = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Print Preview");
                PreviewControl control = preview.Controls.OfType<PreviewControl>().Single();
                ToolStripItem button = control.ToolBar.Controls.OfType<ToolStrip>().Single().Items[0];
                Console.WriteLine("pages: " + control.PageCount);
                Console.WriteLine("button: " + button.Text);
                button.PerformClick();
                preview.Close();
            }
            return 0;
        }
    }
}

// Stand-in for the missing designer's message boxes.
using System.Windows.Forms;

namespace FastReport.Utils
{
    public static class FRMessageBox
    {
        private static string Caption => "Report designer";

        public static DialogResult Confirm(string text, MessageBoxButtons buttons) =>
            MessageBox.Show(text, Caption, buttons, MessageBoxIcon.Question);

        public static void Error(string text) => MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

        public static void Information(string text) => MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}

// The designer's dialog helpers under the obfuscated names PrintSettingsDialogs/PrinterSettingsForm
// calls: the error box (which is Dialogs/MessageBoxService) and the printer's own settings dialog.
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ErrorReporting
{
    internal static class MessageBoxHelper
    {
        /// <summary>Shows an error message.</summary>
        public static void ShowError(string message) => Dialogs.MessageBoxService.ShowError(message);
    }
}

namespace DialogHelpers
{
    internal static class PrinterDialogHelper
    {
        /// <summary>Shows the settings dialog of the printer that the settings name; OK keeps the changes in them.</summary>
        public static DialogResult ShowPrinterDialog(PrinterSettings settings)
        {
            using (PrintDialog dialog = new PrintDialog { PrinterSettings = settings, UseEXDialog = true })
                return dialog.ShowDialog();
        }
    }
}

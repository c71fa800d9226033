/*
 * Applies visual styles and GDI text rendering for WinForms controls, before any window is
 * created.
 */
using System.Windows.Forms;

namespace Printer
{
    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}

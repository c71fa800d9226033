using System;
using System.Windows.Forms;

namespace Printer
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die App.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // This must run before the first form is created.
            ApplicationConfiguration.Initialize();
            Application.Run(new Printer_Form());
        }
    }
}

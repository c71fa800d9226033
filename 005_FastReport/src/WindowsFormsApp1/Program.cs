/*
 * Starts the Windows Forms app and runs the report form, handing it the command-line arguments.
 */
using System;
using System.Windows.Forms;
using fastreport1;

namespace WindowsFormsApp1
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}

/*
 * Waits half a second, turns on WinForms visual styles, builds a data adapter from the first two
 * command-line arguments and runs frmMain with root area 0.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace IT.Address
{
    class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        public static void Main(params string[] args)
        {
            Thread.Sleep(500);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Fewer than two arguments throws IndexOutOfRangeException here.
            IAddressDataAdapter da=FactoryHelper.Def.Create_DA(args[0], args[1]);
            Application.Run(new frmMain(da, idAreaRoot:0));
        }
    }
}

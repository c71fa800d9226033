using System;
using System.Windows.Forms;

namespace Анкета
{
    static class Start
    {
        /// <summary>Runs the questionnaire form; its buttons load their reports from the working folder.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Анкеты());
        }
    }
}

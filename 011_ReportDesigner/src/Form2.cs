/*
 * Declares a form whose constructor only runs its layout setup.
 */
using SD = System.Drawing;
using SWF = System.Windows.Forms;
using FastReport;
using FastReport.Data;

namespace ReportDesigner
{
    public partial class Form2
    {
        public Form2()
        {
            InitializeComponent();
        }
    }
}

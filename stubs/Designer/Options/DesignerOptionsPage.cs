// Stand-in for the missing report designer: a page of its options dialog. The page's tabs live in
// tc1 (its first tab is tab1); the options dialog shows them, calls Init before and Done after.
using System.Windows.Forms;

namespace FastReport.Forms
{
    public class DesignerOptionsPage : Form
    {
        protected internal TabControl tc1;
        protected internal TabPage tab1;

        public DesignerOptionsPage()
        {
            tc1 = new TabControl { Dock = DockStyle.Fill };
            tab1 = new TabPage();
            tc1.Controls.Add(tab1);
            Controls.Add(tc1);
        }

        /// <summary>Fills the page's controls from the settings before the dialog shows.</summary>
        public virtual void Init()
        {
        }

        /// <summary>Keeps the page's settings when the dialog closes with OK.</summary>
        public virtual void Done(DialogResult result)
        {
        }
    }
}

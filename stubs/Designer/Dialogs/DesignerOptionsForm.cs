// Stand-in for the missing report designer: its options dialog. It shows the tabs of each options
// page (DesignerOptionsPage) that the designer lists, calls each page's Init before and Done after.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Utils;

namespace DesignerServices
{
    /// <summary>What options pages are made for: the designer.</summary>
    internal interface IOptionsHost
    {
    }
}

namespace FastReport.Forms
{
    internal class DesignerOptionsForm : BaseDialogForm
    {
        private readonly TabControl tabs = new TabControl { Location = new Point(8, 8) };
        private readonly List<DesignerOptionsPage> pages;

        public DesignerOptionsForm(IEnumerable<DesignerOptionsPage> pages)
        {
            this.pages = pages.ToList();
            Name = "DesignerOptionsForm";
            ClientSize = new Size(600, 500);
            tabs.Size = new Size(ClientSize.Width - 16, ClientSize.Height - 50);
            tabs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            Controls.Add(tabs);
            foreach (DesignerOptionsPage page in this.pages)
            {
                page.Init();
                foreach (TabPage tab in page.tc1.TabPages.Cast<TabPage>().ToList())
                    tabs.TabPages.Add(tab);
            }
            Localize();
        }

        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Designer,Options");
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (DesignerOptionsPage page in pages)
                page.Done(DialogResult);
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                pages.ForEach(p => p.Dispose());
            base.Dispose(disposing);
        }
    }
}

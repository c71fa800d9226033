// Stand-in for the missing report designer: the base of the exports' options dialogs. Its first
// page (panPages in pcPages) holds the page range; below it "open after export". Init reads the
// export's settings into the dialog; closing with OK calls Done, which writes them back.
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Export;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// Dialog base for an export's page range and its open-after-export flag. Init copies the
    /// export's PageRange, PageNumbers and OpenAfterExport into the controls and then localizes
    /// them. Closing with OK calls Done, which writes the choices back to that same export, so Init
    /// has to run first. Typing in the focused number box also picks the page-numbers option.
    /// </summary>
    public class BaseExportForm : BaseDialogForm
    {
        protected PageControl pcPages;
        protected PageControlPage panPages;
        protected GroupBox gbPageRange;
        protected RadioButton rbAll;
        protected RadioButton rbCurrent;
        protected RadioButton rbNumbers;
        protected TextBox tbNumbers;
        protected Label lblHint;
        protected CheckBox cbOpenAfter;

        public BaseExportForm()
        {
            pcPages = new PageControl { Location = new Point(0, 0), Size = new Size(276, 136) };
            panPages = new PageControlPage();
            gbPageRange = new GroupBox { Location = new Point(8, 4), Size = new Size(260, 128) };
            rbAll = new RadioButton { Location = new Point(12, 20), AutoSize = true, Checked = true };
            rbCurrent = new RadioButton { Location = new Point(12, 40), AutoSize = true };
            rbNumbers = new RadioButton { Location = new Point(12, 60), AutoSize = true };
            tbNumbers = new TextBox { Location = new Point(108, 58), Width = 140 };
            lblHint = new Label { Location = new Point(12, 86), Size = new Size(240, 36) };
            tbNumbers.TextChanged += (s, e) => { if (tbNumbers.Focused) rbNumbers.Checked = true; };
            gbPageRange.Controls.AddRange(new Control[] { rbAll, rbCurrent, rbNumbers, tbNumbers, lblHint });
            panPages.Controls.Add(gbPageRange);
            pcPages.Controls.Add(panPages);
            cbOpenAfter = new CheckBox { Location = new Point(12, 144), AutoSize = true };
            Controls.Add(pcPages);
            Controls.Add(cbOpenAfter);
        }

        /// <summary>The export the dialog sets.</summary>
        public ExportBase Export { get; private set; }

        /// <summary>Shows the export's settings.</summary>
        public virtual void Init(ExportBase export)
        {
            Export = export;
            rbAll.Checked = export.PageRange == PageRange.All;
            rbCurrent.Checked = export.PageRange == PageRange.Current;
            rbNumbers.Checked = export.PageRange == PageRange.PageNumbers;
            tbNumbers.Text = export.PageNumbers;
            cbOpenAfter.Checked = export.OpenAfterExport;
            Localize();
        }

        /// <summary>Keeps the dialog's choices in the export.</summary>
        protected virtual void Done()
        {
            Export.PageRange = rbCurrent.Checked ? PageRange.Current : rbNumbers.Checked ? PageRange.PageNumbers : PageRange.All;
            Export.PageNumbers = tbNumbers.Text;
            Export.OpenAfterExport = cbOpenAfter.Checked;
        }

        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Forms,PrinterSetup");
            gbPageRange.Text = res.Get("PageRange");
            rbAll.Text = res.Get("All");
            rbCurrent.Text = res.Get("Current");
            rbNumbers.Text = res.Get("Numbers");
            lblHint.Text = res.Get("Hint");
            panPages.Text = Res.Get("Export,Misc,General");
            cbOpenAfter.Text = Res.Get("Export,Misc,OpenAfterExport");
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                Done();
            base.OnFormClosed(e);
        }
    }
}

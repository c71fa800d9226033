// Stand-in for the missing report designer: the base of its wizards. The wizard's pages are the
// panels in pnPages, shown one at a time (the visible one's Text is the caption above); Previous
// and Next step between them and Finish closes the wizard with OK.
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// Wizard base whose pages are the panels in pnPages. Setting VisiblePanelIndex ignores indexes
    /// outside the page count. Otherwise it shows only that panel, takes the caption from the
    /// panel's Text, fills the step label, and enables Previous and Next except at the ends. A
    /// panel added later is hidden unless its index is the current one. Since the index starts at
    /// -1, no page shows until it is set.
    /// </summary>
    public class PanelWizardBase : BaseDialogForm
    {
        private int visiblePanelIndex = -1;
        protected Panel pnTop;
        protected PictureBox picIcon;
        protected Label lblCaption;
        protected Panel pnBottom;
        protected Panel pnPages;
        protected Button btnPrevious;
        protected Button btnNext;
        protected Button btnFinish;
        protected Label lblStep;

        public PanelWizardBase()
        {
            pnTop = new Panel { Dock = DockStyle.Top, Height = 52, BackColor = SystemColors.Window };
            picIcon = new PictureBox { Location = new Point(8, 10), Size = new Size(32, 32) };
            lblCaption = new Label { Location = new Point(48, 18), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            pnTop.Controls.Add(picIcon);
            pnTop.Controls.Add(lblCaption);
            pnBottom = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            pnPages = new Panel { Dock = DockStyle.Fill };
            btnPrevious = new Button { Name = "btnPrevious", Size = new Size(75, 23) };
            btnNext = new Button { Name = "btnNext", Size = new Size(75, 23) };
            btnFinish = new Button { Name = "btnFinish", Size = new Size(75, 23), DialogResult = DialogResult.OK };
            lblStep = new Label { AutoSize = true };
            btnPrevious.Anchor = btnNext.Anchor = btnFinish.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnPrevious.Click += (s, e) => VisiblePanelIndex--;
            btnNext.Click += (s, e) => VisiblePanelIndex++;
            btnOk.Visible = false;
            AcceptButton = btnFinish;
            Controls.Add(pnPages);
            Controls.Add(pnTop);
            Controls.Add(pnBottom);
            Controls.AddRange(new Control[] { lblStep, btnPrevious, btnNext, btnFinish });
            foreach (Control c in new Control[] { lblStep, btnPrevious, btnNext, btnFinish, btnCancel })
                c.BringToFront();
            pnPages.ControlAdded += (s, e) => e.Control.Visible = pnPages.Controls.IndexOf(e.Control) == visiblePanelIndex;
        }

        /// <summary>The page shown: the index of its panel in pnPages.</summary>
        public virtual int VisiblePanelIndex
        {
            get => visiblePanelIndex;
            set
            {
                int count = pnPages.Controls.Count;
                if (value < 0 || value >= count)
                    return;
                visiblePanelIndex = value;
                for (int i = 0; i < count; i++)
                    pnPages.Controls[i].Visible = i == value;
                lblCaption.Text = pnPages.Controls[value].Text;
                lblStep.Text = string.Format(Res.Get("Forms,PanelWizard,Step"), value + 1, count);
                btnPrevious.Enabled = value > 0;
                btnNext.Enabled = value < count - 1;
            }
        }

        public override void Localize()
        {
            base.Localize();
            btnPrevious.Text = Res.Get("Buttons,Previous");
            btnNext.Text = Res.Get("Buttons,Next");
            btnFinish.Text = Res.Get("Buttons,Finish");
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (btnFinish == null)
                return;
            btnFinish.Location = new Point(btnCancel.Left - btnFinish.Width - 6, btnCancel.Top);
            btnNext.Location = new Point(btnFinish.Left - btnNext.Width - 12, btnCancel.Top);
            btnPrevious.Location = new Point(btnNext.Left - btnPrevious.Width - 6, btnCancel.Top);
            lblStep.Location = new Point(8, btnCancel.Top + 5);
        }
    }
}

/*
 * Edits a label-sheet layout in a dialog: paper size and orientation, margins, label size, a
 * rows-by-columns grid and the gaps between labels. Each change handler is guarded by the updating
 * flag and ends in UpdateSample. UpdateSample reads every box as inches, writes the values into
 * the XmlItem exposed through ReportItem, and rebuilds a one-page sample report of rounded
 * rectangles in the preview control. Labels that overflow the paper are filled red, the error
 * label is shown and OK is disabled. Initialize must run after construction, because it creates
 * the item, printer settings and sample report that every handler relies on.
 */
namespace PageTilingDialogs
{
    using System;
    using ReportPreviewControl = FastReport.Controls.SampleReportControl;

    internal class PageLayoutForm : FastReport.Forms.BaseDialogForm
    {
        #region Fields
        /// <summary>
        /// Receives the layout properties on each UpdateSample call; it is null until Initialize
        /// runs, so ReportItem returns null before then.
        /// </summary>
        private FastReport.Utils.XmlItem item;
        private System.Drawing.Printing.PrinterSettings printerSettings;
        private FastReport.Report sampleReport;
        /// <summary>
        /// Set while a handler writes text boxes itself, so the TextChanged handlers it triggers
        /// return at once instead of resetting the paper choice or rebuilding the sample midway.
        /// </summary>
        private bool updating;
        #endregion

        #region Properties
        public FastReport.Utils.XmlItem ReportItem
        {
            get { return item; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Every call shown passes millimetres: paper sizes derived from hundredths of an inch,
        /// half the default paper for the label size, or zero.
        /// </summary>
        private string FormatUnits(float a)
        {
            return FastReport.Utils.Converter.ToString(a, typeof(MeasureUnitConverter));
        }

        /// <summary>
        /// Reads the text in the user's page units and returns inches. "2.54" in centimetres and
        /// "25.4" in millimetres both give 1, and "100" in hundredths gives 1. Any other unit,
        /// inches included, is returned unchanged.
        /// </summary>
        private float ParseInches(string a)
        {
            float v = FastReport.Utils.Converter.StringToFloat(a, true);
            switch (AppSettings.Preferences.GetPageUnits())
            {
                case FastReport.Utils.PageUnits.Centimeters:
                    v /= 2.54f;
                    break;

                case FastReport.Utils.PageUnits.HundrethsOfInch:
                    v /= 100f;
                    break;

                case FastReport.Utils.PageUnits.Millimeters:
                    v /= 25.4f;
                    break;
            }
            return v;
        }

        /// <summary>
        /// Rounds to three decimals before formatting, so for example 1.23456 is stored as 1.235.
        /// </summary>
        private string FormatValue(float a)
        {
            return FastReport.Utils.Converter.ToString(System.Math.Round(a, 3));
        }

        /// <summary>
        /// Every input is converted to inches first. They are then stored in the item, scaled by
        /// 25.4 for the page (millimetres) and by 96 for object bounds (pixels).
        /// </summary>
        private void UpdateSample()
        {
            float w = ParseInches(tbPaperWidth.Text);
            float x = ParseInches(tbPaperHeight.Text);
            float y = ParseInches(tbLeftMargin.Text);
            float z = ParseInches(tbTopMargin.Text);
            float s = ParseInches(tbLabelWidth.Text);
            float t = ParseInches(tbLabelHeight.Text);
            int u = (int)udRows.Value;
            int v = (int)udColumns.Value;
            float ht = ParseInches(tbRowGap.Text);
            float et = ParseInches(tbColumnGap.Text);

            // Name and Text are cleared so only the properties set below describe the layout.
            item.Name = "";
            item.Text = "";

            item.SetProp(StringDecoder.Decode("TgBhAG0AZQA="), FastReport.Utils.Converter.ToXml(tbName.Text));
            item.SetProp(StringDecoder.Decode(""), FormatValue(s));
            item.SetProp(StringDecoder.Decode(""), FormatValue(t));

            item.SetProp(StringDecoder.Decode("UABhAHAAZQByAFcAaQBkAHQAaAA="), FormatValue(w));
            item.SetProp(StringDecoder.Decode("UABhAHAAZQByAEgAZQBpAGcAaAB0AA=="), FormatValue(x));
            if (cbLandscape.Checked)
                item.SetProp(StringDecoder.Decode("TABhAG4AZABzAGMAYQBwAGUA"), StringDecoder.Decode("dAByAHUAZQA="));
            else
                item.SetProp(StringDecoder.Decode("TABhAG4AZABzAGMAYQBwAGUA"), "false");
            item.SetProp(StringDecoder.Decode("TABlAGYAdABNAGEAcgBnAGkAbgA="), FormatValue(y));
            item.SetProp(StringDecoder.Decode("VABvAHAATQBhAHIAZwBpAG4A"), FormatValue(z));
            item.SetProp(StringDecoder.Decode("RABhAHQAYQBDAG8AbAB1AG0AbgBzAA=="), u.ToString());
            item.SetProp(StringDecoder.Decode("RABhAHQAYQBSAG8AdwBzAA=="), v.ToString());
            item.SetProp(StringDecoder.Decode("RABhAHQAYQBDAG8AbAB1AG0AbgBPAGYAZgBzAGUAdAA="), FormatValue(ht));
            item.SetProp(StringDecoder.Decode("RABhAHQAYQBSAG8AdwBPAGYAZgBzAGUAdAA="), FormatValue(et));

            // Clear drops the shapes from the previous call, so each rebuild starts from an empty
            // page on the same report.
            FastReport.ReportPage page = sampleReport.Pages[0] as FastReport.ReportPage;
            page.Clear();
            page.Landscape = cbLandscape.Checked;
            // Inches to millimetres; for example 8.5 in becomes 215.9 mm.
            page.PaperWidth = w * 25.4f;
            page.PaperHeight = x * 25.4f;
            page.LeftMargin = y * 25.4f;
            page.TopMargin = z * 25.4f;

            FastReport.DataBand data = new FastReport.DataBand();
            data.Parent = page;

            // Stays true only if no label in the grid crosses the paper edge.
            bool ok = true;
            for (int i = 0; i < v; i++)
            {
                for (int j = 0; j < u; j++)
                {
                    FastReport.ShapeObject shape = new FastReport.ShapeObject();
                    shape.Parent = data;
                    shape.Shape = FastReport.ShapeKind.RoundRectangle;
                    shape.Border.Color = System.Drawing.Color.Gray;
                    // Column i is offset by label width plus column gap, and row j by label height
                    // plus row gap, at 96 pixels per inch. For example i = 1, s = 2, et = 0.5
                    // gives x = 240 px.
                    shape.Bounds = new System.Drawing.RectangleF(i * (s + et) * 96f, j * (t + ht) * 96f, s * 96f, t * 96f);

                    // Converts the shape's far edges from pixels back to millimetres. It compares
                    // them with the paper size minus the left or top margin, allowing up to 0.1 mm
                    // of overrun; no right or bottom margin is checked.
                    if (shape.Right / FastReport.Utils.Units.Millimeters > page.PaperWidth - page.LeftMargin + 0.1f || shape.Bottom / FastReport.Utils.Units.Millimeters > page.PaperHeight - page.TopMargin + 0.1f)
                    {
                        (shape.Fill as FastReport.SolidFill).Color = System.Drawing.Color.Red;
                        ok = false;
                    }
                }
            }

            previewControl.Report = sampleReport;

            // The OK button follows the overflow check, so a layout with any red label cannot be
            // confirmed.
            lblError.Visible = !ok;
            btnOk.Enabled = ok;
        }

        /// <summary>
        /// Fills the width and height boxes from the printer paper whose name matches the
        /// selection. If no paper matches, as with the first entry added by Initialize, the boxes
        /// stay as they were and only the sample is rebuilt.
        /// </summary>
        private void cbxPaper_SelectedIndexChanged(object a, EventArgs b)
        {
            if (updating)
                return;

            foreach (System.Drawing.Printing.PaperSize size in printerSettings.PaperSizes)
            {
                if (size.PaperName == (string)cbxPaper.SelectedItem)
                {
                    // PaperSize gives integer hundredths of an inch, so 827 becomes 210.058 mm.
                    // The A4 override below pins the exact 210 by 297 size.
                    float width = size.Width / 100f * 25.4f;
                    float height = size.Height / 100f * 25.4f;
                    if (size.Kind == System.Drawing.Printing.PaperKind.A4)
                    {
                        width = 210;
                        height = 297;
                    }
                    // The swap keeps the chosen paper in the orientation already checked.
                    if (cbLandscape.Checked)
                    {
                        float tmp = width;
                        width = height;
                        height = tmp;
                    }
                    // Without the flag, these writes would fire tbPaperSize_TextChanged, which
                    // forces the selection back to index 0.
                    updating = true;
                    tbPaperWidth.Text = FormatUnits(width);
                    tbPaperHeight.Text = FormatUnits(height);
                    updating = false;
                    break;
                }
            }
            UpdateSample();
        }

        /// <summary>
        /// Swaps the two paper text boxes under the updating flag, so the selected paper entry is
        /// kept rather than reset by the TextChanged handler.
        /// </summary>
        private void cbLandscape_CheckedChanged(object a, EventArgs b)
        {
            if (updating)
                return;

            string w = tbPaperWidth.Text;
            string h = tbPaperHeight.Text;
            updating = true;
            tbPaperWidth.Text = h;
            tbPaperHeight.Text = w;
            updating = false;

            UpdateSample();
        }

        /// <summary>
        /// A hand-typed paper size selects the first combo entry. If the index actually changes,
        /// cbxPaper_SelectedIndexChanged also runs, so UpdateSample can run twice for one edit.
        /// </summary>
        private void tbPaperSize_TextChanged(object a, EventArgs b)
        {
            if (updating)
                return;

            cbxPaper.SelectedIndex = 0;
            UpdateSample();
        }

        private void Control_Changed(object a, EventArgs b)
        {
            if (updating)
                return;

            UpdateSample();
        }
        #endregion

        /// <summary>
        /// The item, printer settings and sample report must exist before the combo is filled.
        /// Selecting the printer's default paper fires cbxPaper_SelectedIndexChanged, which is what
        /// fills the paper width and height boxes.
        /// </summary>
        public void Initialize(string a)
        {
            item = new FastReport.Utils.XmlItem();
            printerSettings = new System.Drawing.Printing.PrinterSettings();

            sampleReport = new FastReport.Report();
            sampleReport.Pages.Add(new FastReport.ReportPage());
            sampleReport.SmoothGraphics = true;

            tbName.Text = a;

            System.Drawing.Printing.PaperSize paper = printerSettings.DefaultPageSettings.PaperSize;
            // Added first, so it sits at index 0, the entry tbPaperSize_TextChanged selects.
            cbxPaper.Items.Add(FastReport.Utils.Res.Get(StringDecoder.Decode("RgBvAHIAbQBzACwAUABhAGcAZQBTAGUAdAB1AHAALABDAHUAcwB0AG8AbQA=")));
            foreach (System.Drawing.Printing.PaperSize size in printerSettings.PaperSizes)
            {
                cbxPaper.Items.Add(size.PaperName);
                if (size.PaperName == paper.PaperName)
                    cbxPaper.SelectedIndex = cbxPaper.Items.Count - 1;
            }

            tbLeftMargin.Text = FormatUnits(0f);
            tbTopMargin.Text = FormatUnits(0f);
            // The default label is half the default paper in each direction, which fits the 2 by 2
            // grid set below.
            tbLabelWidth.Text = FormatUnits((paper.Width / 100f) * 25.4f / 2f);
            tbLabelHeight.Text = FormatUnits((paper.Height / 100f) * 25.4f / 2f);
            udRows.Value = 2;
            udColumns.Value = 2;
            tbRowGap.Text = FormatUnits(0f);
            tbColumnGap.Text = FormatUnits(0f);
        }

        /// <summary>
        /// Sets control captions from the localized resources; it only assigns text, so none of the
        /// change handlers run.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes(StringDecoder.Decode(""));
            this.Text = res.Get("");
            lblName.Text = res.Get(StringDecoder.Decode("TgBhAG0AZQA="));
            gbPaper.Text = res.Get(StringDecoder.Decode("UABhAHAAZQByAA=="));
            cbLandscape.Text = res.Get(StringDecoder.Decode("TABhAG4AZABzAGMAYQBwAGUA"));
            lblPaperWidth.Text = res.Get(StringDecoder.Decode("UABhAHAAZQByAFcAaQBkAHQAaAA="));
            lblPaperHeight.Text = res.Get(StringDecoder.Decode("UABhAHAAZQByAEgAZQBpAGcAaAB0AA=="));
            lblLeftMargin.Text = res.Get(StringDecoder.Decode("TABlAGYAdABNAGEAcgBnAGkAbgA="));
            lblTopMargin.Text = res.Get(StringDecoder.Decode("VABvAHAATQBhAHIAZwBpAG4A"));
            gbLabel.Text = res.Get(StringDecoder.Decode("TABhAGIAZQBsAA=="));
            lblLabelWidth.Text = res.Get(StringDecoder.Decode("RABhAHQAYQBDAG8AbAB1AG0AbgBzAA=="));
            lblLabelHeight.Text = res.Get(StringDecoder.Decode("RABhAHQAYQBSAG8AdwBzAA=="));
            lblRows.Text = FastReport.Utils.Res.Get(StringDecoder.Decode("RABhAHQAYQBDAG8AbAB1AG0AbgBPAGYAZgBzAGUAdAA="));
            lblColumns.Text = FastReport.Utils.Res.Get(StringDecoder.Decode("RABhAHQAYQBSAG8AdwBPAGYAZgBzAGUAdAA="));
            lblRowGap.Text = res.Get(StringDecoder.Decode("UAByAGkAbgB0AEMAbwBsAHUAbQBuAHMA"));
            lblColumnGap.Text = res.Get(StringDecoder.Decode("UAByAGkAbgB0AFIAbwB3AHMA"));
            gbPreview.Text = FastReport.Utils.Res.Get(StringDecoder.Decode("TQBpAHMAYwAsAFMAYQBtAHAAbABlAA=="));
            lblError.Text = res.Get(StringDecoder.Decode("TABhAGIAZQBsAHMAIABkAG8AIABuAG8AdAAgAGYAaQB0ACAAbwBuACAAdABoAGUAIABwAGEAZwBlACEA"));
        }

        #region IDisposable
        /// <summary>
        /// Disposes the designer component container when called from Dispose rather than from a
        /// finalizer, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(A_0);
        }
        #endregion
        
        #region Explicit Declarations
        static PageLayoutForm()
        {
        }

        /// <summary>
        /// Localize runs after InitializeComponent because it writes to the controls that method
        /// creates.
        /// </summary>
        public PageLayoutForm()
        {
            InitializeComponent();
            Localize();
        }
        #endregion

        // Declarations
        private System.Windows.Forms.GroupBox gbLabel;
        private System.Windows.Forms.Label lblPaperWidth;
        private System.Windows.Forms.NumericUpDown udColumns;
        private System.Windows.Forms.Label lblColumns;
        private System.Windows.Forms.NumericUpDown udRows;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.TextBox tbColumnGap;
        private System.Windows.Forms.Label lblColumnGap;
        private System.Windows.Forms.TextBox tbRowGap;
        private System.Windows.Forms.Label lblRowGap;
        private System.Windows.Forms.TextBox tbLabelHeight;
        private System.Windows.Forms.Label lblLabelHeight;
        private System.Windows.Forms.TextBox tbLabelWidth;
        private System.Windows.Forms.Label lblLabelWidth;
        private System.Windows.Forms.TextBox tbPaperWidth;
        private System.Windows.Forms.Label lblPaperHeight;
        private System.Windows.Forms.TextBox tbPaperHeight;
        private System.Windows.Forms.Label lblLeftMargin;
        private System.Windows.Forms.TextBox tbLeftMargin;
        private System.Windows.Forms.Label lblTopMargin;
        private System.Windows.Forms.TextBox tbTopMargin;
        private System.Windows.Forms.GroupBox gbPaper;
        private System.Windows.Forms.GroupBox gbPreview;
        private ReportPreviewControl previewControl;
        private System.Windows.Forms.ComboBox cbxPaper;
        private System.Windows.Forms.CheckBox cbLandscape;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbName;
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides placing controls, this connects the margin, label, gap and name boxes and both
        /// up-downs to Control_Changed. The paper width and height boxes go to
        /// tbPaperSize_TextChanged. The up-downs have a minimum of 1, so the grid loops always draw
        /// at least one label.
        /// </summary>
        private void InitializeComponent()
        {
            gbLabel = new System.Windows.Forms.GroupBox();
            udColumns = new System.Windows.Forms.NumericUpDown();
            lblColumns = new System.Windows.Forms.Label();
            udRows = new System.Windows.Forms.NumericUpDown();
            lblRows = new System.Windows.Forms.Label();
            tbColumnGap = new System.Windows.Forms.TextBox();
            lblColumnGap = new System.Windows.Forms.Label();
            tbRowGap = new System.Windows.Forms.TextBox();
            lblRowGap = new System.Windows.Forms.Label();
            tbLabelHeight = new System.Windows.Forms.TextBox();
            lblLabelHeight = new System.Windows.Forms.Label();
            tbLabelWidth = new System.Windows.Forms.TextBox();
            lblLabelWidth = new System.Windows.Forms.Label();
            lblPaperWidth = new System.Windows.Forms.Label();
            tbPaperWidth = new System.Windows.Forms.TextBox();
            lblPaperHeight = new System.Windows.Forms.Label();
            tbPaperHeight = new System.Windows.Forms.TextBox();
            lblLeftMargin = new System.Windows.Forms.Label();
            tbLeftMargin = new System.Windows.Forms.TextBox();
            lblTopMargin = new System.Windows.Forms.Label();
            tbTopMargin = new System.Windows.Forms.TextBox();
            gbPaper = new System.Windows.Forms.GroupBox();
            cbLandscape = new System.Windows.Forms.CheckBox();
            cbxPaper = new System.Windows.Forms.ComboBox();
            gbPreview = new System.Windows.Forms.GroupBox();
            previewControl = new ReportPreviewControl();
            lblError = new System.Windows.Forms.Label();
            lblName = new System.Windows.Forms.Label();
            tbName = new System.Windows.Forms.TextBox();
            gbLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(udColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(udRows)).BeginInit();
            gbPaper.SuspendLayout();
            gbPreview.SuspendLayout();
            this.SuspendLayout();

            btnOk.Location = new System.Drawing.Point(376, 404);
            btnCancel.Location = new System.Drawing.Point(456, 404);

            gbLabel.Controls.Add(udColumns);
            gbLabel.Controls.Add(lblColumns);
            gbLabel.Controls.Add(udRows);
            gbLabel.Controls.Add(lblRows);
            gbLabel.Controls.Add(tbColumnGap);
            gbLabel.Controls.Add(lblColumnGap);
            gbLabel.Controls.Add(tbRowGap);
            gbLabel.Controls.Add(lblRowGap);
            gbLabel.Controls.Add(tbLabelHeight);
            gbLabel.Controls.Add(lblLabelHeight);
            gbLabel.Controls.Add(tbLabelWidth);
            gbLabel.Controls.Add(lblLabelWidth);
            gbLabel.Location = new System.Drawing.Point(8, 220);
            gbLabel.Name = StringDecoder.Decode("ZwBiAEwAYQBiAGUAbAA=");
            gbLabel.Size = new System.Drawing.Size(264, 172);
            gbLabel.TabIndex = 1;
            gbLabel.TabStop = false;
            gbLabel.Text = StringDecoder.Decode("RABhAHQAYQBMAGEAYgBlAGwA");
            udColumns.Location = new System.Drawing.Point(168, 92);
            udColumns.Minimum = new System.Decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
            udColumns.Name = StringDecoder.Decode("dQBkAEMAbwBsAHUAbQBuAHMA");
            udColumns.Size = new System.Drawing.Size(84, 20);
            udColumns.TabIndex = 3;
            udColumns.Value = new System.Decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
            udColumns.ValueChanged += new System.EventHandler(Control_Changed);
            lblColumns.AutoSize = true;
            lblColumns.Location = new System.Drawing.Point(8, 96);
            lblColumns.Name = StringDecoder.Decode("dQBkAFIAbwB3AHMA");
            lblColumns.Size = new System.Drawing.Size(51, 13);
            lblColumns.TabIndex = 2;
            lblColumns.Text = StringDecoder.Decode("RABhAHQAYQBSAG8AdwBzAA==");
            udRows.Location = new System.Drawing.Point(168, 68);
            udRows.Minimum = new System.Decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
            udRows.Name = StringDecoder.Decode("dQBkAEMAbwBsAHUAbQBuAHMA");
            udRows.Size = new System.Drawing.Size(84, 20);
            udRows.TabIndex = 3;
            udRows.Value = new System.Decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
            udRows.ValueChanged += new System.EventHandler(Control_Changed);
            lblRows.AutoSize = true;
            lblRows.Location = new System.Drawing.Point(8, 72);
            lblRows.Name = StringDecoder.Decode("dQBkAEMAbwBsAHUAbQBuAHMA");
            lblRows.Size = new System.Drawing.Size(37, 13);
            lblRows.TabIndex = 2;
            lblRows.Text = StringDecoder.Decode("RABhAHQAYQBDAG8AbAB1AG0AbgBzAA==");
            tbColumnGap.Location = new System.Drawing.Point(168, 140);
            tbColumnGap.Name = StringDecoder.Decode("dABiAEMAbwBsAHUAbQBuAEcAYQBwAA==");
            tbColumnGap.Size = new System.Drawing.Size(84, 20);
            tbColumnGap.TabIndex = 1;
            tbColumnGap.TextChanged += new System.EventHandler(Control_Changed);
            lblColumnGap.AutoSize = true;
            lblColumnGap.Location = new System.Drawing.Point(8, 144);
            lblColumnGap.Name = StringDecoder.Decode("dABiAEMAbwBsAHUAbQBuAEcAYQBwAA==");
            lblColumnGap.Size = new System.Drawing.Size(67, 13);
            lblColumnGap.TabIndex = 0;
            lblColumnGap.Text = StringDecoder.Decode("UAByAGkAbgB0AEMAbwBsAHUAbQBuAE8AZgBmAHMAZQB0AA==");
            tbRowGap.Location = new System.Drawing.Point(168, 116);
            tbRowGap.Name = StringDecoder.Decode("dABiAFIAbwB3AEcAYQBwAA==");
            tbRowGap.Size = new System.Drawing.Size(84, 20);
            tbRowGap.TabIndex = 1;
            tbRowGap.TextChanged += new System.EventHandler(Control_Changed);
            lblRowGap.AutoSize = true;
            lblRowGap.Location = new System.Drawing.Point(8, 120);
            lblRowGap.Name = StringDecoder.Decode("dABiAFIAbwB3AEcAYQBwAA==");
            lblRowGap.Size = new System.Drawing.Size(53, 13);
            lblRowGap.TabIndex = 0;
            lblRowGap.Text = StringDecoder.Decode("UAByAGkAbgB0AFIAbwB3AE8AZgBmAHMAZQB0AA==");
            tbLabelHeight.Location = new System.Drawing.Point(168, 44);
            tbLabelHeight.Name = StringDecoder.Decode("dABiAEwAYQBiAGUAbABIAGUAaQBnAGgAdAA=");
            tbLabelHeight.Size = new System.Drawing.Size(84, 20);
            tbLabelHeight.TabIndex = 1;
            tbLabelHeight.TextChanged += new System.EventHandler(Control_Changed);
            lblLabelHeight.AutoSize = true;
            lblLabelHeight.Location = new System.Drawing.Point(8, 48);
            lblLabelHeight.Name = StringDecoder.Decode("dABiAEwAYQBiAGUAbABIAGUAaQBnAGgAdAA=");
            lblLabelHeight.Size = new System.Drawing.Size(69, 13);
            lblLabelHeight.TabIndex = 0;
            lblLabelHeight.Text = StringDecoder.Decode("TABhAGIAZQBsAEgAZQBpAGcAaAB0AE8AZgBmAHMAZQB0AA==");
            tbLabelWidth.Location = new System.Drawing.Point(168, 20);
            tbLabelWidth.Name = StringDecoder.Decode("dABiAEwAYQBiAGUAbABXAGkAZAB0AGgA");
            tbLabelWidth.Size = new System.Drawing.Size(84, 20);
            tbLabelWidth.TabIndex = 1;
            tbLabelWidth.TextChanged += new System.EventHandler(Control_Changed);
            lblLabelWidth.AutoSize = true;
            lblLabelWidth.Location = new System.Drawing.Point(8, 24);
            lblLabelWidth.Name = StringDecoder.Decode("dABiAEwAYQBiAGUAbABXAGkAZAB0AGgA");
            lblLabelWidth.Size = new System.Drawing.Size(65, 13);
            lblLabelWidth.TabIndex = 0;
            lblLabelWidth.Text = StringDecoder.Decode("TABhAGIAZQBsACAAdwBpAGQAdABoADoA");
            lblPaperWidth.AutoSize = true;
            lblPaperWidth.Location = new System.Drawing.Point(8, 76);
            lblPaperWidth.Name = StringDecoder.Decode("dABiAFAAYQBwAGUAcgBXAGkAZAB0AGgA");
            lblPaperWidth.Size = new System.Drawing.Size(68, 13);
            lblPaperWidth.TabIndex = 0;
            lblPaperWidth.Text = StringDecoder.Decode("UABhAHAAZQByACAAdwBpAGQAdABoADoA");
            tbPaperWidth.Location = new System.Drawing.Point(168, 72);
            tbPaperWidth.Name = StringDecoder.Decode("dABiAFAAYQBwAGUAcgBXAGkAZAB0AGgA");
            tbPaperWidth.Size = new System.Drawing.Size(84, 20);
            tbPaperWidth.TabIndex = 1;
            tbPaperWidth.TextChanged += new System.EventHandler(tbPaperSize_TextChanged);
            lblPaperHeight.AutoSize = true;
            lblPaperHeight.Location = new System.Drawing.Point(8, 100);
            lblPaperHeight.Name = StringDecoder.Decode("dABiAFAAYQBwAGUAcgBIAGUAaQBnAGgAdAA=");
            lblPaperHeight.Size = new System.Drawing.Size(72, 13);
            lblPaperHeight.TabIndex = 0;
            lblPaperHeight.Text = StringDecoder.Decode("UABhAHAAZQByAEgAZQBpAGcAaAB0AE8AZgBmAHMAZQB0AA==");
            tbPaperHeight.Location = new System.Drawing.Point(168, 96);
            tbPaperHeight.Name = StringDecoder.Decode("dABiAFAAYQBwAGUAcgBIAGUAaQBnAGgAdAA=");
            tbPaperHeight.Size = new System.Drawing.Size(84, 20);
            tbPaperHeight.TabIndex = 1;
            tbPaperHeight.TextChanged += new System.EventHandler(tbPaperSize_TextChanged);
            lblLeftMargin.AutoSize = true;
            lblLeftMargin.Location = new System.Drawing.Point(8, 124);
            lblLeftMargin.Name = StringDecoder.Decode("dABiAFAAYQBwAGUAcgBIAGUAaQBnAGgAdAA=");
            lblLeftMargin.Size = new System.Drawing.Size(65, 13);
            lblLeftMargin.TabIndex = 0;
            lblLeftMargin.Text = StringDecoder.Decode("TABlAGYAdAAgAG0AYQByAGcAaQBuADoA");
            tbLeftMargin.Location = new System.Drawing.Point(168, 120);
            tbLeftMargin.Name = StringDecoder.Decode("dABiAFQAbwBwAE0AYQByAGcAaQBuAA==");
            tbLeftMargin.Size = new System.Drawing.Size(84, 20);
            tbLeftMargin.TabIndex = 1;
            tbLeftMargin.TextChanged += new System.EventHandler(Control_Changed);
            lblTopMargin.AutoSize = true;
            lblTopMargin.Location = new System.Drawing.Point(8, 148);
            lblTopMargin.Name = StringDecoder.Decode("dABiAFQAbwBwAE0AYQByAGcAaQBuAA==");
            lblTopMargin.Size = new System.Drawing.Size(64, 13);
            lblTopMargin.TabIndex = 0;
            lblTopMargin.Text = StringDecoder.Decode("VABvAHAATQBhAHIAZwBpAG4A");
            tbTopMargin.Location = new System.Drawing.Point(168, 144);
            tbTopMargin.Name = StringDecoder.Decode("dABiAFQAbwBwAE0AYQByAGcAaQBuAA==");
            tbTopMargin.Size = new System.Drawing.Size(84, 20);
            tbTopMargin.TabIndex = 1;
            tbTopMargin.TextChanged += new System.EventHandler(Control_Changed);
            gbPaper.Controls.Add(cbLandscape);
            gbPaper.Controls.Add(cbxPaper);
            gbPaper.Controls.Add(tbPaperWidth);
            gbPaper.Controls.Add(lblPaperWidth);
            gbPaper.Controls.Add(lblPaperHeight);
            gbPaper.Controls.Add(tbPaperHeight);
            gbPaper.Controls.Add(lblLeftMargin);
            gbPaper.Controls.Add(tbLeftMargin);
            gbPaper.Controls.Add(lblTopMargin);
            gbPaper.Controls.Add(tbTopMargin);
            gbPaper.Location = new System.Drawing.Point(8, 40);
            gbPaper.Name = StringDecoder.Decode("ZwBiAFAAYQBwAGUAcgA=");
            gbPaper.Size = new System.Drawing.Size(264, 176);
            gbPaper.TabIndex = 2;
            gbPaper.TabStop = false;
            gbPaper.Text = StringDecoder.Decode("UABhAHAAZQByAA==");
            cbLandscape.AutoSize = true;
            cbLandscape.Location = new System.Drawing.Point(12, 48);
            cbLandscape.Name = StringDecoder.Decode("YwBiAEwAYQBuAGQAcwBjAGEAcABlAA==");
            cbLandscape.Size = new System.Drawing.Size(77, 17);
            cbLandscape.TabIndex = 4;
            cbLandscape.Text = StringDecoder.Decode("TABhAG4AZABzAGMAYQBwAGUA");
            cbLandscape.UseVisualStyleBackColor = true;
            cbLandscape.CheckedChanged += new System.EventHandler(cbLandscape_CheckedChanged);
            cbxPaper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxPaper.FormattingEnabled = true;
            cbxPaper.Location = new System.Drawing.Point(12, 20);
            cbxPaper.Name = StringDecoder.Decode("YwBiAHgAUABhAHAAZQByAA==");
            cbxPaper.Size = new System.Drawing.Size(240, 21);
            cbxPaper.TabIndex = 3;
            cbxPaper.SelectedIndexChanged += new System.EventHandler(cbxPaper_SelectedIndexChanged);
            gbPreview.Controls.Add(previewControl);
            gbPreview.Location = new System.Drawing.Point(280, 40);
            gbPreview.Name = StringDecoder.Decode("ZwBiAFAAcgBlAHYAaQBlAHcA");
            gbPreview.Size = new System.Drawing.Size(252, 352);
            gbPreview.TabIndex = 3;
            gbPreview.TabStop = false;
            gbPreview.Text = StringDecoder.Decode("UAByAGUAdgBpAGUAdw==");
            previewControl.BackColor = System.Drawing.SystemColors.AppWorkspace;
            previewControl.FullPagePreview = true;
            previewControl.Location = new System.Drawing.Point(12, 20);
            previewControl.Name = StringDecoder.Decode("ZQByAFAAcgBlAHYAaQBlAHcAQwBvAG4AdAByAG8AbAAxAA==");
            previewControl.Size = new System.Drawing.Size(228, 320);
            previewControl.TabIndex = 0;
            previewControl.Text = StringDecoder.Decode("cwBhAG0AcABsAGUAUgBlAHAAbwByAHQAQwBvAG4AdAByAG8AbAAxAA==");
            lblError.AutoSize = true;
            lblError.ForeColor = System.Drawing.Color.Red;
            lblError.Location = new System.Drawing.Point(8, 404);
            lblError.Name = StringDecoder.Decode("ZwBiAEUAcgByAG8AcgA=");
            lblError.Size = new System.Drawing.Size(149, 13);
            lblError.TabIndex = 4;
            lblError.Text = StringDecoder.Decode("TABhAGIAZQBsAHMAIABkAG8AIABuAG8AdAAgAGYAaQB0ACAAbwBuACAAdABoAGUAIABwAGEAZwBlACEA");
            lblName.AutoSize = true;
            lblName.Location = new System.Drawing.Point(12, 16);
            lblName.Name = StringDecoder.Decode("ZwBiAE4AYQBtAGUA");
            lblName.Size = new System.Drawing.Size(38, 13);
            lblName.TabIndex = 5;
            lblName.Text = StringDecoder.Decode("TgBhAG0AZQA6AA==");
            tbName.Location = new System.Drawing.Point(96, 12);
            tbName.Name = StringDecoder.Decode("dABiAE4AYQBtAGUA");
            tbName.Size = new System.Drawing.Size(436, 20);
            tbName.TabIndex = 6;
            tbName.TextChanged += new System.EventHandler(Control_Changed);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            ClientSize = new System.Drawing.Size(540, 438);
            this.Controls.Add(tbName);
            this.Controls.Add(lblName);
            this.Controls.Add(lblError);
            this.Controls.Add(gbPreview);
            this.Controls.Add(gbPaper);
            this.Controls.Add(gbLabel);
            this.Name = StringDecoder.Decode("QwB1AHMAdABvAG0ATABhAGIAZQBsAEYAbwByAG0A");
            this.Text = StringDecoder.Decode("RQBkAGkAdAAgAFUAcwBlAHIATABhAGIAZQBsAA==");
            this.Controls.SetChildIndex(btnOk, 0);
            this.Controls.SetChildIndex(btnCancel, 0);
            this.Controls.SetChildIndex(gbLabel, 0);
            this.Controls.SetChildIndex(gbPaper, 0);
            this.Controls.SetChildIndex(gbPreview, 0);
            this.Controls.SetChildIndex(lblError, 0);
            this.Controls.SetChildIndex(lblName, 0);
            this.Controls.SetChildIndex(tbName, 0);
            gbLabel.ResumeLayout(false);
            gbLabel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(udColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(udRows)).EndInit();
            gbPaper.ResumeLayout(false);
            gbPaper.PerformLayout();
            gbPreview.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

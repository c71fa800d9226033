using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;

namespace FastReport.Forms
{
    internal partial class CISWizardForm
    {
        private System.ComponentModel.IContainer components;
        private GroupBox gbCIS;
        private ComboBox cbxType;
        private Label lbType;
        private TextBoxButton tbData;
        private Label lbData;
        private ComboBox cbxTypeBarcodes;
        private Label lbTypeBarcodes;
        private ComboBox cbxMethodСirculation;
        private ComboBox cbxSize;
        private CheckBox cbLeftMargin;
        private TextBox tbCountry;
        private TextBoxButton tbID;
        private Label lbMethodСirculation;
        private Label lbCountry;
        private Label lbID;
        private Label lbSize;
        private GroupBox gbPageProps;
        private ComboBox cbxPaper;
        private CheckBox cbLandscape;
        private TextBox tbPageWidth;
        private TextBox tbPageHeight;
        private NumericUpDown nudCountColumns;
        private NumericUpDown nudCountRows;
        private TextBox tbHorizontalPadding;
        private TextBox tbVerticalPadding;
        private TextBox tbMarginTop;
        private TextBox tbMarginLeft;
        private Label lbMarginTop;
        private Label lbMarginLeft;
        private Label lbMargin;
        private Label lbPaper;
        private Label lbPageWidth;
        private Label lbPageHeight;
        private Label lbCountColumns;
        private Label lbCountRows;
        private Label lbHorizontalPadding;
        private Label lbVerticalPadding;
        private Label lbWarning;
        private SampleReportControl rcSample;
        private GroupBox gbSample;
        private Button btnBorder;
        private Label lbUnitsPWidth;
        private Label lbUnitsPHeight;
        private Label lbUnitsHPadding;
        private Label lbUnitsVPadding;
        private Label lbUnitsMarginTop;
        private Label lbUnitsMarginLeft;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            gbPageProps = new GroupBox();
            gbCIS = new GroupBox();
            cbxMethodСirculation = new ComboBox();
            cbxSize = new ComboBox();
            cbLeftMargin = new CheckBox();
            tbCountry = new TextBox();
            tbID = new TextBoxButton();
            cbxType = new ComboBox();
            lbMethodСirculation = new Label();
            lbSize = new Label();
            lbCountry = new Label();
            lbID = new Label();
            lbType = new Label();
            rcSample = new SampleReportControl();
            gbSample = new GroupBox();
            tbData = new TextBoxButton();
            lbData = new Label();
            cbxTypeBarcodes = new ComboBox();
            lbTypeBarcodes = new Label();
            tbPageWidth = new TextBox();
            tbPageHeight = new TextBox();
            nudCountColumns = new NumericUpDown();
            nudCountRows = new NumericUpDown();
            tbHorizontalPadding = new TextBox();
            tbVerticalPadding = new TextBox();
            lbPageWidth = new Label();
            lbPageHeight = new Label();
            lbCountColumns = new Label();
            lbCountRows = new Label();
            lbHorizontalPadding = new Label();
            lbVerticalPadding = new Label();
            cbxPaper = new ComboBox();
            lbPaper = new Label();
            cbLandscape = new CheckBox();
            tbMarginTop = new TextBox();
            tbMarginLeft = new TextBox();
            lbMargin = new Label();
            lbMarginTop = new Label();
            btnBorder = new Button();
            lbMarginLeft = new Label();
            lbWarning = new Label();
            lbUnitsPWidth = new Label();
            lbUnitsPHeight = new Label();
            lbUnitsHPadding = new Label();
            lbUnitsVPadding = new Label();
            lbUnitsMarginTop = new Label();
            lbUnitsMarginLeft = new Label();
            gbCIS.SuspendLayout();
            gbSample.SuspendLayout();
            gbPageProps.SuspendLayout();
            SuspendLayout();
            //
            // btnOk
            //
            btnOk.Location = new Point(415, 528);
            btnOk.Size = new Size(100, 30);
            //
            // btnCancel
            //
            btnCancel.Location = new Point(525, 528);
            btnCancel.Size = new Size(100, 30);
            //
            // lbWarning
            //
            lbWarning.Location = new Point(15, 530);
            lbWarning.Size = new Size(380, 20);
            lbWarning.ForeColor = Color.Red;
            lbWarning.Name = "lbWarning";
            lbWarning.Text = "Warning";
            lbWarning.AutoSize = false;
            //
            // gbCIS
            //
            gbCIS.Controls.Add(cbxMethodСirculation);
            gbCIS.Controls.Add(cbxSize);
            gbCIS.Controls.Add(cbLeftMargin);
            gbCIS.Controls.Add(tbCountry);
            gbCIS.Controls.Add(tbID);
            gbCIS.Controls.Add(cbxType);
            gbCIS.Controls.Add(cbxSize);
            gbCIS.Controls.Add(lbMethodСirculation);
            gbCIS.Controls.Add(lbCountry);
            gbCIS.Controls.Add(lbID);
            gbCIS.Controls.Add(lbType);
            gbCIS.Controls.Add(lbSize);
            gbCIS.Controls.Add(lbData);
            gbCIS.Controls.Add(tbData);
            gbCIS.Controls.Add(cbxTypeBarcodes);
            gbCIS.Controls.Add(lbTypeBarcodes);
            gbCIS.Location = new Point(8, 8);
            gbCIS.Name = "gbCIS";
            gbCIS.Size = new Size(680, 210);
            gbCIS.TabIndex = 4;
            gbCIS.TabStop = false;
            gbCIS.Text = "Control identification sign";
            //
            // lbType
            //
            lbType.Location = new Point(8, 25);
            lbType.Size = new Size(320, 20);
            lbType.Name = "lbType";
            lbType.Text = "Product group: ";
            //
            // cbxType
            //
            cbxType.Location = new Point(330, 25);
            cbxType.Size = new Size(340, 20);
            cbxType.Name = "cbxType";
            cbxType.Items.AddRange(new object[]
            {
                "Tobacco, Transport packaging", "Tobacco, Pack", "Tobacco, Block", "Light industry",
                "Perfumes and eau de toilette", "Footwear", "Fur coats", "Photo", "Tires",
                "Medicines", "Dairy products", "Packaged water"
            });
            cbxType.SelectedIndex = 0;
            cbxType.SelectedIndexChanged += new EventHandler(CbxType_SelectedIndexChanged);
            //
            // lbData
            //
            lbData.Location = new Point(8, 55);
            lbData.Size = new Size(320, 20);
            lbData.Name = "lbData";
            lbData.Text = "Data:";
            //
            // tbData
            //
            tbData.Location = new Point(330, 55);
            tbData.Size = new Size(340, 25);
            tbData.Name = "tbData";
            tbData.ButtonClick += new EventHandler(Tb_ButtonClick);
            tbData.TextChanged += new EventHandler(OnChangeControl);
            //
            // lbTypeBarcodes
            //
            lbTypeBarcodes.Location = new Point(8, 85);
            lbTypeBarcodes.Size = new Size(320, 20);
            lbTypeBarcodes.Name = "lbTypeBarcodes";
            lbTypeBarcodes.Text = "Type of barcodes:";
            //
            // cbxTypeBarcodes
            //
            cbxTypeBarcodes.Location = new Point(330, 85);
            cbxTypeBarcodes.Size = new Size(340, 20);
            cbxTypeBarcodes.Name = "cbxTypeBarcodes";
            cbxTypeBarcodes.SelectedIndexChanged += new EventHandler(OnChangeControl);
            //
            // lbMethodСirculation
            //
            lbMethodСirculation.Location = new Point(8, 55);
            lbMethodСirculation.Size = new Size(320, 20);
            lbMethodСirculation.Name = "lbMethodСirculation";
            lbMethodСirculation.Text = "Method of release of products into circulation:";
            //
            // cbxMethodСirculation
            //
            cbxMethodСirculation.Location = new Point(330, 55);
            cbxMethodСirculation.Size = new Size(340, 20);
            cbxMethodСirculation.Name = "cbxMethodСirculation";
            cbxMethodСirculation.Items.AddRange(new object[]
            {
                "Import of products into the customs territory", "Manufacture of products on the territory"
            });
            cbxMethodСirculation.SelectedIndex = 0;
            //
            // lbSize
            //
            lbSize.Location = new Point(8, 85);
            lbSize.Size = new Size(320, 20);
            lbSize.Name = "lbSize";
            lbSize.Text = "Size:";
            //
            // cbxSize
            //
            cbxSize.Location = new Point(330, 85);
            cbxSize.Size = new Size(340, 20);
            cbxSize.Name = "cbxSize";
            cbxSize.Items.AddRange(new object[] { "53*80", "25*160" });
            cbxSize.SelectedIndex = 0;
            cbxSize.SelectedIndexChanged += new EventHandler(OnChangeControl);
            //
            // lbCountry
            //
            lbCountry.Location = new Point(8, 115);
            lbCountry.Size = new Size(320, 20);
            lbCountry.Name = "lbCountry";
            lbCountry.Text = "Country:";
            //
            // tbCountry
            //
            tbCountry.Location = new Point(330, 115);
            tbCountry.Size = new Size(340, 20);
            tbCountry.Name = "tbCountry";
            tbCountry.MaxLength = 2;
            tbCountry.TextChanged += new EventHandler(TbCountry_TextChanged);
            //
            // lbID
            //
            lbID.Location = new Point(8, 145);
            lbID.Size = new Size(320, 20);
            lbID.Name = "lbID";
            lbID.Text = "ID:";
            //
            // tbID
            //
            tbID.Location = new Point(330, 145);
            tbID.Size = new Size(340, 25);
            tbID.Name = "tbID";
            tbID.ButtonClick += new EventHandler(Tb_ButtonClick);
            //
            // cbLeftMargin
            //
            cbLeftMargin.Location = new Point(12, 175);
            cbLeftMargin.Size = new Size(300, 25);
            cbLeftMargin.Name = "cbLeftMargin";
            cbLeftMargin.Text = "Make left margin";
            cbLeftMargin.CheckedChanged += new EventHandler(OnChangeControl);
            //
            // gbPageProps
            //
            gbPageProps.Controls.Add(tbPageWidth);
            gbPageProps.Controls.Add(tbPageHeight);
            gbPageProps.Controls.Add(cbLandscape);
            gbPageProps.Controls.Add(nudCountColumns);
            gbPageProps.Controls.Add(nudCountRows);
            gbPageProps.Controls.Add(tbHorizontalPadding);
            gbPageProps.Controls.Add(tbVerticalPadding);
            gbPageProps.Controls.Add(lbPageWidth);
            gbPageProps.Controls.Add(lbPageHeight);
            gbPageProps.Controls.Add(lbCountColumns);
            gbPageProps.Controls.Add(lbCountRows);
            gbPageProps.Controls.Add(lbHorizontalPadding);
            gbPageProps.Controls.Add(lbVerticalPadding);
            gbPageProps.Controls.Add(cbxPaper);
            gbPageProps.Controls.Add(lbPaper);
            gbPageProps.Controls.Add(lbMargin);
            gbPageProps.Controls.Add(tbMarginTop);
            gbPageProps.Controls.Add(tbMarginLeft);
            gbPageProps.Controls.Add(lbMarginTop);
            gbPageProps.Controls.Add(lbMarginLeft);
            gbPageProps.Controls.Add(btnBorder);
            gbPageProps.Controls.Add(lbUnitsHPadding);
            gbPageProps.Controls.Add(lbUnitsMarginLeft);
            gbPageProps.Controls.Add(lbUnitsVPadding);
            gbPageProps.Controls.Add(lbUnitsMarginTop);
            gbPageProps.Controls.Add(lbUnitsPHeight);
            gbPageProps.Controls.Add(lbUnitsPWidth);
            gbPageProps.Location = new Point(8, 220);
            gbPageProps.Name = "gbPageProps";
            gbPageProps.Size = new Size(680, 300);
            gbPageProps.TabIndex = 4;
            gbPageProps.TabStop = false;
            gbPageProps.Text = "Paper props";
            //
            // lbPaper
            //
            lbPaper.Location = new Point(8, 25);
            lbPaper.Size = new Size(320, 20);
            lbPaper.Name = "lbType";
            lbPaper.Text = "Paper type:";
            //
            // cbxPaper
            //
            cbxPaper.Location = new Point(330, 25);
            cbxPaper.Size = new Size(340, 20);
            cbxPaper.Name = "cbxPaper";
            cbxPaper.SelectedIndexChanged += new EventHandler(cbxPaper_SelectedIndexChanged);
            //
            // cbLandscape
            //
            cbLandscape.Location = new Point(12, 55);
            cbLandscape.Size = new Size(300, 25);
            cbLandscape.Name = "cbLeftMargin";
            cbLandscape.Text = "Landscape";
            cbLandscape.CheckedChanged += new EventHandler(CbLandscape_CheckedChanged);
            //
            // btnBorder
            //
            btnBorder.Location = new Point(329, 54);
            btnBorder.Size = new Size(342, 29);
            btnBorder.Name = "btnBorder";
            btnBorder.Text = "Border";
            btnBorder.Click += new EventHandler(BtnBorder_Click);
            btnBorder.TextAlign = ContentAlignment.MiddleCenter;
            //
            // lbPageWidth
            //
            lbPageWidth.Location = new Point(8, 85);
            lbPageWidth.Size = new Size(320, 20);
            lbPageWidth.Name = "lbPageWidth";
            lbPageWidth.Text = "PageWidth:";
            //
            // tbPageWidth
            //
            tbPageWidth.Location = new Point(330, 85);
            tbPageWidth.Size = new Size(280, 20);
            tbPageWidth.Name = "tbPageWidth";
            tbPageWidth.TextChanged += new EventHandler(TbPageProps_TextChanged);
            tbPageWidth.ShortcutsEnabled = false;
            tbPageWidth.KeyPress += new KeyPressEventHandler(TbWithUnits_KeyPress);
            //
            // lbUnitsPWidth
            //
            lbUnitsPWidth.Location = new Point(620, 87);
            lbUnitsPWidth.Size = new Size(40, 20);
            lbUnitsPWidth.Name = "lbUnitsPWidth";
            lbUnitsPWidth.Text = "CM";
            //
            // lbPageHeight
            //
            lbPageHeight.Location = new Point(8, 115);
            lbPageHeight.Size = new Size(320, 20);
            lbPageHeight.Name = "lbPageHeight";
            lbPageHeight.Text = "lbPageHeight:";
            //
            // tbPageHeight
            //
            tbPageHeight.Location = new Point(330, 115);
            tbPageHeight.Size = new Size(280, 20);
            tbPageHeight.Name = "tbPageHeight";
            tbPageHeight.TextChanged += new EventHandler(TbPageProps_TextChanged);
            tbPageHeight.ShortcutsEnabled = false;
            tbPageHeight.KeyPress += new KeyPressEventHandler(TbWithUnits_KeyPress);
            //
            // lbUnitsPHeight
            //
            lbUnitsPHeight.Location = new Point(620, 117);
            lbUnitsPHeight.Size = new Size(40, 20);
            lbUnitsPHeight.Name = "lbUnitsPHeight";
            lbUnitsPHeight.Text = "CM";
            //
            // lbCountColumns
            //
            lbCountColumns.Location = new Point(8, 145);
            lbCountColumns.Size = new Size(320, 20);
            lbCountColumns.Name = "lbCountColumns";
            lbCountColumns.Text = "lbCountColumns:";
            //
            // nudCountColumns
            //
            nudCountColumns.Location = new Point(330, 145);
            nudCountColumns.Size = new Size(340, 20);
            nudCountColumns.Name = "nudCountColumns";
            nudCountColumns.DecimalPlaces = 0;
            nudCountColumns.Minimum = 1;
            nudCountColumns.ValueChanged += new EventHandler(OnChangeControl);
            //
            // lbCountRows
            //
            lbCountRows.Location = new Point(8, 175);
            lbCountRows.Size = new Size(320, 20);
            lbCountRows.Name = "lbCountRows";
            lbCountRows.Text = "lbCountRows:";
            //
            // nudCountRows
            //
            nudCountRows.Location = new Point(330, 175);
            nudCountRows.Size = new Size(340, 25);
            nudCountRows.Name = "nudCountRows";
            nudCountRows.DecimalPlaces = 0;
            nudCountRows.Minimum = 1;
            nudCountRows.ValueChanged += new EventHandler(OnChangeControl);
            //
            // lbHorizontalPadding
            //
            lbHorizontalPadding.Location = new Point(8, 205);
            lbHorizontalPadding.Size = new Size(320, 25);
            lbHorizontalPadding.Name = "lbHorizontalPadding";
            lbHorizontalPadding.Text = "lbHorizontalPadding:";
            //
            // tbHorizontalPadding
            //
            tbHorizontalPadding.Location = new Point(330, 205);
            tbHorizontalPadding.Size = new Size(280, 25);
            tbHorizontalPadding.Name = "tbHorizontalPadding";
            tbHorizontalPadding.Text = "0";
            tbHorizontalPadding.TextChanged += new EventHandler(OnChangeControl);
            tbHorizontalPadding.ShortcutsEnabled = false;
            tbHorizontalPadding.KeyPress += new KeyPressEventHandler(TbWithUnits_KeyPress);
            //
            // lbUnitsHPadding
            //
            lbUnitsHPadding.Location = new Point(620, 207);
            lbUnitsHPadding.Size = new Size(40, 20);
            lbUnitsHPadding.Name = "lbUnitsHPadding";
            lbUnitsHPadding.Text = "CM";
            //
            // lbVerticalPadding
            //
            lbVerticalPadding.Location = new Point(8, 235);
            lbVerticalPadding.Size = new Size(320, 25);
            lbVerticalPadding.Name = "lbVerticalPadding";
            lbVerticalPadding.Text = "lbVerticalPadding";
            //
            // tbVerticalPadding
            //
            tbVerticalPadding.Location = new Point(330, 235);
            tbVerticalPadding.Size = new Size(280, 25);
            tbVerticalPadding.Name = "tbVerticalPadding";
            tbVerticalPadding.Text = "0";
            tbVerticalPadding.TextChanged += new EventHandler(OnChangeControl);
            tbVerticalPadding.ShortcutsEnabled = false;
            tbVerticalPadding.KeyPress += new KeyPressEventHandler(TbWithUnits_KeyPress);
            //
            // lbUnitsVPadding
            //
            lbUnitsVPadding.Location = new Point(620, 237);
            lbUnitsVPadding.Size = new Size(40, 20);
            lbUnitsVPadding.Name = "lbUnitsVPadding";
            lbUnitsVPadding.Text = "CM";
            //
            // lbMargin
            //
            lbMargin.Location = new Point(8, 265);
            lbMargin.Size = new Size(150, 25);
            lbMargin.Name = "lbVerticalPadding";
            lbMargin.Text = "Margin";
            //
            // lbMarginTop
            //
            lbMarginTop.Location = new Point(325, 265);
            lbMarginTop.Size = new Size(80, 25);
            lbMarginTop.Name = "lbMarginTop";
            lbMarginTop.Text = "Top";
            //
            // tbMarginTop
            //
            tbMarginTop.Location = new Point(390, 265);
            tbMarginTop.Size = new Size(50, 25);
            tbMarginTop.Name = "tbMarginTop";
            tbMarginTop.Text = "0";
            tbMarginTop.TextChanged += new EventHandler(OnChangeControl);
            tbMarginTop.ShortcutsEnabled = false;
            tbMarginTop.KeyPress += new KeyPressEventHandler(TbWithUnits_KeyPress);
            //
            // lbUnitsMarginTop
            //
            lbUnitsMarginTop.Location = new Point(450, 267);
            lbUnitsMarginTop.Size = new Size(50, 20);
            lbUnitsMarginTop.Name = "lbUnitsMarginTop";
            lbUnitsMarginTop.Text = "CM";
            //
            // lbMarginLeft
            //
            lbMarginLeft.Location = new Point(505, 265);
            lbMarginLeft.Size = new Size(80, 25);
            lbMarginLeft.Name = "lbMarginLeft";
            lbMarginLeft.Text = "Left";
            //
            // tbMarginLeft
            //
            tbMarginLeft.Location = new Point(560, 265);
            tbMarginLeft.Size = new Size(50, 25);
            tbMarginLeft.Name = "tbMarginLeft";
            tbMarginLeft.Text = "0";
            tbMarginLeft.TextChanged += new EventHandler(OnChangeControl);
            tbMarginLeft.ShortcutsEnabled = false;
            tbMarginLeft.KeyPress += new KeyPressEventHandler(TbWithUnits_KeyPress);
            //
            // lbUnitsMarginLeft
            //
            lbUnitsMarginLeft.Location = new Point(620, 267);
            lbUnitsMarginLeft.Size = new Size(45, 20);
            lbUnitsMarginLeft.Name = "lbUnitsMarginLeft";
            lbUnitsMarginLeft.Text = "CM";
            //
            // gbSample
            //
            gbSample.Controls.Add(rcSample);
            gbSample.Location = new Point(690, 8);
            gbSample.Name = "gbSample";
            gbSample.Size = new Size(353, 513);
            gbSample.TabIndex = 3;
            gbSample.TabStop = false;
            gbSample.Text = "Sample";
            //
            // rcSample
            //
            rcSample.BackColor = SystemColors.AppWorkspace;
            rcSample.FullPagePreview = true;
            rcSample.Location = new Point(12, 30);
            rcSample.Name = "rcSample";
            rcSample.Size = new Size(330, 460);
            rcSample.TabIndex = 0;
            rcSample.Text = "sampleReportControl1";
            //
            // CISWizardForm
            //
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(gbCIS);
            Controls.Add(gbSample);
            Controls.Add(gbPageProps);
            Controls.Add(lbWarning);
            ClientSize = new Size(1050, 570);
            FormClosed += new FormClosedEventHandler(CISWizardForm_FormClosed);
            Text = "CISWizardForm";
            Controls.SetChildIndex(btnOk, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(gbCIS, 0);
            Controls.SetChildIndex(gbSample, 0);
            Controls.SetChildIndex(gbPageProps, 0);
            Controls.SetChildIndex(gbSample, 0);
            Controls.SetChildIndex(lbWarning, 0);
            gbCIS.BringToFront();
            gbCIS.ResumeLayout(false);
            gbCIS.PerformLayout();
            gbSample.BringToFront();
            gbSample.ResumeLayout(false);
            gbSample.PerformLayout();
            gbPageProps.BringToFront();
            gbPageProps.ResumeLayout(false);
            gbPageProps.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

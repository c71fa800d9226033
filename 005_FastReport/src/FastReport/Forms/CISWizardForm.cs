/*
 * A wizard dialog that fills the first page of a report with a data band holding barcode labels
 * for a chosen product group, laid out on a grid of columns and rows. Most input changes end in
 * UpdateSample. It builds a band through CreateReport on a private sample report and draws one
 * outline per grid cell. Cells that overflow the printable area turn red, and OK is disabled while
 * any do. InitWizard must supply the target report before the dialog is shown. On closing with OK,
 * Done rebuilds the band against that report and applies the page settings. The update flag keeps
 * the paper, landscape and size handlers from re-triggering each other.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using FastReport.Utils;
using FastReport.Barcode;
using System.Drawing.Printing;
using FastReport.Design.PageDesigners.Page;
using FastReport.Controls;
using System.Drawing;
using System.Linq;

namespace FastReport.Forms
{
    internal partial class CISWizardForm : BaseDialogForm
    {
        #region Private Fields

        /// <summary>
        /// Prefix joined to the barcode text to form the QR content in the tobacco layout.
        /// </summary>
        private const string MARKIROVKA_URL = "http://check.markirovka.nalog.ru/kc/?kiz=";

        /// <summary>
        /// Target report from InitWizard: it is the context for the expression editor and receives
        /// the final band in Done.
        /// </summary>
        private Report report;
        /// <summary>
        /// Source of the paper sizes that fill cbxPaper; cbxPaper_SelectedIndexChanged looks sizes
        /// up in it again by name.
        /// </summary>
        private PrinterSettings printerSettings;
        /// <summary>
        /// Preview-only report with a single page, rebuilt by every UpdateSample and shown in
        /// rcSample.
        /// </summary>
        private Report sampleReport;
        /// <summary>
        /// Border for the final band: BtnBorder_Click edits it and only SetUpPapper applies it, so
        /// the preview never shows it.
        /// </summary>
        private Border border;
        /// <summary>
        /// Guard set while code writes the page size boxes, so their TextChanged and the landscape
        /// handler skip their own reactions.
        /// </summary>
        private bool update;

        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// Hides every product-group control, then shows the set that the selected group needs.
        /// Three groups offer a barcode type choice, tobacco gets its own fields, and the rest show
        /// only the data box.
        /// </summary>
        private void CbxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbxMethodСirculation.Visible = false;
            cbxSize.Visible = false;
            cbLeftMargin.Visible = false;
            tbCountry.Visible = false;
            tbID.Visible = false;
            lbMethodСirculation.Visible = false;
            lbCountry.Visible = false;
            lbID.Visible = false;
            lbSize.Visible = false;

            lbData.Visible = false;
            tbData.Visible = false;
            cbxTypeBarcodes.Visible = false;
            lbTypeBarcodes.Visible = false;

            // Compares the list index with CISType values cast to int, so the item order that
            // Localize gives cbxType must follow the enum order.
            switch (cbxType.SelectedIndex)
            {
                case (int)CISType.PreserveTrim:
                    lbData.Visible = true;
                    tbData.Visible = true;
                    cbxTypeBarcodes.Visible = true;
                    lbTypeBarcodes.Visible = true;
                    // Clearing the list resets the selection to -1, so setting index 0 afterwards
                    // raises SelectedIndexChanged, and OnChangeControl rebuilds the sample before
                    // the final call below.
                    cbxTypeBarcodes.Items.Clear();
                    cbxTypeBarcodes.Items.AddRange(new object[] { "GS1-128 (UCC/EAN-128)", "Datamatrix" });
                    cbxTypeBarcodes.SelectedIndex = 0;
                    break;
                case (int)CISType.Milk:
                    lbData.Visible = true;
                    tbData.Visible = true;
                    cbxTypeBarcodes.Visible = true;
                    lbTypeBarcodes.Visible = true;
                    cbxTypeBarcodes.Items.Clear();
                    cbxTypeBarcodes.Items.AddRange(new object[] { "Datamatrix", "QR Code" });
                    cbxTypeBarcodes.SelectedIndex = 0;
                    break;
                case (int)CISType.Tobacco:
                    cbxMethodСirculation.Visible = true;
                    cbxSize.Visible = true;
                    cbLeftMargin.Visible = true;
                    tbCountry.Visible = true;
                    tbID.Visible = true;
                    lbMethodСirculation.Visible = true;
                    lbCountry.Visible = true;
                    lbID.Visible = true;
                    lbSize.Visible = true;
                    break;
                case (int)CISType.Water:
                    lbData.Visible = true;
                    tbData.Visible = true;
                    cbxTypeBarcodes.Visible = true;
                    lbTypeBarcodes.Visible = true;
                    cbxTypeBarcodes.Items.Clear();
                    cbxTypeBarcodes.Items.AddRange(new object[]
                    {
                        "Code39", "GS1-128 (UCC/EAN-128)",
                        "PDF417", "MaxiCode", "QR Code"
                    });
                    cbxTypeBarcodes.SelectedIndex = 0;
                    break;
                // The type list stays hidden here, and CreateReport then falls back to Datamatrix
                // for these groups.
                default:
                    lbData.Visible = true;
                    tbData.Visible = true;
                    break;
            }

            UpdateSample();
        }

        /// <summary>
        /// Shared by tbData and tbID: opens the expression editor bound to the target report and
        /// copies the sender's text in and, on OK, back out. This path refreshes the sample
        /// explicitly.
        /// </summary>
        private void Tb_ButtonClick(object sender, EventArgs e)
        {
            using (TextEditorForm f = new TextEditorForm(report))
            {
                f.ExpressionText = (sender as TextBoxButton).Text;
                
                if (f.ShowDialog() == DialogResult.OK)
                {
                    (sender as TextBoxButton).Text = f.ExpressionText;

                    UpdateSample();
                }
            }
        }

        /// <summary>
        /// The stored border is replaced only when the editor closes with OK; the preview is not
        /// rebuilt.
        /// </summary>
        private void BtnBorder_Click(object sender, EventArgs e)
        {
            using (BorderEditorForm f = new BorderEditorForm())
            {
                f.Border = border;
                
                if (f.ShowDialog() == DialogResult.OK)
                {
                    border = f.Border;
                }
            }
        }

        /// <summary>
        /// Forces the country code to upper case. Assigning Text moves the caret, so its position
        /// is saved first and restored after.
        /// </summary>
        private void TbCountry_TextChanged(object sender, EventArgs e)
        {
            int position = tbCountry.SelectionStart;
            tbCountry.Text = tbCountry.Text.ToUpper();
            tbCountry.SelectionStart = position;
        }

        /// <summary>
        /// Builds the final output only for OK. Done depends on DialogResult already being OK so
        /// that CreateReport targets the real report.
        /// </summary>
        private void CISWizardForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                Done();
            }
        }

        #endregion Private Properties

        #region Public Methods

        /// <summary>
        /// Gives both editor-button text boxes the same image at the current DPI.
        /// </summary>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            tbID.Image = GetImage(68);
            tbData.Image = GetImage(68);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Runs after closing with OK: CreateReport builds the band (for tobacco, inside the target
        /// report), SetUpPapper places it on the page, and the designer is marked modified.
        /// </summary>
        private void Done()
        {
            SetUpPapper(CreateReport());
            report.Designer.SetModified(null, "ChangeReport");
        }

        /// <summary>
        /// Returns the band to place on the page. Tobacco loads a template and edits its named
        /// objects. Every other group gets a new band holding one barcode.
        /// </summary>
        private DataBand CreateReport()
        {
            DataBand band = new DataBand();

            if (cbxType.SelectedIndex == (int)CISType.Tobacco)
            {
                // The template is loaded into the target report only on OK and into the sample
                // report otherwise, so previews never alter the user's report.
                Report r = DialogResult == DialogResult.OK ? this.report : sampleReport;
                r.Load(ResourceLoader.GetStream("CIS.frx"));
                band = r.FindObject("Data1") as DataBand;
                var barcode = (BarcodeObject)r.FindObject("Code128");
                // An empty ID falls back to the barcode's default value, so the preview always has
                // something to encode.
                barcode.Text = tbID.Text == "" ? barcode.Barcode.GetDefaultValue() : tbID.Text;
                (barcode.Barcode as Barcode128).Initialize(barcode.Text, false, 0, 1);
                // Initialize must run first so that CalcBounds measures the current text rather
                // than a stale one.
                SizeF sizeCode128 = (barcode.Barcode as Barcode128).CalcBounds();

                // Scales the barcode so its natural width fills the template box. For example, a
                // box 283.5 wide and a natural width of 189 give a zoom of 1.5.
                barcode.Zoom = barcode.Bounds.Width / sizeCode128.Width;
                var barcodeText = (TextObject)r.FindObject("Code128Text");
                barcodeText.Text = "№: " + barcode.Text;
                var QR = (BarcodeObject)r.FindObject("QR");
                QR.Text = MARKIROVKA_URL + barcode.Text;
                (QR.Barcode as BarcodeQR).Initialize(QR.Text, false, 0, 1);
                SizeF sizeQR = (QR.Barcode as BarcodeQR).CalcBounds();
                // The QR code is fitted by height instead of width.
                QR.Zoom = QR.Bounds.Height / sizeQR.Height;
                (r.FindObject("Country") as TextObject).Text = tbCountry.Text;
                // Index 1 is the second circulation method: it hides the arrow and fills the shape
                // green. The template is reloaded on each call, so the fill does not carry over
                // into the other branch.
                if (cbxMethodСirculation.SelectedIndex == 1)
                {
                    (r.FindObject("Arrow") as ReportComponentBase).Visible = false;
                    (r.FindObject("Shape1") as ReportComponentBase).FillColor = Color.ForestGreen;
                }
                else
                {
                    (r.FindObject("Arrow") as ReportComponentBase).Visible = true;
                    (r.FindObject("Shape1") as ReportComponentBase).Visible = true;
                }
                // Index 0 keeps the template geometry. The other size shrinks the band and moves
                // the caption and the Code128 barcode to fixed positions.
                if (cbxSize.SelectedIndex == 0)
                {
                    if (cbLeftMargin.Checked)
                    {
                        // Shifts each report component in the band right by 10 mm.
                        foreach (Base c in band.AllObjects)
                        {
                            if (c is ReportComponentBase)
                            {
                                (c as ReportComponentBase).Left += Units.Millimeters * 10;
                            }
                        }
                    }
                }
                else
                {
                    (r.FindObject("Data1") as BandBase).Height = 94.5f;
                    barcodeText.Bounds = new RectangleF(311.85f, 0, 283.5f, 35.91f);
                    barcode.Bounds = new RectangleF(311.85f, 37.8f, 283.37f, 45.36f);
                    (r.FindObject("Shape1") as ReportComponentBase).Height -= 11.4f;
                    if (cbLeftMargin.Checked)
                    {
                        foreach (Base c in band.AllObjects)
                        {
                            if (c is ReportComponentBase)
                            {
                                (c as ReportComponentBase).Left += Units.Millimeters * 10;
                            }
                        }
                    }
                }
            }
            else
            {
                // Non-tobacco path: a single barcode on a fresh band, typed by the selected list
                // entry where a list is shown and Datamatrix otherwise.
                BarcodeObject barcode = new BarcodeObject();
                string nameBarcode = "Datamatrix";
                if (cbxTypeBarcodes != null)
                {
                    if (cbxType.SelectedIndex == (int)CISType.Milk || cbxType.SelectedIndex == (int)CISType.Water || cbxType.SelectedIndex == (int)CISType.PreserveTrim)
                    {
                        nameBarcode = cbxTypeBarcodes.SelectedItem.ToString();
                    }
                }

                // Resolves the barcode class by the display text, so the list entries must be
                // names that Barcodes.GetType knows.
                barcode.Barcode = Activator.CreateInstance(Barcodes.GetType(nameBarcode)) as BarcodeBase;

                // Empty data falls back to the barcode's default value, as in the tobacco path.
                if (tbData.Text != null && tbData.Text != "")
                    barcode.Text = tbData.Text;
                else
                    barcode.Text = barcode.Barcode.GetDefaultValue();

                // Linear barcodes get a fixed 25 mm height and 6.4 mm side padding, and 2D codes
                // get 2 mm on every side. The int casts drop fractional units.
                if (barcode.Barcode is LinearBarcodeBase)
                {
                    barcode.Height = Units.Millimeters * 25;
                    barcode.Padding = new Padding((int)(Units.Millimeters * 6.4), 0, (int)(Units.Millimeters * 6.4), 0);
                }
                else
                {
                    barcode.Padding = new Padding((int)(Units.Millimeters * 2));
                }

                // Parented before UpdateAutoSize, so the barcode is sized inside the band that is
                // returned.
                barcode.Parent = band;
                barcode.UpdateAutoSize();
                barcode.Name = nameBarcode;
            }

            return band;
        }

        private void OnChangeControl(object sender, EventArgs e)
        {
            UpdateSample();
        }

        /// <summary>
        /// Parses a text box value and converts it from the designer grid units to millimetres,
        /// leaving millimetres unchanged. For example, "2.5" is 25 in centimetres and 63.5 in
        /// inches.
        /// </summary>
        private float ConvertUnitsToMillimeters(string value)
        {
            float result = Converter.StringToFloat(value, true);

            switch (ReportWorkspace.Grid.GridUnits)
            {
                case PageUnits.Centimeters:
                    result *= 10;
                    break;
                case PageUnits.HundrethsOfInch:
                    result *= 0.254f;
                    break;
                case PageUnits.Inches:
                    result *= 25.4f;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Applies the dialog's page settings to the target report's first page and adds the band.
        /// Columns get the widest right edge plus the horizontal padding, and the height gets the
        /// vertical padding after CalcHeight.
        /// </summary>
        private void SetUpPapper(DataBand band)
        {
            var page = report.Pages[0] as ReportPage;
            // For tobacco the page keeps what the loaded template put there.
            if (cbxType.SelectedIndex != (int)CISType.Tobacco)
                page.Clear();
            page.Landscape = cbLandscape.Checked;
            page.PaperWidth = ConvertUnitsToMillimeters(tbPageWidth.Text);
            page.PaperHeight = ConvertUnitsToMillimeters(tbPageHeight.Text);
            page.LeftMargin = ConvertUnitsToMillimeters(tbMarginLeft.Text);
            page.TopMargin = ConvertUnitsToMillimeters(tbMarginTop.Text);
            page.Bands.Add(band);
            band.Columns.Count = (int)nudCountColumns.Value;
            // RowCount is columns times rows, so 3 columns and 4 rows give 12.
            band.RowCount = (int)nudCountColumns.Value * (int)nudCountRows.Value;
            band.Columns.Width = GetWidthBand(band) + ConvertUnitsToMillimeters(tbHorizontalPadding.Text) * Units.Millimeters;
            band.CanGrow = true;
            band.Border = border;
            band.CreateUniqueName();
            band.CalcHeight();
            band.Height += ConvertUnitsToMillimeters(tbVerticalPadding.Text) * Units.Millimeters;
        }

        /// <summary>
        /// Finds the printer paper whose name matches the selection. Its hundredths-of-inch size is
        /// converted to millimetres and written to the size boxes in grid units. For example, 850
        /// becomes 215.9 mm.
        /// </summary>
        private void cbxPaper_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (PaperSize item in printerSettings.PaperSizes)
            {
                if (item.PaperName == (string)cbxPaper.SelectedItem)
                {
                    float w = item.Width / 100f * 25.4f;
                    float h = item.Height / 100f * 25.4f;
                    // A4 is forced to exact millimetres, because 827 x 1169 hundredths convert to
                    // about 210.06 x 296.93.
                    if (item.Kind == PaperKind.A4)
                    {
                        w = 210f;
                        h = 297f;
                    }
                    // Landscape swaps the two dimensions before they are displayed.
                    if (cbLandscape.Checked)
                    {
                        float t = w;
                        w = h;
                        h = t;
                    }
                    // The update flag stops TbPageProps_TextChanged from resetting the combo to
                    // "Custom" while the code sets the values; the fields are in the grid's units.
                    update = true;
                    tbPageWidth.Text = (w / ConvertUnitsToMillimeters("1")).ToString();
                    tbPageHeight.Text = (h / ConvertUnitsToMillimeters("1")).ToString();
                    update = false;
                    break;
                }
            }

            UpdateSample();
        }

        /// <summary>
        /// Gives the localised short name of the grid unit for the unit labels, or an empty string
        /// for any other unit.
        /// </summary>
        private string GetUnits()
        {
            var result = "";
            switch (ReportWorkspace.Grid.GridUnits)
            {
                case PageUnits.Millimeters:
                    result = Res.Get("Misc,ShortUnitsMm");
                    break;
                case PageUnits.Centimeters:
                    result = Res.Get("Misc,ShortUnitsCm");
                    break;
                case PageUnits.Inches:
                    result = Res.Get("Misc,ShortUnitsIn");
                    break;
                case PageUnits.HundrethsOfInch:
                    result = Res.Get("Misc,ShortUnitsHi");
                    break;
            }

            return result;
        }

        /// <summary>
        /// Swaps the width and height texts when orientation changes. The flag keeps
        /// TbPageProps_TextChanged from switching the paper list to the custom entry.
        /// </summary>
        private void CbLandscape_CheckedChanged(object sender, EventArgs e)
        {
            if (update)
                return;

            string temp = tbPageWidth.Text;

            update = true;
            tbPageWidth.Text = tbPageHeight.Text;
            tbPageHeight.Text = temp;
            update = false;

            UpdateSample();
        }

        /// <summary>
        /// A manual size edit selects index 0, the custom entry the constructor adds first, and
        /// rebuilds the sample.
        /// </summary>
        private void TbPageProps_TextChanged(object sender, EventArgs e)
        {
            if (update)
                return;

            cbxPaper.SelectedIndex = 0;
            UpdateSample();
        }

        /// <summary>
        /// Lets through only control keys, digits, '.', ',' and space. These boxes also have
        /// ShortcutsEnabled off, which keeps clipboard shortcuts from inserting other characters.
        /// </summary>
        private void TbWithUnits_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsControl(e.KeyChar) ||
                          char.IsDigit(e.KeyChar) ||
                          e.KeyChar == '.' ||
                          e.KeyChar == ',' ||
                          e.KeyChar == ' ');
        }

        /// <summary>
        /// Builds a band through CreateReport on the sample report and measures its width and
        /// height. It then clears the sample page and draws one rounded outline per grid cell
        /// instead of the band content.
        /// </summary>
        private void UpdateSample()
        {
            DataBand band = CreateReport();
            band.CanGrow = true;
            band.CalcHeight();
            float width = GetWidthBand(band);

            var page = sampleReport.Pages[0] as ReportPage;
            page.Clear();
            page.Landscape = cbLandscape.Checked;
            page.PaperWidth = ConvertUnitsToMillimeters(tbPageWidth.Text);
            page.PaperHeight = ConvertUnitsToMillimeters(tbPageHeight.Text);
            page.LeftMargin = ConvertUnitsToMillimeters(tbMarginLeft.Text);
            page.TopMargin = ConvertUnitsToMillimeters(tbMarginTop.Text);

            DataBand db = new DataBand();
            db.Parent = page;

            bool hasOkRects = true;
            for (int x = 0; x < (int)nudCountColumns.Value; x++)
            {
                for (int y = 0; y < (int)nudCountRows.Value; y++)
                {
                    ShapeObject shape = new ShapeObject();
                    shape.Parent = db;
                    shape.Shape = ShapeKind.RoundRectangle;
                    shape.Border.Color = Color.Gray;
                    // A cell's origin steps by the cell size plus the padding. For example, with
                    // width 100, padding 10 and x = 2, the left edge is 220.
                    shape.Bounds = new RectangleF(
                        x * (width + ConvertUnitsToMillimeters(tbHorizontalPadding.Text) * Units.Millimeters),
                        y * (band.Bounds.Height + ConvertUnitsToMillimeters(tbVerticalPadding.Text) * Units.Millimeters),
                        width,
                        band.Bounds.Height);

                    // Dividing by Units.Millimeters gives millimetres. Only the left and top
                    // margins are taken off the paper size, with a 0.1 mm tolerance.
                    if ((shape.Right / (float)Units.Millimeters > page.PaperWidth - page.LeftMargin + 0.1f) ||
                        (shape.Bottom / (float)Units.Millimeters > page.PaperHeight - page.TopMargin + 0.1f))
                    {
                        (shape.Fill as SolidFill).Color = Color.Red;
                        hasOkRects = false;
                    }
                }
            }

            rcSample.Report = sampleReport;
            // Any red cell disables OK and shows the warning.
            btnOk.Enabled = hasOkRects;
            lbWarning.Visible = !hasOkRects;
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Must be called before the dialog is shown, because the expression editor and Done use
        /// this report.
        /// </summary>
        public void InitWizard(Report report)
        {
            this.report = report;
        }

        #endregion Public Methods

        /// <summary>
        /// Returns the largest Right of the band's report components, or 0 when the band has none.
        /// </summary>
        private float GetWidthBand(BandBase band)
        {
            var width = 0f;
            foreach (Base b in band.AllObjects)
            {
                if (b is ReportComponentBase)
                    width = Math.Max(width, (b as ReportComponentBase).Right);
            }

            return width;
        }

        #region Constructors

        public CISWizardForm()
        {
            InitializeComponent();
            UpdateDpiDependencies();
            // The sample report and the printer settings must exist before the paper list is
            // filled, because selecting the default paper fires cbxPaper_SelectedIndexChanged,
            // which uses both.
            sampleReport = new Report();
            sampleReport.Pages.Add(new ReportPage());
            sampleReport.SmoothGraphics = true;
            printerSettings = new PrinterSettings();
            var standardSize = printerSettings.DefaultPageSettings.PaperSize;
            // The custom entry sits at index 0, which TbPageProps_TextChanged relies on.
            cbxPaper.Items.Add(Res.Get("Forms,PageSetup,Custom"));
            foreach (PaperSize item in printerSettings.PaperSizes)
            {
                cbxPaper.Items.Add(item.PaperName);
                if (item.PaperName == standardSize.PaperName)
                    cbxPaper.SelectedIndex = cbxPaper.Items.Count - 1;
            }
            border = new Border();
            update = false;
            Localize();
            // Sets the control visibility for the selected group and builds the first sample.
            CbxType_SelectedIndexChanged(null, null);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Replaces the designer texts with localised ones. Refilling cbxType resets it to index 0,
        /// which fires the product-group handler. The unit labels show the grid unit that
        /// ConvertUnitsToMillimeters converts from.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            var loc = new MyRes("Forms,CISWizardForm");
            this.Text = loc.Get("");
            gbCIS.Text = loc.Get("CIS");
            lbType.Text = loc.Get("ProductGroup");
            lbData.Text = loc.Get("Data");
            lbTypeBarcodes.Text = loc.Get("TypeBarcodes");
            cbLeftMargin.Text = loc.Get("LeftMargin");
            lbMethodСirculation.Text = loc.Get("MethodСirculation");
            lbCountry.Text = loc.Get("Country");
            lbID.Text = loc.Get("ID");
            lbSize.Text = loc.Get("Size");
            gbPageProps.Text = loc.Get("PageProps");
            cbLandscape.Text = loc.Get("Landscape");
            lbMarginTop.Text = loc.Get("MarginTop");
            lbMarginLeft.Text = loc.Get("MarginLeft");
            lbMargin.Text = loc.Get("Margins");
            lbPaper.Text = loc.Get("Paper");
            lbPageWidth.Text = loc.Get("PageWidth");
            lbPageHeight.Text = loc.Get("PageHeight");
            lbCountColumns.Text = loc.Get("CountColumns");
            lbCountRows.Text = loc.Get("CountRows");
            lbHorizontalPadding.Text = loc.Get("HorizontalPadding");
            lbVerticalPadding.Text = loc.Get("VerticalPadding");
            gbSample.Text = loc.Get("Sample");
            btnBorder.Text = loc.Get("Border");
            lbWarning.Text = loc.Get("Warning");
            string[] items = { loc.Get("TransportPack"), loc.Get("Pack"), loc.Get("Block"), loc.Get("Legprom"), loc.Get("Perfumes"), loc.Get("Footwear"), loc.Get("Fur"), loc.Get("Photo"), loc.Get("Tires"), loc.Get("Medicines"), loc.Get("Dairy"), loc.Get("Water") };
            cbxType.Items.Clear();
            cbxType.Items.AddRange(items);
            cbxType.SelectedIndex = 0;
            items = new string[] { loc.Get("ImportProd"), loc.Get("ManufactureProd") };
            cbxMethodСirculation.Items.Clear();
            cbxMethodСirculation.Items.AddRange(items);
            cbxMethodСirculation.SelectedIndex = 0;
            lbUnitsMarginTop.Text = GetUnits();
            lbUnitsMarginLeft.Text = GetUnits();
            lbUnitsHPadding.Text = GetUnits();
            lbUnitsVPadding.Text = GetUnits();
            lbUnitsPHeight.Text = GetUnits();
            lbUnitsPWidth.Text = GetUnits();
        }

        #endregion Public Methods
    }
}

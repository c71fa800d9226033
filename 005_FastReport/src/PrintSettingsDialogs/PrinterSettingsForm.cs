/*
 * Shows a printer setup dialog that copies a report's PrintSettings into WinForms controls and,
 * when the dialog closes with OK, copies the controls back into those settings. SetReport must be
 * called after construction; it runs UpdateControls, which fills the combo boxes and selects the
 * items that match the stored settings. Choosing a printer refreshes the paper size and paper
 * source lists from the shared printerSettings object, so SetPrinterSettings, if used, has to come
 * before SetReport. On an OK close, FormClosing first checks the page numbers text, then
 * FormClosed runs UpdateSettings.
 */
using System;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PrintSettingsDialogs
{
    /// <summary>
    /// Represents the Printer Setup window.
    /// </summary>
    internal class PrinterSettingsForm : BaseDialogForm
    {
        #region Fields
        /// <summary>
        /// Report whose PrintSettings are both read into the controls and written back on OK.
        /// </summary>
        Report report;
        /// <summary>
        /// When true, the dialog acts as the final print step: print-to-file asks for a file name,
        /// and the save-printer option is hidden.
        /// </summary>
        bool printOnly;
        bool simpleMode;
        /// <summary>
        /// Shared printer object; the printer handler fills paper sizes and sources from it, and
        /// UpdateSettings indexes into those same collections.
        /// </summary>
        PrinterSettings printerSettings;

        private System.ComponentModel.IContainer components = null;
        private GroupBox gbPrinter;
        private CheckBox cbPrintToFile;
        private Button btnSettings;
        private GroupBox gbPageRange;
        private Label lblHint;
        private TextBox tbNumbers;
        private RadioButton rbNumbers;
        private RadioButton rbCurrent;
        private RadioButton rbAll;
        private GroupBox gbCopies;
        private CheckBox cbCollate;
        private NumericUpDown udCount;
        private Label lblCount;
        private ComboBox cbxPrinter;
        private GroupBox gbOther;
        private Label lblDuplex;
        private ComboBox cbxDuplex;
        private ComboBox cbxOrder;
        private Label lblOrder;
        private ComboBox cbxPrintPages;
        private Label lblPrintPages;
        private GroupBox gbPrintMode;
        private Label lblPrintOnSheet;
        private ComboBox cbxPrintOnSheet;
        private ComboBox cbxPrintMode;
        private Label lblSource;
        private ComboBox cbxSource;
        private Label lblPagesOnSheet;
        private ComboBox cbxPagesOnSheet;
        private Button btnMoreOptions;
        private CheckBox cbSavePrinter;
        private Panel pnCollate;
        #endregion

        #region Properties
        private bool IsSimpleMode()
        {
            return simpleMode;
        }

        /// <summary>
        /// Shows or hides the two lower group boxes, then moves the bottom buttons 15 px below the
        /// lowest visible group and sets the client height to the OK button's bottom plus 10 px.
        /// </summary>
        private void SetSimpleMode(bool value)
        {
            simpleMode = value;
            if (value)
            {
                gbOther.Visible = false;
                gbPrintMode.Visible = false;
                btnMoreOptions.Text = Res.Get(EncodedStrings.gv("QgB1AHQAdABvAG4AcwAsAE0AbwByAGUATwBwAHQAaQBvAG4AcwA="));
                btnOk.Top = gbPageRange.Bottom + 15;
                btnCancel.Top = btnOk.Top;
                btnMoreOptions.Top = btnOk.Top;
            }
            else
            {
                gbOther.Visible = true;
                gbPrintMode.Visible = true;
                btnMoreOptions.Text = Res.Get(EncodedStrings.gv("QwBsAG8AcwBlAA=="));
                btnOk.Top = gbOther.Bottom + 15;
                btnCancel.Top = btnOk.Top;
                btnMoreOptions.Top = btnOk.Top;
            }
            ClientSize = new Size(ClientSize.Width, btnOk.Bottom + 10);
        }

        public Report GetReport()
        {
            return report;
        }

        /// <summary>
        /// Assigning the report fills every control from its settings straight away, so
        /// printerSettings must already be in place.
        /// </summary>
        public void SetReport(Report value)
        {
            report = value;
            UpdateControls();
        }

        public bool IsPrintOnly()
        {
            return printOnly;
        }

        /// <summary>
        /// Passing false only stores the flag; the changes below are made only when it is true.
        /// rbCurrent is disabled by the designer layout, so the current-page option exists only in
        /// this mode.
        /// </summary>
        public void SetPrintOnly(bool value)
        {
            printOnly = value;
            if (value)
            {
                MyRes res = new MyRes(EncodedStrings.gv("RgBvAHIAbQBzACwAUAByAGkAbgB0AGUAcgBTAGUAdAB1AHAA"));
                this.Text = res.Get("PrintSetupFormSetup");
                cbSavePrinter.Visible = false;
                rbCurrent.Enabled = true;
                btnOk.Text = res.Get(EncodedStrings.gv("UAByAGkAbgB0AA=="));
            }
        }

        public PrinterSettings GetPrinterSettings()
        {
            return printerSettings;
        }

        public void SetPrinterSettings(PrinterSettings value)
        {
            printerSettings = value;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Compares two lengths in millimetres with a tolerance under 2; for example 210 and 210.06
        /// match, but 210 and 212 do not, because a difference of exactly 2 fails.
        /// </summary>
        bool SizeEquals(float size1, float size2)
        {
            // tolerance for width and height comparison. 
            return System.Math.Abs(size1 - size2) < 2;
        }

        /// <summary>
        /// Tests a printer paper against a stored sheet size in either orientation, and also
        /// requires the same RawKind unless rawKind is 0.
        /// </summary>
        private bool PaperSizeMatches(System.Drawing.Printing.PaperSize paperSize, float width, float height, int rawKind)
        {
            // PaperSize measures in hundredths of an inch, so this converts to millimetres; for
            // example 827 becomes 827 / 100 * 25.4 = 210.06.
            float paperWidth = paperSize.Width / 100f * 25.4f;
            float paperHeight = paperSize.Height / 100f * 25.4f;
            bool result = SizeEquals(paperWidth, width) && SizeEquals(paperHeight, height) || SizeEquals(paperWidth, height) && SizeEquals(paperHeight, width);
            if (rawKind == 0)
                return result;
            return result && (paperSize.RawKind == rawKind);
        }

        private void UpdateControls()
        {
            MyRes res = new MyRes(EncodedStrings.gv("RgBvAHIAbQBzACwAUAByAGkAbgB0AGUAcgBTAGUAdAB1AHAA"));

            // Tries the report's printer name and falls back to the previous name if the printing
            // system rejects it.
            string savedPrinter = printerSettings.PrinterName;
            printerSettings.PrinterName = GetReport().PrintSettings.Printer;
            if (!printerSettings.IsValid)
                printerSettings.PrinterName = savedPrinter;

            foreach (String printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                cbxPrinter.Items.Add(printer);
            // When the name is in the list, this fires cbxPrinter_SelectedIndexChanged, which
            // fills the paper size and source lists; an unknown name leaves no printer selected.
            cbxPrinter.SelectedItem = printerSettings.PrinterName;

            cbSavePrinter.Checked = GetReport().PrintSettings.SavePrinterWithReport;
            cbPrintToFile.Checked = GetReport().PrintSettings.PrintToFile;

            // Setting rbAll or rbCurrent fires rbRange_CheckedChanged, which clears tbNumbers, so
            // the page numbers must be assigned after these three lines.
            rbAll.Checked = GetReport().PrintSettings.PageRange == PageRange.All;
            rbCurrent.Checked = GetReport().PrintSettings.PageRange == PageRange.Current;
            rbNumbers.Checked = GetReport().PrintSettings.PageRange == PageRange.PageNumbers;
            tbNumbers.Text = GetReport().PrintSettings.PageNumbers;
            // NumericUpDown throws if Copies falls outside the designer range of 1 to 1000000.
            udCount.Value = GetReport().PrintSettings.Copies;
            cbCollate.Checked = GetReport().PrintSettings.Collate;

            cbxPrintPages.Items.Add(res.Get(EncodedStrings.gv("QQBsAGwAUABhAGcAZQBzAA==")));
            cbxPrintPages.Items.Add(res.Get(EncodedStrings.gv("RQB2AGUAbgBQAGEAZwBlAHMA")));
            cbxPrintPages.Items.Add(res.Get(EncodedStrings.gv("RQB2AGUAbgBQAGEAZwBlAHMA")));
            // The item index is the PrintPages enum's integer value, so the item order must follow
            // the enum order.
            cbxPrintPages.SelectedIndex = (int)GetReport().PrintSettings.PrintPages;

            cbxOrder.Items.Add(res.Get(EncodedStrings.gv("TwByAGQAZQByAEQAaQByAGUAYwB0AA==")));
            cbxOrder.Items.Add(res.Get(EncodedStrings.gv("TwByAGQAZQByAFIAZQB2AGUAcgBzAGUA")));
            cbxOrder.SelectedIndex = GetReport().PrintSettings.Reverse ? 1 : 0;

            cbxDuplex.Items.Add(Res.Get(EncodedStrings.gv("RgBvAHIAbQBzACwAUABhAGcAZQBTAGUAdAB1AHAALABEAHUAcABEAGUAZgBhAHUAbAB0AA==")));
            cbxDuplex.Items.Add(Res.Get(EncodedStrings.gv("RgBvAHIAbQBzACwAUABhAGcAZQBTAGUAdAB1AHAALABEAHUAcABSAGUAZwB1AGwAYQBSAA==")));
            cbxDuplex.Items.Add(Res.Get(EncodedStrings.gv("RgBvAHIAbQBzACwAUABhAGcAZQBTAGUAdAB1AHAALABEAHUAcABWAGUAcgB0AGkAYwBhAGwA")));
            cbxDuplex.Items.Add(Res.Get(EncodedStrings.gv("RgBvAHIAbQBzACwAUABhAGcAZQBTAGUAdAB1AHAALABEAHUAcABIAG8AcgBpAHoAbwBuAHQAYQBsAA==")));
            // Duplex.Default is -1, so it is mapped to item 0 explicitly; Simplex, Vertical and
            // Horizontal (1, 2, 3) use their enum values as indices.
            cbxDuplex.SelectedIndex = GetReport().PrintSettings.Duplex == System.Drawing.Printing.Duplex.Default ? 0 : (int)GetReport().PrintSettings.Duplex;

            cbxPrintMode.Items.Add(res.Get(EncodedStrings.gv("UAByAGkAbgB0AE0AbwBkAGUARABlAGYAYQB1AGwAdAA=")));
            cbxPrintMode.Items.Add(res.Get(EncodedStrings.gv("UAByAGkAbgB0AE0AbwBkAGUAUwBwAGwAaQB0AA==")));
            cbxPrintMode.Items.Add(res.Get(EncodedStrings.gv("UAByAGkAbgB0AE0AbwBkAGUAUwBjAGEAbABlAA==")));
            // Selecting the mode fires cbxPrintMode_SelectedIndexChanged, which enables or
            // disables the sheet size and pages-on-sheet controls.
            cbxPrintMode.SelectedIndex = (int)GetReport().PrintSettings.PrintMode;

            cbxPagesOnSheet.Items.Add(res.Get(EncodedStrings.gv("MQA=")));
            cbxPagesOnSheet.Items.Add(res.Get(EncodedStrings.gv("MgA=")));
            cbxPagesOnSheet.Items.Add(res.Get(EncodedStrings.gv("NAA=")));
            cbxPagesOnSheet.Items.Add(res.Get(EncodedStrings.gv("OAA=")));
            cbxPagesOnSheet.SelectedIndex = (int)GetReport().PrintSettings.PagesOnSheet;
        }

        /// <summary>
        /// Reverses UpdateControls and writes every control back into the report's PrintSettings,
        /// using the same index and enum mappings.
        /// </summary>
        private void UpdateSettings()
        {
            PrintSettings settings = GetReport().PrintSettings;
            // SelectedItem is null when no printer is selected, and that null is stored.
            settings.Printer = (string)cbxPrinter.SelectedItem;

            // The save-printer option is written only when its checkbox is shown, that is, outside
            // print-only mode.
            if (cbSavePrinter.Visible)
                settings.SavePrinterWithReport = cbSavePrinter.Checked;

            // Print to file stays off unless the global preview configuration allows it, whatever
            // the checkbox shows.
            settings.PrintToFile = cbPrintToFile.Checked && Config.PreviewSettings.AllowPrintToFile;
            // Cancelling the file dialog sets the dialog result to Cancel, but the remaining
            // settings below are still written.
            if (IsPrintOnly() && settings.PrintToFile)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = Res.Get(EncodedStrings.gv("RgBpAGwAZQBzACwATQBhAGwAbAA="));
                    dialog.DefaultExt = EncodedStrings.gv("cAByAG4A");
                    if (dialog.ShowDialog() == DialogResult.OK)
                        settings.PrintToFileName = dialog.FileName;
                    else
                        DialogResult = DialogResult.Cancel;
                }
            }
            if (rbAll.Checked) settings.PageRange = PageRange.All;
            else if (rbCurrent.Checked) settings.PageRange = PageRange.Current;
            else settings.PageRange = PageRange.PageNumbers;
            settings.PageNumbers = tbNumbers.Text;
            settings.Copies = (int)udCount.Value;
            settings.Collate = cbCollate.Checked;
            settings.PrintPages = (PrintPages)cbxPrintPages.SelectedIndex;
            settings.Reverse = cbxOrder.SelectedIndex == 1;
            // Inverse of the duplex mapping in UpdateControls: item 0 is Duplex.Default and the
            // other indices cast directly to the enum.
            if (cbxDuplex.SelectedIndex == 0)
                settings.Duplex = System.Drawing.Printing.Duplex.Default;
            else
                settings.Duplex = (System.Drawing.Printing.Duplex)cbxDuplex.SelectedIndex;

            // cbxSource lists sources in the same order as printerSettings.PaperSources, so the
            // selected index picks the matching source.
            if (cbxSource.SelectedIndex != -1)
                settings.PaperSource = printerSettings.PaperSources[cbxSource.SelectedIndex].RawKind;

            // A non-default mode stores the chosen paper's size in millimetres and its RawKind;
            // pages-on-sheet is kept only for Scale mode and is otherwise reset to index 0.
            settings.PrintMode = (PrintMode)cbxPrintMode.SelectedIndex;
            if (settings.PrintMode != PrintMode.Default)
            {
                System.Drawing.Printing.PaperSize paperSize = printerSettings.PaperSizes[cbxPrintOnSheet.SelectedIndex];
                settings.PrintOnSheetWidth = (float)paperSize.Width / 100 * 25.4f;
                settings.PrintOnSheetHeight = (float)paperSize.Height / 100 * 25.4f;
                settings.PrintOnSheetRawPaperSize = paperSize.RawKind;
                settings.PagesOnSheet = (PagesOnSheet)(settings.PrintMode == PrintMode.Scale ? cbxPagesOnSheet.SelectedIndex : 0);
            }
            else
            {
                // Default mode resets the sheet to 210 x 297 mm with no raw paper kind and one
                // page per sheet.
                settings.PrintOnSheetWidth = 210;
                settings.PrintOnSheetHeight = 297;
                settings.PrintOnSheetRawPaperSize = 0;
                settings.PagesOnSheet = PagesOnSheet.One;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Owner-draws printer entries with an icon at 4 px and the name at 30 px; Index is
        /// negative when there is no item to draw.
        /// </summary>
        private void cbxPrinter_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            e.DrawBackground();
            Graphics graphics = e.Graphics;
            graphics.DrawImage(Res.GetImage(88), e.Bounds.X + 4, e.Bounds.Y);
            TextRenderer.DrawText(graphics, cbxPrinter.Items[e.Index].ToString(), e.Font,
                new Point(e.Bounds.X + 30, e.Bounds.Y), e.ForeColor);
        }

        private void btnMoreOptions_Click(object sender, EventArgs e)
        {
            SetSimpleMode(!IsSimpleMode());
        }

        /// <summary>
        /// The printer's own properties dialog edits the shared printerSettings object directly.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            DialogHelpers.PrinterDialogHelper.ShowPrinterDialog(printerSettings);
        }

        /// <summary>
        /// Draws one of two collate pictures depending on the checkbox, treating silver as
        /// transparent; the bitmap is loaded and disposed on each paint.
        /// </summary>
        private void pnCollate_Paint(object sender, PaintEventArgs e)
        {
            string imageName = cbCollate.Checked ? "Collate2" : "Collate1";
            using (Bitmap bitmap = ResourceLoader.GetBitmap(imageName))
            {
                bitmap.MakeTransparent(Color.Silver);
                e.Graphics.DrawImage(bitmap, 0, 0);
            }
        }

        /// <summary>
        /// Forces a repaint so the collate picture follows the checkbox.
        /// </summary>
        private void cbCollate_CheckedChanged(object sender, EventArgs e)
        {
            pnCollate.Refresh();
        }

        /// <summary>
        /// Owner-draws each print mode with a picture chosen by item index (three pictures for the
        /// three items) and the text at 70 px, centred vertically using the measured height of one
        /// letter.
        /// </summary>
        private void cbxPrintMode_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            e.DrawBackground();
            Graphics graphics = e.Graphics;
            string[] images = new string[] { 
                "pntMergePrint", 
                "pntScalePrint", 
                "pntFitPrint" 
            };

            Bitmap bitmap = ResourceLoader.GetBitmap(images[e.Index]);
            try
            {
                bitmap.MakeTransparent(Color.Silver);
                graphics.DrawImage(bitmap, e.Bounds.X + 3, e.Bounds.Y + 3);
            }
            finally
            {
                if (bitmap != null)
                    bitmap.Dispose();
            }
            SizeF textSize = DefaultSettings.FontHelper.MeasureText("S");

            graphics.DrawString(cbxPrintMode.Items[e.Index].ToString(), cbxPrintMode.Font, SystemBrushes.WindowText,
                e.Bounds.X + 70, e.Bounds.Y + (e.Bounds.Height - textSize.Height) / 2);
        }

        /// <summary>
        /// Rebuilds the paper size list for the chosen printer and selects a sheet in three passes:
        /// the stored size with the stored RawKind, then the stored size alone, then the printer's
        /// default paper. It then rebuilds the paper source list.
        /// </summary>
        private void cbxPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            printerSettings.PrinterName = (string)cbxPrinter.SelectedItem;
            int defaultIndex = -1;
            System.Drawing.Printing.PaperSize defaultSize = printerSettings.DefaultPageSettings.PaperSize;

            // Clearing the list resets SelectedIndex to -1, and the passes below test for that
            // value, so the first matching paper wins.
            cbxPrintOnSheet.Items.Clear();
            foreach (PaperSize paperSize in printerSettings.PaperSizes)
            {
                cbxPrintOnSheet.Items.Add(paperSize.PaperName);
                if (paperSize.RawKind == defaultSize.RawKind)
                    defaultIndex = cbxPrintOnSheet.Items.Count - 1;
            }

            // Example: a stored 210 x 297 sheet with RawKind 9 matches a printer paper with
            // RawKind 9 measuring 827 x 1169 hundredths, which is 210.06 x 296.93 mm.
            if (GetReport().PrintSettings.PrintOnSheetRawPaperSize != 0)
            {
                foreach (PaperSize paperSize in printerSettings.PaperSizes)
                {
                    if ((cbxPrintOnSheet.SelectedIndex == -1) &&
                        (PaperSizeMatches(paperSize, GetReport().PrintSettings.PrintOnSheetWidth, GetReport().PrintSettings.PrintOnSheetHeight, GetReport().PrintSettings.PrintOnSheetRawPaperSize)))
                    {
                        // IndexOf searches by paper name, so if two papers share a name, the
                        // earlier entry is selected.
                        cbxPrintOnSheet.SelectedIndex = cbxPrintOnSheet.Items.IndexOf(paperSize.PaperName);
                    }
                }
            }

            if (cbxPrintOnSheet.SelectedIndex == -1)
            {
                foreach (PaperSize paperSize in printerSettings.PaperSizes)
                {
                    if ((cbxPrintOnSheet.SelectedIndex == -1) &&
                        (PaperSizeMatches(paperSize, GetReport().PrintSettings.PrintOnSheetWidth, GetReport().PrintSettings.PrintOnSheetHeight, 0)))
                    {
                        cbxPrintOnSheet.SelectedIndex = cbxPrintOnSheet.Items.IndexOf(paperSize.PaperName);
                    }
                }
            }

            // If the printer has no default paper, defaultIndex stays -1 and assigning it leaves
            // the list unselected.
            if ((cbxPrintOnSheet.SelectedIndex == -1) && (defaultIndex < cbxPrintOnSheet.Items.Count))
                cbxPrintOnSheet.SelectedIndex = defaultIndex;

            cbxSource.Items.Clear();
            int autoFeedIndex = -1;
            // The stored source is matched by RawKind, and a later match replaces an earlier one;
            // with no match, the last automatic-feed source is used if the printer has one.
            foreach (PaperSource source in printerSettings.PaperSources)
            {
                cbxSource.Items.Add(source.SourceName);
                if (source.Kind == PaperSourceKind.AutomaticFeed)
                    autoFeedIndex = cbxSource.Items.Count - 1;
                if (GetReport().PrintSettings.PaperSource == source.RawKind)
                    cbxSource.SelectedIndex = cbxSource.Items.Count - 1;
            }
            if ((cbxSource.SelectedIndex == -1 && (autoFeedIndex < cbxSource.Items.Count)))
                cbxSource.SelectedIndex = autoFeedIndex;
        }

        /// <summary>
        /// The sheet size controls are enabled for any mode except item 0, and the pages-on-sheet
        /// controls only for item 2.
        /// </summary>
        private void cbxPrintMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool printOnSheetEnabled = cbxPrintMode.SelectedIndex != 0;

            bool pagesOnSheetEnabled = cbxPrintMode.SelectedIndex == 2;
            lblPrintOnSheet.Enabled = printOnSheetEnabled;
            cbxPrintOnSheet.Enabled = printOnSheetEnabled;
            lblPagesOnSheet.Enabled = pagesOnSheetEnabled;
            cbxPagesOnSheet.Enabled = pagesOnSheetEnabled;
        }

        /// <summary>
        /// Typing in the page numbers box switches the range to page numbers.
        /// </summary>
        private void tbNumbers_KeyPress(object sender, KeyPressEventArgs e)
        {
            rbNumbers.Checked = true;
        }

        /// <summary>
        /// Only rbAll and rbCurrent are wired here, so choosing either clears any typed page
        /// numbers.
        /// </summary>
        private void rbRange_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
                tbNumbers.Text = "";
        }

        /// <summary>
        /// Runs after FormClosing has accepted the close, so settings are written only for a
        /// validated OK close.
        /// </summary>
        private void PrinterSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                UpdateSettings();
            }
        }

        /// <summary>
        /// Accepts only digits, spaces, commas and hyphens in the page numbers text; for example
        /// "1,3,5-12" passes and "1;3" fails. A failure shows an error, focuses the box and cancels
        /// the close.
        /// </summary>
        private void PrinterSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                string numbers = tbNumbers.Text;
                foreach (char ch in numbers)
                {
                    switch (ch)
                    {
                        case ' ':
                        case ',':
                        case '-':
                            break;
                        default:
                            if (ch < '0' || ch > '9')
                            {
                                ErrorReporting.MessageBoxHelper.ShowError(Res.Get(EncodedStrings.gv("RgBvAHIAbQBzACwAUAByAGkAbgB0AGUAcgBTAGUAdAB1AHAALABFAHIAcgBvAHIA")) + EncodedStrings.gv("DQAKAA==") + Res.Get(EncodedStrings.gv("RgBvAHIAbQBzACwAUAByAGkAbgB0AGUAcgBTAGUAdAB1AHAALABIAGkAbgB0AA==")));
                                tbNumbers.Focus();
                                e.Cancel = true;
                                return;
                            }
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Widens the hint label to end at the text box's right edge once the form has been laid
        /// out and scaled.
        /// </summary>
        private void PrinterSettingsForm_Shown(object sender, EventArgs e)
        {
            lblHint.Width = tbNumbers.Right - lblHint.Left;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// InitializeComponent must run first, because Localize and SetSimpleMode use the controls
        /// it creates; the PrinterSettings created here starts with the system's default printer.
        /// </summary>
        public PrinterSettingsForm()
        {
            InitializeComponent();
            Localize();
            SetSimpleMode(true);
            printerSettings = new PrinterSettings();
            cbPrintToFile.Enabled = Config.PreviewSettings.AllowPrintToFile;
        }

        /// <summary>
        /// Replaces the designer captions with localized text from resources; it is called once
        /// from the constructor.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes(EncodedStrings.gv("RgBvAHIAbQBzACwAUAByAGkAbgB0AGUAcgBTAGUAdAB1AHAA"));
            this.Text = res.Get(EncodedStrings.gv("UAByAGkAbgB0AGUAcgBTAGUAdAB1AHAA"));
            gbPrinter.Text = res.Get(EncodedStrings.gv("UAByAGkAbgB0AGUAcgA="));
            cbSavePrinter.Text = res.Get(EncodedStrings.gv("UwBhAHYAZQBQAHIAaQBuAHQAZQByAA=="));
            btnSettings.Text = res.Get(EncodedStrings.gv("UAByAG8AcABlAHIAdABpAGUAcwA="));
            cbPrintToFile.Text = res.Get(EncodedStrings.gv("UAByAGkAbgB0AFQAbwBGAGkAbABlAA=="));

            gbPageRange.Text = res.Get(EncodedStrings.gv("UABhAGcAZQBSAGEAbgBnAGUA"));
            rbAll.Text = res.Get(EncodedStrings.gv("QQBsAGwAUABhAGcAZQBzAA=="));
            rbCurrent.Text = res.Get(EncodedStrings.gv("QwB1AHIAcgBlAG4AdAA="));
            rbNumbers.Text = res.Get(EncodedStrings.gv("UABhAGcAZQBzADoA"));
            lblHint.Text = res.Get(EncodedStrings.gv("SABpAG4AdAA="));

            gbCopies.Text = res.Get(EncodedStrings.gv("UABhAGcAZQBDAG8AcABpAGUAcwA="));
            lblCount.Text = res.Get(EncodedStrings.gv("TgB1AG0AYgBlAHIAbwBmAEMAbwBwAGkAZQBzAF8A"));
            cbCollate.Text = res.Get(EncodedStrings.gv("QwBvAGwAbABhAHQAZQA="));

            gbOther.Text = res.Get(EncodedStrings.gv("UABhAGcAZQBTAGUAdAB1AHAA"));
            lblPrintPages.Text = res.Get(EncodedStrings.gv("TwBkAGQARQB2AGUAbgA="));
            lblOrder.Text = res.Get(EncodedStrings.gv("TwByAGQAZQByAA=="));
            lblDuplex.Text = res.Get(EncodedStrings.gv("UABhAHAAZQByAFMAbwB1AHIAYwBlAA=="));
            lblSource.Text = res.Get(EncodedStrings.gv("UwBvAHUAcgBjAGUA"));

            gbPrintMode.Text = res.Get(EncodedStrings.gv("UAByAGkAbgB0AE0AbwBkAGUA"));
            lblPrintOnSheet.Text = res.Get(EncodedStrings.gv("UAByAGkAbgB0AE8AbgBTAGgAZQBlAHQA"));
            lblPagesOnSheet.Text = res.Get(EncodedStrings.gv("UABhAGcAZQBzAE8AbgBTAGgAZQBlAHQA"));
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls, wires the event handlers and scales by DPI from a 96 DPI
        /// layout; btnOk and btnCancel come from the base dialog class.
        /// </summary>
        private void InitializeComponent()
        {
            gbPrinter = new GroupBox();
            cbxPrinter = new ComboBox();
            cbSavePrinter = new CheckBox();
            cbPrintToFile = new CheckBox();
            btnSettings = new Button();
            gbPageRange = new GroupBox();
            lblHint = new Label();
            tbNumbers = new TextBox();
            rbNumbers = new RadioButton();
            rbCurrent = new RadioButton();
            rbAll = new RadioButton();
            gbCopies = new GroupBox();
            pnCollate = new Panel();
            cbCollate = new CheckBox();
            udCount = new NumericUpDown();
            lblCount = new Label();
            gbOther = new GroupBox();
            lblSource = new Label();
            lblDuplex = new Label();
            cbxSource = new ComboBox();
            cbxDuplex = new ComboBox();
            cbxOrder = new ComboBox();
            lblOrder = new Label();
            cbxPrintPages = new ComboBox();
            lblPrintPages = new Label();
            gbPrintMode = new GroupBox();
            cbxPrintMode = new ComboBox();
            lblPagesOnSheet = new Label();
            lblPrintOnSheet = new Label();
            cbxPagesOnSheet = new ComboBox();
            cbxPrintOnSheet = new ComboBox();
            btnMoreOptions = new Button();
            gbPrinter.SuspendLayout();
            gbPageRange.SuspendLayout();
            gbCopies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)udCount).BeginInit();
            gbOther.SuspendLayout();
            gbPrintMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Location = new Point(376, 356);
            // 
            // btnCancel
            // 
            btnCancel.Location = new Point(456, 356);
            btnCancel.TabIndex = 1;
            // 
            // gbPrinter
            // 
            gbPrinter.Controls.Add(cbxPrinter);
            gbPrinter.Controls.Add(cbSavePrinter);
            gbPrinter.Controls.Add(cbPrintToFile);
            gbPrinter.Controls.Add(btnSettings);
            gbPrinter.Location = new Point(8, 4);
            gbPrinter.Name = EncodedStrings.gv("ZwBiAFAAcgBpAG4AdABlAHIA");
            gbPrinter.Size = new Size(524, 76);
            gbPrinter.TabIndex = 1;
            gbPrinter.TabStop = false;
            gbPrinter.Text = EncodedStrings.gv("UAByAGkAbgB0AGUAcgA=");
            // 
            // cbxPrinter
            // 
            cbxPrinter.DrawMode = DrawMode.OwnerDrawFixed;
            cbxPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxPrinter.FormattingEnabled = true;
            cbxPrinter.Location = new Point(12, 20);
            cbxPrinter.Name = EncodedStrings.gv("YwBiAHgAUAByAGkAbgB0AGUAcgA=");
            cbxPrinter.Size = new Size(340, 21);
            cbxPrinter.TabIndex = 2;
            cbxPrinter.DrawItem += new DrawItemEventHandler(cbxPrinter_DrawItem);
            cbxPrinter.SelectedIndexChanged += new EventHandler(cbxPrinter_SelectedIndexChanged);
            // 
            // cbSavePrinter
            // 
            cbSavePrinter.AutoSize = true;
            cbSavePrinter.Location = new Point(12, 48);
            cbSavePrinter.Name = EncodedStrings.gv("YwBiAFMAYQB2AGUAUAByAGkAbgB0AGUAcgA=");
            cbSavePrinter.Size = new Size(185, 17);
            cbSavePrinter.TabIndex = 1;
            cbSavePrinter.Text = EncodedStrings.gv("UwBhAHYAZQAgAHQAaABpAHMAIABwAHIAaQBuAHQAZQByACAAaQBuACAAdABoAGUAIAByAGUAcABvAHIAdAAgAGYAaQBsAGUA");
            cbSavePrinter.UseVisualStyleBackColor = true;
            // 
            // cbPrintToFile
            // 
            cbPrintToFile.AutoSize = true;
            cbPrintToFile.Location = new Point(396, 49);
            cbPrintToFile.Name = EncodedStrings.gv("YwBiAFAAcgBpAG4AdABUAG8ARgBpAGwAZQA=");
            cbPrintToFile.Size = new Size(78, 17);
            cbPrintToFile.TabIndex = 1;
            cbPrintToFile.Text = EncodedStrings.gv("");
            cbPrintToFile.UseVisualStyleBackColor = true;
            // 
            // btnSettings
            // 
            btnSettings.Location = new Point(396, 20);
            btnSettings.Name = EncodedStrings.gv("");
            btnSettings.Size = new Size(116, 23);
            btnSettings.TabIndex = 0;
            btnSettings.Text = EncodedStrings.gv("");
            btnSettings.UseVisualStyleBackColor = true;
            btnSettings.Click += new EventHandler(btnSettings_Click);
            // 
            // gbPageRange
            // 
            gbPageRange.Controls.Add(lblHint);
            gbPageRange.Controls.Add(tbNumbers);
            gbPageRange.Controls.Add(rbNumbers);
            gbPageRange.Controls.Add(rbCurrent);
            gbPageRange.Controls.Add(rbAll);
            gbPageRange.Location = new Point(8, 84);
            gbPageRange.Name = EncodedStrings.gv("");
            gbPageRange.Size = new Size(264, 128);
            gbPageRange.TabIndex = 2;
            gbPageRange.TabStop = false;
            gbPageRange.Text = EncodedStrings.gv("UABhAGcAZQAgAHIAYQBuAGcAZQA=");
            // 
            // lblHint
            // 
            lblHint.Location = new Point(12, 88);
            lblHint.Name = EncodedStrings.gv("");
            lblHint.Size = new Size(240, 28);
            lblHint.TabIndex = 4;
            lblHint.Text = EncodedStrings.gv("RQBuAHQAZQByACAAcABhAGcAZQAgAG4AdQBtAGIAZQByAHMAIABhAG4AZAAvAG8AcgAgAHAAYQBnAGUAIAByAGEAbgBnAGUAcwAsACAAcwBlAHAAYQByAGEAdABlAGQAIABiAHkAIABjAG8AbQBtAGEAcwAuACAARgBvAHIAIABlAHgAYQBtAHAAbABlACwAIAAxACwAMwAsADUALQAxADIA");
            // 
            // tbNumbers
            // 
            tbNumbers.Location = new Point(108, 60);
            tbNumbers.Name = EncodedStrings.gv("dABiAE4AdQBtAGIAZQByAHMA");
            tbNumbers.Size = new Size(145, 20);
            tbNumbers.TabIndex = 3;
            tbNumbers.KeyPress += new KeyPressEventHandler(tbNumbers_KeyPress);
            // 
            // rbNumbers
            // 
            rbNumbers.AutoSize = true;
            rbNumbers.Location = new Point(12, 60);
            rbNumbers.Name = EncodedStrings.gv("cgBiAE4AdQBtAGIAZQByAHMA");
            rbNumbers.Size = new Size(71, 17);
            rbNumbers.TabIndex = 2;
            rbNumbers.TabStop = true;
            rbNumbers.Text = EncodedStrings.gv("");
            rbNumbers.UseVisualStyleBackColor = true;
            // 
            // rbCurrent
            // 
            rbCurrent.AutoSize = true;
            rbCurrent.Enabled = false;
            rbCurrent.Location = new Point(12, 40);
            rbCurrent.Name = EncodedStrings.gv("cgBiAEMAdQByAHIAZQBuAHQA");
            rbCurrent.Size = new Size(62, 17);
            rbCurrent.TabIndex = 1;
            rbCurrent.TabStop = true;
            rbCurrent.Text = EncodedStrings.gv("QwB1AHIAcgBlAG4AdAA=");
            rbCurrent.UseVisualStyleBackColor = true;
            rbCurrent.CheckedChanged += new EventHandler(rbRange_CheckedChanged);
            // 
            // rbAll
            // 
            rbAll.AutoSize = true;
            rbAll.Location = new Point(12, 20);
            rbAll.Name = EncodedStrings.gv("");
            rbAll.Size = new Size(36, 17);
            rbAll.TabIndex = 0;
            rbAll.TabStop = true;
            rbAll.Text = EncodedStrings.gv("");
            rbAll.UseVisualStyleBackColor = true;
            rbAll.CheckedChanged += new EventHandler(rbRange_CheckedChanged);
            // 
            // gbCopies
            // 
            gbCopies.Controls.Add(pnCollate);
            gbCopies.Controls.Add(cbCollate);
            gbCopies.Controls.Add(udCount);
            gbCopies.Controls.Add(lblCount);
            gbCopies.Location = new Point(280, 84);
            gbCopies.Name = EncodedStrings.gv("");
            gbCopies.Size = new Size(252, 128);
            gbCopies.TabIndex = 3;
            gbCopies.TabStop = false;
            gbCopies.Text = EncodedStrings.gv("");
            // 
            // pnCollate
            // 
            pnCollate.Location = new Point(16, 52);
            pnCollate.Name = EncodedStrings.gv("cABuAEMAbwBsAGwAYQB0AGUA");
            pnCollate.Size = new Size(92, 60);
            pnCollate.TabIndex = 3;
            pnCollate.Paint += new PaintEventHandler(pnCollate_Paint);
            // 
            // cbCollate
            // 
            cbCollate.Location = new Point(124, 48);
            cbCollate.Name = EncodedStrings.gv("YwBiAEMAbwBsAGwAYQB0AGUA");
            cbCollate.Size = new Size(100, 40);
            cbCollate.TabIndex = 2;
            cbCollate.Text = EncodedStrings.gv("");
            cbCollate.UseVisualStyleBackColor = true;
            cbCollate.CheckedChanged += new EventHandler(cbCollate_CheckedChanged);
            // 
            // udCount
            // 
            udCount.Location = new Point(124, 20);
            udCount.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            udCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            udCount.Name = EncodedStrings.gv("dQBkAEMAbwB1AG4AdAA=");
            udCount.Size = new Size(116, 20);
            udCount.TabIndex = 1;
            udCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblCount
            // 
            lblCount.AutoSize = true;
            lblCount.Location = new Point(12, 24);
            lblCount.Name = EncodedStrings.gv("");
            lblCount.Size = new Size(40, 13);
            lblCount.TabIndex = 0;
            lblCount.Text = EncodedStrings.gv("");
            // 
            // gbOther
            // 
            gbOther.Controls.Add(lblSource);
            gbOther.Controls.Add(lblDuplex);
            gbOther.Controls.Add(cbxSource);
            gbOther.Controls.Add(cbxDuplex);
            gbOther.Controls.Add(cbxOrder);
            gbOther.Controls.Add(lblOrder);
            gbOther.Controls.Add(cbxPrintPages);
            gbOther.Controls.Add(lblPrintPages);
            gbOther.Location = new Point(8, 216);
            gbOther.Name = EncodedStrings.gv("ZwBiAE8AdABoAGUAcgA=");
            gbOther.Size = new Size(264, 124);
            gbOther.TabIndex = 4;
            gbOther.TabStop = false;
            gbOther.Text = EncodedStrings.gv("");
            // 
            // lblSource
            // 
            lblSource.AutoSize = true;
            lblSource.Location = new Point(12, 96);
            lblSource.Name = EncodedStrings.gv("");
            lblSource.Size = new Size(40, 13);
            lblSource.TabIndex = 5;
            lblSource.Text = EncodedStrings.gv("UwBvAHUAcgBjAGUA");
            // 
            // lblDuplex
            // 
            lblDuplex.AutoSize = true;
            lblDuplex.Location = new Point(12, 72);
            lblDuplex.Name = EncodedStrings.gv("");
            lblDuplex.Size = new Size(40, 13);
            lblDuplex.TabIndex = 5;
            lblDuplex.Text = EncodedStrings.gv("");
            // 
            // cbxSource
            // 
            cbxSource.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxSource.FormattingEnabled = true;
            cbxSource.Location = new Point(108, 92);
            cbxSource.Name = EncodedStrings.gv("");
            cbxSource.Size = new Size(145, 21);
            cbxSource.TabIndex = 4;
            // 
            // cbxDuplex
            // 
            cbxDuplex.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxDuplex.FormattingEnabled = true;
            cbxDuplex.Location = new Point(108, 68);
            cbxDuplex.Name = EncodedStrings.gv("");
            cbxDuplex.Size = new Size(145, 21);
            cbxDuplex.TabIndex = 4;
            // 
            // cbxOrder
            // 
            cbxOrder.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxOrder.FormattingEnabled = true;
            cbxOrder.Location = new Point(108, 44);
            cbxOrder.Name = EncodedStrings.gv("YwBiAHgATwByAGQAZQByAA==");
            cbxOrder.Size = new Size(145, 21);
            cbxOrder.TabIndex = 3;
            // 
            // lblOrder
            // 
            lblOrder.AutoSize = true;
            lblOrder.Location = new Point(12, 48);
            lblOrder.Name = EncodedStrings.gv("");
            lblOrder.Size = new Size(35, 13);
            lblOrder.TabIndex = 2;
            lblOrder.Text = EncodedStrings.gv("TwByAGQAZQByAA==");
            // 
            // cbxPrintPages
            // 
            cbxPrintPages.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxPrintPages.FormattingEnabled = true;
            cbxPrintPages.Location = new Point(108, 20);
            cbxPrintPages.Name = EncodedStrings.gv("");
            cbxPrintPages.Size = new Size(145, 21);
            cbxPrintPages.TabIndex = 1;
            // 
            // lblPrintPages
            // 
            lblPrintPages.AutoSize = true;
            lblPrintPages.Location = new Point(12, 24);
            lblPrintPages.Name = EncodedStrings.gv("");
            lblPrintPages.Size = new Size(29, 13);
            lblPrintPages.TabIndex = 0;
            lblPrintPages.Text = EncodedStrings.gv("UAByAGkAbgB0AA==");
            // 
            // gbPrintMode
            // 
            gbPrintMode.Controls.Add(cbxPrintMode);
            gbPrintMode.Controls.Add(lblPagesOnSheet);
            gbPrintMode.Controls.Add(lblPrintOnSheet);
            gbPrintMode.Controls.Add(cbxPagesOnSheet);
            gbPrintMode.Controls.Add(cbxPrintOnSheet);
            gbPrintMode.Location = new Point(280, 216);
            gbPrintMode.Name = EncodedStrings.gv("ZwBiAFAAcgBpAG4AdABNAG8AZABlAA==");
            gbPrintMode.Size = new Size(252, 124);
            gbPrintMode.TabIndex = 5;
            gbPrintMode.TabStop = false;
            gbPrintMode.Text = EncodedStrings.gv("UAByAGkAbgB0ACAAbQBvAGQAZQA=");
            // 
            // cbxPrintMode
            // 
            cbxPrintMode.DrawMode = DrawMode.OwnerDrawFixed;
            cbxPrintMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxPrintMode.FormattingEnabled = true;
            cbxPrintMode.ItemHeight = 39;
            cbxPrintMode.Location = new Point(12, 20);
            cbxPrintMode.Name = EncodedStrings.gv("YwBiAHgAUAByAGkAbgB0AE0AbwBkAGUA");
            cbxPrintMode.Size = new Size(228, 45);
            cbxPrintMode.TabIndex = 2;
            cbxPrintMode.DrawItem += new DrawItemEventHandler(cbxPrintMode_DrawItem);
            cbxPrintMode.SelectedIndexChanged += new EventHandler(cbxPrintMode_SelectedIndexChanged);
            // 
            // lblPagesOnSheet
            // 
            lblPagesOnSheet.AutoSize = true;
            lblPagesOnSheet.Location = new Point(12, 96);
            lblPagesOnSheet.Name = EncodedStrings.gv("");
            lblPagesOnSheet.Size = new Size(81, 13);
            lblPagesOnSheet.TabIndex = 1;
            lblPagesOnSheet.Text = EncodedStrings.gv("UABhAGcAZQBzACAAbwBuACAAcwBoAGUAZQB0AA==");
            // 
            // lblPrintOnSheet
            // 
            lblPrintOnSheet.AutoSize = true;
            lblPrintOnSheet.Location = new Point(12, 72);
            lblPrintOnSheet.Name = EncodedStrings.gv("");
            lblPrintOnSheet.Size = new Size(74, 13);
            lblPrintOnSheet.TabIndex = 1;
            lblPrintOnSheet.Text = EncodedStrings.gv("UAByAGkAbgB0ACAAbwBuACAAcwBoAGUAZQB0AA==");
            // 
            // cbxPagesOnSheet
            // 
            cbxPagesOnSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxPagesOnSheet.FormattingEnabled = true;
            cbxPagesOnSheet.Location = new Point(124, 92);
            cbxPagesOnSheet.Name = EncodedStrings.gv("");
            cbxPagesOnSheet.Size = new Size(116, 21);
            cbxPagesOnSheet.TabIndex = 0;
            // 
            // cbxPrintOnSheet
            // 
            cbxPrintOnSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxPrintOnSheet.FormattingEnabled = true;
            cbxPrintOnSheet.Location = new Point(124, 68);
            cbxPrintOnSheet.Name = EncodedStrings.gv("YwBiAHgAUAByAGkAbgB0AE8AbgBTAGgAZQBlAHQA");
            cbxPrintOnSheet.Size = new Size(116, 21);
            cbxPrintOnSheet.TabIndex = 0;
            // 
            // btnMoreOptions
            // 
            btnMoreOptions.Location = new Point(8, 356);
            btnMoreOptions.Name = EncodedStrings.gv("YgB0AG4ATQBvAHIAZQBPAHAAdABpAG8AbgBzAA==");
            btnMoreOptions.Size = new Size(101, 23);
            btnMoreOptions.TabIndex = 1;
            btnMoreOptions.Text = EncodedStrings.gv("TQBvAHIAZQAgAG8AcAB0AGkAbwBuAHMA");
            btnMoreOptions.UseVisualStyleBackColor = true;
            btnMoreOptions.Click += new EventHandler(btnMoreOptions_Click);
            // 
            // PrinterSettingsForm
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(541, 392);
            this.Controls.Add(gbPrintMode);
            this.Controls.Add(gbOther);
            this.Controls.Add(btnMoreOptions);
            this.Controls.Add(gbPrinter);
            this.Controls.Add(gbPageRange);
            this.Controls.Add(gbCopies);
            this.Name = EncodedStrings.gv("UAByAGkAbgB0AGUAcgBTAGUAdAB1AHAARgBvAHIAbQA=");
            this.Text = EncodedStrings.gv("UAByAGkAbgB0AA==");
            Shown += new EventHandler(PrinterSettingsForm_Shown);
            FormClosed += new FormClosedEventHandler(PrinterSettingsForm_FormClosed);
            FormClosing += new FormClosingEventHandler(PrinterSettingsForm_FormClosing);
            this.Controls.SetChildIndex(gbCopies, 0);
            this.Controls.SetChildIndex(btnOk, 0);
            this.Controls.SetChildIndex(gbPageRange, 0);
            this.Controls.SetChildIndex(btnCancel, 0);
            this.Controls.SetChildIndex(gbPrinter, 0);
            this.Controls.SetChildIndex(btnMoreOptions, 0);
            this.Controls.SetChildIndex(gbOther, 0);
            this.Controls.SetChildIndex(gbPrintMode, 0);
            gbPrinter.ResumeLayout(false);
            gbPrinter.PerformLayout();
            gbPageRange.ResumeLayout(false);
            gbPageRange.PerformLayout();
            gbCopies.ResumeLayout(false);
            gbCopies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)udCount).EndInit();
            gbOther.ResumeLayout(false);
            gbOther.PerformLayout();
            gbPrintMode.ResumeLayout(false);
            gbPrintMode.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

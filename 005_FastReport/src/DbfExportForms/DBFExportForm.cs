/*
 * Options dialog for a DBF export, laid over the base export form's page-range panel. Init copies
 * the export's encoding, data-only and field-name-file settings into the controls, and Done writes
 * them back after the base class runs. The encoding list has two entries: index 0 is the system
 * default and index 1 is the current culture's OEM code page. A field-names file can only come
 * from the file picker, which is tracked by fieldNamesFileSelected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FastReport.Export;
using FastReport.Export.Dbf;
using System.Windows.Forms;
using FastReport.Utils;
#region Using
using System.Drawing;
using System.ComponentModel;
using FastReport.Forms;
using FastReport.Controls;
#endregion // Using
namespace DbfExportForms
{
internal class DbfExportForm: BaseExportForm 
{
#region Private Fields // Private Fields
private IContainer components;
private GroupBox gbOptions;
private ComboBox cbxEncoding;
private Label lblEncoding;
private CheckBox cbDataOnly;
private CheckBox cbLoadFieldNames;
private TextBoxButton tbFieldNamesFile;
private bool fieldNamesFileSelected;
private string fieldNamesFileName;
#endregion // Private Fields
#region Constructors // Constructors
public DbfExportForm()
{
InitializeComponent();
}
#endregion // Constructors
#region Protected Methods // Protected Methods
protected override void Dispose(bool disposing) 
{
if (disposing && components != null)
components.Dispose();
base.Dispose(disposing);
}

/// <summary>
/// Repositions the inherited controls and places the options group below the page range. The
/// SetChildIndex calls move gbPageRange and then gbOptions to the front of panPages.
/// </summary>
private void InitializeComponent() 
 {
gbOptions = new GroupBox();
tbFieldNamesFile = new TextBoxButton();
cbDataOnly = new CheckBox();
cbxEncoding = new ComboBox();
lblEncoding = new Label();
cbLoadFieldNames = new CheckBox();
gbPageRange.SuspendLayout();
pcPages.SuspendLayout();
panPages.SuspendLayout();
gbOptions.SuspendLayout();
SuspendLayout();
gbPageRange.Location = new Point(8, 4);
pcPages.Location = new Point(0, 0);
pcPages.Size = new Size(276, 272);
panPages.Controls.Add(gbOptions);
panPages.Dock = DockStyle.None;
panPages.Size = new Size(276, 272);
panPages.Controls.SetChildIndex(gbPageRange, 0);
panPages.Controls.SetChildIndex(gbOptions, 0);
cbOpenAfter.Location = new Point(12, 281);
btnOk.Location = new Point(108, 304);
btnCancel.Location = new Point(189, 304);
btnCancel.TabIndex = 1;
gbOptions.Controls.Add(tbFieldNamesFile);
gbOptions.Controls.Add(cbDataOnly);
gbOptions.Controls.Add(cbxEncoding);
gbOptions.Controls.Add(lblEncoding);
gbOptions.Controls.Add(cbLoadFieldNames);
gbOptions.Location = new Point(8, 136);
gbOptions.Name = StringDecoder.ia(@"ZwBiAE8AcAB0AGkAbwBuAHMA");
gbOptions.Size = new Size(260, 132);
gbOptions.TabIndex = 5;
gbOptions.TabStop = false;
gbOptions.Text = StringDecoder.ia(@"");
tbFieldNamesFile.Image = null;
tbFieldNamesFile.Location = new Point(12, 96);
tbFieldNamesFile.Name = StringDecoder.ia(@"");
tbFieldNamesFile.Size = new Size(236, 21);
tbFieldNamesFile.TabIndex = 12;
tbFieldNamesFile.ButtonClick += new EventHandler(tbFieldNamesFile_ButtonClick);
cbDataOnly.AutoSize = true;
cbDataOnly.Location = new Point(12, 52);
cbDataOnly.Name = StringDecoder.ia(@"YwBiAEQAYQB0AGEATwBuAGwAeQA=");
cbDataOnly.Size = new Size(72, 17);
cbDataOnly.TabIndex = 9;
cbDataOnly.Text = StringDecoder.ia(@"");
cbDataOnly.UseVisualStyleBackColor = true;
cbxEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
cbxEncoding.FormattingEnabled = true;
cbxEncoding.Items.AddRange(new object[] {
StringDecoder.ia(@"RABlAGYAYQB1AGwAdAA="),
StringDecoder.ia(@"TwBFAE0A")});
cbxEncoding.Location = new Point(104, 20);
cbxEncoding.Name = StringDecoder.ia(@"");
cbxEncoding.Size = new Size(144, 21);
cbxEncoding.TabIndex = 8;
lblEncoding.AutoSize = true;
lblEncoding.Location = new Point(12, 24);
lblEncoding.Name = StringDecoder.ia(@"");
lblEncoding.Size = new Size(56, 13);
lblEncoding.TabIndex = 7;
lblEncoding.Text = StringDecoder.ia(@"");
cbLoadFieldNames.AutoSize = true;
cbLoadFieldNames.Location = new Point(12, 72);
cbLoadFieldNames.Name = StringDecoder.ia(@"YwBiAEwAbwBhAGQARgBpAGUAbABkAE4AYQBtAGUAcwBGAHIAbwBtAEYAaQBsAGUA");
cbLoadFieldNames.Size = new Size(171, 17);
cbLoadFieldNames.TabIndex = 6;
cbLoadFieldNames.Text = StringDecoder.ia(@"TABvAGEAZAAgAGYAaQBlAGwAZAAgAG4AYQBtAGUAcwAgAGYAcgBvAG0AIAB0AGgAZQAgAGYAaQBsAGUAOgA=");
cbLoadFieldNames.UseVisualStyleBackColor = true;
AutoScaleDimensions = new SizeF(96F, 96F);
ClientSize = new Size(276, 340);
Name = StringDecoder.ia(@"RABiAGYARQB4AHAAbwByAHQARgBvAHIAbQA=");
Text = StringDecoder.ia(@"RQB4AHAAbwByAHQAIAB0AG8AIABkAEIAYQBzAGUA");
gbPageRange.ResumeLayout(false);
gbPageRange.PerformLayout();
pcPages.ResumeLayout(false);
panPages.ResumeLayout(false);
gbOptions.ResumeLayout(false);
gbOptions.PerformLayout();
ResumeLayout(false);
PerformLayout();
}

	#endregion // Private Methods
#region Public Methods // Public Methods
public override void Init(ExportBase export)
{
base.Init(export);
DBFExport dbf = Export as DBFExport;
// If the export's encoding matches neither choice, no item is selected, and Done then leaves
// dbf.Encoding unchanged.
if (dbf.Encoding == Encoding.Default)
cbxEncoding.SelectedIndex = 0;
else
if (dbf.Encoding == Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage))
cbxEncoding.SelectedIndex = 1;
cbDataOnly.Checked = dbf.DataOnly;
cbLoadFieldNames.Checked = dbf.LoadFieldNamesFromFile;
fieldNamesFileSelected = false;
fieldNamesFileName = "";
}

protected override void Done() 
{
base.Done();
DBFExport dbf = Export as DBFExport;
if (cbxEncoding.SelectedIndex == 0)
dbf.Encoding = Encoding.Default;
else if (cbxEncoding.SelectedIndex == 1)
dbf.Encoding = Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage);
dbf.DataOnly = cbDataOnly.Checked;
// If the box is ticked but no file was picked since Init, LoadFieldNamesFromFile and
// FieldNamesFileName keep their earlier values. Unticking the box turns loading off.
if (cbLoadFieldNames.Checked && fieldNamesFileSelected) 
 {
dbf.LoadFieldNamesFromFile = true;
dbf.FieldNamesFileName = fieldNamesFileName;
}
else if (!cbLoadFieldNames.Checked)
dbf.LoadFieldNamesFromFile = false;
}
public override void Localize() 
 {
base.Localize();
MyRes res = new MyRes(StringDecoder.ia(@"RQB4AHAAbwByAHQALABEAGIAZgA="));
Text = res.Get(@"");
lblEncoding.Text = res.Get(StringDecoder.ia(@""));
cbxEncoding.Items[0] = res.Get(StringDecoder.ia(@"RABlAGYAYQB1AGwAdAA="));
cbxEncoding.Items[1] = res.Get(StringDecoder.ia(@"TwBFAE0A"));
cbDataOnly.Text = res.Get(StringDecoder.ia(@"RABhAHQAYQBPAG4AbAB5AA=="));
cbLoadFieldNames.Text = res.Get(StringDecoder.ia(@"TABvAGEAZAA="));
res = new MyRes(StringDecoder.ia(@"RQB4AHAAbwByAHQALABNAGkAcwBjAA=="));
gbOptions.Text = res.Get(StringDecoder.ia(@""));
tbFieldNamesFile.Image = Res.GetImage(1);
}

#endregion // Public Methods
#region Event Handlers // Event Handlers
private void tbFieldNamesFile_ButtonClick(object sender, EventArgs e)
{
// The previous choice is cleared before the dialog opens, so cancelling leaves no file chosen and
// Done keeps the export's existing field-name settings.
fieldNamesFileSelected = false;
tbFieldNamesFile.Text = "";
fieldNamesFileName = "";
OpenFileDialog od = new OpenFileDialog();
MyRes res = new MyRes(StringDecoder.ia(@""));
od.Filter = res.Get(StringDecoder.ia(@""));
od.RestoreDirectory = true;
if (od.ShowDialog() == DialogResult.OK)
 {
tbFieldNamesFile.Text = od.FileName;
fieldNamesFileName = od.FileName;
fieldNamesFileSelected = true;
}
}
#endregion // Event Handlers
}
}

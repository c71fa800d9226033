/*
 * Shows the designer's grid, snapping, marker and misc options and edits them through
 * DesignerWorkspace.WorkspaceOptions. The constructor builds the controls and then Localize swaps
 * their placeholder captions for resource strings. Init copies the current option values into the
 * controls, and Done writes them back only when the dialog closed with OK. Picking a unit refills
 * the grid size box with the stored snap size for that unit; Done parses that box back into
 * SnapSize.
 */
using FastReport;
using FastReport.Utils;
using FastReport.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace DesignerOptionsUi
{
  internal class GridOptionsPage : DesignerOptionsPage
  {
    private CheckBox cbSnapToGrid;
    private CheckBox cbSnap;
    private TextBox tbGridSize;
    private Label lblGridSize;
    private RadioButton rbCorners;
    private RadioButton rbRectangle;
    private RadioButton rbHundrethsOfInch;
    private RadioButton rbInches;
    private RadioButton rbCentimeters;
    private RadioButton rbMillimeters;
    private CheckBox cbPaintDots;
    private RadioButton rbObjects;
    private RadioButton rbBands;
    private CheckBox cbSaveZOrder;
    private GroupBox gbUnits;
    private GroupBox gbCornerMarkers;
    private GroupBox gbFrameMarker;
    private GroupBox gbGrid;
    private TabPage tpOther;
    private CheckBox cbEnableAddingReturn;
    private CheckBox cbEnableEditingReturn;
    private DesignerServices.IOptionsHost designer;

    private void InitializeComponent()
    {
      this.cbPaintDots = new CheckBox();
      this.tbGridSize = new TextBox();
      this.cbSnapToGrid = new CheckBox();
      this.cbSnap = new CheckBox();
      this.lblGridSize = new Label();
      this.rbCorners = new RadioButton();
      this.rbRectangle = new RadioButton();
      this.rbHundrethsOfInch = new RadioButton();
      this.rbInches = new RadioButton();
      this.rbCentimeters = new RadioButton();
      this.rbMillimeters = new RadioButton();
      this.rbObjects = new RadioButton();
      this.rbBands = new RadioButton();
      this.cbSaveZOrder = new CheckBox();
      this.gbUnits = new GroupBox();
      this.gbGrid = new GroupBox();
      this.gbFrameMarker = new GroupBox();
      this.gbCornerMarkers = new GroupBox();
      this.tpOther = new TabPage();
      this.cbEnableAddingReturn = new CheckBox();
      this.cbEnableEditingReturn = new CheckBox();
      this.tc1.SuspendLayout();
      this.tab1.SuspendLayout();
      this.gbUnits.SuspendLayout();
      this.gbGrid.SuspendLayout();
      this.gbFrameMarker.SuspendLayout();
      this.gbCornerMarkers.SuspendLayout();
      this.tpOther.SuspendLayout();
      this.SuspendLayout();
      this.tc1.Controls.Add(this.tpOther);
      this.tc1.Margin = new Padding(6);
      this.tc1.Size = new Size(564, 420);
      this.tc1.Controls.SetChildIndex(this.tpOther, 0);
      this.tc1.Controls.SetChildIndex(this.tab1, 0);
      this.tab1.Controls.Add(this.gbCornerMarkers);
      this.tab1.Controls.Add(this.gbFrameMarker);
      this.tab1.Controls.Add(this.gbGrid);
      this.tab1.Controls.Add(this.gbUnits);
      this.tab1.Controls.Add(this.cbSaveZOrder);
      this.tab1.Location = new Point(4, 30);
      this.tab1.Margin = new Padding(6);
      this.tab1.Padding = new Padding(6);
      this.tab1.Size = new Size(556, 386);
      this.cbPaintDots.AutoSize = true;
      this.cbPaintDots.Location = new Point(18, 99);
      this.cbPaintDots.Margin = new Padding(4);
      this.cbPaintDots.Name = "checkBox1";
      this.cbPaintDots.Size = new Size(120, 25);
      this.cbPaintDots.TabIndex = 8;
      this.cbPaintDots.Text = "checkBox1";
      this.cbPaintDots.UseVisualStyleBackColor = true;
      this.tbGridSize.Location = new Point(138, 132);
      this.tbGridSize.Margin = new Padding(4);
      this.tbGridSize.Name = "textBox1";
      this.tbGridSize.Size = new Size(86, 27);
      this.tbGridSize.TabIndex = 7;
      this.cbSnapToGrid.AutoSize = true;
      this.cbSnapToGrid.Location = new Point(18, 64);
      this.cbSnapToGrid.Margin = new Padding(4);
      this.cbSnapToGrid.Name = "checkBox1";
      this.cbSnapToGrid.Size = new Size(125, 25);
      this.cbSnapToGrid.TabIndex = 4;
      this.cbSnapToGrid.Text = "checkBox1";
      this.cbSnapToGrid.UseVisualStyleBackColor = true;
      this.cbSnap.AutoSize = true;
      this.cbSnap.Location = new Point(18, 30);
      this.cbSnap.Margin = new Padding(4);
      this.cbSnap.Name = "checkBox1";
      this.cbSnap.Size = new Size(109, 25);
      this.cbSnap.TabIndex = 3;
      this.cbSnap.Text = "checkBox1";
      this.cbSnap.UseVisualStyleBackColor = true;
      this.lblGridSize.AutoSize = true;
      this.lblGridSize.Location = new Point(18, 138);
      this.lblGridSize.Margin = new Padding(4, 0, 4, 0);
      this.lblGridSize.Name = "label1";
      this.lblGridSize.Size = new Size(86, 21);
      this.lblGridSize.TabIndex = 6;
      this.lblGridSize.Text = "label1";
      this.rbCorners.AutoSize = true;
      this.rbCorners.Location = new Point(18, 64);
      this.rbCorners.Margin = new Padding(4);
      this.rbCorners.Name = "radioButton1";
      this.rbCorners.Size = new Size(92, 25);
      this.rbCorners.TabIndex = 1;
      this.rbCorners.TabStop = true;
      this.rbCorners.Text = "Corners";
      this.rbCorners.UseVisualStyleBackColor = true;
      this.rbRectangle.AutoSize = true;
      this.rbRectangle.Location = new Point(18, 30);
      this.rbRectangle.Margin = new Padding(4);
      this.rbRectangle.Name = "radioButton2";
      this.rbRectangle.Size = new Size(109, 25);
      this.rbRectangle.TabIndex = 0;
      this.rbRectangle.TabStop = true;
      this.rbRectangle.Text = "Rectangle";
      this.rbRectangle.UseVisualStyleBackColor = true;
      this.rbHundrethsOfInch.AutoSize = true;
      this.rbHundrethsOfInch.Location = new Point(18, 134);
      this.rbHundrethsOfInch.Margin = new Padding(4);
      this.rbHundrethsOfInch.Name = "radioButton3";
      this.rbHundrethsOfInch.Size = new Size(165, 25);
      this.rbHundrethsOfInch.TabIndex = 3;
      this.rbHundrethsOfInch.TabStop = true;
      this.rbHundrethsOfInch.Text = "radioButton3";
      this.rbHundrethsOfInch.UseVisualStyleBackColor = true;
      this.rbHundrethsOfInch.CheckedChanged += new EventHandler(this.rbUnits_CheckedChanged);
      this.rbInches.AutoSize = true;
      this.rbInches.Location = new Point(18, 99);
      this.rbInches.Margin = new Padding(4);
      this.rbInches.Name = "radioButton4";
      this.rbInches.Size = new Size(84, 25);
      this.rbInches.TabIndex = 2;
      this.rbInches.TabStop = true;
      this.rbInches.Text = "Units,Inches";
      this.rbInches.UseVisualStyleBackColor = true;
      this.rbInches.CheckedChanged += new EventHandler(this.rbUnits_CheckedChanged);
      this.rbCentimeters.AutoSize = true;
      this.rbCentimeters.Location = new Point(18, 64);
      this.rbCentimeters.Margin = new Padding(4);
      this.rbCentimeters.Name = "radioButton5";
      this.rbCentimeters.Size = new Size(125, 25);
      this.rbCentimeters.TabIndex = 1;
      this.rbCentimeters.TabStop = true;
      this.rbCentimeters.Text = "Units,Centimeters";
      this.rbCentimeters.UseVisualStyleBackColor = true;
      this.rbCentimeters.CheckedChanged += new EventHandler(this.rbUnits_CheckedChanged);
      this.rbMillimeters.AutoSize = true;
      this.rbMillimeters.Location = new Point(18, 30);
      this.rbMillimeters.Margin = new Padding(4);
      this.rbMillimeters.Name = "radioButton6";
      this.rbMillimeters.Size = new Size(116, 25);
      this.rbMillimeters.TabIndex = 0;
      this.rbMillimeters.TabStop = true;
      this.rbMillimeters.Text = "Units,Milimeters";
      this.rbMillimeters.UseVisualStyleBackColor = true;
      this.rbMillimeters.CheckedChanged += new EventHandler(this.rbUnits_CheckedChanged);
      this.rbObjects.AutoSize = true;
      this.rbObjects.Location = new Point(18, 66);
      this.rbObjects.Margin = new Padding(4);
      this.rbObjects.Name = "radioButton1";
      this.rbObjects.Size = new Size(86, 25);
      this.rbObjects.TabIndex = 0;
      this.rbObjects.TabStop = true;
      this.rbObjects.Text = "Objects";
      this.rbObjects.UseVisualStyleBackColor = true;
      this.rbBands.AutoSize = true;
      this.rbBands.Location = new Point(18, 30);
      this.rbBands.Margin = new Padding(4);
      this.rbBands.Name = "radioButton2";
      this.rbBands.Size = new Size(103, 25);
      this.rbBands.TabIndex = 0;
      this.rbBands.TabStop = true;
      this.rbBands.Text = "Bands";
      this.rbBands.UseVisualStyleBackColor = true;
      this.cbSaveZOrder.AutoSize = true;
      this.cbSaveZOrder.Location = new Point(24, 330);
      this.cbSaveZOrder.Margin = new Padding(4);
      this.cbSaveZOrder.Name = "checkBox1";
      this.cbSaveZOrder.Size = new Size(152, 25);
      this.cbSaveZOrder.TabIndex = 4;
      this.cbSaveZOrder.Text = "checkBox1";
      this.cbSaveZOrder.UseVisualStyleBackColor = true;
      this.gbUnits.Controls.Add(this.rbHundrethsOfInch);
      this.gbUnits.Controls.Add(this.rbMillimeters);
      this.gbUnits.Controls.Add(this.rbCentimeters);
      this.gbUnits.Controls.Add(this.rbInches);
      this.gbUnits.Location = new Point(24, 18);
      this.gbUnits.Margin = new Padding(4);
      this.gbUnits.Name = "groupBox1";
      this.gbUnits.Padding = new Padding(4);
      this.gbUnits.Size = new Size(246, 180);
      this.gbUnits.TabIndex = 9;
      this.gbUnits.TabStop = false;
      this.gbUnits.Text = "groupBox1";
      this.gbGrid.Controls.Add(this.cbPaintDots);
      this.gbGrid.Controls.Add(this.cbSnap);
      this.gbGrid.Controls.Add(this.tbGridSize);
      this.gbGrid.Controls.Add(this.lblGridSize);
      this.gbGrid.Controls.Add(this.cbSnapToGrid);
      this.gbGrid.Location = new Point(282, 18);
      this.gbGrid.Margin = new Padding(4);
      this.gbGrid.Name = "groupBox4";
      this.gbGrid.Padding = new Padding(4);
      this.gbGrid.Size = new Size(246, 180);
      this.gbGrid.TabIndex = 10;
      this.gbGrid.TabStop = false;
      this.gbGrid.Text = "LayoutSettings,Grid";
      this.gbFrameMarker.Controls.Add(this.rbCorners);
      this.gbFrameMarker.Controls.Add(this.rbRectangle);
      this.gbFrameMarker.Location = new Point(24, 204);
      this.gbFrameMarker.Margin = new Padding(4);
      this.gbFrameMarker.Name = "groupBox5";
      this.gbFrameMarker.Padding = new Padding(4);
      this.gbFrameMarker.Size = new Size(246, 108);
      this.gbFrameMarker.TabIndex = 11;
      this.gbFrameMarker.TabStop = false;
      this.gbFrameMarker.Text = "FrameMarker";
      this.gbCornerMarkers.Controls.Add(this.rbObjects);
      this.gbCornerMarkers.Controls.Add(this.rbBands);
      this.gbCornerMarkers.Location = new Point(282, 204);
      this.gbCornerMarkers.Margin = new Padding(4);
      this.gbCornerMarkers.Name = "groupBox6";
      this.gbCornerMarkers.Padding = new Padding(4);
      this.gbCornerMarkers.Size = new Size(246, 108);
      this.gbCornerMarkers.TabIndex = 12;
      this.gbCornerMarkers.TabStop = false;
      this.gbCornerMarkers.Text = "groupBox6";
      this.tpOther.Controls.Add(this.cbEnableEditingReturn);
      this.tpOther.Controls.Add(this.cbEnableAddingReturn);
      this.tpOther.Location = new Point(4, 30);
      this.tpOther.Name = "tpOther";
      this.tpOther.Padding = new Padding(3);
      this.tpOther.Size = new Size(556, 386);
      this.tpOther.TabIndex = 1;
      this.tpOther.Text = "tpOther";
      this.tpOther.UseVisualStyleBackColor = true;
      this.cbEnableAddingReturn.AutoSize = true;
      this.cbEnableAddingReturn.Location = new Point(24, 65);
      this.cbEnableAddingReturn.Margin = new Padding(4);
      this.cbEnableAddingReturn.Name = "checkBox5";
      this.cbEnableAddingReturn.Size = new Size(318, 25);
      this.cbEnableAddingReturn.TabIndex = 5;
      this.cbEnableAddingReturn.Text = "Enable adding return to default field in Data";
      this.cbEnableAddingReturn.UseVisualStyleBackColor = true;
      this.cbEnableEditingReturn.AutoSize = true;
      this.cbEnableEditingReturn.Location = new Point(24, 25);
      this.cbEnableEditingReturn.Margin = new Padding(4);
      this.cbEnableEditingReturn.Name = "checkBox6";
      this.cbEnableEditingReturn.Size = new Size(308, 25);
      this.cbEnableEditingReturn.TabIndex = 6;
      this.cbEnableEditingReturn.Text = "Enable editing return in expression editor";
      this.cbEnableEditingReturn.UseVisualStyleBackColor = true;
      this.AutoScaleDimensions = new SizeF(144f, 144f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.ClientSize = new Size(630, 504);
      this.Margin = new Padding(6);
      this.Name = "GridOptionsPage";
      this.tc1.ResumeLayout(false);
      this.tab1.ResumeLayout(false);
      this.tab1.PerformLayout();
      this.gbUnits.ResumeLayout(false);
      this.gbUnits.PerformLayout();
      this.gbGrid.ResumeLayout(false);
      this.gbGrid.PerformLayout();
      this.gbFrameMarker.ResumeLayout(false);
      this.gbFrameMarker.PerformLayout();
      this.gbCornerMarkers.ResumeLayout(false);
      this.gbCornerMarkers.PerformLayout();
      this.tpOther.ResumeLayout(false);
      this.tpOther.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// All four unit radio buttons share this handler, so it runs once for the button losing its
    /// check and once for the one gaining it. The last run wins and shows the size for whichever
    /// button is checked at that point. If no unit button is checked, the number shown is 0.
    /// </summary>
    private void rbUnits_CheckedChanged(object sender, EventArgs e)
    {
      string id = "";
      float num = 0.0f;
      if (this.rbMillimeters.Checked)
      {
        id = "PageUnits.Millimeters";
        num = DesignerWorkspace.WorkspaceOptions.Grid.SnapSizeMillimeters;
      }
      else if (this.rbCentimeters.Checked)
      {
        id = "PageUnits.Centimeters";
        num = DesignerWorkspace.WorkspaceOptions.Grid.SnapSizeCentimeters;
      }
      else if (this.rbInches.Checked)
      {
        id = "PageUnits.Inches";
        num = DesignerWorkspace.WorkspaceOptions.Grid.SnapSizeInches;
      }
      else if (this.rbHundrethsOfInch.Checked)
      {
        id = "PageUnits.HundrethsOfInch";
        num = DesignerWorkspace.WorkspaceOptions.Grid.SnapSizeHundrethsOfInch;
      }
      // The text is the number, a space and a localized unit name. For example, a stored
      // SnapSizeInches of 0.1 gives "0.1 " followed by the resource for PageUnits.Inches. The
      // number goes through the current culture's ToString.
      this.tbGridSize.Text = num.ToString() + " " + Res.Get(id);
    }

    private void Localize()
    {
      // Keys passed to myRes are looked up under the "Designer,Options" prefix.
      MyRes myRes = new MyRes("Designer,Options");
      this.tab1.Text = myRes.Get("");
      this.tpOther.Text = myRes.Get("Misc");
      this.gbUnits.Text = myRes.Get("Units");
      this.rbMillimeters.Text = myRes.Get("Units,Milimeters");
      this.rbCentimeters.Text = myRes.Get("Units,Centimeters");
      this.rbInches.Text = myRes.Get("Units,Inches");
      this.rbHundrethsOfInch.Text = myRes.Get("Units,HundrethsOfInch");
      this.gbGrid.Text = myRes.Get("LayoutSettings,Grid");
      this.cbSnap.Text = myRes.Get("Snap");
      this.cbSnapToGrid.Text = myRes.Get("SnapToGrid");
      this.cbPaintDots.Text = myRes.Get("PaintDots");
      this.lblGridSize.Text = myRes.Get("GridSize");
      this.gbFrameMarker.Text = myRes.Get("FrameMarker");
      this.rbRectangle.Text = myRes.Get("Rectangle");
      this.rbCorners.Text = myRes.Get("Corners");
      this.gbCornerMarkers.Text = myRes.Get("DrawCornerMarkersOver");
      this.rbBands.Text = myRes.Get("Bands");
      this.rbObjects.Text = myRes.Get("Objects");
      this.cbSaveZOrder.Text = myRes.Get("SaveZOrder");
      this.cbEnableEditingReturn.Text = myRes.Get("EnableEditingReturn");
      this.cbEnableAddingReturn.Text = myRes.Get("EnableAddingReturnToNewField");
    }

    public override void Init()
    {
      // If GetUnits returns a value not listed here, no unit button gets checked.
      switch (DesignerWorkspace.WorkspaceOptions.Grid.GetUnits())
      {
        case PageUnits.Millimeters:
          this.rbMillimeters.Checked = true;
          break;
        case PageUnits.Centimeters:
          this.rbCentimeters.Checked = true;
          break;
        case PageUnits.Inches:
          this.rbInches.Checked = true;
          break;
        case PageUnits.HundrethsOfInch:
          this.rbHundrethsOfInch.Checked = true;
          break;
      }
      // Setting Checked on a button that is already checked raises no CheckedChanged event. This
      // direct call makes sure the size box is filled on every Init.
      this.rbUnits_CheckedChanged(null, null);
      this.cbSnap.Checked = DesignerWorkspace.WorkspaceOptions.Snap;
      this.cbSnapToGrid.Checked = DesignerWorkspace.WorkspaceOptions.SnapToGrid;
      this.cbPaintDots.Checked = DesignerWorkspace.WorkspaceOptions.Grid.Dotted;
      // Both marker buttons sit in one group box, so checking one unchecks the other. If the style
      // is neither value, both stay unchecked.
      this.rbRectangle.Checked = DesignerWorkspace.WorkspaceOptions.FrameMarkerStyle == MarkerStyle.Rectangle;
      this.rbCorners.Checked = DesignerWorkspace.WorkspaceOptions.FrameMarkerStyle == MarkerStyle.Corners;
      this.rbBands.Checked = !DesignerWorkspace.WorkspaceOptions.DrawMarkersOverObjects;
      this.rbObjects.Checked = DesignerWorkspace.WorkspaceOptions.DrawMarkersOverObjects;
      this.cbSaveZOrder.Checked = DesignerWorkspace.WorkspaceOptions.SaveZOrder;
      this.cbEnableAddingReturn.Checked = DesignerWorkspace.WorkspaceOptions.EnableAddingReturn;
      this.cbEnableEditingReturn.Checked = DesignerWorkspace.WorkspaceOptions.EnableEditingReturn;
    }

    public override void Done(DialogResult result)
    {
      // For any result other than OK, every option is left unchanged.
      if (result != DialogResult.OK)
        return;
      // The size box was last filled for the checked unit button, so the SnapSize written below
      // and the units set here refer to the same unit.
      if (this.rbMillimeters.Checked)
        DesignerWorkspace.WorkspaceOptions.Grid.SetUnits(PageUnits.Millimeters);
      else if (this.rbCentimeters.Checked)
        DesignerWorkspace.WorkspaceOptions.Grid.SetUnits(PageUnits.Centimeters);
      else if (this.rbInches.Checked)
        DesignerWorkspace.WorkspaceOptions.Grid.SetUnits(PageUnits.Inches);
      else if (this.rbHundrethsOfInch.Checked)
        DesignerWorkspace.WorkspaceOptions.Grid.SetUnits(PageUnits.HundrethsOfInch);
      DesignerWorkspace.WorkspaceOptions.Snap = this.cbSnap.Checked;
      DesignerWorkspace.WorkspaceOptions.SnapToGrid = this.cbSnapToGrid.Checked;
      DesignerWorkspace.WorkspaceOptions.Grid.Dotted = this.cbPaintDots.Checked;
      // The box holds the number followed by the unit name. The value saved depends on what
      // Converter.StringToFloat reads from that mixed text.
      DesignerWorkspace.WorkspaceOptions.Grid.SnapSize = Converter.StringToFloat(this.tbGridSize.Text, true);
      // Any state with Rectangle unchecked saves Corners, including when neither button is
      // checked.
      DesignerWorkspace.WorkspaceOptions.FrameMarkerStyle = this.rbRectangle.Checked ? MarkerStyle.Rectangle : MarkerStyle.Corners;
      DesignerWorkspace.WorkspaceOptions.DrawMarkersOverObjects = this.rbObjects.Checked;
      DesignerWorkspace.WorkspaceOptions.SaveZOrder = this.cbSaveZOrder.Checked;
      DesignerWorkspace.WorkspaceOptions.EnableAddingReturn = this.cbEnableAddingReturn.Checked;
      DesignerWorkspace.WorkspaceOptions.EnableEditingReturn = this.cbEnableEditingReturn.Checked;
    }

    /// <summary>
    /// InitializeComponent must run before Localize, because Localize writes captions into the
    /// controls it creates. Option values are loaded later, when Init is called.
    /// </summary>
    public GridOptionsPage(DesignerServices.IOptionsHost designer)
    {
      this.designer = designer;
      this.InitializeComponent();
      this.Localize();
    }
  }
}

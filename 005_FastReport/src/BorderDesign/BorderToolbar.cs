/*
 * Builds a designer toolbar whose buttons and pickers edit the border lines, border color, width
 * and style, and fill of the selected report components. Each handler passes its choice to
 * Designer.SelectedReportComponents, which makes the change. SelectionChanged and UpdateContent
 * both run UpdateControls. That method enables each item according to what the selection supports
 * and copies the border and fill of the first selected component back into the items. The
 * constructor creates every item before it calls Localize, which then sets their captions.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using FastReport;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;
using FastReport.DevComponents.DotNetBar;
using ColorItems;
using LineWidthItems;
using LineStyleItems;

namespace BorderDesign;

internal class BorderToolbar : ToolbarBase
{
	/// <summary>
	/// The four side toggles. Their check marks mirror the border lines of the first selected
	/// component.
	/// </summary>
	public ButtonItem TopItem;

	public ButtonItem BottomItem;

	public ButtonItem LeftItem;

	public ButtonItem RightItem;

	public ButtonItem AllItem;

	public ButtonItem NoneItem;

	public ButtonItem BorderEditorItem;

	public ColorItem FillColorItem;

	public ButtonItem FillItem;

	public ColorItem LineColorItem;

	public WidthItem LineWidthItem;

	public LineStyleItem LineStyleSelector;

	public BorderToolbar(Designer designer)
		: base(designer)
	{
		base.Name = StringDecoder.iy("QgBvAHIAZABlAHIAVABvAG8AbABiAGEAcgA=");
		TopItem = CreateButton(StringDecoder.iy(""), Res.GetImage(32), TopClick);
		BottomItem = CreateButton(StringDecoder.iy(""), Res.GetImage(33), BottomClick);
		LeftItem = CreateButton(StringDecoder.iy("YgB0AG4AQgBvAHIAZABlAHIATABlAGYAdAA="), Res.GetImage(34), LeftClick);
		RightItem = CreateButton(StringDecoder.iy(""), Res.GetImage(35), RightClick);
		AllItem = CreateButton(StringDecoder.iy(""), Res.GetImage(36), AllClick);
		// BeginGroup starts a new group, so the All and None buttons are set apart from the four
		// side toggles.
		AllItem.BeginGroup = true;
		NoneItem = CreateButton(StringDecoder.iy(""), Res.GetImage(37), NoneClick);
		FillColorItem = new ColorItem(38, Color.Transparent);
		FillColorItem.Name = StringDecoder.iy("");
		FillColorItem.Click += FillColorClick;
		// Starts a separate group for the fill and line appearance controls.
		FillColorItem.BeginGroup = true;
		FillItem = CreateButton(StringDecoder.iy(""), Res.GetImage(141), FillClick);
		LineColorItem = new ColorItem(39, Color.Black);
		LineColorItem.Name = StringDecoder.iy("YgB0AG4AQgBvAHIAZABlAHIATABpAG4AZQBDAG8AbABvAHIA");
		LineColorItem.Click += LineColorClick;
		LineWidthItem = new WidthItem();
		LineWidthItem.Name = StringDecoder.iy("");
		LineWidthItem.Image = Res.GetImage(71);
		// The width and style pickers raise their own selection events rather than Click, so a
		// value is applied as soon as it is picked.
		LineWidthItem.WidthSelected += new EventHandler(LineWidthChanged);
		LineStyleSelector = new LineStyleItem();
		LineStyleSelector.Name = StringDecoder.iy("");
		LineStyleSelector.Image = Res.GetImage(85);
		LineStyleSelector.StyleSelected += new EventHandler(LineStyleChanged);
		BorderEditorItem = CreateButton(StringDecoder.iy(""), Res.GetImage(40), BorderEditorClick);
		// The AddRange array alone fixes the display order, which differs from the creation order:
		// the border editor comes right after None, and the customize item comes last.
		base.Items.AddRange(new BaseItem[13]
		{
			TopItem, BottomItem, LeftItem, RightItem, AllItem, NoneItem, BorderEditorItem, FillColorItem, FillItem,
			LineColorItem, LineWidthItem, LineStyleSelector, CreateCustomizeItem()
		});
		// Captions are set only after every item exists, because Localize writes the text of each
		// one.
		Localize();
	}

	static BorderToolbar()
	{
	}

	private void UpdateControls()
	{
		// When Enabled is false, every item ends up disabled and the block below is skipped, so
		// check marks and values keep what they last showed.
		bool enabled = Designer.SelectedReportComponents.Enabled;
		bool simpleBorder = Designer.SelectedReportComponents.SimpleBorder;
		bool borderEnabled = Designer.SelectedReportComponents.BorderEnabled;
		// The side toggles, All, None and the border editor need a border that is enabled and not
		// simple. Color, width and style need only an enabled border. For example, a selection
		// with a simple border disables the side buttons but keeps the color, width and style
		// pickers active.
		bool flag = enabled && !simpleBorder && borderEnabled;
		TopItem.Enabled = flag;
		BottomItem.Enabled = flag;
		LeftItem.Enabled = flag;
		RightItem.Enabled = flag;
		AllItem.Enabled = flag;
		NoneItem.Enabled = flag;
		FillColorItem.Enabled = enabled && Designer.SelectedReportComponents.FillEnabled;
		FillItem.Enabled = enabled && Designer.SelectedReportComponents.FillEnabled;
		LineColorItem.Enabled = enabled && borderEnabled;
		LineWidthItem.Enabled = enabled && borderEnabled;
		LineStyleSelector.Enabled = enabled && borderEnabled;
		BorderEditorItem.Enabled = flag;
		if (enabled)
		{
			// Only the first selected component is read, so with a mixed selection the items show
			// that component's border.
			Border border = Designer.SelectedReportComponents.First.Border;
			TopItem.Checked = (border.Lines & BorderLines.Top) != 0;
			BottomItem.Checked = (border.Lines & BorderLines.Bottom) != 0;
			LeftItem.Checked = (border.Lines & BorderLines.Left) != 0;
			RightItem.Checked = (border.Lines & BorderLines.Right) != 0;
			LineColorItem.SetColor(border.Color);
			// A fill other than SolidFill has no single color, so in that case the fill color item
			// keeps its previous color.
			if (Designer.SelectedReportComponents.First.Fill is SolidFill)
			{
				FillColorItem.SetColor((Designer.SelectedReportComponents.First.Fill as SolidFill).Color);
			}
			LineWidthItem.SetValue(border.Width);
			LineStyleSelector.SetValue(border.Style);
		}
	}

	private void TopClick(object sender, EventArgs e)
	{
		// The check mark is flipped first and its new state is passed on. An unchecked Top button
		// therefore adds the top line, and a checked one removes it.
		TopItem.Checked = !TopItem.Checked;
		Designer.SelectedReportComponents.ToggleLine(BorderLines.Top, TopItem.Checked);
	}

	private void BottomClick(object sender, EventArgs e)
	{
		BottomItem.Checked = !BottomItem.Checked;
		Designer.SelectedReportComponents.ToggleLine(BorderLines.Bottom, BottomItem.Checked);
	}

	private void LeftClick(object sender, EventArgs e)
	{
		LeftItem.Checked = !LeftItem.Checked;
		Designer.SelectedReportComponents.ToggleLine(BorderLines.Left, LeftItem.Checked);
	}

	private void RightClick(object sender, EventArgs e)
	{
		RightItem.Checked = !RightItem.Checked;
		Designer.SelectedReportComponents.ToggleLine(BorderLines.Right, RightItem.Checked);
	}

	private void AllClick(object sender, EventArgs e)
	{
		// All and None change every side at once without touching the side check marks.
		// UpdateControls re-reads those marks from the border.
		Designer.SelectedReportComponents.ToggleLine(BorderLines.All, true);
	}

	private void NoneClick(object sender, EventArgs e)
	{
		Designer.SelectedReportComponents.ToggleLine(BorderLines.All, false);
	}

	private void LineColorClick(object sender, EventArgs e)
	{
		// Applies the picker's current color to the border lines of the selection. FillColorClick
		// does the same for the fill through SetColor.
		Designer.SelectedReportComponents.SetLineColor(LineColorItem.GetColor());
	}

	private void FillColorClick(object sender, EventArgs e)
	{
		Designer.SelectedReportComponents.SetColor(FillColorItem.GetColor());
	}

	private void FillClick(object sender, EventArgs e)
	{
		// Opens the fill editor on the selection instead of applying a value from the toolbar.
		Designer.SelectedReportComponents.InvokeFillEditor();
	}

	private void LineWidthChanged(object sender, EventArgs e)
	{
		Designer.SelectedReportComponents.SetWidth(LineWidthItem.GetValue());
	}

	private void LineStyleChanged(object sender, EventArgs e)
	{
		Designer.SelectedReportComponents.SetLineStyle(LineStyleSelector.GetValue());
	}

	private void BorderEditorClick(object sender, EventArgs e)
	{
		Designer.SelectedReportComponents.InvokeBorderEditor();
	}

	public override void SelectionChanged()
	{
		// The base update runs first, then the items are resynchronized with the new selection.
		// UpdateContent follows the same order after content changes.
		base.SelectionChanged();
		UpdateControls();
	}

	public override void UpdateContent()
	{
		base.UpdateContent();
		UpdateControls();
	}

	public override void Localize()
	{
		base.Localize();
		// All captions come from one resource section. Each item's text is looked up by key after
		// the base localization has run.
		MyRes myRes = new MyRes(StringDecoder.iy("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABiAGEAcgAsAEIAbwByAGQAZQByAA=="));
		base.Text = myRes.Get("");
		SetItemText(TopItem, myRes.Get(StringDecoder.iy("VABvAHAA")));
		SetItemText(BottomItem, myRes.Get(StringDecoder.iy("")));
		SetItemText(LeftItem, myRes.Get(StringDecoder.iy("TABlAGYAdAA=")));
		SetItemText(RightItem, myRes.Get(StringDecoder.iy("")));
		SetItemText(AllItem, myRes.Get(StringDecoder.iy("")));
		SetItemText(NoneItem, myRes.Get(StringDecoder.iy("TgBvAG4AZQA=")));
		SetItemText(FillColorItem, myRes.Get(StringDecoder.iy("")));
		SetItemText(FillItem, myRes.Get(StringDecoder.iy("")));
		SetItemText(LineColorItem, myRes.Get(StringDecoder.iy("TABpAG4AZQBDAG8AbABvAHIA")));
		SetItemText(LineWidthItem, myRes.Get(StringDecoder.iy("")));
		SetItemText(LineStyleSelector, myRes.Get(StringDecoder.iy("")));
		SetItemText(BorderEditorItem, myRes.Get(StringDecoder.iy("UAByAG8AcABzAA==")));
	}

	public override void UpdateUIStyle()
	{
		base.UpdateUIStyle();
		// Only the two color items receive the designer's UI style explicitly.
		FillColorItem.SetUIStyle(Designer.UIStyle);
		LineColorItem.SetUIStyle(Designer.UIStyle);
	}
}

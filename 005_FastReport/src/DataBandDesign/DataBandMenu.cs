/*
 * Extends the band context menu for data bands with an item that adds a nested data band and two
 * toggles for KeepTogether and KeepDetail. The constructor treats the first selected object as a
 * DataBand and uses it to set each item's enabled and checked state. The toggle handlers apply the
 * item's checked state to every selected data band that is not restricted from modification. Each
 * handler ends with Change().
 */
#region Using
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using FastReport;
using FastReport.Data;
using FastReport.Utils;
using FastReport.DevComponents.DotNetBar;
using FastReport.Design;
using FastReport.Forms;
using FastReport.Design.StandardDesigner;
using FastReport.Design.ToolWindows;
#endregion // Using
namespace DataBandDesign
{
class DataBandMenu : BandMenus.BandContextMenu 
{
private SelectedObjectCollection selection;
public ButtonItem AddBandItem;
public ButtonItem KeepTogetherItem;
public ButtonItem KeepDetailItem;
public DataBandMenu(Designer designer)
: base(designer)
{
selection = Designer.SelectedObjects;
AddBandItem = CreateMenuItem(Res.Get(StringDecoder.ia(@"QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAEQAYQB0AGEAQgBhAG4AZAAsAEEAZABkAEQAZQB0AGEAaQBsAEQAYQB0AGEAQgBhAG4AZAA=")), new EventHandler(AddBandItem_Click));
KeepTogetherItem = CreateMenuItem(Res.Get(StringDecoder.ia(@"QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAEQAYQB0AGEAQgBhAG4AZAAsAEsAZQBlAHAAVABvAGcAZQB0AGgAZQByAA==")), new EventHandler(KeepTogetherItem_Click));
KeepTogetherItem.BeginGroup = true;
KeepTogetherItem.AutoCheckOnClick = true;
KeepDetailItem = CreateMenuItem(Res.Get(StringDecoder.ia(@"QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAEQAYQB0AGEAQgBhAG4AZAAsAEsAZQBlAHAARABlAHQAYQBpAGwA")), new EventHandler(KeepDetailItem_Click));
KeepDetailItem.AutoCheckOnClick = true;
StartNewPageItem.BeginGroup = false;
// The add item goes directly after the child band item. The two keep items are inserted before the
// start-new-page item, which loses its group separator because KeepTogether now begins the group.
int i = Items.IndexOf(AddChildBandItem);
Items.Insert(i + 1, AddBandItem);
i = Items.IndexOf(StartNewPageItem);
Items.Insert(i, KeepTogetherItem);
Items.Insert(i + 1, KeepDetailItem);
DataBand band = selection[0] as DataBand;
// Despite its name, isRestricted is true when the band may be modified. Adding a nested band also
// requires that the band has no child bands yet.
bool isRestricted = !band.HasRestriction(Restrictions.DontModify);
AddBandItem.Enabled = isRestricted && band.Bands.Count == 0;
KeepTogetherItem.Enabled = isRestricted;
KeepDetailItem.Enabled = isRestricted;
KeepTogetherItem.Checked = band.KeepTogether;
KeepDetailItem.Checked = band.KeepDetail;
}
private List<DataBand> GetModifiableDataBands() 
 {
var result = new List<DataBand>();
foreach (Base c in selection)
if (c is DataBand && !c.HasRestriction(Restrictions.DontModify))
result.Add(c as DataBand);
return result;
}
private void AddBandItem_Click(object sender, EventArgs e)
{
DataBand band = selection[0] as DataBand;
DataBand newBand = new DataBand();
newBand.Parent = band;
newBand.CreateUniqueName();
newBand.Height = newBand.GetPreferredSize().Height;
Change();
}
private void KeepTogetherItem_Click(object sender, EventArgs e)
{
foreach (DataBand band in GetModifiableDataBands())
{
band.KeepTogether = KeepTogetherItem.Checked;
}
Change();
}
private void KeepDetailItem_Click(object sender, EventArgs e)
{
foreach (DataBand band in GetModifiableDataBands())
{
band.KeepDetail = KeepDetailItem.Checked;
}
Change();
}
}
}

/*
 * Builds the designer's right-click menu for a band. It adds an item that attaches a child band
 * and two toggles, start-new-page and print-on-bottom. Their enabled and checked states come from
 * the first selected object. It also hides base-menu items: cut, copy, grow-to-bottom and the two
 * z-order items. The toggle handlers update every modifiable band in the selection, while adding a
 * child touches only the first selected band, and each handler ends by calling Change().
 */
using FastReport;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;
using System;
using DevComponents = FastReport.DevComponents;

namespace BandMenus
{
  internal class BandContextMenu : BreakableComponentMenu
  {
    /// <summary>
    /// The designer's selection is captured once, and the handlers read it when clicked.
    /// </summary>
    private SelectedObjectCollection selection;
    public DevComponents.DotNetBar.ButtonItem AddChildBandItem;
    public DevComponents.DotNetBar.ButtonItem StartNewPageItem;
    public DevComponents.DotNetBar.ButtonItem PrintOnBottomItem;

    public BandContextMenu(FastReport.Design.Designer designer)
      : base(designer)
    {
      this.selection = this.Designer.SelectedObjects;
      this.AddChildBandItem = this.CreateMenuItem(Res.Get(StringDecoder.ig("QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAEIAYQBuAGQALABBAGQAZABDAGgAaQBsAGQAQgBhAG4AZAA=")), new EventHandler(this.OnAddChildBand));
      this.StartNewPageItem = this.CreateMenuItem(Res.Get(StringDecoder.ig("QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAEIAYQBuAGQALABTAHQAYQByAHQATgBlAHcAUABhAGcAZQA=")), new EventHandler(this.OnStartNewPage));
      this.StartNewPageItem.BeginGroup = true;
      this.StartNewPageItem.AutoCheckOnClick = true;
      this.PrintOnBottomItem = this.CreateMenuItem(Res.Get(StringDecoder.ig("QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAEIAYQBuAGQALABQAHIAaQBuAHQATwBuAEIAbwB0AHQAbwBtAA==")), new EventHandler(this.OnPrintOnBottom));
      this.PrintOnBottomItem.AutoCheckOnClick = true;
      // The child-band item goes just before the hyperlink item, and the two toggles go just
      // before grow-to-bottom, which is hidden further down.
      int index1 = this.Items.IndexOf(this.miHyperlink);
      this.Items.Insert(index1, this.AddChildBandItem);
      int index2 = this.Items.IndexOf(this.miGrowToBottom);
      this.Items.Insert(index2, this.StartNewPageItem);
      this.Items.Insert(index2 + 1, this.PrintOnBottomItem);
      // The first selected object must be a BandBase, and all enabled and checked states below are
      // computed from it alone, even when several bands are selected.
      BandBase bandBase = this.selection[0] as BandBase;
      // A band takes one child, so the item is disabled once Child is set or when the band may not
      // be modified.
      this.AddChildBandItem.Enabled = !bandBase.HasRestriction(Restrictions.DontModify) && bandBase.Child == null;
      // Both toggles share one enabled condition: the band is modifiable and MLfr19hwx() returns
      // true.
      bool flag = !bandBase.HasRestriction(Restrictions.DontModify) && bandBase.MLfr19hwx();
      this.StartNewPageItem.Enabled = flag;
      this.PrintOnBottomItem.Enabled = flag;
      this.StartNewPageItem.Checked = bandBase.StartNewPage;
      this.PrintOnBottomItem.Checked = bandBase.PrintOnBottom;
      this.miGrowToBottom.Visible = false;
      this.miCut.Visible = false;
      this.miCopy.Visible = false;
      this.miPaste.BeginGroup = true;
      this.miBringToFront.Visible = false;
      this.miSendToBack.Visible = false;
    }

    private void OnAddChildBand(object sender, EventArgs e)
    {
      // The ChildBand is linked as Child before CreateUniqueName runs, and its height is taken
      // from its preferred size so it starts with a usable height.
      BandBase bandBase = this.selection[0] as BandBase;
      ChildBand childBand = new ChildBand();
      bandBase.Child = childBand;
      childBand.CreateUniqueName();
      childBand.Height = childBand.GetPreferredSize().Height;
      this.Change();
    }

    private void OnStartNewPage(object sender, EventArgs e)
    {
      // Checked is read as the new value set by AutoCheckOnClick; objects that are not bands, or
      // that carry DontModify, are skipped silently.
      foreach (Base @base in this.selection)
      {
        if (@base is BandBase && !@base.HasRestriction(Restrictions.DontModify))
          (@base as BandBase).StartNewPage = this.StartNewPageItem.Checked;
      }
      this.Change();
    }

    private void OnPrintOnBottom(object sender, EventArgs e)
    {
      // Same pattern as OnStartNewPage, applied to PrintOnBottom.
      foreach (Base @base in this.selection)
      {
        if (@base is BandBase && !@base.HasRestriction(Restrictions.DontModify))
          (@base as BandBase).PrintOnBottom = this.PrintOnBottomItem.Checked;
      }
      this.Change();
    }
  }
}

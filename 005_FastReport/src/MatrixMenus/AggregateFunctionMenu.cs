/*
 * Adds a submenu to a matrix cell's menu for choosing the cell's aggregate function, and writes
 * the choice back to the cell descriptor. The constructor builds six checkable items, each tagged
 * with its MatrixAggregateFunction value, and inserts their parent item into the base menu's item
 * list. It then ticks the item whose tag matches the descriptor's current Function.
 * FunctionItem_Click reads the tag from the clicked item, stores it on the descriptor and calls
 * Change. GetDescriptor must return a MatrixCellDescriptor, or the `as` cast yields null and the
 * property access throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;
using FastReport.DevComponents.DotNetBar;
using FastReport.Matrix;
using FastReport.Dialog;

namespace MatrixMenus
{
    internal class AggregateFunctionMenu : MatrixItemMenuBase
    {
        private ButtonItem functionMenuItem;
        private ButtonItem noneItem;
        private ButtonItem sumItem;
        private ButtonItem minItem;
        private ButtonItem maxItem;
        private ButtonItem avgItem;
        private ButtonItem countItem;

        public AggregateFunctionMenu(MatrixObject matrix, MatrixElement element, MatrixDescriptor descriptor)
          : base(matrix, element, descriptor)
        {
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes(StringDecoder.Decode(""));
            // The parent item gets no click handler because it only opens the submenu.
            this.functionMenuItem = this.CreateMenuItem(Res.GetImage(132), Res.Get(StringDecoder.Decode("QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAE0AYQB0AHIAaQB4AEMAZQBsAGwALABGAHUAbgBjAHQAaQBvAG4A")), (EventHandler)null);
            this.noneItem = this.CreateMenuItem((Image)null, Res.Get(StringDecoder.Decode("TQBpAHMAYwAsAE4AbwBuAGUA")), new EventHandler(this.FunctionItem_Click));
            // Each option is ticked by the button itself on click, so the handler only needs to
            // update the descriptor.
            this.noneItem.AutoCheckOnClick = true;
            // The tag is the only link between an item and its function: both the check loop below
            // and FunctionItem_Click cast it back to MatrixAggregateFunction.
            this.noneItem.Tag = (object)MatrixAggregateFunction.None;
            this.sumItem = this.CreateMenuItem((Image)null, res.Get(StringDecoder.Decode("UwB1AG0A")), new EventHandler(this.FunctionItem_Click));
            this.sumItem.AutoCheckOnClick = true;
            this.sumItem.Tag = (object)MatrixAggregateFunction.Sum;
            this.minItem = this.CreateMenuItem((Image)null, res.Get(StringDecoder.Decode("TQBpAG4A")), new EventHandler(this.FunctionItem_Click));
            this.minItem.AutoCheckOnClick = true;
            this.minItem.Tag = (object)MatrixAggregateFunction.Min;
            this.maxItem = this.CreateMenuItem((Image)null, res.Get(StringDecoder.Decode("")), new EventHandler(this.FunctionItem_Click));
            this.maxItem.AutoCheckOnClick = true;
            this.maxItem.Tag = (object)MatrixAggregateFunction.Max;
            this.avgItem = this.CreateMenuItem((Image)null, res.Get(StringDecoder.Decode("QQB2AGcA")), new EventHandler(this.FunctionItem_Click));
            this.avgItem.AutoCheckOnClick = true;
            this.avgItem.Tag = (object)MatrixAggregateFunction.Avg;
            this.countItem = this.CreateMenuItem((Image)null, res.Get(StringDecoder.Decode("")), new EventHandler(this.FunctionItem_Click));
            this.countItem.AutoCheckOnClick = true;
            this.countItem.Tag = (object)MatrixAggregateFunction.Count;
            this.functionMenuItem.SubItems.AddRange(new BaseItem[6]
            {
                (BaseItem) this.noneItem,
                (BaseItem) this.sumItem,
                (BaseItem) this.minItem,
                (BaseItem) this.maxItem,
                (BaseItem) this.avgItem,
                (BaseItem) this.countItem
            });
            // Inserting at the anchor's index places the function item just above the anchor,
            // which moves down by one.
            int index = this.GetItems().IndexOf((BaseItem)this.anchorItem);
            this.GetItems().Insert(index, (BaseItem)this.functionMenuItem);
            MatrixAggregateFunction function = (this.GetDescriptor() as MatrixCellDescriptor).Function;
            foreach (BaseItem subItem in (System.Collections.CollectionBase)this.functionMenuItem.SubItems)
            {
                // The loop stops at the first match, so at most one item is ticked. If no tag
                // matches, none is ticked.
                if ((MatrixAggregateFunction)subItem.Tag == function)
                {
                    (subItem as ButtonItem).Checked = true;
                    break;
                }
            }
        }

        private void FunctionItem_Click(object sender, EventArgs e)
        {
            // The sender is assumed to be one of the tagged sub items, since only they use this
            // handler.
            MatrixAggregateFunction matrixAggregateFunction = (MatrixAggregateFunction)(sender as ButtonItem).Tag;
            (this.GetDescriptor() as MatrixCellDescriptor).Function = matrixAggregateFunction;
            // Change runs only after Function has been set, so it sees the new value.
            this.Change();
        }
    }
}

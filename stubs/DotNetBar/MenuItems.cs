// Stand-in for the bundled toolbar library (FastReport.DevComponents.DotNetBar): what the designer's
// toolbars and context menus use beyond plain buttons: check marks, groups, hidden items, sub-items,
// pop-up menus and the context menu bar. A pop-up menu is a ContextMenuStrip made from the items.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    public abstract partial class BaseItem
    {
        private bool visible = true;

        public object Tag { get; set; }

        /// <summary>Whether a separator goes before the item.</summary>
        public bool BeginGroup { get; set; }

        public bool Visible
        {
            get => visible;
            set { visible = value; Host.Visible = value; }
        }

        /// <summary>Clicks the item as the user does: a check-on-click button flips first, then Click runs.</summary>
        public void RaiseClick()
        {
            if (this is ButtonItem button && button.AutoCheckOnClick)
                button.Checked = !button.Checked;
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public partial class ButtonItem
    {
        private bool isChecked;
        private SubItemsCollection subItems;

        public bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                if (Host is ToolStripButton b)
                    b.Checked = value;
            }
        }

        /// <summary>Whether a click flips Checked.</summary>
        public bool AutoCheckOnClick { get; set; }

        /// <summary>The items of the button's drop-down menu.</summary>
        public SubItemsCollection SubItems => subItems ?? (subItems = new SubItemsCollection(null));

        /// <summary>Shows the sub-items as a pop-up menu at a point of the screen.</summary>
        public ContextMenuStrip Popup(Point location)
        {
            ContextMenuStrip menu = ContextMenuBar.CreateMenu(SubItems);
            menu.Show(location);
            return menu;
        }
    }

    /// <summary>A bar of pop-up menus: each of its buttons' sub-items is a context menu.</summary>
    public class ContextMenuBar : Bar
    {
        public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

        /// <summary>A context menu of items: a separator before each group, a sub-menu for sub-items; hidden items left out.</summary>
        public static ContextMenuStrip CreateMenu(SubItemsCollection items)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            AddMenuItems(menu.Items, items);
            menu.Closed += (s, e) => menu.BeginInvoke(new MethodInvoker(menu.Dispose));
            return menu;
        }

        private static void AddMenuItems(ToolStripItemCollection to, SubItemsCollection items)
        {
            foreach (BaseItem item in items)
            {
                if (!item.Visible)
                    continue;
                if (item.BeginGroup && to.Count > 0)
                    to.Add(new ToolStripSeparator());
                ButtonItem button = item as ButtonItem;
                ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text, button?.Image) { Enabled = item.Enabled, Tag = item };
                menuItem.Checked = button != null && button.Checked;
                if (button != null && button.SubItems.Count > 0)
                    AddMenuItems(menuItem.DropDownItems, button.SubItems);
                else
                    menuItem.Click += (s, e) => item.RaiseClick();
                to.Add(menuItem);
            }
        }
    }
}

/*
 * Base designer context menu. The constructor stores the designer, takes a bar style from the
 * designer's UI style and adds one root button. Its sub-item collection, returned by GetSubItems,
 * is where derived menus put their entries. Derived menus build those entries with CreateButton
 * and call Change after an edit so the designer is marked modified with the "TreeChanged" tag.
 */
using System;
using System.Drawing;

namespace ContextMenus
{
    class DesignerContextMenu : FastReport.DevComponents.DotNetBar.ContextMenuBar
    {
        private FastReport.Design.Designer designer;

        private FastReport.DevComponents.DotNetBar.ButtonItem rootItem;
        public FastReport.Design.Designer Designer
        {
            get
            {
                return designer;
            }
        }

        public FastReport.DevComponents.DotNetBar.SubItemsCollection GetSubItems()
        {
            return rootItem.SubItems;
        }

        /// <summary>
        /// Virtual so a derived menu can report its edits another way; the sender passed to
        /// SetModified is null.
        /// </summary>
        protected virtual void Change()
        {
            designer.SetModified(null, string.Intern("TreeChanged"));
        }

        protected FastReport.DevComponents.DotNetBar.ButtonItem CreateButton(Image image, string text, EventHandler click)
        {
            FastReport.DevComponents.DotNetBar.ButtonItem button = new FastReport.DevComponents.DotNetBar.ButtonItem();
            button.Image = image;
            button.Text = text;
            if (click != null)
                button.Click += click;
            return button;
        }

        public DesignerContextMenu(FastReport.Design.Designer designer) : base()
        {
            this.designer = designer;
            base.Style = FastReport.Utils.UIStyleUtils.GetDotNetBarStyle(designer.UIStyle);
            rootItem = new FastReport.DevComponents.DotNetBar.ButtonItem();
            Items.Add(rootItem);
        }
    }
}

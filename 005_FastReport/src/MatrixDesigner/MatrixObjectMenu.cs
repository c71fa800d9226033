/*
 * Adds matrix-specific entries to the designer's context menu for the selected matrix object. Each
 * entry starts from the matrix's current settings. A click writes the entry's new state back to
 * the matrix, regenerates its template and reports the change. Some inherited entries are hidden,
 * and the new ones are placed around the inherited repeat-headers entry.
 */
namespace MatrixDesigner
{
    using FastReport.DevComponents.DotNetBar;
    using FastReport.Controls;
    using FastReport.Design;
    using FastReport.Matrix;
    using FastReport.Utils;
    using TableBaseMenus;
    using System;

    internal class MatrixObjectMenu : DesignerExtensionBase
    {
        private MatrixObject matrix;
        private ButtonItem miAutoSize;
        private ButtonItem miShowTitle;
        private ButtonItem miCellsSideBySide;
        private ButtonItem miStyle;

        public MatrixObjectMenu(Designer designer) : base(designer)
        {
            // The first selected object is expected to be a MatrixObject, because the code below
            // reads its properties directly.
            this.matrix = base.Designer.SelectedObjects[0] as MatrixObject;
            MyRes res = new MyRes(StringDecoder.io("QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAE0AYQB0AHIAaQB4AE8AYgBqAGUAYwB0AA=="));
            this.miAutoSize = base.CreateMenuItem(Res.Get(StringDecoder.io("QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAFQAYQBiAGwAZQBSAG8AdwAsAEEAdQB0AG8AUwBpAHoAZQA=")), new EventHandler(this.miAutoSize_Click));
            this.miAutoSize.BeginGroup = true;
            this.miAutoSize.AutoCheckOnClick = true;
            this.miShowTitle = base.CreateMenuItem(res.Get(StringDecoder.io("UwBoAG8AdwBUAGkAdABsAGUA")), new EventHandler(this.miShowTitle_Click));
            this.miShowTitle.AutoCheckOnClick = true;
            this.miCellsSideBySide = base.CreateMenuItem(res.Get(StringDecoder.io("")), new EventHandler(this.miCellsSideBySide_Click));
            this.miCellsSideBySide.AutoCheckOnClick = true;
            this.miStyle = base.CreateMenuItem(Res.GetImage(0x57), res.Get(StringDecoder.io("")), null);
            this.miStyle.BeginGroup = true;
            // The insert offsets rely on earlier inserts. With repeat-headers at index 5,
            // auto-size goes to 5 and show-title to 6. Repeat-headers moves to 7,
            // cells-side-by-side lands at 8 after it, and style lands at 9.
            int index = base.Items.IndexOf(base.miRepeatHeaders);
            base.Items.Insert(index, this.miAutoSize);
            base.Items.Insert(index + 1, this.miShowTitle);
            base.Items.Insert(index + 3, this.miCellsSideBySide);
            base.Items.Insert(index + 4, this.miStyle);
            base.miRepeatHeaders.BeginGroup = false;
            base.miCanBreak.Visible = false;
            base.miGrowToBottom.Visible = false;
            this.miAutoSize.Checked = this.matrix.AutoSize;
            this.miShowTitle.Checked = this.matrix.ShowTitle;
            this.miCellsSideBySide.Checked = this.matrix.CellsSideBySide;
            this.CreateStyleMenu();
        }

        /// <summary>
        /// Regenerates the matrix layout from the properties just changed, then calls Change so the
        /// designer reacts to the rebuilt matrix.
        /// </summary>
        private void RebuildTemplate()
        {
            this.matrix.BuildTemplate();
            this.Change();
        }

        /// <summary>
        /// Builds the style submenu. The first entry has an empty tag and is checked when Style is
        /// empty. Each further entry is tagged with a style-sheet name and checked when it equals
        /// the current Style.
        /// </summary>
        private void CreateStyleMenu()
        {
            ButtonItem bi = base.CreateMenuItem(Res.GetImage(0x4c), Res.Get(StringDecoder.io("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABiAGEAcgAsAFMAdAB5AGwAZQAsAE4AbwBTAHQAeQBsAGUA")), new EventHandler(this.miStyle_Click));
            bi.Tag = "";
            bi.Checked = this.matrix.Style == "";
            bi.AutoCheckOnClick = true;
            this.miStyle.SubItems.Add(bi);
            for (int i = 0; i < this.matrix.GetStyleSheet().Count; i++)
            {
                string styleName = this.matrix.GetStyleSheet()[i].Name;
                bi = base.CreateMenuItem(this.matrix.GetStyleSheet().GetImage(i), Res.Get(StringDecoder.io("") + styleName), new EventHandler(this.miStyle_Click));
                bi.Tag = styleName;
                bi.Checked = this.matrix.Style == styleName;
                bi.AutoCheckOnClick = true;
                this.miStyle.SubItems.Add(bi);
            }
        }

        /// <summary>
        /// Every style entry shares this handler and carries its style name in Tag, so the cast
        /// recovers the chosen name.
        /// </summary>
        private void miStyle_Click(object sender, EventArgs e)
        {
            this.matrix.Style = (string) (sender as ButtonItem).Tag;
            this.RebuildTemplate();
        }

        /// <summary>
        /// AutoCheckOnClick lets the item keep its own checked state, and the handlers below copy
        /// that state into the matrix.
        /// </summary>
        private void miAutoSize_Click(object sender, EventArgs e)
        {
            this.matrix.AutoSize = this.miAutoSize.Checked;
            this.RebuildTemplate();
        }

        private void miShowTitle_Click(object sender, EventArgs e)
        {
            this.matrix.ShowTitle = this.miShowTitle.Checked;
            this.RebuildTemplate();
        }

        private void miCellsSideBySide_Click(object sender, EventArgs e)
        {
            this.matrix.CellsSideBySide = this.miCellsSideBySide.Checked;
            this.RebuildTemplate();
        }
    }
}

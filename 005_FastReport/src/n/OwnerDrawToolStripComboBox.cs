/*
 * A toolbar combo box that draws its own items at a fixed 13-pixel height, painting each item's
 * text at its top-left corner over the standard background.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace n
{
	internal class OwnerDrawToolStripComboBox : ToolStripComboBox
	{
		private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
            // A negative index, such as -1 when there is no item to draw, is skipped so that Items
            // is never indexed out of range.
            if (e.Index >= 0)
            {
                e.DrawBackground();
                using (Brush br = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString((string)Items[e.Index], e.Font, br, e.Bounds.X, e.Bounds.Y);
                }
            }
		}

		public OwnerDrawToolStripComboBox()
			: base()
		{
            this.AutoSize = false;
            this.ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboBox.ItemHeight = 13;
            this.ComboBox.DrawItem += this.ComboBox_DrawItem;
		}
	}
}

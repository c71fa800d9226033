// Stand-in for the missing report designer's controls: a drop-down list of colors, each drawn with
// a swatch; the empty color comes first. Setting Color selects it (a color not listed is added);
// every change of the selection raises ColorSelected.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FastReport.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ColorComboBox : ComboBox
    {
        public event EventHandler ColorSelected;

        public ColorComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            Items.Add(Color.Empty);
            foreach (KnownColor k in Enum.GetValues(typeof(KnownColor)))
            {
                Color c = Color.FromKnownColor(k);
                if (!c.IsSystemColor)
                    Items.Add(c);
            }
        }

        /// <summary>The color chosen.</summary>
        public Color Color
        {
            get => SelectedItem is Color c ? c : Color.Empty;
            set
            {
                int index = Items.Cast<Color>().ToList().FindIndex(c => c.ToArgb() == value.ToArgb() && c.IsEmpty == value.IsEmpty);
                if (index < 0)
                    index = Items.Add(value);
                SelectedIndex = index;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ColorSelected?.Invoke(this, e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            Color c = (Color)Items[e.Index];
            Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 5);
            if (!c.IsEmpty)
                using (Brush b = new SolidBrush(c))
                    e.Graphics.FillRectangle(b, swatch);
            e.Graphics.DrawRectangle(Pens.Gray, swatch);
            string name = c.IsEmpty ? "" : c.IsNamedColor ? c.Name : $"{c.A}, {c.R}, {c.G}, {c.B}";
            TextRenderer.DrawText(e.Graphics, name, e.Font, new Point(swatch.Right + 4, e.Bounds.Y + 1), e.ForeColor);
        }
    }
}

// Stand-in for the missing report engine: the small picture of a style that style lists show
// (its fill with a letter in its text color).
using System.Drawing;

namespace FastReport
{
    public partial class StyleCollection
    {
        /// <summary>A 16x16 picture of the style at an index.</summary>
        public Image GetImage(int index)
        {
            Style style = this[index];
            Bitmap image = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(image))
            using (Brush fill = new SolidBrush(style.FillColor))
            using (Brush text = new SolidBrush(style.TextColor))
            using (Font font = new Font("Arial", 8, FontStyle.Bold))
            {
                g.FillRectangle(fill, 0, 0, 15, 15);
                g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
                g.DrawString("A", font, text, 2, 1);
            }
            return image;
        }
    }
}

// Stand-in for the missing report engine (Windows Forms side): draws prepared pages with GDI+, for
// the preview, the printer and the image export.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FastReport.Preview
{
    public partial class PreparedPage
    {
        /// <summary>Draws the page's objects; one unit of the graphics is one pixel of the page times <paramref name="scale"/>.</summary>
        public void Draw(Graphics g, float scale)
        {
            GraphicsState state = g.Save();
            g.ScaleTransform(scale, scale);
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            foreach (ReportComponentBase obj in Objects)
            {
                obj.Draw(g);
                obj.DrawBorder(g);
            }
            g.Restore(state);
        }
    }
}

namespace FastReport
{
    public abstract partial class ReportComponentBase
    {
        /// <summary>Draws the object at its place, in page pixels.</summary>
        public virtual void Draw(Graphics g)
        {
            if (FillColor.A > 0)
                using (Brush b = new SolidBrush(FillColor))
                    g.FillRectangle(b, Left, Top, Width, Height);
        }
    }

    public partial class TextObject
    {
        /// <summary>The text's font, made from its name, size and style.</summary>
        public Font GetFont() =>
            new Font(FontName, FontSize, (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0));

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            if (string.IsNullOrEmpty(Text))
                return;
            using (Font font = GetFont())
            using (Brush brush = new SolidBrush(TextColor))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = HorzAlign == HorzAlign.Center ? StringAlignment.Center : HorzAlign == HorzAlign.Right ? StringAlignment.Far : StringAlignment.Near;
                format.LineAlignment = VertAlign == VertAlign.Center ? StringAlignment.Center : VertAlign == VertAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
                if (!WordWrap)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                // the font size is in points: page pixels are 1/96 inch
                g.DrawString(Text, font, brush, new RectangleF(Left + 2, Top + 2, Width - 4, Height - 4), format);
            }
        }
    }
}

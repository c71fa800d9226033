/*
 * Paints a dotted snap grid by building a one-pixel-high strip with a gray dot every SnapSize
 * pixels and stamping it every SnapSize rows down the target rectangle. The strip is cached in
 * lineBitmap and rebuilt only when the rectangle width changes. Changing SnapSize replaces the
 * strip with a 1x1 bitmap, so the next draw rebuilds it at the new spacing.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace GridRendering
{
    internal class GridPainter
    {
        
        
        private int snapSize;
        
        private Bitmap lineBitmap;
        
        
        public int SnapSize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.snapSize;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.snapSize = value;
                ResetLineBitmap();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetLineBitmap()
        {
            this.lineBitmap = new Bitmap(1, 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DrawGrid(System.Drawing.Graphics graphics, Rectangle rect)
        {
            // Empty rectangles and spacings of 2 or less draw nothing, which also keeps both loops
            // from stepping by zero or backwards.
            if ((((rect.Width > 0) 
                        && (rect.Height > 0)) && (this.SnapSize > 2)))
            {
                int pos = 0;
                if ((this.lineBitmap.Width != rect.Width))
                {
                    this.lineBitmap = new Bitmap(rect.Width, 1);
                    pos = 0;
                    // For a width of 20 and a SnapSize of 8, dots land at x = 0, 8 and 16.
                    for (; (pos < rect.Width); pos = (pos + this.SnapSize))
                    {
                        this.lineBitmap.SetPixel(pos, 0, Color.Gray);
                    }
                }
                pos = rect.Top;
                // Each row of dots is stamped from rect.Top downward, so with Top 10, Bottom 30
                // and spacing 8 the rows land at y = 10, 18 and 26.
                for (; (pos < rect.Bottom); pos = (pos + this.SnapSize))
                {
                    graphics.DrawImage(this.lineBitmap, rect.Left, pos);
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GridPainter()
        {
            // Setting the property rather than the field makes the setter create lineBitmap before
            // the first DrawGrid reads its width.
            this.SnapSize = 8;
        }
    }
}

using SkiaSharp;
using System.Drawing.Drawing2D;

namespace System.Drawing
{
    /// <summary>
    /// Drawing surface over an SKCanvas it does not own (a PDF page, a bitmap).
    /// </summary>
    public sealed class Graphics : IDisposable
    {
        private readonly SKCanvas canvas;

        /// <summary>
        /// Scale of the 96 dpi font base; Font.GetHeight(Graphics) measures at FontScale * 96 dpi.
        /// </summary>
        public float FontScale { get; set; } = 1f;

        public Graphics(SKCanvas canvas)
        {
            this.canvas = canvas;
        }

        public void FillRectangle(Brush brush, RectangleF rect)
        {
            using var path = new SKPath();
            path.AddRect(new SKRect(rect.Left, rect.Top, rect.Right, rect.Bottom));
            Fill(brush, path);
        }

        public void FillPath(Brush brush, GraphicsPath path)
        {
            Fill(brush, path.InternalPath);
        }

        private void Fill(Brush brush, SKPath path)
        {
            using var shader = brush.CreateShader();
            using var paint = new SKPaint { Shader = shader, IsAntialias = true, Style = SKPaintStyle.Fill };
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// The canvas belongs to whoever made it (a PDF page ends after this Graphics), so nothing
        /// is released here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

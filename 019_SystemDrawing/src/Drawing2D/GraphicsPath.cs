using SkiaSharp;

namespace System.Drawing.Drawing2D
{
    /// <summary>
    /// Figures kept in an SKPath.
    /// </summary>
    public sealed class GraphicsPath : ICloneable
    {
        public SKPath InternalPath { get; private set; } = new SKPath();

        public void AddEllipse(RectangleF rect)
        {
            InternalPath.AddOval(new SKRect(rect.Left, rect.Top, rect.Right, rect.Bottom));
        }

        /// <summary>
        /// The tight box around the figures; an empty path gives an empty rectangle.
        /// </summary>
        public RectangleF GetBounds()
        {
            var bounds = InternalPath.Bounds;
            return new RectangleF(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
        }

        public object Clone()
        {
            return new GraphicsPath { InternalPath = new SKPath(InternalPath) };
        }
    }
}

/*
 * Shapes for joining line segments, with Miter at zero.
 */
namespace System.Drawing.Drawing2D
{
    public enum LineJoin
    {
        Miter,
        Bevel,
        Round,
        MiterClipped
    }
}

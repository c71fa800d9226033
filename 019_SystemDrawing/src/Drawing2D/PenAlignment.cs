/*
 * Pen placement options relative to a line, with Center at zero.
 */
namespace System.Drawing.Drawing2D
{
    public enum PenAlignment
    {
        Center,
        Inset,
        Outset,
        Left,
        Right,
    }
}

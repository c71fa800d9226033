/*
 * Line dash patterns, from Solid at zero up to Custom.
 */
namespace System.Drawing.Drawing2D
{
    public enum DashStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
        Custom
    }
}

/*
 * Smoothing settings with explicit values from Invalid at -1 to AntiAlias at 4.
 */
namespace System.Drawing.Drawing2D
{
    public enum SmoothingMode
    {
        Invalid = -1,
        Default = 0,
        HighSpeed = 1,
        HighQuality = 2,
        None = 3,
        AntiAlias = 4,
    }
}

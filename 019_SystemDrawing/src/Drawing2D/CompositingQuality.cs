/*
 * Compositing quality levels with explicit values, from Invalid at -1 to AssumeLinear at 4.
 */
namespace System.Drawing.Drawing2D
{
    public enum CompositingQuality
    {
        AssumeLinear = 4,
        Default = 0,
        GammaCorrected = 3,
        HighQuality = 2,
        HighSpeed = 1,
        Invalid = -1
    }
}

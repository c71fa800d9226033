/*
 * Quality levels from Invalid at -1 through Default and Low up to High.
 */
namespace System.Drawing.Drawing2D
{
    public enum QualityMode
    {
        Invalid = -1,
        Default = 0,
        Low = 1,
        High = 2
    }
}

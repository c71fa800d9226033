/*
 * Text alignment positions: Near at zero, then Center, then Far.
 */
namespace System.Drawing
{
    public enum StringAlignment
    {
        Near,
        Center,
        Far
    }
}

/*
 * Fill rules for paths: Alternate is zero and Winding is one.
 */
namespace System.Drawing.Drawing2D
{
    public enum FillMode
    {
        Alternate,
        Winding,
    }
}

/*
 * Lists the ways two areas can be combined, with Replace at zero.
 */
namespace System.Drawing.Drawing2D
{
    public enum CombineMode
    {
        Replace,
        Intersect,
        Union,
        Xor,
        Exclude,
        Complement
    }
}

/*
 * Tells Matrix.Concat whether a new step acts before (Prepend) or after (Append) the existing
 * transform.
 */
namespace System.Drawing.Drawing2D
{
    public enum MatrixOrder
    {
        Prepend,
        Append
    }
}

/*
 * Two compositing modes, numbered so SourceOver is the zero default.
 */
namespace System.Drawing.Drawing2D
{
    public enum CompositingMode
    {
        SourceCopy = 1,
        SourceOver = 0
    }
}

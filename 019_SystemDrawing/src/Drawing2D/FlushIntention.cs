/*
 * Two flush choices, Flush at zero and Sync at one.
 */
namespace System.Drawing.Drawing2D
{
    public enum FlushIntention
    {
        Flush,
        Sync
    }
}

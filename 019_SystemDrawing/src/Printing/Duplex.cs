/*
 * Duplex printing modes; Default sits at -1, apart from 1 to 3.
 */
namespace System.Drawing.Printing
{
    public enum Duplex
    {
        Default = -1,
        Simplex = 1,
        Vertical = 2,
        Horizontal = 3
    }
}

/*
 * Metafile record kinds with explicit values of three, five and four.
 */
namespace System.Drawing.Imaging
{
    public enum EmfType
    {
        EmfOnly = 3,
        EmfPlusDual = 5,
        EmfPlusOnly = 4
    }
}

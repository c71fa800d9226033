/*
 * Color matrix flags: Default is zero, SkipGrays one, AltGrays two.
 */
namespace System.Drawing.Imaging
{
    public enum ColorMatrixFlag
    {
        Default = 0,
        SkipGrays = 1,
        AltGrays =2
    }
}

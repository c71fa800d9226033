/*
 * Preset gradient directions that GradientModeToAngle turns into angles.
 */
namespace System.Drawing.Drawing2D
{
    public enum LinearGradientMode
    {
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal
    }
}

namespace System.Drawing.Drawing2D
{
    /// <summary>
    /// Colours at positions (0..1) along a gradient, for InterpolationColors.
    /// </summary>
    public sealed class ColorBlend : ICloneable
    {
        public Color[] Colors { get; set; }

        public float[] Positions { get; set; }

        public object Clone()
        {
            return new ColorBlend { Colors = (Color[])Colors.Clone(), Positions = (float[])Positions.Clone() };
        }
    }
}

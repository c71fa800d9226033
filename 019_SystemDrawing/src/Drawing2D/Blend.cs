namespace System.Drawing.Drawing2D
{
    /// <summary>
    /// Blend factors (0 = first colour, 1 = second colour) at positions along a gradient.
    /// </summary>
    public sealed class Blend : ICloneable
    {
        public float[] Factors { get; set; }

        public float[] Positions { get; set; }

        public Blend(int count)
        {
            Factors = new float[count];
            Positions = new float[count];
        }

        public object Clone()
        {
            return new Blend(0) { Factors = (float[])Factors.Clone(), Positions = (float[])Positions.Clone() };
        }

        /// <summary>
        /// Mixes every channel, alpha included, from color1 (factor 0) to color2 (factor 1). The
        /// factor is held to 0..1, so a path gradient inside its focus keeps color1.
        /// </summary>
        public static Color GetColorBlend(Color color1, Color color2, float factor)
        {
            factor = Math.Clamp(factor, 0f, 1f);
            return Color.FromArgb(
                Mix(color1.A, color2.A, factor),
                Mix(color1.R, color2.R, factor),
                Mix(color1.G, color2.G, factor),
                Mix(color1.B, color2.B, factor));
        }

        private static int Mix(byte from, byte to, float factor)
        {
            return (int)Math.Round(from + (to - from) * factor);
        }
    }
}

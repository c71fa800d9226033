using SkiaSharp;

namespace System.Drawing
{
    /// <summary>
    /// Base of the brushes; each one builds the Skia shader that Graphics fills with.
    /// </summary>
    public abstract class Brush : ICloneable
    {
        public abstract object Clone();

        protected abstract SKShader GetShader();

        /// <summary>
        /// Gives Graphics the protected shader; the caller disposes it.
        /// </summary>
        internal SKShader CreateShader()
        {
            return GetShader();
        }
    }
}

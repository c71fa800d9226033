/*
 * Imitates a path gradient in Skia by recording many copies of the path, each scaled toward a
 * center point and stroked in the color for that scale, then wrapping the picture in a shader. The
 * picture is re-recorded on every GetShader call, and the number of rings grows with the path's
 * size. Colors come from InterpolationColors when set, otherwise from a blend of CenterColor and
 * the first surround color. The InterpolationColors and Blend setters clear each other, and
 * Transform, edited by the *Transform methods, becomes the shader's local matrix.
 */
using FastReport.SkiaRenderer;
using System;
using System.Drawing;
using System.Linq;
using System.Numerics;
using SkiaSharp;

namespace System.Drawing.Drawing2D
{
    public sealed class PathGradientBrush : Brush
    {
        private readonly GraphicsPath path;
        private Matrix transform = new Matrix();
        private ColorBlend interpolationColors;
        private Blend blend;

        #region Public Properties

        public Matrix Transform
        {
            get { return transform; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Transform");

                transform = value;
            }
        }

        public PointF CenterPoint { get; set; }

        /// <summary>
        /// GetShader uses only the larger of X and Y, capped at 0.999, to shift the scale at which
        /// the color ramp starts.
        /// </summary>
        public PointF FocusScales { get; set; }

        public Color CenterColor { get; set; }

        public Color[] SurroundColors { get; set; }

        public ColorBlend InterpolationColors
        {
            get { return interpolationColors; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Colors.Length < 2)
                    throw new ArgumentException("Colors must have at least two values");
                if (value.Colors.Length != value.Positions.Length)
                    throw new ArgumentException("Colors and Positions must have the same number of elements");
                if (value.Positions[0] != 0)
                    throw new ArgumentException("First position must be 0");
                if (value.Positions[value.Positions.Length - 1] != 1)
                    throw new ArgumentException("Last position must be 1");

                interpolationColors = value;
                blend = null;
            }
        }

        public Blend Blend
        {
            get { return blend; }
            set
            {
                if (value == null || value.Factors == null) throw new NullReferenceException();
                if (value.Positions == null) throw new ArgumentException("value.Positions");

                int numFactors = value.Factors.Length;

                if (numFactors == 0 || value.Positions.Length == 0)
                    throw new ArgumentException("Blend must have at least one element");
                if (numFactors >= 2 && numFactors != value.Positions.Length)
                    throw new ArgumentException("Factors and Positions must have the same number of elements");
                if (numFactors >= 2 && value.Positions[0] != 0)
                    throw new ArgumentException("First position must be 0");
                if (numFactors >= 2 && value.Positions[numFactors - 1] != 1)
                    throw new ArgumentException("Last position must be 1");

                blend = value;
                interpolationColors = null;
            }
        }

        public RectangleF Rectangle
        {
            get { return path.GetBounds(); }
        }

        public WrapMode WrapMode { get; set; }

        #endregion

        public PathGradientBrush(GraphicsPath path)
        {
            this.path = path.Clone() as GraphicsPath;
            // Starts with one default color so that GetColorAtPoint's SurroundColors[0] has an
            // entry.
            SurroundColors = new Color[1];
        }

        /// <summary>
        /// The constructor clones the path again, and the surround colors and transform are copied
        /// so the clone can be edited on its own.
        /// </summary>
        public override object Clone()
        {
            var clone = new PathGradientBrush(path);

            clone.CenterColor = CenterColor;
            clone.SurroundColors = SurroundColors?.ToArray();
            clone.Transform = Transform.Clone();

            return clone;
        }

        /// <summary>
        /// With interpolation colors, finds the first segment containing point and blends its two
        /// colors by the fraction across it; positions {0, 0.5, 1} and point 0.75 give segment 1 at
        /// fraction 0.5. A point in no segment, such as a negative one, keeps CenterColor.
        /// </summary>
        private SKColor GetColorAtPoint(float point)
        {
            Color color = CenterColor;
            if (InterpolationColors != null)
            {
                for (int i = 0; i < InterpolationColors.Positions.Length - 1; i++)
                {
                    if (point >= InterpolationColors.Positions[i] && point <= InterpolationColors.Positions[i + 1])
                    {
                        color = Blend.GetColorBlend(InterpolationColors.Colors[i + 1], InterpolationColors.Colors[i], (point - InterpolationColors.Positions[i]) / (InterpolationColors.Positions[i + 1] - InterpolationColors.Positions[i]));
                        break;
                    }
                }
            }
            else
            {
                // The point itself is the mix factor between CenterColor and the first surround
                // color.
                color = Blend.GetColorBlend(CenterColor, SurroundColors[0], point);
            }
            return color.ColorToSKColor();
        }

        protected override SKShader GetShader()
        {
            var bounds = path.GetBounds();
            // A CenterPoint that reports IsEmpty falls back to the middle of the path bounds.
            var centerPoint = CenterPoint.IsEmpty
                ? new PointF(bounds.Left + (bounds.Width / 2), bounds.Top + (bounds.Height / 2))
                : CenterPoint;
            var focus = Math.Max(FocusScales.X, FocusScales.Y);
            // Keeps 1 - focus above zero for the division in the loop.
            if (focus >= 1)
            {
                focus = 0.999f;
            }

            // Src blending makes each ring replace the pixels beneath it instead of mixing with
            // them.
            var paint = new SKPaint()
            {
                IsAntialias = true,
                IsStroke = true,
                BlendMode = SKBlendMode.Src
            };

            using (var recorder = new SKPictureRecorder())
            {
                // The recording area runs from the origin to the bounds' far corner, so the path
                // is captured in its own coordinates.
                using (var canvas = recorder.BeginRecording(new SKRect(0, 0, bounds.Right, bounds.Bottom)))
                {
                    // Two rings per unit of the longer bound side: 50 by 100 bounds give 200
                    // rings, and bounds under half a unit on both sides give none.
                    var steps = (int)(Math.Max(bounds.Width, bounds.Height) * 2);
                    for (int i = 0; i < steps; i++)
                    {
                        // Scale runs from 1/steps up to 1, the last ring being the path itself.
                        // The translation keeps centerPoint fixed: with center (40, 40) at scale
                        // 0.5 the offset is 20, so (40, 40) maps back to itself.
                        float scale = (i + 1) / (float)steps;
                        canvas.SetMatrix(SKMatrix.CreateScaleTranslation(scale, scale, centerPoint.X - centerPoint.X * scale, centerPoint.Y - centerPoint.Y * scale));
                        // Shifts the ramp so it starts where scale equals focus: with focus 0.5,
                        // scale 0.75 gives 0.5, scale 0.5 gives 0, and smaller scales give
                        // negative values.
                        paint.Color = GetColorAtPoint(((float)(scale) - focus) / (1 - focus));
                        canvas.DrawPath(path.InternalPath, paint);
                    }
                }
                using (var picture = recorder.EndRecording())
                {
                    return SKShader.CreatePicture(picture).WithLocalMatrix(transform.InternalMatrix);
                }
            }
        }

        public void MultiplyTransform(Matrix matrix)
        {
            this.transform.Multiply(matrix);
        }

        public void MultiplyTransform(Matrix matrix, MatrixOrder order)
        {
            this.transform.Multiply(matrix, order);
        }

        public void ResetTransform()
        {
            this.transform.Reset();
        }

        public void RotateTransform(float angle)
        {
            this.transform.Rotate(angle);
        }

        public void RotateTransform(float angle, MatrixOrder order)
        {
            this.transform.Rotate(angle, order);
        }

        public void ScaleTransform(float sx, float sy)
        {
            this.transform.Scale(sx, sy);
        }

        public void ScaleTransform(float sx, float sy, MatrixOrder order)
        {
            this.transform.Scale(sx, sy, order);
        }

        public void TranslateTransform(float dx, float dy)
        {
            this.transform.Translate(dx, dy);
        }

        public void TranslateTransform(float dx, float dy, MatrixOrder order)
        {
            this.transform.Translate(dx, dy, order);
        }
    }
}

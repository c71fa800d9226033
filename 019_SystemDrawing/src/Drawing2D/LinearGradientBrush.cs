/*
 * Builds a Skia linear-gradient shader from settings kept in the shape of the classic drawing API.
 * A brush is set up either from a rectangle with an angle or mode, or from two points, and
 * GetShader tells the two apart by whether Rectangle is empty. Colors come from either
 * InterpolationColors or Blend, whose setters clear each other, and GetLinearColor turns whichever
 * is set into Skia color stops. SetSigmaBellShape fills Blend with a bell-shaped falloff, and the
 * Transform matrix, edited in place by the *Transform methods, is laid over the result as a local
 * matrix.
 */
using FastReport.SkiaRenderer;
using FastReport.Utils;
using System.Linq;
using SkiaSharp;

namespace System.Drawing.Drawing2D
{
    public sealed class LinearGradientBrush : Brush
    {
        /// <summary>
        /// Starts as identity; every Transform-editing method below mutates this one object in
        /// place.
        /// </summary>
        private Matrix transform = new Matrix();
        private ColorBlend interpolationColors;
        private Blend blend;

        #region Public Properties

        /// <summary>
        /// The setter keeps the caller's Matrix by reference, so later changes the caller makes to
        /// that object also change this brush.
        /// </summary>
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

        public RectangleF Rectangle { get; private set; }

        public Color[] LinearColors { get; set; }

        public ColorBlend InterpolationColors
        {
            get { return interpolationColors; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // Requires at least two stops, equal Colors and Positions lengths, and positions
                // that start at exactly 0 and end at exactly 1; for example Positions {0, 0.3, 1}
                // with three colors passes.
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
                // The length and endpoint checks apply only from two factors upward, so a blend
                // with a single factor is accepted whatever its positions hold.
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

        public WrapMode WrapMode { get; set; }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Start and end of the gradient line for the two-point constructors; GetShader reads them
        /// only when Rectangle is empty.
        /// </summary>
        internal PointF Point1 { get; private set; }
        internal PointF Point2 { get; private set; }
        internal float Angle { get; private set; }
        internal float Focus { get; private set; }
        internal float Scale { get; private set; }

        #endregion

        #region Public Members

        public LinearGradientBrush(RectangleF rect, Color color1, Color color2, LinearGradientMode linearGradientMode)
        {
            // Rectangle must be set before the angle is computed, because the diagonal modes
            // derive the angle from its width and height.
            this.Rectangle = rect;
            this.InitColors(color1, color2);
            this.Angle = GradientModeToAngle(linearGradientMode);
        }

        public LinearGradientBrush(PointF point1, PointF point2, Color color1, Color color2)
        {
            this.Point1 = point1;
            this.Point2 = point2;
            this.InitColors(color1, color2);
        }

        public LinearGradientBrush(Point point1, Point point2, Color color1, Color color2) : this(new PointF(point1.X, point1.Y), new PointF(point2.X, point2.Y), color1, color2)
        { }

        public LinearGradientBrush(Rectangle rect, Color color1, Color color2, LinearGradientMode linearGradientMode) : this(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), color1, color2, linearGradientMode)
        { }

        /// <summary>
        /// Runs the ForwardDiagonal setup and then overwrites the computed angle, so an angle of 30
        /// stays 30 whatever the rectangle's shape.
        /// </summary>
        public LinearGradientBrush(RectangleF rect, Color color1, Color color2, float angle) : this(rect, color1, color2, LinearGradientMode.ForwardDiagonal)
        {
            this.Angle = angle;
        }

        public LinearGradientBrush(Rectangle rect, Color color1, Color color2, float angle) : this(rect, color1, color2, LinearGradientMode.ForwardDiagonal)
        {
            this.Angle = angle;
        }

        internal LinearGradientBrush() { }

        /// <summary>
        /// A single-factor Blend passes the setter, and GetLinearColor replaces any blend with
        /// fewer than two positions by a plain two-stop ramp from 0 to 1.
        /// </summary>
        private void InitColors(Color color1, Color color2)
        {
            LinearColors = new[] { color1 , color2};
            this.Blend = new Blend(1);
        }

        /// <summary>
        /// LinearColors is copied with ToArray and Transform through Matrix.Clone, so editing
        /// either on the clone leaves this brush unchanged.
        /// </summary>
        public override object Clone()
        {
            var clone = new LinearGradientBrush();

            clone.Point1 = this.Point1;
            clone.Point2 = this.Point2;
            clone.Rectangle = this.Rectangle;
            clone.LinearColors = LinearColors.ToArray();
            // At most one of these two is non-null, so assigning both through their setters, which
            // clear each other, keeps the one that was set.
            if (this.InterpolationColors != null)
            {
                clone.InterpolationColors = this.InterpolationColors.Clone() as ColorBlend;
            }
            if (this.Blend != null)
            { 
                clone.Blend = this.Blend.Clone() as Blend;
            }
            
            clone.Angle = this.Angle;
            clone.WrapMode = this.WrapMode;
            clone.Focus = this.Focus;
            clone.Scale = this.Scale;

            clone.Transform = this.Transform.Clone();

            return clone;
        }

        /// <summary>
        /// Both arguments must lie in [0, 1]; focus is the position of the bell's peak and scale is
        /// the factor reached at that peak.
        /// </summary>
        public void SetSigmaBellShape(float focus, float scale)
        {
            if (focus < 0 || focus > 1)
                throw new ArgumentException("focus");
            if (scale < 0 || scale > 1)
                throw new ArgumentException("scale");

            this.Focus = focus;
            this.Scale = scale;
            this.Blend = this.GetSigmaBellBlend(focus, scale);
        }

        public void SetSigmaBellShape(float focus)
        {
            this.SetSigmaBellShape(focus, 1.0f);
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

        #endregion

        #region Non-API methods
        /// <summary>
        /// Converts a mode to degrees. Diagonals follow the rectangle's aspect: for a square,
        /// atan2(w,h)=45, so Forward gives 45 and Backward 135.
        /// </summary>
        private float GradientModeToAngle(LinearGradientMode linearGradientMode)
        {
            float angle = 0.0f;
            // Horizontal keeps 0 and Vertical uses 90; for a 200 by 100 rectangle, atan2(200, 100)
            // makes ForwardDiagonal about 63.4 degrees and BackwardDiagonal about 116.6.
            switch (linearGradientMode)
            {
                case LinearGradientMode.Horizontal:
                    break;
                case LinearGradientMode.Vertical:
                    angle = 90;
                    break;
                case LinearGradientMode.ForwardDiagonal:
                    angle = (float)(Math.Atan2(Rectangle.Width, Rectangle.Height) * 180 / Math.PI);
                    break;
                case LinearGradientMode.BackwardDiagonal:
                    angle = 180 - (float)(Math.Atan2(Rectangle.Width, Rectangle.Height) * 180 / Math.PI);
                    break;
            }

            return angle;
        }

        /// <summary>
        /// Standardizes x to t = (x - mean) / (std * sqrt 2) and evaluates a six-term odd power
        /// series in t, scaled by 2/sqrt(pi); callers turn the result into a normal-curve value
        /// with 0.5 * (1 ± erf).
        /// </summary>
        private float gdip_erf(float x, float std, float mean)
        {
            float coef = (float)(2.0 / Math.Sqrt(Math.PI));
            float erf;

            float t = x - mean;
            t /= std;

            t /= (float)Math.Sqrt(2);

            erf = (float)(t - Math.Pow(t, 3) / 3 + Math.Pow(t, 5) / 10 - Math.Pow(t, 7) / 42 + Math.Pow(t, 9) / 216 - Math.Pow(t, 11) / 1420);

            return coef * erf;
        }

        /// <summary>
        /// Builds a bell-shaped Blend whose factors follow a normal curve, rising from 0 at
        /// position 0 to scale at focus and falling back to 0 at position 1. The middle case uses
        /// 511 points: 255 on each side plus the shared peak at index 255. When focus is 0 or 1
        /// only one side exists, so 256 points are used.
        /// </summary>
        private Blend GetSigmaBellBlend(float focus, float scale)
        {
            float factor = 0;
            int numberOfPositions = 511;
            int i = 0;

            if (focus == 0.0f || focus == 1.0f)
            {
                numberOfPositions = 256;
            }

            Blend blend = new Blend(numberOfPositions);
            float focus2 = 2.0f;

            // With focus 0 the peak sits at position 0, and factors fall from scale to 0 along a
            // curve with mean 0.5 and deviation 0.5.
            if (focus == 0.0f)
            {
                float stdev = 1 / focus2;
                float mean = 0.5f;
                float distance = 1.0f / 255.0f;

                // Rescales the upper tail so that it equals scale at position 0 and 0 at position
                // 1.
                float gaussMax = 0.5f * (1 - gdip_erf(1, stdev, mean));
                float gaussMin = 0.5f * (1 - gdip_erf(focus, stdev, mean)) - gaussMax;

                blend.Positions[0] = focus;
                blend.Factors[0] = scale;

                for (i = 1, factor += distance; i < 255; ++i, factor += distance)
                {
                    blend.Positions[i] = factor;
                    blend.Factors[i] = scale / gaussMin * ((0.5f * (1 - gdip_erf(factor, stdev, mean))) - gaussMax);
                }

                blend.Positions[numberOfPositions - 1] = 1.0f;
                blend.Factors[numberOfPositions - 1] = 0.0f;
            }
            else if (focus == 1.0f)
            {
                float stdev = 1 / focus2;
                float mean = 0.5f;
                float distance = 1.0f / 255.0f;

                float gaussMax = 0.5f * (1 + gdip_erf(0, stdev, mean));
                float gaussMin = 0.5f * (1 + gdip_erf(focus, stdev, mean)) - gaussMax;

                blend.Positions[0] = 0f;
                blend.Factors[0] = 0f;

                for (i = 1, factor += distance; i < 255; ++i, factor += distance)
                {
                    blend.Positions[i] = factor;
                    blend.Factors[i] = scale / gaussMin * (0.5f * (1 + gdip_erf(factor, stdev, mean)) - gaussMax);
                }

                blend.Positions[numberOfPositions - 1] = focus;
                blend.Factors[numberOfPositions - 1] = scale;
            }
            else
            {
                // Deal with first half of points
                float stdev = focus / (2 * focus2);
                // Rising half: the mean is focus / 2 and the deviation is focus / 4, so focus 0.5
                // gives 0.25 and 0.125, sampled in steps of focus / 255.
                float mean = focus / 2;
                float distance = focus / 255.0f;

                blend.Positions[0] = 0f;
                blend.Factors[0] = 0f;

                // Subtracting the cumulative value at 0 and dividing by its rise up to focus pins
                // the factors to 0 at 0 and to scale at focus.
                float gaussMax = 0.5f * (1 + gdip_erf(0, stdev, mean));
                float gaussMin = 0.5f * (1 + gdip_erf(focus, stdev, mean)) - gaussMax;

                for (i = 1, factor += distance; i < 255; ++i, factor += distance)
                {
                    blend.Positions[i] = factor;
                    blend.Factors[i] = scale / gaussMin * (0.5f * (1 + gdip_erf(factor, stdev, mean)) - gaussMax);
                }

                blend.Positions[i] = focus;
                blend.Factors[i] = scale;

                // Deal with second half
                stdev = (1 - focus) / (2 * focus2);
                // The falling half mirrors the rising one over [focus, 1], with its mean halfway
                // between focus and 1 and its deviation at (1 - focus) / 4.
                mean = (1 + focus) / 2;
                distance = (1 - focus) / 255.0f;
                factor = focus + distance;

                gaussMax = 0.5f * (1 - gdip_erf(1, stdev, mean));
                gaussMin = 0.5f * (1 - gdip_erf(focus, stdev, mean)) - gaussMax;

                // Starts at index 256, just past the peak, and stops before 510, the last index,
                // which is set below to position 1.
                for (++i; i < 510; ++i, factor += distance)
                {
                    blend.Positions[i] = factor;
                    blend.Factors[i] = scale / gaussMin * (0.5f * (1 - gdip_erf(factor, stdev, mean)) - gaussMax);
                }

                blend.Positions[numberOfPositions - 1] = 1.0f;
                blend.Factors[numberOfPositions - 1] = 0.0f;
            }

            return blend;
        }
        #endregion

        /// <summary>
        /// For a rectangle brush the gradient runs horizontally along the top edge from Left to
        /// Right, and the base matrix turns and stretches it to Angle. For a point brush it runs
        /// from Point1 to Point2 with no base matrix. Colors beyond the ends are clamped, and
        /// Transform is added as a further local matrix.
        /// </summary>
        protected override SKShader GetShader()
        {
            var start = SKPoint.Empty;
            var end = SKPoint.Empty;

            Matrix baseMatrix;
            if (!this.Rectangle.IsEmpty)
            {
                start.X = Rectangle.Left;
                start.Y = Rectangle.Top;
                end.X = Rectangle.Right;
                end.Y = start.Y;

                baseMatrix = gdip_linear_gradient_setup_initial_matrix();
            }
            else
            {
                start.X = Point1.X;
                start.Y = Point1.Y;
                end.X = Point2.X;
                end.Y = Point2.Y;

                baseMatrix = new Matrix();
            }

            GetLinearColor(InterpolationColors, Blend, LinearColors, out var colors, out var colorPos);

            return SKShader
                .CreateLinearGradient(start, end, colors, colorPos, SKShaderTileMode.Clamp,
                    baseMatrix.InternalMatrix).WithLocalMatrix(transform.InternalMatrix);
        }

        /// <summary>
        /// Rotates the horizontal gradient by Angle about the rectangle's center and stretches it
        /// to cover the rectangle along the new direction. Because each Matrix call prepends, a
        /// mapped point is first moved so the center sits at the origin, then scaled and rotated,
        /// and finally moved back.
        /// </summary>
        private Matrix gdip_linear_gradient_setup_initial_matrix()
        {
        	var rect  = Rectangle;

	var angle = (float)(Angle * 0.01745329251994329444); // pi / 180

	var sin = (float)Math.Sin(angle);
	var cos = (float)Math.Cos(angle);
	var cosAbs = Math.Abs(cos);
	var sinAbs = Math.Abs(sin);

	var x = rect.X + rect.Width / 2;
	var y = rect.Y + rect.Height / 2;

	// This is the rectangle's extent projected onto the gradient direction, divided by the width.
	// For a 100 by 100 square at 45 degrees it is (70.7 + 70.7) / 100, about 1.41, and at 0
	// degrees it is 1 for any rectangle.
	var offsetX = (cosAbs * rect.Width + sinAbs * rect.Height) / rect.Width;
	var offsetY = (sinAbs * rect.Width + cosAbs * rect.Height) / rect.Height;
	var matrix = new Matrix();
    matrix.Translate(x, y);
    matrix.Rotate(this.Angle);
    matrix.Scale(offsetX, offsetY);
    matrix.Translate(-x, -y);

	return matrix;
        }

        /// <summary>
        /// Interpolation colors become the Skia stops directly; otherwise each blend factor mixes
        /// LinearColors[0] and LinearColors[1] through Blend.GetColorBlend at that factor's
        /// position.
        /// </summary>
        private void GetLinearColor(ColorBlend interpolationColors, Blend blend, Color[] linearColors, out SKColor[] colors, out float[] colorsPos)
        {
            if (interpolationColors != null && interpolationColors.Positions.Length >= 2)
            {
                colorsPos = interpolationColors.Positions;
                colors = new SKColor[colorsPos.Length];

                for (int i = 0; i < colorsPos.Length; i++)
                {
                    colors[i] = interpolationColors.Colors[i].ColorToSKColor();
                }
            }
            else
            {
                // This replaces only the local parameter, so the brush's own Blend stays as it
                // was.
                if (blend == null || blend.Positions.Length < 2)
                {
                    blend = new Blend(2);
                    blend.Factors[0] = 0f;
                    blend.Positions[0] = 0f;

                    blend.Factors[1] = 1f;
                    blend.Positions[1] = 1f;
                }

                colorsPos = blend.Positions;
                colors = new SKColor[colorsPos.Length];
                for (int i = 0; i < colorsPos.Length; i++)
                {
                    colors[i] = Blend.GetColorBlend(linearColors[0], linearColors[1], blend.Factors[i]).ColorToSKColor();
                }
            }
        }

    }
}

/*
 * Wraps a Skia SKMatrix in the classic drawing API's Matrix shape, mapping the six-element m11,
 * m12, m21, m22, dx, dy layout onto Skia's fields. Every transform method builds a Skia matrix and
 * merges it through Concat. With Prepend, the default for overloads without an order, the new step
 * acts on points before the existing transform; with Append it acts after. Brushes hold a Matrix,
 * mutate it in place, and read InternalMatrix when building shaders.
 */
using SkiaSharp;
using System.Numerics;

namespace System.Drawing.Drawing2D
{
    public sealed class Matrix : IDisposable
    {
        /// <summary>
        /// A public mutable struct field, so writes such as those in the MatrixElements setter
        /// change this instance directly rather than a copy.
        /// </summary>
        public SKMatrix InternalMatrix;

        public Matrix()
        {
            this.InternalMatrix = SKMatrix.Identity;
        }

        public Matrix(float m11, float m12, float m21, float m22, float dx, float dy)
        {
            // Skia stores the matrix row by row, so m12 becomes SkewY and m21 becomes SkewX, and
            // the last row is fixed at 0, 0, 1.
            this.InternalMatrix = new SKMatrix(m11, m21, dx, m12, m22, dy, 0, 0, 1);
        }

        internal Matrix(SKMatrix matrix)
        {
            this.InternalMatrix = matrix;
        }

        /// <summary>
        /// Only a value-type matrix is held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// SKMatrix is a struct, so the clone owns its own copy and later edits to either matrix
        /// leave the other unchanged.
        /// </summary>
        public Matrix Clone()
        {
            return new Matrix(this.InternalMatrix);
        }

        /// <summary>
        /// Returns a new array on each read, in the constructor's argument order, so passing e[0]
        /// through e[5] back into the constructor rebuilds an equal matrix.
        /// </summary>
        public float[] Elements
        {
            get
            {
                float[] elements = new float[6];
                this.GetElements(elements);
                return elements;
            }
        }

        /// <summary>
        /// Translation maps to M31 and M32; the setter leaves the perspective row untouched.
        /// </summary>
        public Matrix3x2 MatrixElements
        {
            get
            { return new Matrix3x2 { M11 = InternalMatrix.ScaleX, M12 = InternalMatrix.SkewY, M21 = InternalMatrix.SkewX, M22 = InternalMatrix.ScaleY, M31 = InternalMatrix.TransX, M32 = InternalMatrix.TransY }; }
            set
            {
                InternalMatrix.ScaleX = value.M11;
                InternalMatrix.SkewY = value.M12;
                InternalMatrix.SkewX = value.M21;
                InternalMatrix.ScaleY = value.M22;
                InternalMatrix.TransX = value.M31;
                InternalMatrix.TransY = value.M32;
            }
        }

        internal void GetElements(Span<float> elements)
        {
            elements[0] = InternalMatrix.ScaleX;
            elements[1] = InternalMatrix.SkewY;
            elements[2] = InternalMatrix.SkewX;
            elements[3] = InternalMatrix.ScaleY;
            elements[4] = InternalMatrix.TransX;
            elements[5] = InternalMatrix.TransY;
        }

        public float OffsetX
        {
            get { return this.Offset.X; }
        }

        public float OffsetY
        {
            get { return this.Offset.Y; }
        }

        internal PointF Offset
        {
            get { return new PointF(InternalMatrix.TransX, InternalMatrix.TransY); }
        }

        public void Reset()
        {
            this.InternalMatrix = SKMatrix.Identity;
        }

        public void Multiply(Matrix matrix)
        {
            this.Multiply(matrix, MatrixOrder.Prepend);
        }

        public void Multiply(Matrix matrix, MatrixOrder order)
        {
            this.Concat(matrix.InternalMatrix, order);
        }

        /// <summary>
        /// PreConcat gives this * matrix, so matrix acts on points first. For example,
        /// Translate(10, 0) then Scale(2, 2), both prepended, send (1, 0) to (2, 0) and then to
        /// (12, 0). PostConcat gives matrix * this, so matrix acts last.
        /// </summary>
        private void Concat(SKMatrix matrix, MatrixOrder order)
        {
            if (order == MatrixOrder.Append)
                this.InternalMatrix = this.InternalMatrix.PostConcat(matrix);
            else
                this.InternalMatrix = this.InternalMatrix.PreConcat(matrix);
        }

        public void Translate(float offsetX, float offsetY)
        {
            this.Translate(offsetX, offsetY, MatrixOrder.Prepend);
        }

        public void Translate(float offsetX, float offsetY, MatrixOrder order)
        {
            this.Concat(SKMatrix.CreateTranslation(offsetX, offsetY), order);
        }

        public void Scale(float scaleX, float scaleY)
        {
            this.Scale(scaleX, scaleY, MatrixOrder.Prepend);
        }

        public void Scale(float scaleX, float scaleY, MatrixOrder order)
        {
            this.Concat(SKMatrix.CreateScale(scaleX, scaleY), order);
        }

        public void Rotate(float angle)
        {
            this.Rotate(angle, MatrixOrder.Prepend);
        }

        public void Rotate(float angle, MatrixOrder order)
        {
            this.Concat(SKMatrix.CreateRotationDegrees(angle), order);
        }

        public void RotateAt(float angle, PointF point)
        {
            this.RotateAt(angle, point, MatrixOrder.Prepend);
        }

        public void RotateAt(float angle, PointF point, MatrixOrder order)
        {
            this.Concat(SKMatrix.CreateRotationDegrees(angle, point.X, point.Y), order);
        }

        public void Shear(float shearX, float shearY)
        {
            this.Shear(shearX, shearY, MatrixOrder.Prepend);
        }

        public void Shear(float shearX, float shearY, MatrixOrder order)
        {
            this.Concat(SKMatrix.CreateSkew(shearX, shearY), order);
        }

        public void TransformPoints(PointF[] points)
        {
            if (points == null)
                throw new ArgumentNullException("points");
            for (int i = 0; i < points.Length; i++)
            {
                var point = InternalMatrix.MapPoint(points[i].X, points[i].Y);
                points[i].X = point.X;
                points[i].Y = point.Y;
            }
        }

        /// <summary>
        /// MapVector skips translation, so with translation (5, 5) and nothing else, (1, 0) stays
        /// (1, 0).
        /// </summary>
        public void TransformVectors(PointF[] points)
        {
            if (points == null)
                throw new ArgumentNullException("points");
            for (int i = 0; i < points.Length; i++)
            {
                var point = InternalMatrix.MapVector(points[i].X, points[i].Y);
                points[i].X = point.X;
                points[i].Y = point.Y;
            }
        }

        public void Invert()
        {
            this.InternalMatrix = InternalMatrix.Invert();
        }

        /// <summary>
        /// Returns a new inverted Matrix and leaves this one unchanged, unlike Invert.
        /// </summary>
        internal Matrix InverseMatrix
        {
            get
            {
                return new Matrix(this.InternalMatrix.Invert());
            }
        }

        public bool IsInvertible
        {
            get { return this.InternalMatrix.IsInvertible; }
        }

        public bool IsIdentity
        {
            get
            {
                return this.InternalMatrix.IsIdentity;
            }
        }

        /// <summary>
        /// Equal when the wrapped SKMatrix values compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Matrix other && other.InternalMatrix == this.InternalMatrix;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

/*
 * Checks Matrix against hand-computed elements, with points treated as row vectors [x y 1]
 * multiplied on the left. It covers multiplication in both orders, rotation about the origin and
 * about a point, and inversion.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Xunit;

namespace SystemDrawing.Tests
{
    public class MatrixTests
    {
        /// <summary>
        /// Compares all six elements (M11, M12, M21, M22, dx, dy) to four decimal places, so
        /// expected needs at least six entries.
        /// </summary>
        private static void AssertElements(float[] expected, Matrix matrix)
        {
            var actual = matrix.Elements;
            for (int i = 0; i < 6; i++)
                Assert.Equal(expected[i], actual[i], 4);
        }

        [Fact]
        public void Multiply_AppendAndPrependGiveTheRowVectorProducts()
        {
            var append = new Matrix(1, 2, 3, 4, 5, 6);
            // Append gives this times other: first row 1·7+2·9=25 and 1·8+2·10=28; offset row
            // 5·7+6·9+11=100.
            append.Multiply(new Matrix(7, 8, 9, 10, 11, 12), MatrixOrder.Append);
            AssertElements(new float[] { 25, 28, 57, 64, 100, 112 }, append);

            // Without an order the other matrix acts first.
            var prepend = new Matrix(1, 2, 3, 4, 5, 6);
            prepend.Multiply(new Matrix(7, 8, 9, 10, 11, 12));
            // Prepend gives other times this, e.g. first row 7·1+8·3=31 and 7·2+8·4=46.
            AssertElements(new float[] { 31, 46, 39, 58, 52, 76 }, prepend);
        }

        [Fact]
        public void Rotate_TurnsClockwiseInYDownCoordinates()
        {
            var matrix = new Matrix();
            matrix.Rotate(90);
            AssertElements(new float[] { 0, 1, -1, 0, 0, 0 }, matrix);

            var points = new[] { new PointF(1, 0) };
            // [1 0 1] times the matrix gives (0,1), a turn from +x towards +y, which is clockwise
            // when y grows downward.
            matrix.TransformPoints(points);
            Assert.Equal(0, points[0].X, 4);
            Assert.Equal(1, points[0].Y, 4);

            var around = new Matrix();
            around.RotateAt(90, new PointF(10, 10));
            points = new[] { new PointF(20, 10) };
            // (20,10) lies 10 to the right of the centre, and the turn puts it 10 below the
            // centre, at (10,20).
            around.TransformPoints(points);
            Assert.Equal(10, points[0].X, 4);
            Assert.Equal(20, points[0].Y, 4);
        }

        [Fact]
        public void Invert_UndoesScaleAndOffset_SingularIsNotInvertible()
        {
            var matrix = new Matrix(2, 0, 0, 4, 10, 20);
            matrix.Invert();
            // The inverse maps x to (x−10)/2 and y to (y−20)/4.
            AssertElements(new float[] { 0.5f, 0, 0, 0.25f, -5, -5 }, matrix);
            var points = new[] { new PointF(12, 24) };
            matrix.TransformPoints(points);
            // Exact equality holds because halves and quarters are exact in float.
            Assert.Equal(new PointF(1, 1), points[0]);

            // The determinant 1·4−2·2 is zero.
            Assert.False(new Matrix(1, 2, 2, 4, 0, 0).IsInvertible);
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;

// Usage: SystemDrawingExample [output.pdf] [font family]
var output = args.Length > 0 ? args[0] : "example.pdf";
var familyName = args.Length > 1 ? args[1] : "DejaVu Sans";

// Matrix: rotate by 90 degrees, then move 10 to the right.
var matrix = new Matrix();
matrix.Rotate(90);
matrix.Translate(10, 0, MatrixOrder.Append);
var points = new[] { new PointF(1, 0), new PointF(0, 1) };
matrix.TransformPoints(points);
// The third format section keeps a rounding error such as -4E-08 from showing as "-0".
Console.WriteLine($"Matrix: (1,0) -> ({points[0].X:0.##;-0.##;0}, {points[0].Y:0.##;-0.##;0}), (0,1) -> ({points[1].X:0.##;-0.##;0}, {points[1].Y:0.##;-0.##;0})");

// Font: a name that is not installed resolves to the generic sans-serif family.
var font = new Font(familyName, 12, FontStyle.Bold);
Console.WriteLine($"Font '{familyName}' -> family {font.Name}, typeface {font.InternalTypeface.FamilyName} " +
    $"(bold: {font.InternalTypeface.IsBold}), of {FontFamily.Families.Length} installed families");

var document = new PrintDocument { PrintController = new StandardPrintController(), OutputFileName = output };
int page = 0;
document.PrintPage += (sender, e) =>
{
    page++;
    // PageBounds are in hundredths of an inch, the PDF page is in points (72 per inch).
    var width = e.PageBounds.Width * 0.72f;
    var height = e.PageBounds.Height * 0.72f;
    var top = new RectangleF(36, 36, width - 72, height / 2 - 54);
    var bottom = new RectangleF(36, height / 2 + 18, width - 72, height / 2 - 54);

    // Page 1 runs red to blue left to right, page 2 top to bottom; both with a blend that stays
    // near red for the first half.
    var linear = new LinearGradientBrush(top, Color.Red, Color.Blue, page == 1 ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
    linear.Blend = new Blend(3) { Factors = new[] { 0f, 0.2f, 1f }, Positions = new[] { 0f, 0.5f, 1f } };
    e.Graphics.FillRectangle(linear, top);

    // A white centre fading to green (page 1) or orange (page 2) at the ellipse's edge.
    var ellipse = new GraphicsPath();
    ellipse.AddEllipse(bottom);
    var radial = new PathGradientBrush(ellipse)
    {
        CenterColor = Color.White,
        SurroundColors = new[] { page == 1 ? Color.DarkGreen : Color.DarkOrange }
    };
    e.Graphics.FillPath(radial, ellipse);

    Console.WriteLine($"Page {page}: {width:0.#} x {height:0.#} pt, font height {font.GetHeight(e.Graphics):0.##} at FontScale {e.Graphics.FontScale}");
    e.HasMorePages = page < 2;
};
document.Print();
Console.WriteLine($"Printed {page} pages to {Path.GetFullPath(output)}");

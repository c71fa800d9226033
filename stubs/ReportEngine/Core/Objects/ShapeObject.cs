// Stand-in for the missing report engine: shape objects, drawn in their border's color and width
// and filled with their fill.
namespace FastReport
{
    public enum ShapeKind { Rectangle, RoundRectangle }

    /// <summary>An object that draws a shape.</summary>
    public partial class ShapeObject : ReportComponentBase
    {
        public ShapeKind Shape { get; set; }

        protected override string BaseName => "Shape";
    }
}

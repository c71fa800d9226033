// Stand-in for the missing report engine: the named styles of a report and the style a report
// object takes by name. Written from the project's style list and style drop-down.
using System.Drawing;

namespace FastReport
{
    /// <summary>A named look that report objects can take: a fill color and a text color.</summary>
    public partial class Style : Base
    {
        public Color FillColor { get; set; } = Color.Transparent;
        public Color TextColor { get; set; } = Color.Black;
    }

    /// <summary>The styles of a report.</summary>
    public partial class StyleCollection : ObjectCollection<Style>
    {
        public StyleCollection(Base owner) : base(owner) { }

        /// <summary>The index of the style of a name, or -1 when there is none.</summary>
        public int IndexOf(string name) => FindIndex(s => s.Name == name);
    }

    public partial class Report
    {
        private StyleCollection styles;

        /// <summary>The report's styles.</summary>
        public StyleCollection Styles => styles ?? (styles = new StyleCollection(this));
    }

    public partial class ReportComponentBase
    {
        /// <summary>The name of the style the object takes; empty for none.</summary>
        public string Style { get; set; } = "";
    }
}

// Stand-in for the missing report engine: the named styles of a report and the style a report
// object takes by name, which gives the object the style's fill and text color. Written from the
// project's style list and style drop-down.
using System.Drawing;
using System.Linq;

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
        private string style = "";

        /// <summary>The name of the style the object takes; empty for none. A style of the report chosen
        /// gives the object its look (not while a file is read: the object keeps the look it was saved with).</summary>
        public string Style
        {
            get => style;
            set
            {
                style = value ?? "";
                Style s = FrxSerializer.Reading ? null : Report?.Styles.FirstOrDefault(x => x.Name == style);
                if (s == null)
                    return;
                FillColor = s.FillColor;
                if (this is TextObject text)
                    text.TextColor = s.TextColor;
            }
        }
    }
}

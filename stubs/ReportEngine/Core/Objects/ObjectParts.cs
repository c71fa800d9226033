// Stand-in for the missing report engine: the parts of report objects that the designer's editors
// hand over (UIControllerBase): border, fill, line style, barcode, display format, hyperlink, band
// columns, text outline, highlight conditions. Only the types are used so far; each is partial
// for the members its users need.
namespace FastReport
{
    /// <summary>The style of a line.</summary>
    public enum LineStyle { Solid, Dash, Dot, DashDot, DashDotDot, Double }

    /// <summary>The border of a report object.</summary>
    public partial class Border { }

    /// <summary>The base of the fills of a report object.</summary>
    public abstract partial class FillBase { }

    /// <summary>The hyperlink of a report object.</summary>
    public partial class Hyperlink { }

    /// <summary>The columns a band prints in.</summary>
    public partial class BandColumns { }

    /// <summary>The outline around the letters of a text.</summary>
    public partial class TextOutline { }

    /// <summary>The highlight conditions of a text object.</summary>
    public partial class ConditionCollection { }
}

namespace FastReport.Barcode
{
    /// <summary>The base of barcode kinds.</summary>
    public abstract partial class BarcodeBase { }
}

namespace FastReport.Format
{
    /// <summary>The base of display formats.</summary>
    public abstract partial class FormatBase { }
}

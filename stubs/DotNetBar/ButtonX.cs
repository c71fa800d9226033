// Stand-in for the bundled toolbar library: its push button and combo box with a drawing style,
// on the plain Windows Forms controls.
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007, StyleManagerControlled }

    /// <summary>The outline of a button.</summary>
    public abstract class ShapeDescriptor
    {
    }

    public class RoundRectangleShapeDescriptor : ShapeDescriptor
    {
    }

    [System.ComponentModel.ToolboxItem(false)]
    public class ButtonX : Button
    {
        public eDotNetBarStyle Style { get; set; }

        public ShapeDescriptor Shape { get; set; }
    }
}

namespace FastReport.DevComponents.DotNetBar.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }
    }
}

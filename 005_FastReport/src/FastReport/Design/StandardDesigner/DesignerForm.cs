using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Data;
using FastReport.Utils;
using FastReport.Design.ToolWindows;
using FastReport.Design.StandardDesigner;
using System.Linq;

namespace FastReport.Design.StandardDesigner
{
    /// <summary>
    /// Represents a form object with window interface for designing reports.
    /// </summary>
    public partial class DesignerForm : BaseForm, IDesignerForm, IDesignerPlugin
    {
        // a simple class for creating toolbar items
        private class ItemInfo
        {
            /// <summary>
            /// Gets or sets the image index.
            /// </summary>
            public int ImageIndex { get; set; }

            /// <summary>
            /// Gets or sets a key to load image from resources.
            /// </summary>
            public string ImageResource { get; set; }

            /// <summary>
            /// Gets or sets a key to load name from resources.
            /// </summary>
            public string TextResource { get; set; }

            /// <summary>
            /// Gets or sets a key to load tooltip from resources.
            /// </summary>
            public string TooltipResource { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="ItemInfo"/> class.
            /// </summary>
            public ItemInfo(int imageIndex, string imageRes, string textRes, string tooltipRes)
            {
                // The constructor stores each argument unchanged and validates nothing, so a
                // negative index or a null or empty key is kept exactly as passed, and any code
                // reading these values must cope with them.
                ImageIndex = imageIndex;
                // Both the index and the image key are kept side by side. Neither one clears or
                // overrides the other here.
                ImageResource = imageRes;
                // Caption and tooltip use separate keys, so each can point to a different resource
                // entry.
                TextResource = textRes;
                TooltipResource = tooltipRes;
            }
        }
    }
}

// Stand-in for the missing designer's visual styles: the style names and the colors of each.
using System.Drawing;
using FastReport.DevComponents.DotNetBar;

namespace FastReport.Utils
{
    public enum UIStyle
    {
        Office2003, Office2007Blue, Office2007Silver, Office2007Black, Office2010Blue, Office2010Silver,
        Office2010Black, VisualStudio2005, VisualStudio2010, VisualStudio2012Light, Office2013, VistaGlass
    }

    public static partial class UIStyleUtils
    {
        /// <summary>The background color of controls in a style.</summary>
        public static Color GetControlColor(UIStyle style)
        {
            switch (style)
            {
                case UIStyle.Office2007Blue:
                case UIStyle.Office2010Blue: return Color.FromArgb(214, 226, 242);
                case UIStyle.Office2007Black:
                case UIStyle.Office2010Black: return Color.FromArgb(83, 83, 83);
                case UIStyle.VisualStudio2012Light:
                case UIStyle.Office2013: return Color.White;
                default: return SystemColors.Control;
            }
        }

        /// <summary>The tab strip style that goes with a style.</summary>
        public static eTabStripStyle GetTabStripStyle1(UIStyle style) =>
            style == UIStyle.VisualStudio2012Light || style == UIStyle.Office2013 ? eTabStripStyle.Flat : eTabStripStyle.Office2007Document;
    }
}

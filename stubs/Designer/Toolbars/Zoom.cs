// Stand-in for the missing report designer: the drop-down box the zoom box is made on, the zoom
// modes, and the number conversions the toolbars use.
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZoomControls
{
    /// <summary>How the page view's zoom is chosen.</summary>
    public enum ZoomMode { Manual, PageWidth, WholePage }

    /// <summary>A combo box whose text may be typed or picked from its list.</summary>
    internal class DropDownComboBase : ComboBox
    {
        public DropDownComboBase()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
        }
    }
}

namespace FastReport.Utils
{
    public static partial class Converter
    {
        /// <summary>A number from a text; with removeNonDigit, the first number in it is taken and the rest (such as "%" or a unit name) left out. 0 when there is none.</summary>
        public static float StringToFloat(string value, bool removeNonDigit)
        {
            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (removeNonDigit)
                value = System.Text.RegularExpressions.Regex.Match(value, @"-?\d+([.,]\d+)?").Value;
            value = value.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
            return float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out float result) ? result : 0;
        }

        /// <summary>A number rounded to that many decimals.</summary>
        public static float DecreasePrecision(float value, int digits) => (float)System.Math.Round(value, digits);
    }
}

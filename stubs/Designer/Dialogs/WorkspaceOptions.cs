// The designer's workspace options, missing from the project's files and written from their callers
// (DesignerOptionsUi/GridOptionsPage and the page view): the grid (DesignerWorkspace/DesignerGrid),
// snapping, and how selected objects are marked. Kept for the designer's session. The label screens
// (CISWizardForm, PageLayoutForm) read the grid's units as the page designer's workspace and as the
// designer's preferences, and show sizes given in millimeters in those units.
using System;
using System.ComponentModel;
using System.Globalization;
using DesignerWorkspace;
using FastReport.Utils;

namespace FastReport.Utils
{
    /// <summary>The units sizes are shown and typed in.</summary>
    public enum PageUnits { Millimeters, Centimeters, Inches, HundrethsOfInch }

    /// <summary>How the frame of the selection is drawn.</summary>
    public enum MarkerStyle { Rectangle, Corners }
}

namespace DesignerWorkspace
{
    internal static class WorkspaceOptions
    {
        /// <summary>The grid the page view draws and snaps to.</summary>
        public static DesignerGrid Grid { get; } = new DesignerGrid();

        /// <summary>Whether objects that are moved snap at all.</summary>
        public static bool Snap { get; set; } = true;

        /// <summary>Whether objects snap to the grid.</summary>
        public static bool SnapToGrid { get; set; } = true;

        public static MarkerStyle FrameMarkerStyle { get; set; } = MarkerStyle.Corners;
        public static bool DrawMarkersOverObjects { get; set; }
        public static bool SaveZOrder { get; set; }
        public static bool EnableAddingReturn { get; set; }
        public static bool EnableEditingReturn { get; set; }
    }
}

namespace DesignerWorkspace
{
    internal partial class DesignerGrid
    {
        public PageUnits GridUnits => GetUnits();

        public float SnapSizeMillimeters => GetMillimeters();
        public float SnapSizeCentimeters => GetCentimeters();
        public float SnapSizeInches => GetInches();
        public float SnapSizeHundrethsOfInch => GetHundredths();

        public bool Dotted
        {
            get => GetUseDotGrid();
            set => SetUseDotGrid(value);
        }

        /// <summary>The grid's size in its current units.</summary>
        public float SnapSize
        {
            get
            {
                switch (GetUnits())
                {
                    case PageUnits.Millimeters: return GetMillimeters();
                    case PageUnits.Centimeters: return GetCentimeters();
                    case PageUnits.Inches: return GetInches();
                    default: return GetHundredths();
                }
            }
            set => SetCurrentValue(value);
        }
    }
}

namespace FastReport.Design.PageDesigners.Page
{
    /// <summary>The report page designer's workspace: its grid is the designer's one grid.</summary>
    internal static class ReportWorkspace
    {
        public static DesignerGrid Grid => WorkspaceOptions.Grid;
    }
}

namespace PageTilingDialogs
{
    /// <summary>The designer's settings as the label page dialog reads them.</summary>
    internal static class AppSettings
    {
        public static DesignerPreferences Preferences { get; } = new DesignerPreferences();
    }

    internal class DesignerPreferences
    {
        /// <summary>The units sizes are shown and typed in: the grid's.</summary>
        public PageUnits GetPageUnits() => WorkspaceOptions.Grid.GetUnits();
    }

    /// <summary>Shows a size given in millimeters as a number in the designer's units.</summary>
    internal class MeasureUnitConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || !(value is float millimeters))
                return base.ConvertTo(context, culture, value, destinationType);
            switch (AppSettings.Preferences.GetPageUnits())
            {
                case PageUnits.Centimeters: millimeters /= 10; break;
                case PageUnits.Inches: millimeters /= 25.4f; break;
                case PageUnits.HundrethsOfInch: millimeters /= 0.254f; break;
            }
            return Math.Round(millimeters, 2).ToString(culture);
        }
    }
}

namespace FastReport.Utils
{
    public static partial class Converter
    {
        /// <summary>A value as invariant text, made by a type converter of that type.</summary>
        public static string ToString(object value, Type converterType) =>
            ((TypeConverter)Activator.CreateInstance(converterType)).ConvertToInvariantString(value);
    }
}

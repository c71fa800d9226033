// The designer's workspace options, missing from the project's files and written from their callers
// (DesignerOptionsUi/GridOptionsPage and the page view): the grid (Fabb21redUBsPF0kNQ8/DesignerGrid),
// snapping, and how selected objects are marked. Kept for the designer's session.
using Fabb21redUBsPF0kNQ8;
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

namespace Fabb21redUBsPF0kNQ8
{
    internal partial class DesignerGrid
    {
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

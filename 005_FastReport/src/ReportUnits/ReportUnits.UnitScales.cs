/*
 * Fills static unit factors once from Units, deriving points and picas from the millimeter factor.
 */
namespace ReportUnits
{
    using FastReport.Utils;
    using FastReport;

    internal static class UnitScales
    {
        public static float MillimetersUnit;
        public static float CentimetersUnit;
        public static float InchesUnit;
        public static float PointsUnit;
        public static float PicasUnit;

        static UnitScales()
        {
            MillimetersUnit = Units.Millimeters;
            CentimetersUnit = Units.Centimeters;
            InchesUnit = Units.Inches;
            // One point is 0.3528 mm and one pica, twelve points, is 4.2336 mm.
            PointsUnit = Units.Millimeters * 0.3528f;
            PicasUnit = Units.Millimeters * 4.2336f;
        }
    }
}

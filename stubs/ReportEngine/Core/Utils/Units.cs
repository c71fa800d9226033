// Stand-in for the missing report engine: the size of each unit in report pixels (96 per inch).
namespace FastReport.Utils
{
    /// <summary>Units the report's sizes are given in, for converting to pixels.</summary>
    public static class Units
    {
        public const float Millimeters = 3.78f;
        public const float Centimeters = 37.8f;
        public const float Inches = 96f;
        public const float TenthsOfInch = Inches / 10;
        public const float HundrethsOfInch = Inches / 100;
    }
}

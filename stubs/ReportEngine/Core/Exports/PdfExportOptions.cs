// Stand-in for the missing report engine: PDF export options that server code sets.
namespace FastReport.Export.Pdf
{
    public partial class PDFExport
    {
        /// <summary>Whether the objects' fills are drawn.</summary>
        public bool Background { get; set; } = true;

        /// <summary>Pictures at print resolution; the stand-in's pages hold no pictures, so it changes nothing.</summary>
        public bool PrintOptimized { get; set; }
    }
}

// Stand-in for the missing report engine: the barcode object, as far as its callers use it: the
// text it encodes, which may hold [expressions].
namespace FastReport.Barcode
{
    /// <summary>An object that shows its text as a barcode.</summary>
    public partial class BarcodeObject : ReportComponentBase
    {
        /// <summary>The text to encode.</summary>
        public string Text { get; set; } = "";
    }
}

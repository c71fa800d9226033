// Stand-in for the missing report engine: the scale an export draws pages at.
namespace FastReport.Export
{
    public abstract partial class ExportBase
    {
        /// <summary>The scale of exports that draw the pages (the image export); 1 is the page's size.</summary>
        public float Zoom { get; set; } = 1;
    }
}

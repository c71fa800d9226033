// Stand-in for the missing report engine: picture objects (the image, its size mode and drawing are
// on the Windows Forms side).
namespace FastReport
{
    /// <summary>An object that shows a picture, from a file or kept in the report.</summary>
    public partial class PictureObject : ReportComponentBase
    {
        /// <summary>The file the picture is read from.</summary>
        public string ImageLocation { get; set; } = "";

        protected override string BaseName => "Picture";
    }
}

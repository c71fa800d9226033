// Stand-in for the missing report engine (Windows Forms side): the rich text object, whose text (RTF)
// the designer's find and replace searches. The stand-in keeps its text; it draws a frame only.
namespace FastReport
{
    public partial class RichObject : ReportComponentBase
    {
        /// <summary>The object's text, in RTF.</summary>
        public string Text { get; set; } = "";
    }
}

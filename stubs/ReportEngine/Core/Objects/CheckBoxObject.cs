// Stand-in for the missing report engine: check box objects, and the data column that check box
// and picture objects take their value from (the project's data-column smart tags set it).
namespace FastReport
{
    /// <summary>An object that shows a check mark.</summary>
    public partial class CheckBoxObject : ReportComponentBase
    {
        /// <summary>The column the check mark is read from, such as Orders.Paid; empty for none.</summary>
        public string DataColumn { get; set; } = "";

        protected override string BaseName => "CheckBox";
    }

    public partial class PictureObject
    {
        /// <summary>The column the picture is read from; empty for none.</summary>
        public string DataColumn { get; set; } = "";
    }
}

/*
 * Links a check box report object to a data-column picker tag, seeding the tag with the object's
 * column and writing the picked column back when an item is clicked.
 */
namespace CheckBoxSmartTags
{
    using FastReport;
    using System.Data;
    using System.Drawing.Design;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;
    internal class CheckBoxDataColumnTag : FastReport.DataColumnSmartTag
    {
        public CheckBoxDataColumnTag(FastReport.ComponentBase obj) : base(obj)
        {
            // Obj must be a CheckBoxObject, since otherwise the as-cast yields null and this
            // throws.
            DataColumn = (Obj as FastReport.CheckBoxObject).DataColumn;
        }
        protected override void ItemClicked()
        {
            (Obj as FastReport.CheckBoxObject).DataColumn = DataColumn;
            // The column is stored first, so base handling runs after the object holds the new
            // value.
            base.ItemClicked();
        }
    }
}

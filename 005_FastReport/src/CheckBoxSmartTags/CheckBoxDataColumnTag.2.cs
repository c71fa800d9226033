/*
 * Binds a check box object to a data column from a designer smart tag: the constructor loads the
 * object's current column into the tag, and ItemClicked writes the chosen column back before
 * running the base handling.
 */
#region Using
using System.Drawing.Drawing2D;
using FastReport;
using FastReport.IO;
using System.Data;
using FastReport.Data;
using FastReport.Design;
using FastReport.Export;
using FastReport.Barcode;
using FastReport.Dialog;
using FastReport.Utils;
#endregion
namespace CheckBoxSmartTags
{
class CheckBoxDataColumnTag : DataColumnSmartTag 
{
public CheckBoxDataColumnTag (ComponentBase obj) : base(obj) 
{
DataColumn = (Obj as CheckBoxObject).DataColumn;
}
protected override void ItemClicked() 
{
(Obj as CheckBoxObject).DataColumn = DataColumn;
base.ItemClicked();
}
}

}

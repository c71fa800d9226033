/*
 * Binds a PictureObject to a data column from a designer smart tag: the constructor loads the
 * picture's current column into the tag, and ItemClicked stores the chosen column on the picture
 * before calling the base handling.
 */
#region Using
using System.Drawing.Drawing2D;
using FastReport;
using System.Data;
using FastReport.Data;
using FastReport.Design;
using FastReport.Export;
using FastReport.Barcode;
using FastReport.Dialog;
using FastReport.Utils;
#endregion
namespace PictureSmartTags
{
class PictureDataColumnTag : DataColumnSmartTag 
{
public PictureDataColumnTag (ComponentBase obj) : base(obj) 
{
DataColumn = (Obj as PictureObject).DataColumn;
}
protected override void ItemClicked() 
{
(Obj as PictureObject).DataColumn = DataColumn;
base.ItemClicked();
}
}

}

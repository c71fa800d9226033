/*
 * Smart tag for a text object: it reads the data column from the current text, and a click writes
 * the chosen column back, or empties the text.
 */
using FastReport;

namespace TextDataColumnTags
{
  internal class TextDataColumnTag : DataColumnSmartTag
  {
    public TextDataColumnTag(ComponentBase obj)
      : base(obj)
    {
      this.DataColumn = (this.Obj as TextObject).ParseDataColumn((this.Obj as TextObject).Text);
    }

    protected override void ItemClicked()
    {
      (this.Obj as TextObject).Text = !(this.DataColumn == "") ? (this.Obj as TextObject).FormatDataColumn(this.DataColumn) : "";
      base.ItemClicked();
    }
  }
}

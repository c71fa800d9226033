using FastReport;

namespace TextDataColumnTags
{
  internal class TextDataColumnTag : DataColumnSmartTag
  {
    public TextDataColumnTag(ComponentBase obj)
      : base(obj)
    {
      this.DataColumn = (this.Obj as TextObject).rrIc0U2Lf((this.Obj as TextObject).Text);
    }

    protected override void ItemClicked()
    {
      (this.Obj as TextObject).Text = !(this.DataColumn == "") ? (this.Obj as TextObject).vm1RqO5Z7(this.DataColumn) : "";
      base.ItemClicked();
    }
  }
}

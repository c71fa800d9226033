/*
 * Smart tag for a TextObject: the constructor derives DataColumn from Text through bZjYPVOHT, and
 * a click rewrites Text through KTKdx8qwe, or empties it when DataColumn is empty.
 */
using FastReport;

namespace ReportSmartTags
{
	internal class DataColumnTag : DataColumnSmartTag
	{
		public DataColumnTag(ComponentBase obj) : base(obj)
		{
			this.DataColumn = (this.Obj as TextObject).bZjYPVOHT((this.Obj as TextObject).Text);
		}

		protected override void ItemClicked()
		{
			(this.Obj as TextObject).Text = ((this.DataColumn == "") ? "" : (this.Obj as TextObject).KTKdx8qwe(this.DataColumn));
			base.ItemClicked();
		}
	}
}

// The designer's smart tag that binds a report object to a data column (a stand-in part of the
// designer), the base of the project's data-column tags (CheckBoxSmartTags, PictureSmartTags,
// TextDataColumnTags): it shows the report's data tree beside the object, and the column clicked
// becomes the tag's DataColumn.
using System.Drawing;
using System.Windows.Forms;
using DataTree;

namespace FastReport
{
    internal class DataColumnSmartTag
    {
        public DataColumnSmartTag(ComponentBase obj) { Obj = obj; }

        protected ComponentBase Obj { get; }

        /// <summary>The chosen column as the data tree names it (source and column); empty for none.</summary>
        public string DataColumn { get; set; } = "";

        /// <summary>Shows the data tree at a point of a control; clicking a column, or "none", chooses it.</summary>
        public void Show(Control control, Point location)
        {
            DataSourceTreeView tree = new DataSourceTreeView { Size = new Size(220, 260), BorderStyle = BorderStyle.None };
            tree.SetShowNoneNode(true);
            tree.CreateNodes(Obj.Report.Dictionary);
            tree.SelectedPath = DataColumn;
            ToolStripDropDown dropDown = new ToolStripDropDown();
            dropDown.Items.Add(new ToolStripControlHost(tree));
            tree.NodeMouseClick += (s, e) =>
            {
                if (e.Node.Tag != null && !(e.Node.Tag is Data.Column))
                    return;
                tree.SelectedNode = e.Node;
                DataColumn = tree.SelectedPath;
                dropDown.Close();
                ItemClicked();
            };
            dropDown.Show(control, location);
        }

        /// <summary>The tag has set the object's column: the report is changed.</summary>
        protected virtual void ItemClicked() => Obj.Report?.Designer?.SetModified(null, "Change");
    }

    public partial class TextObject
    {
        /// <summary>The column a text shows when it is one [column] expression, else empty.</summary>
        internal string ParseDataColumn(string text)
        {
            text = text.Trim();
            return text.Length > 2 && text[0] == '[' && text[text.Length - 1] == ']' && text.IndexOf('[', 1) < 0
                ? text.Substring(1, text.Length - 2) : "";
        }

        /// <summary>The text that shows a column.</summary>
        internal string FormatDataColumn(string column) => "[" + column + "]";
    }
}

// The designer's data window (a stand-in part of the designer): the project's data tree
// (DataTree/DataSourceTreeView.cs) over the report's dictionary. Selecting a data source, column,
// parameter or other item shows it in the properties window.
using System.Collections.Generic;
using System.Windows.Forms;
using DataTree;
using FastReport.Utils;

namespace FastReport.Design.ToolWindows
{
    internal class DictionaryWindow : ToolWindowBase
    {
        private bool updating;

        public DictionaryWindow(Designer designer) : base(designer)
        {
            Name = "DictionaryWindow";
            Text = Res.Get("Designer,ToolWindow,Dictionary");
            Tree = new DataSourceTreeView { Dock = DockStyle.Fill, HideSelection = false };
            Tree.SetShowParameters(true);
            Tree.SetShowSystemVariables(true);
            Tree.SetShowTotals(true);
            Tree.SetShowAliases(true);
            Tree.AfterSelect += (s, e) =>
            {
                if (updating || !(e.Node.Tag is Base obj))
                    return;
                Designer.SelectedObjects.Clear();
                Designer.SelectedObjects.Add(obj);
                Designer.SelectionChanged(this);
            };
            ParentControl.Controls.Add(Tree);
        }

        internal DataSourceTreeView Tree { get; }

        /// <summary>Builds the tree again from the report's dictionary, keeping the open nodes.</summary>
        public override void UpdateContent()
        {
            updating = true;
            Tree.BeginUpdate();
            List<string> expanded = Tree.GetExpandedPaths();
            if (Designer.Report == null)
                Tree.Nodes.Clear();
            else
                Tree.CreateNodes(Designer.Report.Dictionary);
            Tree.SetExpandedPaths(expanded);
            Tree.EndUpdate();
            updating = false;
        }
    }
}

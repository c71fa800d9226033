/*
 * Checks the designer's data tree against the dictionary a DesignerFixture provides. It covers
 * which nodes appear for sources, columns, parameters, totals and system variables, and how
 * selecting a column reaches the properties window. It also covers how SelectedPath and a
 * DataSource filter pick nodes. All flattens the tree depth-first so that any node can be searched
 * for, however deeply it is nested.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using Xunit;

namespace DesignerData.Tests
{
    public class DataTreeTests
    {
        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        [Fact]
        public void DataWindowShowsTheReportsSourcesAndColumns()
        {
            using (DesignerFixture f = new DesignerFixture())
            using (Form form = new Form())
            {
                form.Controls.Add(f.Designer);
                form.Show();
                f.Report.Dictionary.Totals.Add(new Total { Name = "TotalAmount" });
                // SetModified follows the direct dictionary change, after which the tree is
                // expected to list TotalAmount.
                f.Designer.SetModified(null, "Change");
                TreeView tree = f.Designer.DataWindow.Tree;

                TreeNode source = All(tree.Nodes).Single(n => n.Tag == f.Orders);
                Assert.Equal("Orders", source.Text);
                Assert.Equal(new[] { "ID", "Customer", "Amount" }, source.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.All(source.Nodes.Cast<TreeNode>(), n => Assert.IsType<Column>(n.Tag));
                Assert.Contains(All(tree.Nodes), n => n.Tag == f.Report.Parameters["MinAmount"]);
                Assert.Contains(All(tree.Nodes), n => n.Tag is Total && n.Text == "TotalAmount");
                Assert.Contains(All(tree.Nodes), n => n.Tag is SystemVariable && n.Text == "Page");

                // choosing a column shows it in the properties window
                f.Designer.DataWindow.Show();
                // DoEvents lets the window's pending messages run before a node is selected.
                Application.DoEvents();
                // Nodes[2] is the third column, Amount.
                tree.SelectedNode = source.Nodes[2];
                Assert.Equal(new object[] { f.Orders.Columns["Amount"] }, f.Designer.PropertiesWindow.SelectedObjects);
            }
        }

        [Fact]
        public void SelectedPathFindsAColumnAndFiltersBySource()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                DataTree.DataSourceTreeView tree = f.Designer.DataWindow.Tree;
                // A path is a source name and a column name joined by a dot; a bare name such as
                // MinAmount selects a parameter.
                tree.SelectedPath = "Orders.Amount";
                Assert.Same(f.Orders.Columns["Amount"], tree.SelectedNode.Tag);
                tree.SelectedPath = "MinAmount";
                Assert.Same(f.Report.Parameters["MinAmount"], tree.SelectedNode.Tag);

                // a data tree for one data source keeps only its nodes
                DataTree.DataSourceTreeView only = new DataTree.DataSourceTreeView();
                // A second registered table gives the DataSource filter something to drop.
                f.Report.RegisterData(new System.Data.DataTable("Customers"), "Customers");
                only.CreateNodes(f.Report.Dictionary);
                // Setting DataSource after CreateNodes leaves only the Orders node at the top
                // level, and it is expanded.
                only.DataSource = f.Orders;
                Assert.Equal(new object[] { f.Orders }, only.Nodes.Cast<TreeNode>().Select(n => n.Tag));
                Assert.True(only.Nodes[0].IsExpanded);
            }
        }
    }
}

// The designer's builder of data tree nodes, missing from the project's files and written from
// its callers (DataTree/DataSourceTreeView.cs): nodes for connections, data sources, columns,
// relations, parameters, system variables and totals, each node's Tag the object it shows.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FastReport.Data
{
    internal static partial class TreeNodeBuilder
    {
        /// <summary>Nodes for the connections with their data sources, then the data sources registered
        /// in code; the columns and parent relations of each data source below it.</summary>
        public static void CreateDataSourceNodes(Dictionary dictionary, TreeNodeCollection nodes, bool showFullNames,
            bool showAliases, bool showDataSources, bool showColumns)
        {
            foreach (DataConnectionBase connection in dictionary.Connections)
            {
                TreeNode node = AddNode(nodes, connection.Name, connection, 53);
                if (showDataSources)
                    foreach (TableDataSource source in connection.Tables.Where(t => t.Enabled))
                        AddDataSource(dictionary, node.Nodes, source, showFullNames, showAliases, showColumns);
            }
            if (showDataSources)
                foreach (DataSourceBase source in dictionary.DataSources.Where(t => t.Enabled))
                    AddDataSource(dictionary, nodes, source, showFullNames, showAliases, showColumns);
        }

        private static void AddDataSource(Dictionary dictionary, TreeNodeCollection nodes, DataSourceBase source,
            bool showFullNames, bool showAliases, bool showColumns)
        {
            string text = showFullNames ? source.GetFullName() : showAliases ? source.Alias : source.Name;
            TreeNode node = AddNode(nodes, text, source, 222);
            if (!showColumns)
                return;
            foreach (Relation relation in dictionary.Relations.Where(r => r.ChildDataSource == source && r.ParentDataSource != null))
            {
                TreeNode relationNode = AddNode(node.Nodes, relation.ParentDataSource.Alias, relation, 58);
                AddColumns(relationNode.Nodes, relation.ParentDataSource.Columns, showAliases);
            }
            AddColumns(node.Nodes, source.Columns, showAliases);
        }

        private static void AddColumns(TreeNodeCollection nodes, IEnumerable<Column> columns, bool showAliases)
        {
            foreach (Column column in columns.Where(c => c.Enabled))
                AddNode(nodes, showAliases ? column.Alias : column.Name, column, 102);
        }

        public static void CreateParameterNodes(IEnumerable<Parameter> parameters, TreeNodeCollection nodes)
        {
            foreach (Parameter parameter in parameters)
                AddNode(nodes, parameter.Name, parameter, 56);
        }

        public static void CreateSystemVariableNodes(IEnumerable<SystemVariable> variables, TreeNodeCollection nodes)
        {
            foreach (SystemVariable variable in variables)
                AddNode(nodes, variable.Name, variable, 60);
        }

        public static void CreateTotalNodes(IEnumerable<Total> totals, TreeNodeCollection nodes)
        {
            foreach (Total total in totals)
                AddNode(nodes, total.Name, total, 132);
        }

        private static TreeNode AddNode(TreeNodeCollection nodes, string text, object tag, int image)
        {
            TreeNode node = nodes.Add(text);
            node.Tag = tag;
            node.ImageIndex = image;
            node.SelectedImageIndex = image;
            return node;
        }
    }
}

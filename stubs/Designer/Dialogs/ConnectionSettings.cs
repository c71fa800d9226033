// Stand-in for the missing report designer: the settings the connection wizard reads. A program may
// lend the designer its own connection (ApplicationConnection: the wizard then edits only that
// one's tables) and may list the connections the wizard offers (GetConnections).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using App.Data.Connections;
using FastReport.Data;

namespace FastReport.Utils
{
    public partial class DesignerSettings
    {
        private readonly List<ConnectionInfo> connections = new List<ConnectionInfo>();

        /// <summary>The program's connection that the designer works on; null when there is none.</summary>
        public DataConnectionBase ApplicationConnection { get; set; }

        public Type GetApplicationConnectionType() => ApplicationConnection.GetType();

        /// <summary>The connections the program offers in the wizard, before those remembered.</summary>
        internal List<ConnectionInfo> GetConnections() => connections;
    }
}

namespace FastReport.Data
{
    internal static partial class TreeNodeBuilder
    {
        /// <summary>Nodes for the tables of a connection, checked where the table is enabled; each with its columns.</summary>
        public static void CreateConnectionTables(Dictionary dictionary, DataConnectionBase connection, TreeNodeCollection nodes)
        {
            foreach (TableDataSource table in connection.Tables)
            {
                TreeNode node = AddNode(nodes, table.Alias != "" ? table.Alias : table.Name, table, 222);
                node.Checked = table.Enabled;
                AddColumns(node.Nodes, table.Columns, false, true);
            }
        }

        /// <summary>Nodes for columns; with showAll the disabled ones too, each checked where enabled.</summary>
        public static void AddColumns(TreeNodeCollection nodes, IEnumerable<Column> columns, bool showAliases, bool showAll)
        {
            foreach (Column column in columns)
                if (showAll || column.Enabled)
                    AddNode(nodes, showAliases ? column.Alias : column.Name, column, 102).Checked = column.Enabled;
        }
    }
}

/*
 * Shows a report dictionary as a tree whose nodes hold dictionary objects in their Tag, and
 * converts between the selected node and a text path. CreateNodes rebuilds every node from a
 * Dictionary using the Show flags as they are at that moment, and TreeNodeBuilder creates the
 * nodes themselves. Setting DataSource afterwards prunes the built tree down to one data source.
 * SelectedPath reads or selects a node by path, and the expanded-path methods save and restore
 * expansion state across rebuilds by matching FullPath text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Utils;
using FastReport.Data;
using System.Collections.Generic;

namespace DataTree
{
    class DataSourceTreeView : TreeView
    {
        /// <summary>
        /// Holds the path passed to the setter, but the getter overwrites it on every read, so it
        /// works only as scratch space and as the search target.
        /// </summary>
        private string selectedPath;
        private bool showDataSources;
        private bool showColumns;
        private bool showParameters;
        private bool showSystemVariables;
        private bool showNoneNode;
        private bool showAliases;
        private bool showFullNames;
        private bool showTotals;
        /// <summary>
        /// Stored only so it can be read back; pruning happens once in the setter and is not
        /// repeated when nodes are rebuilt.
        /// </summary>
        private DataSourceBase dataSource;

        public DataSourceTreeView()
        {
            ImageList = Res.GetImages();
            selectedPath = "";
            // Only data sources and columns are shown by default, and every other flag starts
            // false.
            SetShowDataSources(true);
            SetShowColumns(true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DataSourceBase DataSource
        {
            get { return dataSource; }
            // Assigning null stores null and leaves the current nodes alone. A non-null value
            // prunes only the nodes that exist now, so it must follow CreateNodes, and a later
            // CreateNodes brings back the full tree.
            set
            {
                dataSource = value;
                if (value != null)
                    FilterNodes(Nodes, value);
            }
        }

        /// <summary>
        /// A node is kept and expanded, with its children left unfiltered, when its Tag is the
        /// target or, according to HasParent, an object the target descends from. Connection nodes
        /// are kept and searched one level down, and every other node at this level is removed.
        /// </summary>
        private void FilterNodes(TreeNodeCollection nodes, DataSourceBase dataSource)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode node = nodes[i];
                if (node.Tag == dataSource || dataSource.HasParent(node.Tag as FastReport.Base))
                {
                    node.Expand();
                }
                else if (node.Tag is DataConnectionBase)
                {
                    FilterNodes(node.Nodes, dataSource);
                }
                else
                {
                    node.Remove();
                    // Removing a node moves the next sibling into index i, so the counter steps
                    // back to examine that sibling instead of skipping it.
                    i--;
                }
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string SelectedPath
        {
            // Recomputed from the selected node on every read; a node whose Tag is not a column,
            // parameter or total gives an empty path.
            get
            {
                selectedPath = "";
                TreeNode node = SelectedNode;
                if (node != null)
                {
                    if (node.Tag is Column)
                    {
                        // Climbs through parent nodes from the column, prepending each node's
                        // text, until it reaches a data source node, whose full name then heads
                        // the path. For example, column "Name" under data source "Customers" gives
                        // the data source's full name, the separator and then "Name".
                        while (true)
                        {
                            if (node.Tag is DataSourceBase)
                            {
                                selectedPath = (node.Tag as DataSourceBase).GetFullName() + StringDecoder.hu("LgA=") + selectedPath;
                                break;
                            }
                            selectedPath = node.Text + (selectedPath == "" ? "" : StringDecoder.hu("LgA=")) + selectedPath;
                            node = node.Parent;
                        }
                    }
                    else if (node.Tag is Parameter || node.Tag is Total)
                    {
                        // Stops at a node with no Tag, such as a category node, or above the root,
                        // so the category label is never part of the path.
                        while (node != null && node.Tag != null)
                        {
                            selectedPath = node.Text + (selectedPath == "" ? "" : StringDecoder.hu("LgA=")) + selectedPath;
                            node = node.Parent;
                        }
                    }
                }
                return selectedPath;
            }
            set
            {
                // The search compares against paths built from aliases and parameter names rather
                // than node text, and it starts at the root with an empty prefix.
                selectedPath = value;
                SelectNodeByPath(Nodes, "");
            }
        }

        /// <summary>
        /// A Show flag only takes effect on the next CreateNodes call; changing one does not
        /// rebuild the tree.
        /// </summary>
        public bool GetShowDataSources()
        {
            return showDataSources;
        }
        public void SetShowDataSources(bool a)
        {
            showDataSources = a;
        }
        public bool GetShowColumns()
        {
            return showColumns;
        }
        public void SetShowColumns(bool a)
        {
            showColumns = a;
        }
        public bool GetShowParameters()
        {
            return showParameters;
        }
        public void SetShowParameters(bool a)
        {
            showParameters = a;
        }
        public bool GetShowSystemVariables()
        {
            return showSystemVariables;
        }
        public void SetShowSystemVariables(bool a)
        {
            showSystemVariables = a;
        }
        public bool GetShowNoneNode()
        {
            return showNoneNode;
        }
        public void SetShowNoneNode(bool a)
        {
            showNoneNode = a;
        }
        public bool GetShowAliases()
        {
            return showAliases;
        }
        public void SetShowAliases(bool a)
        {
            showAliases = a;
        }
        public bool GetShowFullNames()
        {
            return showFullNames;
        }
        public void SetShowFullNames(bool a)
        {
            showFullNames = a;
        }
        public bool GetShowTotals()
        {
            return showTotals;
        }
        public void SetShowTotals(bool a)
        {
            showTotals = a;
        }

        /// <summary>
        /// Collects the FullPath of every expanded node at any depth, so the list can be passed to
        /// SetExpandedPaths after the nodes are recreated.
        /// </summary>
        public List<string> GetExpandedPaths()
        {
            List<string> expanded = new List<string>();
            CollectExpandedPaths(Nodes, expanded);
            return expanded;
        }

        public void SetExpandedPaths(List<string> a)
        {
            ExpandPaths(Nodes, a);
        }

        private void CollectExpandedPaths(TreeNodeCollection nodes, List<string> expanded)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.IsExpanded)
                    expanded.Add(node.FullPath);
                CollectExpandedPaths(node.Nodes, expanded);
            }
        }
        /// <summary>
        /// Expands each node whose FullPath is in the list. Paths match by node text joined with
        /// PathSeparator, so a node renamed between save and restore stays collapsed. Contains
        /// scans the whole list for each node.
        /// </summary>
        private void ExpandPaths(TreeNodeCollection nodes, List<string> expanded)
        {
            foreach (TreeNode node in nodes)
            {
                if (expanded.Contains(node.FullPath))
                    node.Expand();
                ExpandPaths(node.Nodes, expanded);
            }
        }

        /// <summary>
        /// Searches depth first. A node whose Tag is a data source, column, relation or parameter
        /// extends the prefix with its alias, the relation's parent data source alias or the
        /// parameter name, followed by ".". Any other node, such as a category, passes the prefix
        /// on unchanged.
        /// </summary>
        private void SelectNodeByPath(TreeNodeCollection nodes, string prefix)
        {
            string path;
            foreach (TreeNode node in nodes)
            {
                path = "";
                if (node.Tag is DataSourceBase || node.Tag is Column)
                {
                    path = prefix + (node.Tag as DataComponentBase).Alias;
                }
                else if (node.Tag is Relation)
                {
                    path = prefix + (node.Tag as Relation).ParentDataSource.Alias;
                }
                else if (node.Tag is Parameter)
                {
                    path = prefix + (node.Tag as Parameter).Name;
                }

                if (path == selectedPath)
                {
                    SelectedNode = node;
                    // Stops scanning siblings at this level only; callers higher up the recursion
                    // keep looping.
                    break;
                }
                SelectNodeByPath(node.Nodes, path == "" ? prefix : path + ".");
            }
        }

        /// <summary>
        /// Clears and rebuilds all root nodes, so earlier DataSource pruning, selection and
        /// expansion are lost and must be applied again.
        /// </summary>
        public void CreateNodes(Dictionary dictionary)
        {
            Nodes.Clear();

            if (GetShowNoneNode())
            {
                TreeNode noData = Nodes.Add(Res.Get(StringDecoder.hu("TQBpAHMAYwAsAE4AbwBuAGUA")));
                noData.ImageIndex = 76;
                noData.SelectedImageIndex = noData.ImageIndex;
            }

            // When only data sources and columns are enabled, their nodes go directly under the
            // root; otherwise each kind gets its own category node.
            if (GetShowSystemVariables() || GetShowParameters() || GetShowTotals())
            {
                if (GetShowDataSources())
                {
                    TreeNode category = Nodes.Add(Res.Get(StringDecoder.hu("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABXAGkAbgBkAG8AdwAsAEQAaQBjAHQAaQBvAG4AYQByAHkALABEAGEAdABhAFMAbwB1AHIAYwBlAHMA")));
                    category.ImageIndex = 53;
                    category.SelectedImageIndex = category.ImageIndex;
                    TreeNodeBuilder.CreateDataSourceNodes(dictionary, category.Nodes, GetShowFullNames(), GetShowAliases(), GetShowDataSources(), GetShowColumns());
                }

                // The parameter and total categories are left out when the dictionary has none,
                // while the system variable category is added whenever it is enabled.
                if (GetShowParameters() && dictionary.Parameters.Count > 0)
                {
                    TreeNode category = Nodes.Add(Res.Get(StringDecoder.hu("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABXAGkAbgBkAG8AdwAsAEQAaQBjAHQAaQBvAG4AYQByAHkALABQAGEAcgBhAG0AZQB0AGUAcgBzAA==")));
                    category.ImageIndex = 234;
                    category.SelectedImageIndex = category.ImageIndex;
                    TreeNodeBuilder.CreateParameterNodes(dictionary.Parameters, category.Nodes);
                }

                if (GetShowSystemVariables())
                {
                    TreeNode category = Nodes.Add(Res.Get(StringDecoder.hu("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABXAGkAbgBkAG8AdwAsAEQAaQBjAHQAaQBvAG4AYQByAHkALABTAHkAcwB0AGUAbQBWAGEAcgBpAGEAYgBsAGUAcwA=")));
                    category.ImageIndex = 60;
                    category.SelectedImageIndex = category.ImageIndex;
                    TreeNodeBuilder.CreateSystemVariableNodes(dictionary.SystemVariables, category.Nodes);
                }

                if (GetShowTotals() && dictionary.Totals.Count > 0)
                {
                    TreeNode category = Nodes.Add(Res.Get(StringDecoder.hu("")));
                    category.ImageIndex = 132;
                    category.SelectedImageIndex = category.ImageIndex;
                    TreeNodeBuilder.CreateTotalNodes(dictionary.Totals, category.Nodes);
                }
            }
            else
            {
                // Flat mode: data source nodes become root nodes, with no category node above
                // them.
                TreeNodeBuilder.CreateDataSourceNodes(dictionary, Nodes, GetShowFullNames(), GetShowAliases(), GetShowDataSources(), GetShowColumns());
            }
        }
    }
}

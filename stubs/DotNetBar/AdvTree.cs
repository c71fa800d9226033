// Stand-in for the bundled tree control (FastReport.DevComponents.AdvTree) on a plain TreeView:
// nodes with text, tag and child nodes, selection raising AfterNodeSelect, and the style and
// scroll bar settings its callers set. The native scroll bars stand in for the library's own, so
// HScrollBar and VScrollBar are null.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FastReport.DevComponents.AdvTree;
using FastReport.DevComponents.DotNetBar;

namespace FastReport.DevComponents.AdvTree
{
    public enum eColorSchemeStyle { VS2005, Office2007, Metro }

    public enum eTreeAction { Code, Mouse, Keyboard, Expand, Collapse }

    /// <summary>A node: its text and tag are shown and kept by the tree node it is.</summary>
    public class Node : TreeNode
    {
        public Node() { }

        public Node(string text) : base(text) { }

        public new NodeCollection Nodes => new NodeCollection(base.Nodes);
    }

    /// <summary>The child nodes of a tree or a node.</summary>
    public class NodeCollection
    {
        private readonly TreeNodeCollection nodes;

        internal NodeCollection(TreeNodeCollection nodes) { this.nodes = nodes; }

        public int Count => nodes.Count;

        public Node this[int index] => (Node)nodes[index];

        public int Add(Node node) => nodes.Add(node);

        public void Clear() => nodes.Clear();
    }

    /// <summary>How lines between nodes look.</summary>
    public class NodeConnector
    {
        public Color LineColor { get; set; } = SystemColors.ControlText;
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(eTreeAction action, Node node)
        {
            Action = action;
            Node = node;
        }

        public eTreeAction Action { get; }
        public Node Node { get; }
    }

    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

    [System.ComponentModel.ToolboxItem(false)]
    public class AdvTree : TreeView
    {
        private NodeConnector connector;
        private ElementStyle nodeStyle;

        public AdvTree()
        {
            ShowLines = true;
        }

        public new NodeCollection Nodes => new NodeCollection(base.Nodes);

        public new Node SelectedNode
        {
            get => (Node)base.SelectedNode;
            set => base.SelectedNode = value;
        }

        /// <summary>The key of the library's licence; the stand-in keeps it.</summary>
        public string LicenseKey { get; set; } = "";

        public bool AntiAlias { get; set; }
        public eColorSchemeStyle ColorSchemeStyle { get; set; }

        /// <summary>The lines between nodes: shown in its color.</summary>
        public NodeConnector NodesConnector
        {
            get => connector;
            set
            {
                connector = value;
                ShowLines = value != null;
                if (value != null)
                    LineColor = value.LineColor;
            }
        }

        /// <summary>The style of nodes: its text color is the tree's.</summary>
        public ElementStyle NodeStyle
        {
            get => nodeStyle;
            set
            {
                nodeStyle = value;
                if (value != null && value.TextColor != Color.Empty)
                    ForeColor = value.TextColor;
            }
        }

        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();

        public ScrollBarAdv HScrollBar => null;
        public ScrollBarAdv VScrollBar => null;

        public event AdvTreeNodeEventHandler AfterNodeSelect;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            eTreeAction action = e.Action == TreeViewAction.ByMouse ? eTreeAction.Mouse : e.Action == TreeViewAction.ByKeyboard ? eTreeAction.Keyboard : eTreeAction.Code;
            AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(action, e.Node as Node));
        }
    }
}

namespace FastReport.DevComponents.DotNetBar
{
    public enum eScrollBarAppearance { Default, ApplicationScroll }

    /// <summary>The library's scroll bar.</summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class ScrollBarAdv : Control
    {
        public eScrollBarAppearance Appearance { get; set; }
    }

    /// <summary>A style of the library's elements: the text color.</summary>
    public class ElementStyle
    {
        public Color TextColor { get; set; }
    }
}

namespace FastReport.Utils
{
    public static partial class UIStyleUtils
    {
        /// <summary>The tree color scheme that goes with a style.</summary>
        public static eColorSchemeStyle GetColorSchemeStyle(UIStyle style) =>
            style == UIStyle.VisualStudio2012Light || style == UIStyle.Office2013 ? eColorSchemeStyle.Metro :
            style == UIStyle.Office2003 || style == UIStyle.VisualStudio2005 ? eColorSchemeStyle.VS2005 : eColorSchemeStyle.Office2007;
    }
}

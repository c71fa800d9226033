/*
 * Shows a prepared report's outline as a tree and moves the preview to the position stored in a
 * node when it is selected. Assigning PreparedPages clears and rebuilds the tree from the
 * outline's XML items, with each node's Tag holding its XmlItem. Assigning UiStyle sets the tree's
 * colour scheme and scrollbar look. SetPreviewControl must be called before the user selects a
 * node with a position, because the selection handler uses that control with no null check.
 */
using FastReport.DevComponents.AdvTree;
using FastReport.DevComponents.DotNetBar;
using FastReport;
using FastReport.Preview;
using FastReport.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents = FastReport.DevComponents;

namespace PreparedPagesView
{
  internal class PreparedPagesTree : UserControl
  {
    private AdvTree tree;
    private NodeConnector nodeConnector;
    private ElementStyle nodeStyle;
    /// <summary>
    /// Assigned only through SetPreviewControl.
    /// </summary>
    private PreviewControl previewControl;
    private PreparedPages preparedPages;
    private UIStyle uiStyle;

    public PreparedPagesTree()
    {
      this.nodeConnector = new NodeConnector();
      this.nodeConnector.LineColor = SystemColors.ControlText;
      this.nodeStyle = new ElementStyle();
      this.nodeStyle.TextColor = SystemColors.ControlText;

      this.tree = new AdvTree();
      this.tree.LicenseKey = StringDecoder.ig("");
      this.tree.AntiAlias = false;
      this.tree.Font = TextMeasurement.TextMetrics.DefaultFont;
      this.tree.BackColor = SystemColors.Window;
      this.tree.Dock = DockStyle.Fill;
      this.tree.HideSelection = false;
      this.tree.HotTracking = true;
      this.tree.NodesConnector = this.nodeConnector;
      this.tree.NodeStyle = this.nodeStyle;
      this.tree.Styles.Add(this.nodeStyle);
      // Selecting a node is what drives preview navigation.
      this.tree.AfterNodeSelect += new AdvTreeNodeEventHandler(this.OnAfterNodeSelect);
      this.Controls.Add(this.tree);
    }

    internal PreparedPages PreparedPages
    {
      get
      {
        return this.preparedPages;
      }
      set
      {
        this.preparedPages = value;
        // The tree is rebuilt on every assignment, and null leaves it empty.
        this.UpdateTree();
      }
    }

    internal UIStyle UiStyle
    {
      get
      {
        return this.uiStyle;
      }
      set
      {
        this.uiStyle = value;
        this.tree.ColorSchemeStyle = UIStyleUtils.GetColorSchemeStyle(value);
        eScrollBarAppearance scrollBarAppearance = eScrollBarAppearance.Default;
        // Office2007 colour schemes get application-style scrollbars, and every other scheme gets
        // the default.
        if (this.tree.ColorSchemeStyle == DevComponents.AdvTree.eColorSchemeStyle.Office2007)
          scrollBarAppearance = eScrollBarAppearance.ApplicationScroll;
        // A scrollbar may be null, so each one is updated only when it exists.
        if (this.tree.HScrollBar != null)
          ((ScrollBarAdv) this.tree.HScrollBar).Appearance = scrollBarAppearance;
        if (this.tree.VScrollBar != null)
          ((ScrollBarAdv) this.tree.VScrollBar).Appearance = scrollBarAppearance;
        this.tree.Refresh();
      }
    }

    /// <summary>
    /// Recursive walk: the root item (Parent is null) makes no node, so its children become
    /// top-level nodes. Every other item adds a node with its converted text and its XmlItem as
    /// Tag, and its children go beneath that node. A root holding two chapters with one section
    /// each gives two top-level nodes with one child each.
    /// </summary>
    private void AddNodes(XmlItem item, NodeCollection nodes)
    {
      if (item.Parent != null)
      {
        string text = Converter.FromXml(item.GetProp(StringDecoder.ig("VABlAHgAdAA=")));
        Node node = new Node();
        node.Text = text;
        node.Tag = item;
        nodes.Add(node);
        nodes = node.Nodes;
      }
      for (int index = 0; index < item.Count; ++index)
        this.AddNodes(item[index], nodes);
    }

    private void UpdateTree()
    {
      this.tree.Nodes.Clear();
      if (this.PreparedPages == null)
        return;
      PageOutlineData outline = this.PreparedPages.GetOutlineData();
      this.tree.BeginUpdate();
      this.AddNodes(outline.GetRootItem(), this.tree.Nodes);
      // When the outline has a single top-level entry, it is expanded so its contents show at
      // once.
      if (this.tree.Nodes.Count == 1)
        this.tree.Nodes[0].Expand();
      this.tree.EndUpdate();
      // Assigning the current style again re-applies scrollbar appearance and refreshes, because
      // the rebuild may have created scrollbars.
      this.UiStyle = this.UiStyle;
    }

    private void OnAfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
    {
      // Selections are ignored while the control is hidden or when no node is given.
      if (!this.Visible || e.Node == null)
        return;
      string prop1 = (e.Node.Tag as XmlItem).GetProp(StringDecoder.ig("UABhAGcAZQA="));
      // A node without a page value does not navigate; a non-numeric value makes int.Parse throw.
      if (prop1 == "")
        return;
      int num = int.Parse(prop1);
      string prop2 = (e.Node.Tag as XmlItem).GetProp(StringDecoder.ig(""));
      if (prop2 == "")
        return;
      // The second property is read as a float and used as the vertical offset. The stored page
      // number is passed plus one, so a stored 0 goes to page 1.
      float single = (float) Converter.FromString(typeof (float), prop2);
      this.previewControl.PositionTo(num + 1, new PointF(0.0f, single));
    }

    internal void SetPreviewControl(PreviewControl control)
    {
      this.previewControl = control;
    }
  }
}

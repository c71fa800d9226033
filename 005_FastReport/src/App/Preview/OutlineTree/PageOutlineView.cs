/*
 * A user control that shows a report's outline as a tree and scrolls a preview to the chosen
 * entry. SetPreparedPages stores the pages and rebuilds the tree from their outline XML, creating
 * one node per item below the root and tagging each node with its XmlItem. Selecting a node reads
 * page and position properties from that item and calls PositionTo on the preview given to
 * SetPreviewControl. SetUIStyle maps the UI style onto the tree's colour scheme and scroll bars,
 * and UpdateTree reapplies it after each rebuild.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using FastReport;
using FastReport.Preview;
using FastReport.Utils;
using dU9uvIfKtQGXi67TIin;

namespace App.Preview.OutlineTree
{
	internal class PageOutlineView : UserControl
	{
		private AdvTree tree;

		private NodeConnector connector;

		private ElementStyle nodeStyle;

		private PreviewControl preview;

		private PreparedPages preparedPages;

		private UIStyle style;

		internal PreparedPages GetPreparedPages()
		{
			return this.preparedPages;
		}

		internal void SetPreparedPages(PreparedPages pages)
		{
			this.preparedPages = pages;
			this.UpdateTree();
		}

		internal UIStyle GetUIStyle()
		{
			return this.style;
		}

		internal void SetUIStyle(UIStyle value)
		{
			this.style = value;
			this.tree.ColorSchemeStyle = UIStyleUtils.GetColorSchemeStyle(value);
			eScrollBarAppearance appearance = eScrollBarAppearance.Default;
			// Only the Metro colour scheme switches the scroll bars to the application appearance;
			// every other scheme keeps the default.
			if (this.tree.ColorSchemeStyle == DevComponents.AdvTree.eColorSchemeStyle.Metro)
			{
				appearance = eScrollBarAppearance.ApplicationScroll;
			}
			// Either scroll bar may be null, so each one is checked before its appearance is set.
			if (this.tree.HScrollBar != null)
			{
				this.tree.HScrollBar.Appearance = appearance;
			}
			if (this.tree.VScrollBar != null)
			{
				this.tree.VScrollBar.Appearance = appearance;
			}
			this.tree.Refresh();
		}

		private void AddNodes(XmlItem item, NodeCollection nodes)
		{
			// The root item has no parent and gets no node, so its children go straight into the
			// given collection and become top-level nodes.
			if (item.Parent != null)
			{
				string text = Converter.FromXml(item.GetProp(EncodedStrings.gv("VABlAHgAdAA=")));
				Node node = new Node();
				node.Text = text;
				node.Tag = item;
				nodes.Add(node);
				nodes = node.Nodes;
			}
			for (int i = 0; i < item.Count; i++)
			{
				this.AddNodes(item[i], nodes);
			}
		}

		private void UpdateTree()
		{
			// The tree is cleared before the null check, so null pages leave it empty.
			this.tree.Nodes.Clear();
			if (this.GetPreparedPages() != null)
			{
				ReportPageData pageData = this.GetPreparedPages().GAhyndHQ7();
				this.tree.BeginUpdate();
				this.AddNodes(pageData.ilMCU03hd(), this.tree.Nodes);
				// A lone top-level node is expanded so its children show at once.
				if (this.tree.Nodes.Count == 1)
				{
					this.tree.Nodes[0].Expand();
				}
				this.tree.EndUpdate();
				this.SetUIStyle(this.GetUIStyle());
			}
		}

		private void OnAfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
		{
			// Selections made while the control is hidden, or with no node, don't move the
			// preview.
			if (!base.Visible || e.Node == null)
			{
				return;
			}
			XmlItem xmlItem = e.Node.Tag as XmlItem;
			string prop = xmlItem.GetProp(EncodedStrings.gv("UABhAGcAZQA="));
			// Navigation needs both properties to be non-empty. int.Parse throws on a page value
			// that isn't numeric.
			if (prop != "")
			{
				int num = int.Parse(prop);
				prop = xmlItem.GetProp(EncodedStrings.gv(""));
				if (prop != "")
				{
					float num2 = (float)Converter.FromString(typeof(float), prop);
					// The preview receives the stored page plus one, so a stored page of 0
					// positions to page 1. The position is used as the Y offset, with X set to 0.
					this.preview.PositionTo(num + 1, new PointF(0f, num2));
				}
			}
		}

		internal void SetPreviewControl(PreviewControl control)
		{
			this.preview = control;
		}

		public PageOutlineView()
		{
			this.connector = new NodeConnector();
			this.connector.LineColor = SystemColors.ControlText;
			this.nodeStyle = new ElementStyle();
			this.nodeStyle.TextColor = SystemColors.ControlText;
			this.tree = new AdvTree();
			this.tree.LicenseKey = EncodedStrings.gv("");
			this.tree.AntiAlias = false;
			this.tree.Font = DefaultSettings.FontHelper.ks();
			this.tree.BackColor = SystemColors.Window;
			this.tree.Dock = DockStyle.Fill;
			this.tree.HideSelection = false;
			this.tree.HotTracking = true;
			this.tree.NodesConnector = this.connector;
			this.tree.NodeStyle = this.nodeStyle;
			this.tree.Styles.Add(this.nodeStyle);
			this.tree.AfterNodeSelect += OnAfterNodeSelect;
			this.Controls.Add(this.tree);
		}
	}
}

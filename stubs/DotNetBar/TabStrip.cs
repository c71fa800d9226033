// Stand-in for the bundled toolbar library's tab strip (FastReport.DevComponents.DotNetBar): a row
// of tabs drawn on a plain Windows Forms control; a click selects a tab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    public enum eTabStripAlignment { Top, Bottom, Left, Right }
    public enum eTabLayoutType { FitContainer, FixedWithNavigationBox, MultiLine }
    public enum eTabStripStyle { Office2007Document, Flat, VS2005Document }
    public enum eStyle { Office2007Blue, Office2010Silver, VisualStudio2012Light, Office2016 }

    /// <summary>The style all controls of the library follow.</summary>
    public static class StyleManager
    {
        public static eStyle Style { get; set; } = eStyle.Office2007Blue;
    }

    /// <summary>The colors of a tab strip.</summary>
    public class TabColorScheme
    {
        public TabColorScheme(eTabStripStyle style) { }
        public Color TabItemHotText { get; set; } = SystemColors.ControlText;
        public Color TabItemSelectedText { get; set; } = SystemColors.ControlText;
    }

    public class TabItem
    {
        public string Text { get; set; } = "";
        public Image Image { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        internal Rectangle Bounds { get; set; }
        internal TabStrip Owner { get; set; }

        /// <summary>Whether the mouse is over this tab.</summary>
        public bool IsMouseOver => Owner != null && Bounds.Contains(Owner.PointToClient(Control.MousePosition));
    }

    public class TabStripTabChangedEventArgs : EventArgs
    {
        public TabStripTabChangedEventArgs(TabItem oldTab, TabItem newTab) { OldTab = oldTab; NewTab = newTab; }
        public TabItem OldTab { get; }
        public TabItem NewTab { get; }
    }

    public class TabStripTabMovedEventArgs : EventArgs
    {
        public int OldIndex { get; set; }
        public int NewIndex { get; set; }
        public bool Cancel { get; set; }
    }

    public class TabStripActionEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>The tabs of a strip.</summary>
    public class TabsCollection : IEnumerable
    {
        private readonly List<TabItem> list = new List<TabItem>();
        private readonly TabStrip owner;

        internal TabsCollection(TabStrip owner) { this.owner = owner; }

        public int Count => list.Count;
        public TabItem this[int index] => list[index];
        public int IndexOf(TabItem tab) => list.IndexOf(tab);

        public void Add(TabItem tab)
        {
            tab.Owner = owner;
            list.Add(tab);
            owner.TabsChanged();
        }

        public void Clear()
        {
            list.Clear();
            owner.TabsChanged();
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    [System.ComponentModel.ToolboxItem(false)]
    public class TabStrip : Control
    {
        private TabItem selected;

        public TabStrip()
        {
            Tabs = new TabsCollection(this);
            DoubleBuffered = true;
        }

        public TabsCollection Tabs { get; }
        /// <summary>
        /// In this stub, alignment, layout type, style, color scheme and the close button are only
        /// stored: OnPaint always draws the tabs in one row along the top in system colors, while
        /// the library's tab strip places and draws its tabs by these settings.
        /// </summary>
        public eTabStripAlignment TabAlignment { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        public eTabStripStyle Style { get; set; }
        public TabColorScheme ColorScheme { get; set; } = new TabColorScheme(eTabStripStyle.Office2007Document);
        public bool AutoHideSystemBox { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public bool CloseButtonVisible { get; set; }

        public event EventHandler<TabStripTabChangedEventArgs> SelectedTabChanged;
        /// <summary>
        /// This stub never raises TabMoved or TabItemClose, because it has neither tab dragging nor
        /// a close button; the library's strip raises them when the user moves or closes a tab.
        /// </summary>
        public event EventHandler<TabStripTabMovedEventArgs> TabMoved;
        public event EventHandler<TabStripActionEventArgs> TabItemClose;

        public TabItem SelectedTab
        {
            get => selected;
            set
            {
                if (selected == value)
                    return;
                TabItem old = selected;
                selected = value;
                Invalidate();
                SelectedTabChanged?.Invoke(this, new TabStripTabChangedEventArgs(old, value));
            }
        }

        public int SelectedTabIndex
        {
            get => selected == null ? -1 : Tabs.IndexOf(selected);
            set => SelectedTab = value >= 0 && value < Tabs.Count ? Tabs[value] : null;
        }

        internal void TabsChanged()
        {
            if (selected != null && Tabs.IndexOf(selected) < 0)
                selected = null;
            Invalidate();
        }

        private IEnumerable<TabItem> VisibleTabs => Tabs.Cast<TabItem>().Where(t => t.Visible);

        /// <summary>Selects the next visible tab; false at the last one.</summary>
        public bool SelectNextTab()
        {
            TabItem next = VisibleTabs.SkipWhile(t => t != selected).Skip(1).FirstOrDefault();
            if (next == null)
                return false;
            SelectedTab = next;
            return true;
        }

        public bool SelectPreviousTab()
        {
            TabItem prev = VisibleTabs.TakeWhile(t => t != selected).LastOrDefault();
            if (prev == null)
                return false;
            SelectedTab = prev;
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            int x = 2;
            foreach (TabItem tab in VisibleTabs)
            {
                int w = TextRenderer.MeasureText(tab.Text, Font).Width + 16;
                tab.Bounds = new Rectangle(x, 2, w, Height - 4);
                e.Graphics.FillRectangle(tab == selected ? SystemBrushes.Window : SystemBrushes.ControlLight, tab.Bounds);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, tab.Bounds);
                TextRenderer.DrawText(e.Graphics, tab.Text, Font, tab.Bounds, ForeColor);
                x += w + 2;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TabItem hit = VisibleTabs.FirstOrDefault(t => t.Bounds.Contains(e.Location));
            if (hit != null)
                SelectedTab = hit;
        }
    }
}

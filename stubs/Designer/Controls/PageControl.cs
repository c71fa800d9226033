// Stand-in for the missing report designer's controls: a container that shows one of its pages at a
// time, with the pages' captions as a list on the left (hidden when there is only one page).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FastReport.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class PageControl : UserControl
    {
        private readonly ListBox selector = new ListBox { Dock = DockStyle.Left, Width = 120, IntegralHeight = false };
        private int activePageIndex = -1;
        private readonly List<PageControlPage> pages = new List<PageControlPage>();

        public event EventHandler PageSelected;

        public PageControl()
        {
            Controls.Add(selector);
            selector.SelectedIndexChanged += (s, e) => ActivePageIndex = selector.SelectedIndex;
        }

        /// <summary>The pages, in the order they were added.</summary>
        public PageControlPage[] Pages => pages.ToArray();

        public int ActivePageIndex
        {
            get => activePageIndex;
            set
            {
                PageControlPage[] pages = Pages;
                if (value < 0 || value >= pages.Length)
                    return;
                activePageIndex = value;
                for (int i = 0; i < pages.Length; i++)
                    pages[i].Visible = i == value;
                pages[value].BringToFront();
                if (selector.SelectedIndex != value)
                    selector.SelectedIndex = value;
                PageSelected?.Invoke(this, EventArgs.Empty);
            }
        }

        public PageControlPage ActivePage => activePageIndex < 0 ? null : Pages[activePageIndex];

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!(e.Control is PageControlPage))
                return;
            pages.Add((PageControlPage)e.Control);
            e.Control.TextChanged += (s, a) => UpdateSelector();
            UpdateSelector();
            if (activePageIndex < 0)
                ActivePageIndex = 0;
            else
                e.Control.Visible = false;
        }

        private void UpdateSelector()
        {
            PageControlPage[] pages = Pages;
            selector.Items.Clear();
            selector.Items.AddRange(pages.Select(p => (object)p.Text).ToArray());
            selector.Visible = pages.Length > 1;
            if (activePageIndex >= 0 && activePageIndex < pages.Length)
                selector.SelectedIndex = activePageIndex;
        }
    }

    /// <summary>A page of a PageControl.</summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class PageControlPage : Panel
    {
        public PageControlPage()
        {
            Dock = DockStyle.Fill;
        }
    }
}

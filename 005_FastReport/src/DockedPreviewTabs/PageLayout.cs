namespace DockedPreviewTabs
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Places the pages of a preview tab one below another, centered in the tab's width, with a gap
    /// around each. Sizes are in screen pixels at the tab's zoom.
    /// </summary>
    internal class PageLayout
    {
        private const int Gap = 10;
        private readonly List<Size> sizes = new List<Size>();
        private readonly List<Rectangle> bounds = new List<Rectangle>();
        private int width;

        public int Count
        {
            get { return sizes.Count; }
        }

        public void Clear()
        {
            sizes.Clear();
            bounds.Clear();
        }

        /// <summary>Adds a page of the given size (pixels at zoom 1).</summary>
        public void AddPage(SizeF size, float zoom)
        {
            sizes.Add(new Size((int)(size.Width * zoom), (int)(size.Height * zoom)));
        }

        /// <summary>Places the pages in a view of the given width.</summary>
        public void Arrange(int clientWidth)
        {
            bounds.Clear();
            width = Gap * 2;
            foreach (Size s in sizes)
                width = System.Math.Max(width, s.Width + Gap * 2);
            width = System.Math.Max(width, clientWidth);
            int y = Gap;
            foreach (Size s in sizes)
            {
                bounds.Add(new Rectangle((width - s.Width) / 2, y, s.Width, s.Height));
                y += s.Height + Gap;
            }
        }

        /// <summary>The size of the whole layout, with room below the last page to scroll it to the top.</summary>
        public Size GetLayoutSize()
        {
            return bounds.Count == 0 ? Size.Empty : new Size(width, bounds[bounds.Count - 1].Bottom + bounds[bounds.Count - 1].Height);
        }

        /// <summary>The bounds of a page; empty for an index out of range.</summary>
        public Rectangle GetPageBounds(int index)
        {
            return index >= 0 && index < bounds.Count ? bounds[index] : Rectangle.Empty;
        }

        /// <summary>The index of the page at a height: the last one that starts above it.</summary>
        public int GetPageAtHeight(int y)
        {
            int index = 0;
            for (int i = 0; i < bounds.Count; i++)
                if (bounds[i].Top - Gap <= y)
                    index = i;
            return index;
        }

        /// <summary>The first page seen from a height on.</summary>
        public int GetFirstVisiblePage(int y)
        {
            for (int i = 0; i < bounds.Count; i++)
                if (bounds[i].Bottom >= y)
                    return i;
            return bounds.Count - 1;
        }

        /// <summary>The last page seen above a height.</summary>
        public int GetLastVisiblePage(int y)
        {
            for (int i = bounds.Count - 1; i >= 0; i--)
                if (bounds[i].Top <= y)
                    return i;
            return 0;
        }

        /// <summary>The page at a point; the nearest one by height when the point is in a gap.</summary>
        public int GetPageAt(int x, int y)
        {
            return GetPageAtHeight(y);
        }

        /// <summary>Whether two pages share a row; pages stand one a row here.</summary>
        public bool AreOnSameRow(int index1, int index2)
        {
            return index1 == index2;
        }
    }
}

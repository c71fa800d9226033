// Stand-in for the missing report engine: the outline and the bookmarks of prepared pages. A band
// with an OutlineExpression adds an outline entry each time it is printed (a detail band's entries
// go under its master's last entry); a band or object with a Bookmark adds a named place. Both
// point at a prepared page and the offset on it (pixels below the top margin).
using System.Collections.Generic;
using System.Linq;
using FastReport.Preview;

namespace FastReport
{
    public abstract partial class ReportComponentBase
    {
        /// <summary>The name, an expression in square brackets allowed, of the place this object marks.</summary>
        public string Bookmark { get; set; } = "";
    }

    public abstract partial class BandBase
    {
        /// <summary>The text, expressions in square brackets allowed, of the outline entry each print of this band adds.</summary>
        public string OutlineExpression { get; set; } = "";
    }

    internal partial class ReportEngine
    {
        private readonly List<OutlineEntry> outlineLevels = new List<OutlineEntry>();

        /// <summary>Adds the outline entry and the bookmarks of a band printed at <paramref name="offset"/> of the current page.</summary>
        private void OutputMarks(BandBase band, float offset)
        {
            PreparedPages pages = report.PreparedPages;
            if (!string.IsNullOrEmpty(band.OutlineExpression))
            {
                int level = 0;
                for (Base b = band.Parent; b is DataBand; b = b.Parent)
                    level++;
                if (level > outlineLevels.Count)
                    level = outlineLevels.Count;
                List<OutlineEntry> list = level == 0 ? pages.Outline.Entries : outlineLevels[level - 1].Children;
                OutlineEntry entry = new OutlineEntry { Text = Calc(band.OutlineExpression), Page = current, Offset = offset };
                list.Add(entry);
                outlineLevels.RemoveRange(level, outlineLevels.Count - level);
                outlineLevels.Add(entry);
            }
            foreach (ReportComponentBase obj in new ReportComponentBase[] { band }.Concat(band.Objects))
                if (!string.IsNullOrEmpty(obj.Bookmark))
                    pages.Bookmarks.Add(Calc(obj.Bookmark), current, offset + (obj == band ? 0 : obj.Top));
        }
    }
}

namespace FastReport.Preview
{
    /// <summary>An outline entry: a text, the page and offset it goes to, and entries below it.</summary>
    public class OutlineEntry
    {
        public string Text { get; set; } = "";
        public PreparedPage Page { get; set; }
        public float Offset { get; set; }
        public List<OutlineEntry> Children { get; } = new List<OutlineEntry>();
    }

    /// <summary>The outline of the prepared pages.</summary>
    public class Outline
    {
        private readonly PreparedPages pages;

        internal Outline(PreparedPages pages) { this.pages = pages; }

        internal List<OutlineEntry> Entries { get; } = new List<OutlineEntry>();

        /// <summary>The top entries that point at pages still among the prepared pages.</summary>
        public IEnumerable<OutlineEntry> Items => Entries.Where(e => pages.Contains(e.Page));

        /// <summary>The index of the page an entry goes to.</summary>
        public int PageIndexOf(OutlineEntry entry) => pages.IndexOf(entry.Page);
    }

    /// <summary>A named place: the index of its prepared page and its offset there.</summary>
    public class BookmarkLocation
    {
        public int PageIndex;
        public float Offset;
    }

    /// <summary>The bookmarks of the prepared pages, by name.</summary>
    public class Bookmarks
    {
        private readonly PreparedPages pages;
        private readonly Dictionary<string, KeyValuePair<PreparedPage, float>> items = new Dictionary<string, KeyValuePair<PreparedPage, float>>();

        internal Bookmarks(PreparedPages pages) { this.pages = pages; }

        /// <summary>Marks a place; a name marked again keeps its first place.</summary>
        public void Add(string name, PreparedPage page, float offset)
        {
            if (!items.TryGetValue(name, out KeyValuePair<PreparedPage, float> old) || !pages.Contains(old.Key))
                items[name] = new KeyValuePair<PreparedPage, float>(page, offset);
        }

        /// <summary>The place of a bookmark, or null when no page among the prepared pages has it.</summary>
        public BookmarkLocation Find(string name)
        {
            if (name == null || !items.TryGetValue(name, out KeyValuePair<PreparedPage, float> place) || !pages.Contains(place.Key))
                return null;
            return new BookmarkLocation { PageIndex = pages.IndexOf(place.Key), Offset = place.Value };
        }
    }

    public partial class PreparedPages
    {
        private Outline outline;
        private Bookmarks bookmarks;

        public Outline Outline => outline ?? (outline = new Outline(this));

        public Bookmarks Bookmarks => bookmarks ?? (bookmarks = new Bookmarks(this));

        /// <summary>The bookmarks.</summary>
        public Bookmarks GetBookmarks() => Bookmarks;
    }
}

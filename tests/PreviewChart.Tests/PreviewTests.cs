/*
 * Opens a three-page report in a PreviewControl hosted on a shown form. The tests then check page
 * navigation, the outline tree, text search, a bookmark hyperlink click, page drawing, and saving
 * and reloading prepared pages in a preview tab. Each test gets a fresh form, report and preview
 * from the constructor, and Dispose closes them. Private members of PreviewTab and PageLayout are
 * reached by name through reflection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.DevComponents.AdvTree;
using FastReport.Preview;
using PreparedPagesView;
using DockedPreviewTabs;
using Xunit;

// the tests make windows: they run one at a time, on one thread
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PreviewChart.Tests
{
    /// <summary>The preview control with the project's preview tab and outline tree.</summary>
    public class PreviewTests : IDisposable
    {
        private readonly Report report = new Report();
        private readonly Form form = new Form { Size = new Size(800, 600) };
        private readonly PreviewControl preview = new PreviewControl { Dock = DockStyle.Fill };

        public PreviewTests()
        {
            DataTable table = new DataTable("Rows");
            table.Columns.Add("Name");
            foreach (string name in new[] { "Alpha", "Beta", "Gamma" })
                table.Rows.Add(name);
            report.RegisterData(table, "Rows");
            // each row fills a page: three pages, an outline entry and a bookmark for each
            report.LoadFromString(@"<Report><ReportPage Name=""Page1""><DataBand Name=""Data1"" Height=""900"" DataSource=""Rows""
 OutlineExpression=""[Rows.Name]"" Bookmark=""[Rows.Name]""><TextObject Name=""Text1"" Top=""100"" Width=""200"" Height=""20"" Text=""Row [Rows.Name]"" />
<TextObject Name=""Link"" Top=""200"" Width=""200"" Height=""20"" Text=""to Gamma"" HyperlinkKind=""Bookmark"" HyperlinkValue=""Gamma"" /></DataBand></ReportPage></Report>");
            report.RegisterData(table, "Rows");
            form.Controls.Add(preview);
            form.Show();
            report.Preview = preview;
            // With Preview set, Show puts the prepared pages in this control.
            report.Show();
            // Lets the form process its pending window messages before any test runs.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
            report.Dispose();
        }

        [Fact]
        public void ThreePageReport_OpensInTheTab_AndNextLastMove()
        {
            // PageNo counts from 1.
            Assert.Equal(3, preview.PageCount);
            Assert.Equal(1, preview.PageNo);
            preview.Next();
            Assert.Equal(2, preview.PageNo);
            preview.Last();
            Assert.Equal(3, preview.PageNo);
            // Next on the last page stays there instead of wrapping.
            preview.Next();
            Assert.Equal(3, preview.PageNo);
            preview.First();
            Assert.Equal(1, preview.PageNo);
        }

        [Fact]
        public void Outline_HasANodeForEachPage_AndPositionToGoesToItsPage()
        {
            AdvTree tree = preview.Controls.OfType<PreparedPagesTree>().Single().Controls.OfType<AdvTree>().Single();
            Assert.Equal(3, tree.Nodes.Count);
            PageOutlineData outline = report.PreparedPages.GetOutlineData();
            // The outline stores the page as a zero-based string: the third entry, Gamma, is on
            // page index 2.
            Assert.Equal("2", outline.GetRootItem()[2].GetProp("Page"));
            Assert.Equal("Gamma", outline.GetRootItem()[2].GetProp("Text"));
            // PositionTo takes a one-based page number, so 3 reaches the Gamma page.
            preview.PositionTo(3, PointF.Empty);
            Assert.Equal(3, preview.PageNo);
        }

        private PreviewTab Tab => preview.CurrentTab;

        [Fact]
        public void Search_FindsTheTextOnItsPage_ThenNoMore()
        {
            // With these arguments, the lower-case query finds "Row Gamma" and moves to its page.
            Assert.True(Tab.StartSearch("row gamma", false, true));
            Assert.Equal(3, preview.PageNo);
            Assert.False(Tab.HasSearchResult());
            // With the same flags, a query that is only part of that text finds nothing.
            Assert.False(Tab.StartSearch("row gam", false, true));
            Assert.False(Tab.StartSearch("row gamma", true, false));
        }

        [Fact]
        public void BookmarkLink_Click_GoesToTheBookmarkedPage()
        {
            BookmarkLocation place = report.PreparedPages.GetBookmarks().Find("Gamma");
            // PageIndex is zero-based, so the click below must land on PageNo 3.
            Assert.Equal(2, place.PageIndex);
            // An unknown bookmark name gives null instead of throwing.
            Assert.Null(report.PreparedPages.GetBookmarks().Find("Delta"));

            // the pointer over the link on page 1, at zoom 1, then a click
            Tab.SetZoom(1);
            // GetPageBounds on the tab's private layout gives the first page's rectangle inside
            // the tab.
            Rectangle page = (Rectangle)typeof(PageLayout).GetMethod("GetPageBounds").Invoke(typeof(PreviewTab).GetField("layout", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tab), new object[] { 0 });
            TextObject link = report.PreparedPages[0].Objects.OfType<TextObject>().Single(t => t.Text == "to Gamma");
            // Aims five pixels into the link's box, offset by the page's origin and by the scroll
            // position, which is negative once scrolled. This only holds at the zoom of 1 set
            // above.
            Point p = new Point(page.X + (int)link.Left + 5 + Tab.AutoScrollPosition.X, page.Y + (int)link.Top + 5 + Tab.AutoScrollPosition.Y);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0);
            // A move with no button comes first, so the tab has seen the pointer over the link
            // before the left button is released.
            Invoke("OnMouseMove", e);
            Invoke("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Assert.Equal(3, preview.PageNo);
        }

        [Fact]
        public void Page_IsDrawnWithTheObjectsBorders()
        {
            TextObject text = report.PreparedPages[0].Objects.OfType<TextObject>().First();
            // The border is set on the prepared page's object before drawing, so the drawn page
            // must show these values.
            text.Border.Lines = BorderLines.All;
            text.Border.Color = Color.Red;
            text.Border.Width = 4;
            using (Bitmap bitmap = new Bitmap(800, 1200))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // as the tab draws each page
                report.PreparedPages.GetPage(0).Draw(new FastReport.Utils.FRPaintEventArgs(g, 1, 1, new FastReport.Utils.GraphicCache()));
                // Samples the left edge halfway down the text, where the 4 px red border line
                // runs.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel((int)text.Left, (int)(text.Top + text.Height / 2)).ToArgb());
            }
        }

        [Fact]
        public void SavedPages_LoadIntoATab()
        {
            string file = System.IO.Path.GetTempFileName();
            try
            {
                Tab.SaveToFile(file);
                using (Report other = new Report())
                using (PreviewControl second = new PreviewControl())
                {
                    other.Preview = second;
                    // With no pages prepared, the second preview opens empty.
                    other.ShowPrepared();
                    Assert.Equal(0, second.PageCount);
                    // Loading the saved file into the tab fills the other report's prepared pages,
                    // as the Beta check on index 1 shows.
                    second.CurrentTab.LoadFromFile(file);
                    Assert.Equal(3, second.PageCount);
                    Assert.Equal(1, second.PageNo);
                    Assert.Equal("Row Beta", other.PreparedPages[1].Objects.OfType<TextObject>().First().Text);
                }
            }
            finally
            {
                // Deleted in finally so a failed assertion leaves no temp file behind.
                System.IO.File.Delete(file);
            }
        }

        private void Invoke(string method, MouseEventArgs e) =>
            typeof(PreviewTab).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tab, new object[] { e });
    }
}

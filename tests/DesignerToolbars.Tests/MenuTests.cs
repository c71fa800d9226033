/*
 * Tests each designer context menu by building it for the current selection, raising its items'
 * clicks and checking the report objects, the selection and the designer's Modified flag
 * afterwards. Every test has its own fixture, so no change carries over to the next. A menu reads
 * the selection's state when it is built, which is why tests build a new one to see updated
 * Enabled or Checked states. Checks made after undo or a save reload objects and look them up
 * again by name, and the theory at the end opens the menus by right-clicking the page view.
 */
using System.Linq;
using System.Windows.Forms;
using App.Designer.PictureMenus;
using BandMenus;
using DataBandDesign;
using FastReport;
using FastReport.DevComponents.DotNetBar;
using FastReport.Matrix;
using FastReport.Table;
using MatrixDesigner;
using MatrixMenus;
using TableMenus;
using Xunit;

namespace DesignerToolbars.Tests
{
    public class MenuTests
    {
        [Fact]
        public void BandMenu_StartNewPageAndChildBand()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                BandBase title = f.Page.ReportTitle;
                f.Select(title);
                // The menu is built after Select, since it takes its checked and enabled states
                // from the selected band.
                BandContextMenu menu = new BandContextMenu(f.Designer);
                Assert.False(menu.StartNewPageItem.Checked);
                menu.StartNewPageItem.RaiseClick();
                Assert.True(title.StartNewPage);

                menu.AddChildBandItem.RaiseClick();
                Assert.NotNull(title.Child);
                // The new child band is placed directly after its parent in the page's band list.
                Assert.Same(title.Child, f.Page.Bands[f.Page.Bands.IndexOf(title) + 1]);
                // A fresh menu shows the item disabled because the title now has a child.
                Assert.False(new BandContextMenu(f.Designer).AddChildBandItem.Enabled);
                Assert.True(f.Designer.Modified);
            }
        }

        [Fact]
        public void BandMenu_PageHeaderCannotStartNewPage()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                // Going by these checks, a page header can neither start a new page nor be printed
                // at the bottom.
                f.Select(f.Page.PageHeader);
                BandContextMenu menu = new BandContextMenu(f.Designer);
                Assert.False(menu.StartNewPageItem.Enabled);
                Assert.False(menu.PrintOnBottomItem.Enabled);
            }
        }

        [Fact]
        public void DataBandMenu_KeepTogetherAndDetailBand()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Data);
                DataBandMenu menu = new DataBandMenu(f.Designer);
                menu.KeepTogetherItem.RaiseClick();
                Assert.True(f.Data.KeepTogether);

                // The detail band is added inside the data band itself, not to the page, so it is
                // the data band's only band and has it as parent.
                menu.AddBandItem.RaiseClick();
                DataBand detail = Assert.IsType<DataBand>(Assert.Single(f.Data.Bands));
                Assert.Same(f.Data, detail.Parent);
                // A data band that already has a detail band gets no second one from the menu.
                Assert.False(new DataBandMenu(f.Designer).AddBandItem.Enabled);

                // the detail band is kept in the report file
                Report copy = new Report();
                // Saving and loading the report text into a new Report checks that the detail band
                // is written out.
                copy.LoadFromString(f.Report.SaveToString());
                Assert.Single(((DataBand)copy.FindObject(f.Data.Name)).Bands);
            }
        }

        [Fact]
        public void PictureMenu_SetsTheSizeMode()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Picture);
                PictureSizeMenu menu = new PictureSizeMenu(f.Designer);
                // Normal is checked because the fixture created the picture in that mode.
                Assert.True(menu.NormalItem.Checked);
                menu.ZoomItem.RaiseClick();
                Assert.Equal(PictureBoxSizeMode.Zoom, f.Picture.SizeMode);
            }
        }

        [Fact]
        public void MatrixMenu_ShowTitleRebuildsTheMatrix()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Matrix);
                // The row count before the change is kept to check both the added row and the
                // undo.
                int rows = f.Matrix.Rows.Count;
                MatrixObjectMenu menu = new MatrixObjectMenu(f.Designer);
                // The item is a private field of the menu, read by name through the fixture's
                // reflection helper.
                DesignerFixture.Field<ButtonItem>(menu, "miShowTitle").RaiseClick();
                Assert.True(f.Matrix.ShowTitle);
                Assert.Equal(rows + 1, f.Matrix.Rows.Count);
                // The added title row shows "Title" in the cell at index [1, 0].
                Assert.Equal("Title", f.Matrix[1, 0].Text);

                // undo reloads the matrix from the report file as it was before, headers and cells in their places
                f.Designer.cmdUndo.Invoke();
                // Undo replaces the report's objects, so f.Matrix is the old instance and the
                // restored matrix is looked up by name.
                MatrixObject before = (MatrixObject)f.Report.FindObject(f.Matrix.Name);
                Assert.False(before.ShowTitle);
                Assert.Equal(new[] { "Year" }, before.Data.Columns.Select(c => c.Expression));
                Assert.Equal(new[] { "Name" }, before.Data.Rows.Select(c => c.Expression));
                Assert.Equal(rows, before.Rows.Count);
            }
        }

        [Fact]
        public void MatrixMenu_StyleColorsTheHeaders()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Matrix);
                MatrixObjectMenu menu = new MatrixObjectMenu(f.Designer);
                // The style items are told apart by their Tag string; Single throws unless exactly
                // one is "Blue".
                ButtonItem blue = DesignerFixture.Field<ButtonItem>(menu, "miStyle").SubItems.Cast<ButtonItem>().Single(i => (string)i.Tag == "Blue");
                blue.RaiseClick();
                Assert.Equal("Blue", f.Matrix.Style);
                // Choosing the style recolors the header cells at once, checked on cell [1, 0].
                Assert.Equal(System.Drawing.Color.LightSteelBlue, f.Matrix[1, 0].FillColor);
            }
        }

        [Fact]
        public void AggregateFunctionMenu_SetsTheCellsFunction()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                MatrixCellDescriptor cell = f.Matrix.Data.Cells[0];
                // Built directly for the cell descriptor, not from the selection; its first item
                // holds one sub-item per aggregate function, tagged with the function.
                AggregateFunctionMenu menu = new AggregateFunctionMenu(f.Matrix, MatrixElement.Cell, cell);
                ButtonItem function = (ButtonItem)menu.GetItems()[0];
                // Sum is checked, which is the cell descriptor's function as created by the
                // fixture.
                Assert.True(function.SubItems.Cast<ButtonItem>().Single(i => (MatrixAggregateFunction)i.Tag == MatrixAggregateFunction.Sum).Checked);

                function.SubItems.Cast<ButtonItem>().Single(i => (MatrixAggregateFunction)i.Tag == MatrixAggregateFunction.Max).RaiseClick();
                Assert.Equal(MatrixAggregateFunction.Max, cell.Function);
                Assert.True(f.Designer.Modified);
            }
        }

        [Fact]
        public void TableCellMenu_MergesAndUnmerges()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                // a and b are opposite corners of a 2×2 block, so merging gives a two columns and
                // two rows and clears the covered cell b.
                TableCell a = f.Table[0, 0], b = f.Table[1, 1];
                b.Text = "gone";
                f.Select(a, b);
                TableCellContextMenu menu = new TableCellContextMenu(f.Designer);
                Assert.True(menu.MergeCellsItem.Enabled);
                menu.MergeCellsItem.RaiseClick();
                Assert.Equal(2, a.ColSpan);
                Assert.Equal(2, a.RowSpan);
                Assert.Equal("", b.Text);
                // After merging, the selection holds only the merged cell.
                Assert.Equal(new[] { (Base)a }, f.Designer.SelectedObjects);

                TableCellContextMenu again = new TableCellContextMenu(f.Designer);
                // A menu built for the merged cell shows the merge item checked, and clicking it
                // again splits the cell back to one column and row.
                Assert.True(again.MergeCellsItem.Checked);
                again.MergeCellsItem.RaiseClick();
                Assert.Equal(1, a.ColSpan);
                Assert.Equal(1, a.RowSpan);
            }
        }

        [Fact]
        public void TableCellMenu_CopyAndPasteCells()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Table[0, 0].Text = "A";
                f.Select(f.Table[0, 0]);
                TableCellContextMenu menu = new TableCellContextMenu(f.Designer);
                Assert.Equal(new[] { "Cut", "Copy", "Paste" }, new[] { menu.CutItem.Text, menu.CopyItem.Text, menu.PasteItem.Text });
                // Paste is disabled while nothing has been copied yet.
                Assert.False(menu.PasteItem.Enabled);
                menu.CopyItem.RaiseClick();

                f.Select(f.Table[2, 2]);
                TableCellContextMenu target = new TableCellContextMenu(f.Designer);
                Assert.True(target.PasteItem.Enabled);
                target.PasteItem.RaiseClick();
                Assert.Equal("A", f.Table[2, 2].Text);
                // Every object of the table still has a distinct name after pasting.
                Assert.Equal(f.Table.AllObjects.Count(), f.Table.AllObjects.Select(o => o.Name).Distinct().Count());
                // After pasting, the whole table is selected rather than the target cell.
                Assert.Equal(new[] { (Base)f.Table }, f.Designer.SelectedObjects);
            }
        }

        [Fact]
        public void ObjectMenu_CopyAndPasteOnAnotherBand_GoesThroughTheClipboardIntoTheSavedReport()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                f.Select(f.Text);
                // The text is copied through the general component menu, then pasted from a band
                // menu.
                new FastReport.Design.ReportComponentBaseMenu(f.Designer).miCopy.RaiseClick();

                f.Select(f.Page.ReportTitle);
                BandContextMenu menu = new BandContextMenu(f.Designer);
                Assert.True(menu.miPaste.Enabled);
                menu.miPaste.RaiseClick();

                TextObject pasted = Assert.IsType<TextObject>(Assert.Single(f.Page.ReportTitle.Objects.OfType<TextObject>()));
                Assert.Equal(new Base[] { pasted }, f.Designer.SelectedObjects);
                Assert.NotEqual(f.Text.Name, pasted.Name);
                // The copy lands at 0, 0 on the title band and keeps its width of 200, while the
                // original keeps its position on the data band.
                Assert.Equal(new[] { 0f, 0f, 200f }, new[] { pasted.Left, pasted.Top, pasted.Width });
                Assert.Equal(10, f.Text.Left);

                System.Xml.XmlDocument frx = new System.Xml.XmlDocument();
                frx.LoadXml(f.Report.SaveToString());
                // The XPath finds the text object saved under the report title band; a null result
                // would make the cast or GetAttribute fail.
                System.Xml.XmlElement saved = (System.Xml.XmlElement)frx.SelectSingleNode("//ReportTitleBand/TextObject");
                Assert.Equal(new[] { pasted.Name, "Hello" }, new[] { saved.GetAttribute("Name"), saved.GetAttribute("Text") });
                Assert.True(f.Designer.Modified);
            }
        }

        [Theory]
        [InlineData("title", typeof(BandContextMenu))]
        [InlineData("data", typeof(DataBandMenu))]
        [InlineData("text", typeof(FastReport.Design.ReportComponentBaseMenu))]
        [InlineData("picture", typeof(PictureSizeMenu))]
        [InlineData("table", typeof(TableCellContextMenu))]
        [InlineData("matrix header", typeof(MatrixObjectMenu))]
        [InlineData("matrix cell", typeof(AggregateFunctionMenu))]
        public void RightClick_OpensTheMenuOfTheObjectsType(string what, System.Type menuType)
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                // Each point is given in page units from the object's top left corner and chosen
                // off any object lying on it, as the picture at 300 on the title and the text
                // ending at 210 on the data band.
                switch (what)
                {
                    case "title": f.RightClick(f.Page.ReportTitle, 200, 20); break;
                    case "data": f.RightClick(f.Data, 400, 50); break;
                    case "text": f.RightClick(f.Text); break;
                    case "picture": f.RightClick(f.Picture); break;
                    // This point lies in the table's cell [1, 1], which the right-click selects,
                    // as checked below.
                    case "table": f.RightClick(f.Table, 70, 25); break;
                    // the matrix: a column header in the top row, the data cell at the bottom right
                    case "matrix header": f.RightClick(f.Matrix, 70, 5); break;
                    case "matrix cell": f.RightClick(f.Matrix, 70, 25); break;
                }
                // LastContextMenu holds the menu object the designer built, LastContextMenuStrip
                // the strip it showed.
                Assert.IsType(menuType, f.Designer.LastContextMenu);
                Assert.True(f.Designer.LastContextMenuStrip.Items.Count > 0);
                if (what == "table")
                    Assert.Equal(new[] { (Base)f.Table[1, 1] }, f.Designer.SelectedObjects);
            }
        }
    }
}

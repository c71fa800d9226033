/*
 * Builds a shown designer window around a report page holding a text on the data band, a picture
 * on the report title, and a 3×3 table and a matrix on an added summary band, so toolbar and menu
 * tests act on real objects. Select replaces the designer's selection and announces it as a click
 * would, and RightClick sends a mouse-down to the page view at a point measured from an object's
 * top left corner. Field and Plugin reach designer members and plugins, and Dispose closes any
 * context menu left open before closing the window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Matrix;
using FastReport.Table;
using ReportDesigner.ScriptPages;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesignerToolbars.Tests
{
    /// <summary>A designer in a window, on a report with a text, a picture, a table and a matrix.</summary>
    internal sealed class DesignerFixture : IDisposable
    {
        /// <summary>
        /// The window size bounds the page view whose client area the zoom tests measure.
        /// </summary>
        public readonly Form Form = new Form { Size = new Size(1100, 800) };
        public readonly Designer Designer = new Designer { Dock = DockStyle.Fill };
        public readonly Report Report = new Report();
        public readonly ReportPage Page = new ReportPage();
        public readonly TextObject Text = new TextObject { Left = 10, Top = 10, Width = 200, Height = 30, Text = "Hello" };
        /// <summary>
        /// The picture starts in Normal size mode, which the picture menu test expects to be
        /// checked.
        /// </summary>
        public readonly PictureObject Picture = new PictureObject { Left = 300, Top = 2, Width = 60, Height = 30, SizeMode = PictureBoxSizeMode.Normal };
        public readonly TableObject Table = new TableObject { Left = 10, Top = 5 };
        public readonly MatrixObject Matrix = new MatrixObject { Left = 300, Top = 5 };
        public readonly ReportSummaryBand Summary = new ReportSummaryBand { Height = 120 };

        public DesignerFixture()
        {
            Report.Pages.Add(Page);
            // SetDefaults creates the standard bands before the summary band is appended after
            // them.
            Page.SetDefaults();
            Page.CreateUniqueName();
            Page.Bands.Add(Summary);
            // The summary band takes the width of the page's first band.
            Summary.Width = Page.Bands[0].Width;
            Summary.CreateUniqueName();
            Data.Objects.Add(Text);
            Page.ReportTitle.Objects.Add(Picture);
            Summary.Objects.Add(Table);
            Summary.Objects.Add(Matrix);
            // The table gets three columns and three rows before its cells are named below.
            Table.SetSize(3, 3);
            Matrix.Data.Columns.Add(new MatrixHeaderDescriptor { Expression = "Year", IsColumn = true });
            Matrix.Data.Rows.Add(new MatrixHeaderDescriptor { Expression = "Name" });
            Matrix.Data.Cells.Add(new MatrixCellDescriptor { Expression = "Sales" });
            // BuildTemplate lays out the header and cell rows from the three descriptors; the menu
            // tests count these rows.
            Matrix.BuildTemplate();
            foreach (Base b in new Base[] { Text, Picture, Table, Matrix })
                b.CreateUniqueName();
            // CreateUniqueNames names the inner rows, columns and cells, which the other calls
            // leave unnamed.
            Table.CreateUniqueNames();
            Matrix.CreateUniqueNames();
            // The form is shown before the report is set, and DoEvents processes the pending
            // window messages so the page view exists for View and RightClick.
            Form.Controls.Add(Designer);
            Form.Show();
            Designer.Report = Report;
            Application.DoEvents();
        }

        public DataBand Data => Page.Bands.OfType<DataBand>().First();

        /// <summary>
        /// The cast assumes the active page designer is a report page view; other page kinds throw
        /// InvalidCastException.
        /// </summary>
        public ReportPageDesigner View => (ReportPageDesigner)Designer.Document.GetActivePageDesigner();

        /// <summary>
        /// SelectionChanged(null) tells toolbars and menus about the new selection; without it they
        /// keep showing the old one.
        /// </summary>
        public void Select(params Base[] objects)
        {
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.AddRange(objects);
            Designer.SelectionChanged(null);
        }

        /// <summary>
        /// Single throws unless exactly one plugin of the type is loaded.
        /// </summary>
        public T Plugin<T>() => Designer.Plugins.OfType<T>().Single();

        /// <summary>
        /// Reads public or non-public instance fields by name; an unknown name makes GetField
        /// return null and GetValue throw.
        /// </summary>
        public static T Field<T>(object obj, string name) =>
            (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);

        /// <summary>Right-clicks (or clicks with another button) the page view at a point of an object (from its top left corner), as the user does.</summary>
        public void RightClick(Base target, float dx = 2, float dy = 2, MouseButtons button = MouseButtons.Right)
        {
            ReportPageDesigner view = View;
            // origin is where the view's corner lies within the object, so dx - origin.X is the
            // click's distance from that corner in page units, scaled by Zoom into pixels; e.g.
            // origin.X = -50 and dx = 2 give 52 × Zoom.
            PointF origin = view.PointInObject(target, Point.Empty);
            MouseEventArgs e = new MouseEventArgs(button, 1, (int)((dx - origin.X) * view.Zoom), (int)((dy - origin.Y) * view.Zoom), 0);
            // OnMouseDown is protected, so it is invoked by reflection to run the view's own
            // handling of a click.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
        }

        public void Dispose()
        {
            // Closes a context menu that a RightClick opened, before the window goes away.
            Designer.LastContextMenuStrip?.Close();
            Form.Close();
            Form.Dispose();
            Report.Dispose();
        }
    }
}

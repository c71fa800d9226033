// Stand-in for the missing report designer: where the designer creates the project's toolbars
// (text format, border and fill, zoom) and opens the context menu of the object right-clicked in the
// page view.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Designer.PictureMenus;
using BandMenus;
using BorderDesign;
using DataBandDesign;
using FastReport.Design.StandardDesigner;
using FastReport.Matrix;
using FastReport.Table;
using FastReport.Utils;
using MatrixDesigner;
using MatrixMenus;
using ReportDesigner.ScriptPages;
using TableMenus;
using TextFormatDesigner;
using ZoomControls;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DesignerToolbars.Tests")]

namespace FastReport.Design
{
    public partial class Designer
    {
        private TextFormatToolbar textToolbar;
        private BorderToolbar borderToolbar;
        private ZoomComboBox zoomBox;

        /// <summary>The area toolbars dock in.</summary>
        internal DockArea TopPanel { get; private set; }

        /// <summary>The selected report objects, for the border and fill actions.</summary>
        internal SelectedReportComponents SelectedReportComponents { get; private set; }

        /// <summary>The context menu opened last: the menu object and the pop-up that shows it.</summary>
        internal object LastContextMenu { get; private set; }
        internal ContextMenuStrip LastContextMenuStrip { get; private set; }

        partial void InitToolbars()
        {
            TopPanel = new DockArea(ToolbarArea);
            SelectedReportComponents = new SelectedReportComponents(this);
            textToolbar = new TextFormatToolbar(this);
            borderToolbar = new BorderToolbar(this);
            Plugins.Add(textToolbar);
            Plugins.Add(borderToolbar);
            if (textToolbar.ShowAtFirstStart)
                textToolbar.ShowAtDefaultPosition();
            TopPanel.Join(borderToolbar, 1);
            zoomBox = new ZoomComboBox();
            zoomBox.ZoomChanged += ZoomBox_ZoomChanged;
            zoomBox.SetZoom(1);
            ToolbarArea.Controls.Add(zoomBox);
        }

        /// <summary>The document of the report, as the toolbars ask for it.</summary>
        internal ReportTab GetActiveReportTab() => new ReportTab(this);

        private void ZoomBox_ZoomChanged(object sender, EventArgs e)
        {
            if (!(Document?.GetActivePageDesigner() is ReportPageDesigner view))
                return;
            ZoomMode mode = zoomBox.GetZoomMode();
            if (mode == ZoomMode.Manual)
            {
                float zoom = zoomBox.GetZoom();
                if (zoom > 0)
                    view.Zoom = zoom;
                return;
            }
            if (!(view.Page is ReportPage page))
                return;
            float byWidth = (view.ClientSize.Width - 20) / (page.PaperWidth * Units.Millimeters);
            float byHeight = (view.ClientSize.Height - 20) / (page.PaperHeight * Units.Millimeters);
            view.Zoom = mode == ZoomMode.PageWidth ? byWidth : Math.Min(byWidth, byHeight);
            zoomBox.SetZoom(view.Zoom);
        }

        /// <summary>The toolbars get the keys pressed in the designer, unless an edit box has the focus.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Control focused = this;
            while (focused is ContainerControl c && c.ActiveControl != null)
                focused = c.ActiveControl;
            if (!(focused is TextBoxBase || focused is ComboBox))
                foreach (Toolbars.ToolbarBase toolbar in Plugins.OfType<Toolbars.ToolbarBase>())
                    toolbar.HandleKey(new KeyEventArgs(keyData));
            return base.ProcessCmdKey(ref msg, keyData);
        }

        partial void ContextMenuFor(Base obj, Control control, Point location)
        {
            // a right-click on a table acts on the cell under the mouse
            if (obj is TableBase table && control is ReportPageDesigner view && table.CellAt(view.PointInObject(table, location)) is TableCell cell)
            {
                SelectedObjects.Clear();
                SelectedObjects.Add(cell);
                obj = cell;
            }
            LastContextMenu = CreateContextMenu(obj);
            SelectionChanged(null);
            switch (LastContextMenu)
            {
                case ReportComponentBaseMenu menu:
                    LastContextMenuStrip = menu.Show(control, location);
                    break;
                case MatrixItemMenuBase menu:
                    LastContextMenuStrip = menu.Show(control, location);
                    break;
                case ContextMenus.DesignerContextMenu menu:
                    LastContextMenuStrip = ((DevComponents.DotNetBar.ButtonItem)menu.Items[0]).Popup(control.PointToScreen(location));
                    break;
            }
        }

        /// <summary>The context menu of an object's type; a matrix header selects its matrix.</summary>
        private object CreateContextMenu(Base obj)
        {
            if (obj is TableCell cell && cell.Parent?.Parent is MatrixObject matrix)
            {
                MatrixDescriptor descriptor = matrix.GetDescriptor(cell, out MatrixElement element);
                if (element == MatrixElement.Cell && descriptor != null)
                    return new AggregateFunctionMenu(matrix, element, descriptor);
                SelectedObjects.Clear();
                SelectedObjects.Add(matrix);
                return new MatrixObjectMenu(this);
            }
            switch (obj)
            {
                case TableCell _: return new TableCellContextMenu(this);
                case MatrixObject _: return new MatrixObjectMenu(this);
                case TableBase _: return new TableBaseMenus.DesignerExtensionBase(this);
                case DataBand _: return new DataBandMenu(this);
                case BandBase _: return new BandContextMenu(this);
                case PictureObject _: return new PictureSizeMenu(this);
                case ReportComponentBase _: return new ReportComponentBaseMenu(this);
            }
            return null;
        }
    }

    /// <summary>The document of a report in the designer, as the toolbars see it.</summary>
    internal class ReportTab
    {
        private readonly Designer designer;

        public ReportTab(Designer designer) { this.designer = designer; }

        /// <summary>The page designer of the active page.</summary>
        public PageDesigner GetActivePage() => designer.Document?.GetActivePageDesigner();
    }
}

namespace FastReport.Utils
{
    public static partial class UIStyleUtils
    {
        /// <summary>The toolbar library's style that goes with a style.</summary>
        public static DevComponents.DotNetBar.eDotNetBarStyle GetDotNetBarStyle(UIStyle style) =>
            style == UIStyle.Office2003 ? DevComponents.DotNetBar.eDotNetBarStyle.Office2003 :
            style == UIStyle.VisualStudio2005 ? DevComponents.DotNetBar.eDotNetBarStyle.VS2005 : DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
    }
}

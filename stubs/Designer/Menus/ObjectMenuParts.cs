// Stand-in for the missing report designer: the helpers the project's object menus call: the base of
// matrix part menus, the picture size helper, the table cell format dialog and its command.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.DevComponents.DotNetBar;
using FastReport.Matrix;
using FastReport.Table;
using FastReport.Utils;

namespace MatrixMenus
{
    /// <summary>The context menu of a part of a matrix (a header or a data cell).</summary>
    internal class MatrixItemMenuBase
    {
        private readonly MatrixObject matrix;
        private readonly MatrixElement element;
        private readonly MatrixDescriptor descriptor;
        private readonly SubItemsCollection items = new SubItemsCollection(null);

        /// <summary>The item the subclasses put theirs before: deletes the part.</summary>
        protected ButtonItem anchorItem;

        public MatrixItemMenuBase(MatrixObject matrix, MatrixElement element, MatrixDescriptor descriptor)
        {
            this.matrix = matrix;
            this.element = element;
            this.descriptor = descriptor;
            anchorItem = CreateMenuItem(Res.GetImage(51), Res.Get("Designer,Menu,Edit,Delete"), OnDelete);
            anchorItem.BeginGroup = true;
            anchorItem.Enabled = !matrix.HasRestriction(Restrictions.DontModify);
            items.Add(anchorItem);
        }

        public SubItemsCollection GetItems() => items;

        public MatrixDescriptor GetDescriptor() => descriptor;

        protected ButtonItem CreateMenuItem(Image image, string text, EventHandler click)
        {
            ButtonItem item = new ButtonItem { Text = text, Image = image };
            if (click != null)
                item.Click += click;
            return item;
        }

        /// <summary>Rebuilds the matrix and marks the report modified, with an undo step.</summary>
        protected void Change()
        {
            matrix.BuildTemplate();
            matrix.Report?.Designer?.SetModified(null, "Change");
        }

        private void OnDelete(object sender, EventArgs e)
        {
            if (element == MatrixElement.Cell)
                matrix.Data.Cells.Remove((MatrixCellDescriptor)descriptor);
            else
                (element == MatrixElement.Column ? matrix.Data.Columns : matrix.Data.Rows).Remove((MatrixHeaderDescriptor)descriptor);
            Change();
        }

        public ContextMenuStrip Show(Control control, Point location)
        {
            ContextMenuStrip menu = ContextMenuBar.CreateMenu(items);
            menu.Show(control, location);
            return menu;
        }
    }
}

namespace PictureSizing
{
    /// <summary>Sets the size mode of the selected pictures.</summary>
    internal class PictureSizeHelper
    {
        private readonly FastReport.Design.Designer designer;
        private readonly List<PictureObject> pictures = new List<PictureObject>();

        public PictureSizeHelper(FastReport.Design.Designer designer) { this.designer = designer; }

        /// <summary>Collects the selected pictures that may be modified.</summary>
        public void CollectSelectedPictures()
        {
            pictures.Clear();
            pictures.AddRange(designer.SelectedObjects.OfType<PictureObject>().Where(p => !p.HasRestriction(Restrictions.DontModify)));
        }

        /// <summary>Whether there are pictures to set.</summary>
        public bool HasPictures() => pictures.Count > 0;

        /// <summary>The first of the pictures.</summary>
        public PictureObject GetFirstPicture() => pictures[0];

        /// <summary>Sets the size mode of the pictures.</summary>
        public void SetSizeMode(PictureBoxSizeMode mode)
        {
            foreach (PictureObject p in pictures)
                p.SizeMode = mode;
        }
    }
}

namespace CellFormatDialogs
{
    /// <summary>Picks the display format of table cells: a kind and its .NET format string.</summary>
    internal class CellFormatDialog : Form
    {
        private static readonly string[] kinds = { "General", "Number", "Currency", "Date", "Time", "Percent", "Custom" };
        private static readonly string[] strings = { "", "N2", "C2", "d", "t", "P0", "" };
        private readonly ListBox kindList = new ListBox { Dock = DockStyle.Left, Width = 120 };
        private readonly TextBox formatBox = new TextBox { Dock = DockStyle.Top };
        private readonly Label sample = new Label { Dock = DockStyle.Top, Height = 40 };

        public CellFormatDialog()
        {
            Text = Res.Get("Forms,FormatEditor");
            Size = new Size(380, 260);
            StartPosition = FormStartPosition.CenterParent;
            kindList.Items.AddRange(kinds.Select(Res.Get).ToArray());
            kindList.SelectedIndexChanged += (s, e) =>
            {
                if (kindList.SelectedIndex >= 0 && kindList.SelectedIndex < kinds.Length - 1)
                    formatBox.Text = strings[kindList.SelectedIndex];
            };
            formatBox.TextChanged += (s, e) => sample.Text = Sample(formatBox.Text);
            Panel right = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            right.Controls.Add(sample);
            right.Controls.Add(formatBox);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button ok = new Button { Text = Res.Get("Buttons,OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Res.Get("Buttons,Cancel"), DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(right);
            Controls.Add(kindList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static string Sample(string format)
        {
            try
            {
                return format.IndexOfAny("dDtTfFgGMy".ToCharArray()) == 0 && format.Length <= 2 ? DateTime.Now.ToString(format, CultureInfo.CurrentCulture) :
                    (1234.5m).ToString(format, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return "";
            }
        }

        /// <summary>The format string picked.</summary>
        public string Formats => formatBox.Text;

        /// <summary>Shows the format of a cell.</summary>
        public void LoadFormat(TableCell cell)
        {
            int i = cell.Format == "" ? 0 : Array.IndexOf(strings, cell.Format);
            kindList.SelectedIndex = i >= 0 ? i : kinds.Length - 1;
            formatBox.Text = cell.Format;
        }
    }
}

namespace CellFormatCommands
{
    /// <summary>Sets the display format of the selected table cells.</summary>
    internal class CellFormatCommand
    {
        private readonly FastReport.Design.Designer designer;
        private readonly List<TableCell> cells = new List<TableCell>();

        public CellFormatCommand(FastReport.Design.Designer designer) { this.designer = designer; }

        /// <summary>Collects the selected cells that may be modified.</summary>
        public void CollectSelectedCells()
        {
            cells.Clear();
            cells.AddRange(designer.SelectedObjects.OfType<TableCell>().Where(c => !c.HasRestriction(Restrictions.DontModify)));
        }

        /// <summary>Gives the cells a format string.</summary>
        public void ApplyFormat(string format)
        {
            foreach (TableCell cell in cells)
                cell.Format = format;
        }
    }
}

// Stand-in for the missing report engine: tables. A table holds columns (widths) and rows (heights),
// each row its cells; a cell may span columns and rows. The table's clipboard copies areas of cells.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace FastReport.Table
{
    public partial class TableColumn : ComponentBase
    {
        public TableColumn() { Width = 64; }

        protected override string BaseName => "Column";
    }

    public partial class TableRow : ComponentBase
    {
        public TableRow()
        {
            Height = 18.9f;
            Cells = new ObjectCollection<TableCell>(this);
        }

        public ObjectCollection<TableCell> Cells { get; }

        protected override string BaseName => "Row";

        public override bool AddChild(Base child)
        {
            if (!(child is TableCell cell))
                return false;
            Cells.Add(cell);
            return true;
        }

        public override IEnumerable<Base> GetChildObjects() => Cells;

        public override void RemoveChild(Base child) => Cells.Remove(child as TableCell);
    }

    /// <summary>A cell of a table: a text that may span columns and rows.</summary>
    public partial class TableCell : TextObject
    {
        // a cell is copied through its table's clipboard, not the designer's
        public TableCell() { Flags = Flags.None; }

        public int ColSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;

        protected override string BaseName => "Cell";

        /// <summary>The cell's column and row in its table.</summary>
        public Point Address
        {
            get
            {
                TableRow row = Parent as TableRow;
                TableBase table = row?.Parent as TableBase;
                return row == null || table == null ? Point.Empty : new Point(row.Cells.IndexOf(this), table.Rows.IndexOf(row));
            }
        }
    }

    /// <summary>The base of tables and matrices.</summary>
    public abstract partial class TableBase : ReportComponentBase, IParent
    {
        private TableClipboard clipboard;

        protected TableBase()
        {
            Columns = new ObjectCollection<TableColumn>(this);
            Rows = new ObjectCollection<TableRow>(this);
        }

        public ObjectCollection<TableColumn> Columns { get; }
        public ObjectCollection<TableRow> Rows { get; }

        /// <summary>Whether the header rows are printed again on each page.</summary>
        public bool RepeatHeaders { get; set; } = true;
        public bool CanBreak { get; set; } = true;

        /// <summary>The cell at a column and row.</summary>
        public TableCell this[int column, int row] => Rows[row].Cells[column];

        public TableClipboard Clipboard => clipboard ?? (clipboard = new TableClipboard(this));

        /// <summary>Makes the table a grid of empty cells of that many columns and rows.</summary>
        public void SetSize(int columns, int rows)
        {
            Columns.Clear();
            Rows.Clear();
            for (int i = 0; i < columns; i++)
                Columns.Add(new TableColumn());
            for (int j = 0; j < rows; j++)
            {
                TableRow row = new TableRow();
                Rows.Add(row);
                for (int i = 0; i < columns; i++)
                    row.Cells.Add(new TableCell());
            }
            CreateUniqueNames();
            UpdateSize();
        }

        /// <summary>The table's size: the sum of its columns' widths and rows' heights.</summary>
        public void UpdateSize()
        {
            Width = Columns.Sum(c => c.Width);
            Height = Rows.Sum(r => r.Height);
        }

        /// <summary>Names the table's columns, rows and cells that have no name or a name another object has.</summary>
        public void CreateUniqueNames()
        {
            HashSet<string> names = new HashSet<string>((Report ?? (Base)this).AllObjects.Where(o => !IsPart(o)).Select(o => o.Name));
            foreach (Base part in AllObjects.Where(IsPart))
            {
                if (part.Name == "" || names.Contains(part.Name))
                {
                    int i = 1;
                    string baseName = part.Name == "" || !char.IsDigit(part.Name[part.Name.Length - 1]) ? part.Name : part.Name.TrimEnd("0123456789".ToCharArray());
                    if (baseName == "")
                        baseName = part is TableCell ? "Cell" : part is TableRow ? "Row" : "Column";
                    while (names.Contains(baseName + i))
                        i++;
                    part.Name = baseName + i;
                }
                names.Add(part.Name);
            }
        }

        private bool IsPart(Base o) => (o is TableColumn || o is TableRow) && o.Parent == this || o is TableCell && o.Parent?.Parent == this;

        public override bool AddChild(Base child)
        {
            switch (child)
            {
                case TableColumn c: Columns.Add(c); return true;
                case TableRow r: Rows.Add(r); return true;
            }
            return false;
        }

        public override IEnumerable<Base> GetChildObjects() => Columns.Cast<Base>().Concat(Rows);

        public override void RemoveChild(Base child)
        {
            Columns.Remove(child as TableColumn);
            Rows.Remove(child as TableRow);
        }

        public override void SetDefaults() => SetSize(3, 3);
    }

    /// <summary>A table of fixed cells.</summary>
    public partial class TableObject : TableBase
    {
        protected override string BaseName => "Table";
    }

    /// <summary>Copies and pastes areas of a table's cells.</summary>
    public class TableClipboard
    {
        private readonly TableBase table;
        private TableCell[,] cells;

        public TableClipboard(TableBase table) { this.table = table; }

        /// <summary>Cuts an area: copies it, then empties its cells.</summary>
        public void Cut(Rectangle area)
        {
            Copy(area);
            for (int i = 0; i < area.Width; i++)
                for (int j = 0; j < area.Height; j++)
                    table[area.X + i, area.Y + j].Text = "";
        }

        /// <summary>Copies an area's cells.</summary>
        public void Copy(Rectangle area)
        {
            cells = new TableCell[area.Width, area.Height];
            for (int i = 0; i < area.Width; i++)
                for (int j = 0; j < area.Height; j++)
                {
                    cells[i, j] = new TableCell();
                    cells[i, j].AssignAll(table[area.X + i, area.Y + j]);
                }
        }

        /// <summary>Pastes the copied cells with their top left at a cell's address; cells beyond the table are left out.</summary>
        public void Paste(Point address)
        {
            for (int i = 0; i < cells.GetLength(0) && address.X + i < table.Columns.Count; i++)
                for (int j = 0; j < cells.GetLength(1) && address.Y + j < table.Rows.Count; j++)
                    table[address.X + i, address.Y + j].AssignAll(cells[i, j]);
        }

        /// <summary>Whether there are cells to paste.</summary>
        public bool CanPaste() => cells != null;
    }
}

// Stand-in for the missing report engine: matrices (cross tables). A matrix is a table whose cells
// are made from its descriptors: column headers, row headers and data cells with an aggregate
// function; BuildTemplate lays them out.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FastReport.Table;

namespace FastReport.Matrix
{
    public enum MatrixAggregateFunction { None, Sum, Min, Max, Avg, Count }

    /// <summary>The parts of a matrix.</summary>
    public enum MatrixElement { Column, Row, Cell }

    /// <summary>A part of a matrix made from an expression.</summary>
    public abstract class MatrixDescriptor : Base
    {
        public string Expression { get; set; } = "";
    }

    /// <summary>A column or row header: one column or row per value of its expression.</summary>
    public class MatrixHeaderDescriptor : MatrixDescriptor
    {
        public bool IsColumn { get; set; }
    }

    /// <summary>A data cell: the aggregate of its expression.</summary>
    public class MatrixCellDescriptor : MatrixDescriptor
    {
        public MatrixAggregateFunction Function { get; set; } = MatrixAggregateFunction.Sum;
    }

    /// <summary>The descriptors of a matrix.</summary>
    public class MatrixData
    {
        private readonly List<MatrixHeaderDescriptor> columns = new List<MatrixHeaderDescriptor>();
        private readonly List<MatrixHeaderDescriptor> rows = new List<MatrixHeaderDescriptor>();

        /// <summary>Headers read from a report file: a header is added before its properties are read, so they are sorted when first asked for.</summary>
        internal List<MatrixHeaderDescriptor> ReadHeaders { get; } = new List<MatrixHeaderDescriptor>();

        public List<MatrixHeaderDescriptor> Columns { get { SortRead(); return columns; } }
        public List<MatrixHeaderDescriptor> Rows { get { SortRead(); return rows; } }

        private void SortRead()
        {
            foreach (MatrixHeaderDescriptor h in ReadHeaders)
                (h.IsColumn ? columns : rows).Add(h);
            ReadHeaders.Clear();
        }

        public List<MatrixCellDescriptor> Cells { get; } = new List<MatrixCellDescriptor>();
    }

    /// <summary>The looks a matrix can take: each a style for its header cells.</summary>
    public partial class MatrixStyleSheet : StyleCollection
    {
        public MatrixStyleSheet() : base(null)
        {
            foreach (var (name, color) in new[] { ("Gray", Color.Gainsboro), ("Blue", Color.LightSteelBlue), ("Green", Color.PaleGreen),
                ("Orange", Color.NavajoWhite), ("Red", Color.MistyRose) })
                Add(new Style { Name = name, FillColor = color, TextColor = Color.Black });
        }
    }

    public partial class MatrixObject : TableBase
    {
        private static readonly MatrixStyleSheet styleSheet = new MatrixStyleSheet();

        public MatrixData Data { get; } = new MatrixData();

        public bool AutoSize { get; set; } = true;
        public bool ShowTitle { get; set; }
        public bool CellsSideBySide { get; set; }

        protected override string BaseName => "Matrix";

        /// <summary>The styles the matrix can take.</summary>
        public MatrixStyleSheet GetStyleSheet() => styleSheet;

        public override bool AddChild(Base child)
        {
            switch (child)
            {
                case MatrixHeaderDescriptor h: h.Parent = this; Data.ReadHeaders.Add(h); return true;
                case MatrixCellDescriptor c: c.Parent = this; Data.Cells.Add(c); return true;
            }
            return base.AddChild(child);
        }

        public override IEnumerable<Base> GetChildObjects() =>
            Data.Columns.Cast<Base>().Concat(Data.Rows).Concat(Data.Cells).Concat(base.GetChildObjects());

        public override void RemoveChild(Base child)
        {
            Data.Columns.Remove(child as MatrixHeaderDescriptor);
            Data.Rows.Remove(child as MatrixHeaderDescriptor);
            Data.Cells.Remove(child as MatrixCellDescriptor);
            base.RemoveChild(child);
        }

        // the template's layout: header rows on top (title, column headers, cell names), row header columns on the left
        private int CellCount => System.Math.Max(1, Data.Cells.Count);
        private int TitleRows => ShowTitle ? 1 : 0;
        private int HeaderColumns => System.Math.Max(1, Data.Rows.Count);
        private int HeaderRows => TitleRows + System.Math.Max(1, Data.Columns.Count) + (CellsSideBySide && CellCount > 1 ? 1 : 0);
        private int DataColumns => CellsSideBySide ? CellCount : 1;
        private int DataRows => CellsSideBySide ? 1 : CellCount;

        /// <summary>Makes the matrix's cells from its descriptors, in the look of its style.</summary>
        public void BuildTemplate()
        {
            SetSize(HeaderColumns + DataColumns, HeaderRows + DataRows);
            Style style = styleSheet.FirstOrDefault(s => s.Name == Style);
            foreach (TableCell cell in Rows.SelectMany(r => r.Cells))
            {
                cell.Border.Lines = BorderLines.All;
                cell.FillColor = style != null && !IsDataCell(cell.Address) ? style.FillColor : Color.Transparent;
            }
            if (ShowTitle)
                Span(this[HeaderColumns, 0], "Title", DataColumns, 1);
            for (int i = 0; i < Data.Columns.Count; i++)
                Span(this[HeaderColumns, TitleRows + i], "[" + Data.Columns[i].Expression + "]", DataColumns, 1);
            for (int i = 0; i < Data.Rows.Count; i++)
                Span(this[i, HeaderRows], "[" + Data.Rows[i].Expression + "]", 1, DataRows);
            for (int k = 0; k < Data.Cells.Count; k++)
            {
                Point p = CellAddress(k);
                this[p.X, p.Y].Text = "[" + Data.Cells[k].Expression + "]";
                if (CellsSideBySide && CellCount > 1)
                    this[p.X, HeaderRows - 1].Text = Data.Cells[k].Function.ToString();
            }
        }

        private static void Span(TableCell cell, string text, int colSpan, int rowSpan)
        {
            cell.Text = text;
            cell.ColSpan = colSpan;
            cell.RowSpan = rowSpan;
        }

        private Point CellAddress(int index) =>
            CellsSideBySide ? new Point(HeaderColumns + index, HeaderRows) : new Point(HeaderColumns, HeaderRows + index);

        private bool IsDataCell(Point address) => address.X >= HeaderColumns && address.Y >= HeaderRows;

        /// <summary>The part of the matrix a cell of its template shows, or null for the title and corner.</summary>
        public MatrixDescriptor GetDescriptor(TableCell cell, out MatrixElement element)
        {
            Point a = cell.Address;
            element = MatrixElement.Cell;
            if (IsDataCell(a))
            {
                int k = CellsSideBySide ? a.X - HeaderColumns : a.Y - HeaderRows;
                return k < Data.Cells.Count ? Data.Cells[k] : null;
            }
            element = MatrixElement.Column;
            if (a.X >= HeaderColumns && a.Y >= TitleRows && a.Y - TitleRows < Data.Columns.Count)
                return Data.Columns[a.Y - TitleRows];
            element = MatrixElement.Row;
            if (a.Y >= HeaderRows && a.X < Data.Rows.Count)
                return Data.Rows[a.X];
            return null;
        }
    }
}

// Stand-in for the missing report engine: the columns a data band is laid out in, the number of
// rows a data band without data stands for, and fitting a band's height to its objects. The
// engine stand-in keeps and saves them; its preparing prints data bands in one column, once when
// they have no data source.
using System.Linq;

namespace FastReport
{
    public partial class BandColumns
    {
        /// <summary>How many columns the band is laid out in, side by side.</summary>
        public int Count { get; set; } = 1;

        /// <summary>The width of one column, in report pixels.</summary>
        public float Width { get; set; }
    }

    public partial class DataBand
    {
        public BandColumns Columns { get; } = new BandColumns();

        // the columns as the report file keeps them
        public int ColumnsCount { get => Columns.Count; set => Columns.Count = value; }
        public float ColumnsWidth { get => Columns.Width; set => Columns.Width = value; }

        /// <summary>How many rows the band stands for when it has no data source.</summary>
        public int RowCount { get; set; } = 1;
    }

    public abstract partial class BandBase
    {
        /// <summary>Fits the height to the lowest bottom edge of the objects: larger with CanGrow, smaller with CanShrink.</summary>
        public float CalcHeight()
        {
            float bottom = Objects.Where(o => o.Visible).Select(o => o.Bottom).DefaultIfEmpty(0).Max();
            if ((bottom > Height && CanGrow) || (bottom < Height && CanShrink))
                Height = bottom;
            return Height;
        }
    }
}

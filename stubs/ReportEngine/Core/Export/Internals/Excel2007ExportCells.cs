// Stand-in addition to the Excel export for its hyperlink part: a cell reference ("B3") from a
// column counted from 1 and a row as given.
namespace FastReport.Export.OoXML
{
    public partial class Excel2007Export
    {
        internal string GetCellReference(int row, int column)
        {
            return ColumnName(column - 1) + row;
        }
    }
}

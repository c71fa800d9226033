/*
 * Column indices for the cloud file list: Name 0, DateModified 1, Size 3.
 */
namespace FastReport.Cloud.FastReport.ListViewCloud
{
    internal enum ColumnNames
    {
        Name,
        DateModified,
        Size = 3,
    }
}

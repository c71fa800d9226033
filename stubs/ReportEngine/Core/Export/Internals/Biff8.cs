// Stand-in for the namespace of the missing .xls (BIFF8) export, which files of the export name in
// a using directive; none of its classes is used by a compiled file.
namespace FastReport.Export.BIFF8
{
}

// The chart editor imports the designer's namespace FastReport.AltGui but uses nothing of it; the
// namespace is declared here, empty, so that the import resolves.
namespace FastReport.AltGui { }

// Stand-in for the missing report engine: what a report and its connections keep of their cloud
// copies, the report's name for a new cloud file, and the opening of a link in the browser.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>Where a report's cloud copy is: its file and folder ids.</summary>
    public class CloudFileInfo
    {
        public string FileId { get; set; }
        public string FolderId { get; set; }
    }

    public partial class Report
    {
        /// <summary>The report's cloud copy, set when it is opened from or saved to the cloud.</summary>
        public CloudFileInfo CloudFileInfo { get; } = new CloudFileInfo();

        /// <summary>The report's name: its own, else its file's, else "Report".</summary>
        public string GetReportName =>
            ReportInfo.Name != "" ? ReportInfo.Name :
            FileName != "" ? Path.GetFileNameWithoutExtension(FileName) : "Report";
    }
}

namespace FastReport.Data
{
    /// <summary>The name and connection string of a connection's cloud data source when it was picked.</summary>
    public class CloudConnectionInfo
    {
        public string Name { get; set; }
        public string ConnectionString { get; set; }
    }

    public abstract partial class DataConnectionBase
    {
        /// <summary>The id of the cloud data source this connection came from; empty for a local one.</summary>
        public string CloudId { get; set; } = "";

        public CloudConnectionInfo CloudInfo { get; } = new CloudConnectionInfo();

        /// <summary>The tables of the cloud data source, as the cloud described them.</summary>
        public List<XmlItem> TablesStructure { get; set; }

        /// <summary>The connection's type name, e.g. "MsSqlDataConnection".</summary>
        public string ClassName => GetType().Name;
    }
}

namespace FastReport.Utils
{
    public static class ProcessHelper
    {
        /// <summary>What opens a file or link; by default the system's handler (the browser for a link):
        /// shell execute on Windows, xdg-open elsewhere.</summary>
        internal static Action<string> Opener = path => Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT
            ? new ProcessStartInfo(path) { UseShellExecute = true }
            : new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });

        /// <summary>Opens a file or link with its handler.</summary>
        public static void StartProcess(string path) => Opener(path);
    }
}

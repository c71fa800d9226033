// Stand-in for the missing web report (the web side of the report engine): the report it shows,
// its toolbar settings and its texts. Only the members the project's Blazor components call.
extern alias Engine;

using Engine::FastReport;

namespace FastReport.Web
{
    /// <summary>A report shown on a web page.</summary>
    public class WebReport
    {
        /// <summary>The report shown.</summary>
        public Report Report { get; set; } = new Report();

        /// <summary>What the report's toolbar offers.</summary>
        public ToolbarSettings Toolbar { get; set; } = new ToolbarSettings();

        /// <summary>The texts of the web report's controls.</summary>
        public WebRes Res { get; set; } = new WebRes();
    }

    /// <summary>The settings of the web report's toolbar.</summary>
    public class ToolbarSettings
    {
        /// <summary>The export formats offered.</summary>
        public ExportMenuSettings Exports { get; set; } = new ExportMenuSettings();
    }

    /// <summary>
    /// The texts of the web report. The product's language file is not here: a text is the last
    /// part of its key, e.g. "Web,EmailExport,Subject" gives "Subject".
    /// </summary>
    public class WebRes
    {
        public string Get(string id)
        {
            if (string.IsNullOrEmpty(id))
                return "";
            return id.Substring(id.LastIndexOf(',') + 1);
        }
    }
}

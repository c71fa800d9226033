// Stand-in for the missing web report's export menu settings: one flag per export format that
// the toolbar offers. Every format is offered until its flag is turned off.
namespace FastReport.Web
{
    public class ExportMenuSettings
    {
        public bool ShowPreparedReport { get; set; } = true;
        public bool ShowPdfExport { get; set; } = true;
        public bool ShowExcel2007Export { get; set; } = true;
        public bool ShowWord2007Export { get; set; } = true;
        public bool ShowPowerPoint2007Export { get; set; } = true;
        public bool ShowTextExport { get; set; } = true;
        public bool ShowRtfExport { get; set; } = true;
        public bool ShowXpsExport { get; set; } = true;
        public bool ShowOdsExport { get; set; } = true;
        public bool ShowOdtExport { get; set; } = true;
        public bool ShowXmlExcelExport { get; set; } = true;
        public bool ShowDbfExport { get; set; } = true;
        public bool ShowCsvExport { get; set; } = true;
        public bool ShowSvgExport { get; set; } = true;
        public bool ShowMhtExport { get; set; } = true;
        public bool ShowExcel97Export { get; set; } = true;
        public bool ShowHpglExport { get; set; } = true;
        public bool ShowHTMLExport { get; set; } = true;
        public bool ShowJsonExport { get; set; } = true;
        public bool ShowDxfExport { get; set; } = true;
        public bool ShowLaTeXExport { get; set; } = true;
        public bool ShowPpmlExport { get; set; } = true;
        public bool ShowPSExport { get; set; } = true;
        public bool ShowXamlExport { get; set; } = true;
        public bool ShowZplExport { get; set; } = true;
    }
}

using FastReport.Design.StandardDesigner;
using FastReport.Design.ToolWindows;
using ReportDesigner.ScriptPages;

namespace FastReport.QuareVex
{
    /// <summary>
    /// The label designer that WhUserControl hosts: the designer control, its report's document tab
    /// and its properties window.
    /// </summary>
    public class WhDesignerControl : DesignerControl
    {
        /// <summary>The document tab of the report being designed, or null.</summary>
        internal ReportPagesDesigner ActiveReportTab => Document;

        /// <summary>The properties window of the label designer.</summary>
        public PropertiesWindow WhPropertiesWindow => PropertiesWindow;

        /// <summary>Lays the designer out again and redraws it, after its report changed.</summary>
        public void RefreshLayout()
        {
            PerformLayout();
            Invalidate(true);
        }
    }
}

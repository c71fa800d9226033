// The designer's data parts: the data window, the property grid's editors and converters,
// and the controller of the project's designer dialogs.
using System.Runtime.CompilerServices;
using FastReport.Design.ToolWindows;
using FastReport.Designer;

[assembly: InternalsVisibleTo("DesignerData.Tests")]

namespace FastReport.Design
{
    public partial class Designer
    {
        /// <summary>The data window: the report's connections, data sources, columns, parameters, system variables and totals.</summary>
        internal DictionaryWindow DataWindow { get; private set; }

        partial void InitDataWindow()
        {
            PropertyAttributes.Register();
            DesignerUI.Controller = new DesignerUIController(this);
            DataWindow = new DictionaryWindow(this);
            AddToolWindow(DataWindow);
        }
    }
}

// Stand-in for the missing report designer: a double-click on a chart object (or its edit command)
// opens the chart editor on it; when the editor is closed with OK the report is marked modified.
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.MSChart;

namespace FastReport.Design
{
    public partial class Designer
    {
        /// <summary>The chart editor window open on a chart object, while it is open.</summary>
        internal ChartEditorForm ChartEditor { get; private set; }

        partial void EditObjectFor(Base obj)
        {
            if (!(obj is MSChartObject chart))
                return;
            using (ChartEditor = new ChartEditorForm(chart))
            {
                if (ChartEditor.ShowDialog(FindForm()) == DialogResult.OK)
                    SetModified(this, "Change");
                Refresh();
            }
            ChartEditor = null;
        }
    }
}

// Stand-in for the missing report engine: opening the designer on a report.
using System.Drawing;
using FastReport.Design.StandardDesigner;

namespace FastReport
{
    public partial class Report
    {
        /// <summary>The designer that is open on this report.</summary>
        public Design.Designer Designer { get; internal set; }

        /// <summary>Opens the designer on the report and waits until it closes.</summary>
        public bool Design() => Design(true);

        /// <summary>Opens the designer on the report; modal waits until it closes.</summary>
        public bool Design(bool modal)
        {
            DesignerForm form = new DesignerForm();
            form.Designer.Report = this;
            form.FormClosed += (s, e) => Designer = null;
            if (!modal)
            {
                form.Show();
                return true;
            }
            using (form)
                form.ShowDialog();
            return true;
        }
    }

    public partial class ReportInfo
    {
        /// <summary>Whether a picture of the first prepared page is kept with the report.</summary>
        public bool SavePreviewPicture { get; set; }

        public Image Picture { get; set; }
    }
}

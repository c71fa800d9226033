// Stand-in for the missing report designer's controls: shows the first page of a report as it is
// designed (not prepared): the paper and the objects of its bands, at full size from the top left
// corner, or with FullPagePreview the whole page fitted into the control.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class SampleReportControl : Control
    {
        private const int Gap = 8;
        private Report report;
        private bool fullPagePreview;

        public SampleReportControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public Report Report
        {
            get => report;
            set
            {
                report = value;
                Invalidate();
            }
        }

        public bool FullPagePreview
        {
            get => fullPagePreview;
            set
            {
                fullPagePreview = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ReportPage page = report?.Pages.OfType<ReportPage>().FirstOrDefault();
            if (page == null)
                return;
            float width = page.PaperWidth * Units.Millimeters, height = page.PaperHeight * Units.Millimeters;
            float scale = fullPagePreview ? Math.Min((ClientSize.Width - 2 * Gap) / width, (ClientSize.Height - 2 * Gap) / height) : 1;
            if (scale <= 0)
                return;
            Graphics g = e.Graphics;
            g.SmoothingMode = report.SmoothGraphics ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            g.TranslateTransform(fullPagePreview ? (ClientSize.Width - width * scale) / 2 : Gap, Gap);
            page.Draw(new FRPaintEventArgs(g, scale, scale, report.GraphicCache));
            g.DrawRectangle(Pens.Gray, 0, 0, width * scale, height * scale);
        }
    }
}

/*
 * Extends FastReport.Report with a Show overload that picks designer or preview by the Control key
 * and lets callers replace either default action with a callback.
 */
using System;
using System.Windows.Forms;

namespace IT.FR
{
    public static class Extentions
    {
        public static void Show
          (this FastReport.Report report,
           Action<FastReport.Report> onDesign,
           Action<FastReport.Report> onShow)
        {
            // Control.ModifierKeys is read when the call runs, so holding Control at that moment
            // opens the design branch.
            if ((Control.ModifierKeys & Keys.Control) != default(Keys))
            {
                if (onDesign == null)
                {
                    report.Design(true);
                    return;
                }
                onDesign(report);
            }
            else
            {
                if (onShow == null)
                {
                    report.Show(true);
                    return;
                }
                onShow(report);
            }
        }
    }
}

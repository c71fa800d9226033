/*
 * SplitContainer subclass with no added behavior, marked DesignTimeVisible(false).
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport.Controls
{
    [DesignTimeVisible(false)]
    public class FRSplitContainer : SplitContainer
    {
        public FRSplitContainer() : base()
        {
        }
    }
}

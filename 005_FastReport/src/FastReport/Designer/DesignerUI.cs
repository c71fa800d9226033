/*
 * Holds the host's UIControllerBase in a static property that designer editors call, and finds the
 * band that contains a report component.
 */
using System.Windows.Forms;
using FastReport;
using FastReport.Barcode;
using FastReport.Utils;
using FastReport.Format;
using FastReport.Data;

namespace FastReport.Designer
{
    /// <summary>
    /// Provides the integration for designer dialog/form controls
    /// </summary>
    public static class DesignerUI
    {
        #region Public Properties

        public static UIControllerBase Controller { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns the component itself if it is a band, otherwise the nearest band among its
        /// ancestors, or null if there is none.
        /// </summary>
        public static BandBase GetBandFromComponent(ReportComponentBase component)
        {
            if ((component is BandBase))
                return component as BandBase;

            for (var parent = component.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is BandBase)
                    return parent as BandBase;
            }

            return null;
        }

        #endregion Public Methods
    }
}

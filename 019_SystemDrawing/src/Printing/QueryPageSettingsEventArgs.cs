namespace System.Drawing.Printing
{
    /// <summary>
    /// Provides data for the
    /// System.Drawing.Printing.PrintDocument.QueryPageSettings
    /// event.
    /// </summary>
    public class QueryPageSettingsEventArgs : PrintEventArgs
    {
        PageSettings _pageSettings;

        /// <summary>
        /// Initializes a new instance of the
        /// System.Drawing.Printing.QueryPageSettingsEventArgs class.
        /// </summary>
        /// <param name="pageSettings">
        /// The page settings for printing operation.
        /// </param>
        public QueryPageSettingsEventArgs (PageSettings pageSettings)
        {
            // Stores a null argument as given; only the setter substitutes defaults.
            _pageSettings = pageSettings;
        }

        /// <summary>
        /// Gets or sets the page settings.
        /// </summary>
        public PageSettings PageSettings
        {
            get { return _pageSettings; }
            set {
                // A null assignment is replaced with new default settings, so the getter never
                // returns null after any set.
                if (value == null)
                    value = new PageSettings ();
                _pageSettings = value;
            }
        }
    }
}

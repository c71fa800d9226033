namespace System.Drawing.Printing
{
    /// <summary>
    /// Provides data for the PrintPage event.
    /// </summary>
    public class PrintPageEventArgs : EventArgs
    {
        /// <summary>
        /// Kept in a field rather than a read-only property so SetGraphics can swap it after
        /// construction.
        /// </summary>
        Graphics _graphics;

        /// <summary>
        /// Initializes a new instance of the
        /// System.Drawing.Printing.PrintPageEventArgs class.
        /// </summary>
        public PrintPageEventArgs (Graphics graphics, Rectangle marginBounds,
                Rectangle pageBounds, PageSettings pageSettings)
        {
            _graphics = graphics;
            MarginBounds = marginBounds;
            PageBounds = pageBounds;
            PageSettings = pageSettings;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the print job should be
        /// canceled.
        /// </summary>
        public bool Cancel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the System.Drawing.Graphics used to paint the page.
        /// </summary>
        public Graphics Graphics
        {
            get { return _graphics; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an additional page should be printed.
        /// </summary>
        public bool HasMorePages
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the rectangular area that represents the portion of the page between the margins.
        /// </summary>
        public Rectangle MarginBounds { get; }

        /// <summary>
        /// Gets the rectangular area that represents the total
        /// page.
        /// </summary>
        public Rectangle PageBounds { get; }

        /// <summary>
        /// Gets the page settings (System.Drawing.Printing.PageSettings)
        /// for the current page.
        /// </summary>
        public PageSettings PageSettings { get; }

        /// <summary>
        /// Disposes whatever Graphics is current, including one set through SetGraphics. Null is
        /// tolerated.
        /// </summary>
        internal void Dispose ()
        {
            _graphics?.Dispose ();
        }

        /// <summary>
        /// Replaces the current Graphics without disposing the old one, so the caller owns the
        /// previous instance.
        /// </summary>
        internal void SetGraphics (Graphics value)
        {
            _graphics = value;
        }
    }
}

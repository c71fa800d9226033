using System.ComponentModel;

namespace System.Drawing.Printing
{
    /// <summary>
    /// Provides data for the System.Drawing.Printing.PrintDocument.EndPrint
    /// and System.Drawing.Printing.PrintDocument.BeginPrint events.
    /// </summary>
    public class PrintEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the
        /// System.Drawing.Printing.PrintEventArgs class.
        /// </summary>
        public PrintEventArgs ()
        {
        }
    }
}

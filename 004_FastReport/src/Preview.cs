using System;

namespace FastReport
{
    /// <summary>
    /// Contains event's data that occur in report logging.
    /// </summary>
    public class ReportLogEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the value that indicates an error.
        /// </summary>
        public bool IsError { get; private set; }

        /// <summary>
        /// Gets the logging message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Constructor of ReportLogEventArgs class.
        /// </summary>
        /// <param name="iserror">Value that indicates an error.</param>
        /// <param name="message">Logging message.</param>
        public ReportLogEventArgs(bool iserror, string message)
        {
            // The constructor is the only writer of both properties because the setters are
            // private, so an instance's flag and message never change after creation. The message
            // is stored as given, including null.
            IsError = iserror;
            Message = message;
        }
    }

    /// <summary>
    /// Represents a method that will handle logging in reports.
    /// </summary>
    public delegate void ReportLogEvent(object sender, ReportLogEventArgs args);
}

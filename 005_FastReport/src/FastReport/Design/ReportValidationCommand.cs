/*
 * Validates the active report and lists each finding in the designer's messages window, replacing
 * what was shown before; the command is enabled only while a report is active.
 */
namespace FastReport.Design
{
    /// <summary>
    /// Represents the command that opens message window with report validation messages.
    /// </summary>
    public class ReportValidationCommand : DesignerCommand
    {
        #region Protected Methods

        /// <inheritdoc/>
        protected override bool GetEnabled()
        {
            return ActiveReport != null;
        }
        #endregion // Protected Methods

        #region Public Methods

        /// <inheritdoc/>
        public override void Invoke()
        {
            if (ActiveReport == null)
                return;
            var errors = FastReport.Utils.Validator.ValidateReport(ActiveReport);
            // Clearing first keeps messages from an earlier run from mixing with this run's
            // results.
            Designer.MessagesWindow.ClearMessages();
            foreach (var error in errors)
            {
                // The last argument is true only for findings at Error level; every other level
                // passes false.
                Designer.MessagesWindow.AddMessage(error.Name + ": " + error.Message, error.Name, error.Level == Utils.ValidationError.ErrorLevel.Error);
            }
            Designer.MessagesWindow.Show();
        }
        #endregion // Public Methods

        internal ReportValidationCommand(Designer designer) : base(designer)
        {
            
        }
    }
}

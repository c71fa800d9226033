using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>
    /// Represents the command that activates and opens Welcome window.
    /// </summary>
    public class WelcomeCommand : DesignerCommand
    {
        /// <inheritdoc/>
        protected override bool GetEnabled()
        {
            // Follows the configuration setting, so the welcome screen can be turned off.
            return Config.WelcomeEnabled;
        }

        /// <inheritdoc/>
        public override void Invoke()
        {
            // Shown modally with the designer passed in; disposed when closed.
            using (var form = new Forms.WelcomeForm(Designer))
                form.ShowDialog();
        }
        internal WelcomeCommand(Designer designer) : base(designer)
        {

        }
    }
}

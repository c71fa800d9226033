namespace FastReport.Design
{
    /// <summary>
    /// Represents the command that opens FastReport account window.
    /// </summary>
    public class AccountCommand : DesignerCommand
    {
        /// <inheritdoc/>
        protected override bool GetEnabled()
        {
            // The account dialog is available only while the auth service reports itself enabled.
            return Auth.AuthService.Instance.IsEnable;
        }

        /// <inheritdoc/>
        public override void Invoke()
        {
            // The form is disposed as soon as the modal dialog closes.
            using (var form = new Auth.AuthForm())
                form.ShowDialog();
        }

        internal AccountCommand(Designer designer) : base(designer)
        {
        }
    }
}

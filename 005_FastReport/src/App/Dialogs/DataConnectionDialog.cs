/*
 * Gives a dialog-style interface for editing a data connection. The constructor builds one editor
 * controller from a fresh connection model and a provider wrapping the given connection. Every
 * other member only forwards to that controller, so showing the dialog, reading the connection
 * string and the validity flag all act on the same controller state.
 */
using System.Windows.Forms;
using FastReport.Data;
using FastReport.Design;
using FastReport.Design.PageDesigners.Page;

namespace App.Dialogs
{
    internal class DataConnectionDialog
    {
        /// <summary>
        /// This field is created once in the constructor and is never replaced, so every call goes
        /// to the same controller.
        /// </summary>
        private aQY0gaNKeM7BQmxnWRn.EditorController controller;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataConnectionDialog(FastReport.Data.DataConnectionBase connection)
        {
            // The passed connection reaches the controller only through the provider. The model is
            // new for each dialog.
            controller = new aQY0gaNKeM7BQmxnWRn.EditorController(new n1yCdiRViXZW4Oxmf00.ConnectionModel(),
              new sQmFK3cw7dM5Uq06G1g.ConnectionProvider(connection));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DialogResult ShowDialog()
        {
            // The result comes straight from the controller, so GetConnectionString and IsValid
            // should be read after this returns.
            return controller.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetConnectionString()
        {
            return controller.GetConnectionString();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#pragma warning disable CS1591,1572,1573
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsValid()
        {
            return controller.IsValid();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetValid(bool value)
        {
            controller.SetValid(value);
        }
#pragma warning restore CS1591,1572,1573
    }
}

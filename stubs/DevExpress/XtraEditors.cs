// Stand-in for the DevExpress WinForms controls that 018 uses: a plain Form and a plain Button.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>The skinned form: here a plain Windows Forms form.</summary>
    public class XtraForm : Form
    {
    }

    /// <summary>The skinned button: here a plain Windows Forms button.</summary>
    public class SimpleButton : Button
    {
    }
}

/*
 * Builds the folder name dialog in create or rename mode, then creates its controls, scales them,
 * sets its texts and sets its icon.
 */
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    partial class EnterFolderNameForm : global::FastReport.Forms.BaseForm
    {
        public EnterFolderNameForm(Mode mode)
        {
            // Set first, because Localize reads it to choose the create or rename texts.
            _mode = mode;
            InitializeComponent();
            // Runs after InitializeComponent because it resizes the info label that
            // InitializeComponent creates.
            UpdateDpiDependencies();
            Localize();
            SetIcon();
        }
    }
}

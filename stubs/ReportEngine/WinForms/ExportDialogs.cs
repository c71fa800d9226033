// Stand-in for the missing report engine (Windows Forms side): an export asks for its options in its
// dialog (the project's export forms), then for the file, writes it and may open it.
using System.Diagnostics;
using System.Windows.Forms;
using DbfExportForms;

namespace FastReport.Export
{
    public abstract partial class ExportBase
    {
        /// <summary>Whether the file is opened once it is written.</summary>
        public bool OpenAfterExport { get; set; }

        /// <summary>The files the export writes, for the save dialog.</summary>
        protected virtual string FileFilter => "*.*|*.*";

        /// <summary>Shows the export's options dialog; false when the user cancels. Exports without options have nothing to ask.</summary>
        public virtual bool ShowDialog() => true;

        /// <summary>Asks for the options and the file, then exports the report to it; false when the user cancels.</summary>
        public bool Export(Report report)
        {
            if (!ShowDialog())
                return false;
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                Export(report, dialog.FileName);
                if (OpenAfterExport)
                    Process.Start(dialog.FileName);
            }
            return true;
        }
    }
}

namespace FastReport.Export.Dbf
{
    public partial class DBFExport
    {
        protected override string FileFilter => "dBase (*.dbf)|*.dbf";

        public override bool ShowDialog()
        {
            using (DbfExportForm form = new DbfExportForm())
            {
                form.Init(this);
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}

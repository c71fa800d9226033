// Stand-in for the missing report designer: the designer's commands. Each acts on the designer's
// report through the document tab (ReportPagesDesigner), as the toolbar buttons call them.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FastReport.Design
{
    public abstract class DesignerCommand
    {
        protected DesignerCommand(Designer designer) { Designer = designer; }

        public Designer Designer { get; }

        public Report ActiveReport => Designer.ActiveReport;

        /// <summary>Whether the command can run now.</summary>
        public bool Enabled => GetEnabled();

        protected virtual bool GetEnabled() => ActiveReport != null;

        public abstract void Invoke();
    }

    public class NewCommand : DesignerCommand
    {
        internal NewCommand(Designer designer) : base(designer) { }
        public override void Invoke() => Designer.Document?.NewReport(true);
    }

    public partial class OpenCommand : DesignerCommand
    {
        internal OpenCommand(Designer designer) : base(designer) { }

        /// <summary>Asks for a file and loads it.</summary>
        public override void Invoke() => Designer.Document?.LoadReport(null);
    }

    public class SaveCommand : DesignerCommand
    {
        internal SaveCommand(Designer designer) : base(designer) { }
        protected override bool GetEnabled() => Designer.Modified;
        public override void Invoke() => Designer.Document?.SaveReport(false);
    }

    public class SaveAsCommand : DesignerCommand
    {
        internal SaveAsCommand(Designer designer) : base(designer) { }
        public override void Invoke() => Designer.Document?.SaveReport(true);
    }

    public class UndoCommand : DesignerCommand
    {
        internal UndoCommand(Designer designer) : base(designer) { }
        protected override bool GetEnabled() => Designer.Document != null && Designer.Document.CanUndo();
        public override void Invoke()
        {
            Designer.Document?.UndoScriptChange(1);
            // the report on screen now differs from the saved one
            Designer.Modified = true;
        }
    }

    public class RedoCommand : DesignerCommand
    {
        internal RedoCommand(Designer designer) : base(designer) { }
        protected override bool GetEnabled() => Designer.Document != null && Designer.Document.CanRedo();
        public override void Invoke()
        {
            Designer.Document?.RedoScriptChange(1);
            // the report on screen now differs from the saved one
            Designer.Modified = true;
        }
    }

    public class NewPageCommand : DesignerCommand
    {
        internal NewPageCommand(Designer designer) : base(designer) { }
        public override void Invoke() => Designer.Document?.AddReportPage();
    }

    public class CopyPageCommand : DesignerCommand
    {
        internal CopyPageCommand(Designer designer) : base(designer) { }
        protected override bool GetEnabled() => Designer.Document?.GetActivePage() != null;
        public override void Invoke() => Designer.Document.DuplicateActivePage();
    }

    public class DeletePageCommand : DesignerCommand
    {
        internal DeletePageCommand(Designer designer) : base(designer) { }

        /// <summary>A report keeps at least one page.</summary>
        protected override bool GetEnabled() => Designer.Document?.GetActivePage() != null && ActiveReport.Pages.Count > 1;

        public override void Invoke()
        {
            if (Enabled)
                Designer.Document.DeleteActivePage();
        }
    }

    public class PreviewCommand : DesignerCommand
    {
        internal PreviewCommand(Designer designer) : base(designer) { }
        public override void Invoke() => Designer.Document?.PrepareReport();
    }

    /// <summary>The list of recently opened files, kept in the settings.</summary>
    public partial class RecentFilesCommand : DesignerCommand
    {
        internal RecentFilesCommand(Designer designer) : base(designer) { }

        public override void Invoke() { }

        /// <summary>The recent files, newest first.</summary>
        public List<string> Files
        {
            get
            {
                string list = Utils.Config.Root.FindItem("Designer").FindItem("RecentFiles").GetProp("Files");
                return new List<string>(list.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>Puts a file at the top of the recent files.</summary>
        public void AddFile(string fileName)
        {
            List<string> files = Files;
            files.Remove(fileName);
            files.Insert(0, fileName);
            if (files.Count > 10)
                files.RemoveRange(10, files.Count - 10);
            Utils.Config.Root.FindItem("Designer").FindItem("RecentFiles").SetProp("Files", string.Join("\n", files));
        }
    }
}

// Joins the project's dialogs to the designer: the new-connection wizard (add data), find and
// replace, the printer setup, and the options dialog with the grid page; their commands get
// buttons on the designer's toolbar.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataConnectionEditor;
using DesignerOptionsUi;
using FastReport.Forms;
using PrintSettingsDialogs;
using TextSearchDialogs;

namespace FastReport.Design
{
    public partial class Designer : DesignerServices.IOptionsHost
    {
        /// <summary>Makes the pages of the options dialog, in order.</summary>
        internal List<Func<DesignerOptionsPage>> OptionsPages { get; } = new List<Func<DesignerOptionsPage>>();

        public AddDataCommand cmdAddData { get; private set; }
        public FindCommand cmdFind { get; private set; }
        public ReplaceCommand cmdReplace { get; private set; }
        public PrinterSetupCommand cmdPrinterSetup { get; private set; }
        public OptionsCommand cmdOptions { get; private set; }

        partial void InitDialogs()
        {
            cmdAddData = new AddDataCommand(this);
            cmdFind = new FindCommand(this);
            cmdReplace = new ReplaceCommand(this);
            cmdPrinterSetup = new PrinterSetupCommand(this);
            cmdOptions = new OptionsCommand(this);
            OptionsPages.Add(() => new GridOptionsPage(this));
            AddButton("Add data", cmdAddData);
            AddButton("Find", cmdFind);
            AddButton("Replace", cmdReplace);
            AddButton("Printer setup", cmdPrinterSetup);
            AddButton("Options", cmdOptions);
        }
    }

    /// <summary>Opens the new-connection wizard; the connection it makes joins the report's dictionary. The
    /// wizard puts the connection it shows into the dictionary at once: on cancel, the dictionary is as before.</summary>
    public class AddDataCommand : DesignerCommand
    {
        internal AddDataCommand(Designer designer) : base(designer) { }

        public override void Invoke()
        {
            List<Data.DataConnectionBase> before = ActiveReport.Dictionary.Connections.ToList();
            using (ConnectionEditorForm form = new ConnectionEditorForm(ActiveReport))
                if (form.ShowDialog() == DialogResult.OK)
                    Designer.SetModified(null, "AddData");
                else
                    ActiveReport.Dictionary.Connections.RemoveAll(c => !before.Contains(c));
        }
    }

    /// <summary>Opens the find dialog over the active page's objects, or the script.</summary>
    public class FindCommand : DesignerCommand
    {
        internal FindCommand(Designer designer) : base(designer) { }

        public override void Invoke() => new FindReplaceDialog(Designer) { Replace = false }.Show(Designer.FindForm());
    }

    /// <summary>Opens the replace dialog over the active page's objects, or the script.</summary>
    public class ReplaceCommand : DesignerCommand
    {
        internal ReplaceCommand(Designer designer) : base(designer) { }

        public override void Invoke() => new FindReplaceDialog(Designer) { Replace = true }.Show(Designer.FindForm());
    }

    /// <summary>Opens the print dialog to set the report's print settings.</summary>
    public class PrinterSetupCommand : DesignerCommand
    {
        internal PrinterSetupCommand(Designer designer) : base(designer) { }

        public override void Invoke()
        {
            using (PrinterSettingsForm form = new PrinterSettingsForm())
            {
                form.SetReport(ActiveReport);
                if (form.ShowDialog() == DialogResult.OK)
                    Designer.SetModified(null, "PrinterSetup");
            }
        }
    }

    /// <summary>Opens the designer's options; the page view follows the new grid settings.</summary>
    public class OptionsCommand : DesignerCommand
    {
        internal OptionsCommand(Designer designer) : base(designer) { }

        protected override bool GetEnabled() => true;

        public override void Invoke()
        {
            using (DesignerOptionsForm form = new DesignerOptionsForm(Designer.OptionsPages.Select(f => f())))
                if (form.ShowDialog() == DialogResult.OK)
                    Designer.Document?.GetActivePageDesigner()?.Invalidate();
        }
    }
}

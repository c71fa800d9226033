// Stand-in for the missing designer's windows: the base of its forms, the designer window's half
// that the project does not hold, the embeddable designer control, and the welcome window.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;

namespace FastReport.Forms
{
    public partial class BaseForm : Form
    {
        public BaseForm()
        {
            Font = SystemFonts.MessageBoxFont;
            StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>The start page: make a new report, or open a recent one.</summary>
    public class WelcomeForm : BaseForm
    {
        public WelcomeForm(Design.Designer designer)
        {
            Text = Res.Get("Forms,Welcome");
            Size = new Size(400, 300);
            ListBox recent = new ListBox { Dock = DockStyle.Fill };
            recent.Items.AddRange(designer.cmdRecentFiles.Files.ToArray());
            recent.DoubleClick += (s, e) =>
            {
                if (recent.SelectedItem != null && designer.Document.LoadReport((string)recent.SelectedItem))
                    Close();
            };
            Button newReport = new Button { Text = Res.Get("Designer,Menu,File,New"), Dock = DockStyle.Bottom };
            newReport.Click += (s, e) =>
            {
                if (designer.Document.NewReport(true))
                    Close();
            };
            Controls.Add(recent);
            Controls.Add(newReport);
        }
    }
}

namespace FastReport.Design.StandardDesigner
{
    /// <summary>The designer as a control that a program's own form holds.</summary>
    [ToolboxItem(true)]
    public class DesignerControl : Designer
    {
    }

    public partial class DesignerForm
    {
        public DesignerForm()
        {
            Designer = new DesignerControl { Dock = DockStyle.Fill };
            Controls.Add(Designer);
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            Designer.Plugins.Add(this);
        }

        public Designer Designer { get; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            Designer.ParentFormClosing(e);
            if (!e.Cancel)
                Config.SaveConfig();
        }

        public void SelectionChanged() { }
        public void UpdateContent() { }
        public void Lock() { }
        public void Unlock() { }
        public void Localize() { }
        public void UpdateUIStyle() { }
        public void SaveState() { }
        public void RestoreState() { }
    }
}

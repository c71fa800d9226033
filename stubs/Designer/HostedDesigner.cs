// Stand-in for the missing report designer: what a program that hosts the designer control calls
// (the WPF host re-exposes it): the commands of the designer's menus, zoom, the main menu and
// status bar switches, the UI state event, saving and restoring the designer's settings, auto-save
// and the host window's closing. A command whose function the stand-in has runs it; the others
// exist and are disabled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport.Design.ToolWindows;
using FastReport.Dialog;
using FastReport.Utils;
using ReportDesigner.ScriptPages;

[assembly: InternalsVisibleTo("FastReport.Wpf")]

namespace FastReport.Design
{
    /// <summary>A designer command that runs one of the designer's functions.</summary>
    internal class FunctionCommand : DesignerCommand
    {
        private readonly Func<bool> enabled;
        private readonly Action invoke;

        public FunctionCommand(Designer designer, Func<bool> enabled, Action invoke) : base(designer)
        {
            this.enabled = enabled;
            this.invoke = invoke;
        }

        protected override bool GetEnabled() => enabled();

        public override void Invoke()
        {
            if (Enabled)
                invoke();
        }
    }

    public partial class OpenCommand
    {
        /// <summary>Opens a report file; silent shows no error when the file is not there.</summary>
        public void LoadFile(string fileName, bool silent = false)
        {
            if (!File.Exists(fileName))
            {
                if (!silent)
                    FRMessageBox.Error(Res.Get("Messages,FileNotFound") + ": " + fileName);
                return;
            }
            Designer.Document?.LoadReport(fileName);
        }
    }

    public partial class RecentFilesCommand
    {
        /// <summary>Whether a recent file is one of the recent cloud files.</summary>
        public bool IsCloudFile(string fileName) => Designer.CloudReportDictionary.ContainsKey(fileName);

        /// <summary>Opens a recent file, from the cloud or from disk.</summary>
        public void LoadFile(string fileName)
        {
            if (IsCloudFile(fileName))
                OpenRecentCloudFileCommand.OpenFile(Designer, new ToolStripMenuItem(fileName), EventArgs.Empty);
            else
                Designer.cmdOpen.LoadFile(fileName);
        }
    }

    public partial class Designer
    {
        private readonly Dictionary<string, DesignerCommand> hostCommands = new Dictionary<string, DesignerCommand>();
        private EventHandler uiStateChanged;
        private Timer autoSaveTimer;

        /// <summary>The command of a member, made the first time it is asked for.</summary>
        private DesignerCommand Command(Func<bool> enabled, Action invoke, [CallerMemberName] string name = null)
        {
            if (!hostCommands.TryGetValue(name, out DesignerCommand command))
                hostCommands[name] = command = new FunctionCommand(this, enabled, invoke);
            return command;
        }

        /// <summary>A command the stand-in has no function for.</summary>
        private DesignerCommand Disabled([CallerMemberName] string name = null) => Command(() => false, () => { }, name);

        /// <summary>A command that clicks an item of the objects' context menu.</summary>
        private DesignerCommand MenuCommand(Func<ReportComponentBaseMenu, DevComponents.DotNetBar.ButtonItem> item, [CallerMemberName] string name = null) =>
            Command(() => Report != null && item(new ReportComponentBaseMenu(this)).Enabled, () => item(new ReportComponentBaseMenu(this)).RaiseClick(), name);

        private ReportPage ActiveReportPage => Document?.GetActivePage() as ReportPage;

        #region Commands
        public DesignerCommand cmdNewDialog => Command(() => Document != null, () => Document.AddDialogPage());
        public DesignerCommand cmdOpenPage => Disabled();
        public DesignerCommand cmdSaveToCloudCommand => Command(() => Report != null, () => SaveToCloud(false));
        public DesignerCommand cmdSaveWithRandomData => Disabled();
        public DesignerCommand cmdSaveAll => Command(() => Modified, () => Document.SaveReport(false));
        public DesignerCommand cmdClose => Command(() => FindForm() != null, () => FindForm().Close());
        public DesignerCommand cmdCloseAll => Command(() => FindForm() != null, () => FindForm().Close());
        public DesignerCommand cmdPreviewCloud => Command(() => !string.IsNullOrEmpty(Report?.CloudFileInfo.FileId), () => CloudCommands.PreviewReport(Report));
        public DesignerCommand cmdPageSetup => Command(() => ActiveReportPage != null, EditPageSetup);
        public DesignerCommand cmdSortDataSources => Disabled();
        public DesignerCommand cmdChooseData => Disabled();
        public DesignerCommand cmdCut => MenuCommand(m => m.miCut);
        public DesignerCommand cmdCopy => MenuCommand(m => m.miCopy);
        public DesignerCommand cmdPaste => MenuCommand(m => m.miPaste);
        public DesignerCommand cmdFormatPainter => Disabled();
        public DesignerCommand cmdDelete => MenuCommand(m => m.miDelete);
        public DesignerCommand cmdSelectAll => Disabled();
        public DesignerCommand cmdGroup => Disabled();
        public DesignerCommand cmdUngroup => Disabled();
        public DesignerCommand cmdEdit => Command(() => SelectedObjects.Count == 1 && SelectedObjects[0] is MSChart.MSChartObject, () => EditObject(SelectedObjects[0]));
        public DesignerCommand cmdBringToFront => MenuCommand(m => m.miBringToFront);
        public DesignerCommand cmdSendToBack => MenuCommand(m => m.miSendToBack);
        public DesignerCommand cmdInsert => Disabled();
        public DesignerCommand cmdInsertBand => Disabled();
        public DesignerCommand cmdSelectLanguage => Disabled();
        public DesignerCommand cmdReportSettings => Disabled();
        public DesignerCommand cmdReportStyles => Disabled();
        public DesignerCommand cmdHelpContents => Disabled();
        public DesignerCommand cmdAbout => Disabled();
        public DesignerCommand CmdPolySelectMove => Disabled();
        public DesignerCommand CmdPolySelectPointer => Disabled();
        public DesignerCommand CmdPolySelectAddPoint => Disabled();
        public DesignerCommand CmdPolySelectBezier => Disabled();
        public DesignerCommand CmdPolySelectRemovePoint => Disabled();
        #endregion

        /// <summary>Edits the paper and margins of the active page.</summary>
        private void EditPageSetup()
        {
            using (Preview.PageSetupForm form = new Preview.PageSetupForm())
            {
                form.SetPage(ActiveReportPage);
                if (form.ShowDialog() == DialogResult.OK)
                    SetModified(null, "PageSetup");
            }
        }

        /// <summary>The stand-in has no main menu: the setting is only kept.</summary>
        public bool ShowMainMenu { get; set; } = true;

        /// <summary>The stand-in has no status bar: the setting is only kept.</summary>
        public bool ShowStatusBar { get; set; } = true;

        /// <summary>The zoom of the active page's view, 1 being 100%.</summary>
        public float Zoom
        {
            get => Document?.GetActivePageDesigner() is ReportPageDesigner view ? view.Zoom : 1;
            set
            {
                if (Document?.GetActivePageDesigner() is ReportPageDesigner view)
                {
                    view.Zoom = value;
                    zoomBox.SetZoom(value);
                }
            }
        }

        /// <summary>Occurs when the selection or the report changed, and with them what the commands may do.</summary>
        public event EventHandler UIStateChanged
        {
            add
            {
                if (!Plugins.OfType<UIStateNotifier>().Any())
                    Plugins.Add(new UIStateNotifier(this));
                uiStateChanged += value;
            }
            remove => uiStateChanged -= value;
        }

        /// <summary>Tells the UI state listeners each time the plugins are told of a change.</summary>
        private class UIStateNotifier : IDesignerPlugin
        {
            private readonly Designer designer;

            public UIStateNotifier(Designer designer) { this.designer = designer; }

            public void SelectionChanged() => designer.uiStateChanged?.Invoke(designer, EventArgs.Empty);
            public void UpdateContent() => designer.uiStateChanged?.Invoke(designer, EventArgs.Empty);
            public void Lock() { }
            public void Unlock() { }
            public void Localize() { }
            public void UpdateUIStyle() { }
            public void SaveState() { }
            public void RestoreState() { }
        }

        private XmlItem DesignerConfig => Config.Root.FindItem("Designer").FindItem("Form");

        /// <summary>Saves the UI style and the layout to the settings file.</summary>
        public void SaveConfig()
        {
            DesignerConfig.SetProp("UIStyle", UIStyle.ToString());
            DesignerConfig.SetProp("LayoutState", LayoutState);
            Config.SaveConfig();
        }

        /// <summary>Restores the UI style and the layout from the settings, and applies the style.</summary>
        public void RestoreConfig()
        {
            if (Enum.TryParse(DesignerConfig.GetProp("UIStyle"), out UIStyle style))
                UIStyle = style;
            LayoutState = DesignerConfig.GetProp("LayoutState");
            UpdateUIStyle();
        }

        /// <summary>Applies the UI style to the document and the plugins.</summary>
        public void UpdateUIStyle()
        {
            if (Document != null)
                Document.ApplyUIStyle();
            else
                Plugins.UpdateUIStyle();
        }

        /// <summary>Lets the tool windows follow a new screen resolution and lays the designer out again.</summary>
        public void UpdateDpiDependencies(object sender)
        {
            foreach (ToolWindowBase window in Plugins.OfType<ToolWindowBase>())
                window.UpdateDpiDependencies();
            PerformLayout();
        }

        /// <summary>Refreshes the view of the report's first dialog page when it is the page shown.</summary>
        public void UpdateFirstDialogPage()
        {
            DialogPage page = Report?.Pages.OfType<DialogPage>().FirstOrDefault();
            if (page != null && Document?.GetActivePage() == page)
                Document.GetActivePageDesigner().UpdateContent();
        }

        /// <summary>Saves a copy of a modified report every five minutes.</summary>
        public void StartAutoSave()
        {
            if (autoSaveTimer == null)
            {
                autoSaveTimer = new Timer { Interval = 5 * 60 * 1000 };
                autoSaveTimer.Tick += (s, e) =>
                {
                    if (Modified)
                        Document.WriteAutoSave();
                };
            }
            autoSaveTimer.Start();
        }

        /// <summary>Stops the auto-save and removes the saved copy.</summary>
        public void StopAutoSave()
        {
            autoSaveTimer?.Stop();
            if (File.Exists(Config.AutoSaveFile))
                File.Delete(Config.AutoSaveFile);
            if (File.Exists(Config.AutoSaveFileName))
                File.Delete(Config.AutoSaveFileName);
        }

        /// <summary>Asks to save a modified report while the host window closes; a cancel keeps it open.</summary>
        public void ParentFormClosing(FormClosingEventArgs e)
        {
            if (Document != null && !Document.CanClose())
                e.Cancel = true;
        }
    }
}

// Stand-in for the missing report designer: the designer control that the designer window and
// programs embed. It holds the report, the selection, the commands and the tool windows, and
// shows the project's document tab (ReportPagesDesigner) for the report.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Design.ToolWindows;
using FastReport.Utils;
using ReportDesigner.ScriptPages;

namespace FastReport.Design
{
    /// <summary>What the user may not do in the designer.</summary>
    public class DesignerRestrictions
    {
        public bool DontEditCode { get; set; }
    }

    [ToolboxItem(false)]
    public partial class Designer : UserControl, ISupportInitialize
    {
        private Report report;
        private int lockCount;
        private readonly ToolStrip toolbar = new ToolStrip();
        private readonly FlowLayoutPanel toolbarArea = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Panel documentArea = new Panel { Dock = DockStyle.Fill };
        private readonly TabControl toolTabs = new TabControl();
        private ReportPagesDesigner document;

        public Designer()
        {
            SelectedObjects = new SelectedObjectCollection();
            Objects = new List<Base>();
            Restrictions = new DesignerRestrictions();
            Plugins = new PluginCollection(this);
            cmdNew = new NewCommand(this);
            cmdOpen = new OpenCommand(this);
            cmdSave = new SaveCommand(this);
            cmdSaveAs = new SaveAsCommand(this);
            cmdUndo = new UndoCommand(this);
            cmdRedo = new RedoCommand(this);
            cmdNewPage = new NewPageCommand(this);
            cmdCopyPage = new CopyPageCommand(this);
            cmdDeletePage = new DeletePageCommand(this);
            cmdPreview = new PreviewCommand(this);
            cmdRecentFiles = new RecentFilesCommand(this);
            cmdReportValidation = new ReportValidationCommand(this);
            cmdViewStartPage = new WelcomeCommand(this);

            toolTabs.Dock = DockStyle.Right;
            toolTabs.Width = 300;
            toolbar.Dock = DockStyle.Top;
            Controls.Add(documentArea);
            Controls.Add(new Splitter { Dock = DockStyle.Right });
            Controls.Add(toolTabs);
            Controls.Add(toolbarArea);
            Controls.Add(toolbar);

            PropertiesWindow = new PropertiesWindow(this);
            MessagesWindow = new MessagesWindow(this);
            ValidatorWindow = new ValidatorWindow(this);
            foreach (ToolWindowBase w in new ToolWindowBase[] { PropertiesWindow, ValidatorWindow, MessagesWindow })
                AddToolWindow(w);

            AddButton("New", cmdNew);
            AddButton("Open", cmdOpen);
            AddButton("Save", cmdSave);
            AddButton("Save as", cmdSaveAs);
            AddButton("Undo", cmdUndo);
            AddButton("Redo", cmdRedo);
            AddButton("New page", cmdNewPage);
            AddButton("Copy page", cmdCopyPage);
            AddButton("Delete page", cmdDeletePage);
            AddButton("Preview", cmdPreview);
            AddButton("Validate", cmdReportValidation);
            AddButton("Start page", cmdViewStartPage);
            Size = new Size(900, 600);

            // the parts of the designer that the project's files give, each joined in a file of its own
            InitToolbars();
            InitDialogs();
            InitDataWindow();
            InitChart();
            InitCloud();
        }

        partial void InitToolbars();
        partial void InitDialogs();
        partial void InitDataWindow();
        partial void InitChart();
        partial void InitCloud();

        /// <summary>Opens the context menu of an object that was right-clicked in a page view.</summary>
        internal void ShowContextMenu(Base obj, Control control, Point location) => ContextMenuFor(obj, control, location);

        partial void ContextMenuFor(Base obj, Control control, Point location);

        /// <summary>Edits an object that was double-clicked in a page view.</summary>
        internal void EditObject(Base obj) => EditObjectFor(obj);

        partial void EditObjectFor(Base obj);

        /// <summary>The area above the document where toolbars go.</summary>
        internal Control ToolbarArea => toolbarArea;

        private void AddButton(string text, DesignerCommand command)
        {
            ToolStripButton b = new ToolStripButton(text);
            // after a command the buttons show the report's state again
            b.Click += (s, e) => { command.Invoke(); UpdatePlugins(null); };
            b.Tag = command;
            toolbar.Items.Add(b);
        }

        internal void AddToolWindow(ToolWindowBase window)
        {
            TabPage page = new TabPage(window.Text) { Name = window.Name };
            window.ParentControl.Dock = DockStyle.Fill;
            page.Controls.Add(window.ParentControl);
            toolTabs.TabPages.Add(page);
            Plugins.AddPlugin(window);
        }

        /// <summary>Brings a tool window's tab to the front.</summary>
        internal void ShowToolWindow(ToolWindowBase window)
        {
            foreach (TabPage page in toolTabs.TabPages)
                if (page.Controls.Contains(window.ParentControl))
                {
                    page.Text = window.Text;
                    toolTabs.SelectedTab = page;
                }
        }

        #region Commands
        public NewCommand cmdNew { get; }
        public OpenCommand cmdOpen { get; }
        public SaveCommand cmdSave { get; }
        public SaveAsCommand cmdSaveAs { get; }
        public UndoCommand cmdUndo { get; }
        public RedoCommand cmdRedo { get; }
        public NewPageCommand cmdNewPage { get; }
        public CopyPageCommand cmdCopyPage { get; }
        public DeletePageCommand cmdDeletePage { get; }
        public PreviewCommand cmdPreview { get; }
        public RecentFilesCommand cmdRecentFiles { get; }
        public ReportValidationCommand cmdReportValidation { get; }
        public WelcomeCommand cmdViewStartPage { get; }
        #endregion

        public PropertiesWindow PropertiesWindow { get; }
        public MessagesWindow MessagesWindow { get; }
        public ValidatorWindow ValidatorWindow { get; }
        public PluginCollection Plugins { get; }
        public DesignerRestrictions Restrictions { get; }

        /// <summary>The objects of the active page.</summary>
        public List<Base> Objects { get; }

        public SelectedObjectCollection SelectedObjects { get; }

        public bool AskSave { get; set; } = true;
        public bool MdiMode { get; set; }
        public bool IsPreviewPageDesigner { get; set; }
        public UIStyle UIStyle { get; set; } = UIStyle.Office2007Blue;

        /// <summary>The saved layout of the tool windows; the stand-in keeps it as text.</summary>
        public string LayoutState { get; set; } = "";

        /// <summary>The document tab of the report being designed.</summary>
        internal ReportPagesDesigner Document => document;

        /// <summary>The report being designed.</summary>
        public Report Report
        {
            get => report;
            set
            {
                report = value;
                if (report != null)
                    report.Designer = this;
                if (document != null)
                {
                    documentArea.Controls.Remove(document);
                    document.Dispose();
                    document = null;
                }
                if (report != null)
                {
                    report.Designer = this;
                    document = new ReportPagesDesigner(this, report) { Dock = DockStyle.Fill };
                    documentArea.Controls.Add(document);
                }
                UpdatePlugins(null);
            }
        }

        public Report ActiveReport => report;

        public bool Modified
        {
            get => document != null && document.Modified;
            set
            {
                if (document == null)
                    return;
                if (value)
                    document.MarkModified();
                else
                    document.ResetModified();
            }
        }

        public bool IsLocked => lockCount > 0;

        public void Lock() => lockCount++;

        public void Unlock()
        {
            if (lockCount > 0)
                lockCount--;
        }

        /// <summary>Tells the document and the plugins that the report changed.</summary>
        public void SetModified(object sender, string action)
        {
            document?.UpdateScript(sender, action, null);
            UpdatePlugins(sender);
        }

        /// <summary>Tells the plugins and the page view that the selection changed.</summary>
        public void SelectionChanged(object sender)
        {
            foreach (IDesignerPlugin plugin in Plugins)
                if (plugin != sender)
                    plugin.SelectionChanged();
            // the page view stands in the document tab's own list: it redraws the selection frames
            document?.GetActivePageDesigner().SelectionChanged();
        }

        /// <summary>Refreshes every plugin and the commands' state.</summary>
        public void UpdatePlugins(object sender)
        {
            foreach (IDesignerPlugin plugin in Plugins)
                if (plugin != sender)
                    plugin.UpdateContent();
            foreach (ToolStripItem item in toolbar.Items)
                item.Enabled = ((DesignerCommand)item.Tag).Enabled;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace FastReport.Design
{
  /// <summary>
  /// WPF version of <see cref="DesignerControl"/>
  /// </summary>
  public class WpfDesignerControl : UserControl
  {
    /// <summary>
    /// The internal <see cref="DesignerControl"/>.
    /// </summary>
    public DesignerControl InnerDesigner { get; private init; }

    #region Public properties

    /// <summary>
    /// Gets or sets the report in designer.
    /// </summary>
    public Report Report
    {
      get => InnerDesigner.Report;
      set => InnerDesigner.Report = value;
    }

    /// <summary>
    /// Gets or sets the style of the user interface.
    /// </summary>
    public UIStyle UIStyle
    {
      get => InnerDesigner.UIStyle;
      set => InnerDesigner.UIStyle = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether designer should show the main menu.
    /// </summary>
    public bool ShowMainMenu
    {
      get => InnerDesigner.ShowMainMenu;
      set => InnerDesigner.ShowMainMenu = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether designer should show the status bar.
    /// </summary>
    public bool ShowStatusBar
    {
      get => InnerDesigner.ShowStatusBar;
      set => InnerDesigner.ShowStatusBar = value;
    }

    /// <summary>
    /// Specifies whether <see cref="WpfDesignerControl"/> should internally subscribe and react upon
    /// events from the parent window.<br/>
    ///
    /// Setting this property to <b>true</b> causes the following events to take place:<br/>
    /// <list type="bullet">
    /// <item>
    /// On load, <see cref="RestoreConfig"/> and <see cref="StartAutoSave"/> are called.</item>
    /// <item>
    /// Prior to closing, <see cref="WpfDesignerControl"/> attempts to save the currently open <see cref="Report"/>
    /// if the user chooses to do so.</item>
    /// <item>
    /// If closing is not cancelled, <see cref="SaveConfig"/> and <see cref="StopAutoSave"/> are called.</item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// Normally this should be set to <b>false</b> when <see cref="WpfDesignerControl"/> is embedded
    /// into a completely different context (like different GUI library or different thread) to avoid
    /// issues with event subscribers wrongly assuming that they are dealing with the native window.
    /// </remarks>
    public bool HandleWindowEvents { get; set; } = true;

    /// <summary>
    /// Gets or sets the zoom factor.
    /// </summary>
    public float Zoom
    {
      get => InnerDesigner.Zoom;
      set => InnerDesigner.Zoom = value;
    }

    /// <summary>
    /// Gets or sets the layout of the panels within the designer.
    /// </summary>
    public string LayoutState
    {
      get => InnerDesigner.LayoutState;
      set => InnerDesigner.LayoutState = value;
    }

    #endregion

    #region Public events

    /// <summary>
    /// Occurs when user interface state was changed. Can be used to update the parent window.
    /// </summary>
    public event EventHandler UIStateChanged
    {
      add => InnerDesigner.UIStateChanged += value;
      remove => InnerDesigner.UIStateChanged -= value;

    }

    #endregion

    #region Public commands

    /// <summary>
    /// Gets the New command.
    /// </summary>
    public DesignerCommand cmdNew { get; private init; }

    /// <summary>
    /// Gets the New Page command.
    /// </summary>
    public DesignerCommand cmdNewPage { get; private init; }

    /// <summary>
    /// Gets the New Dialog command.
    /// </summary>
    public DesignerCommand cmdNewDialog { get; private init; }

    /// <summary>
    /// Gets the Open command.
    /// </summary>
    public OpenCommand cmdOpen { get; private init; }

    /// <summary>
    /// Gets the Open as Page command.
    /// </summary>
    public DesignerCommand cmdOpenPage { get; private init; }

    /// <summary>
    /// Gets the Open via Cloud command.
    /// </summary>
    public DesignerCommand cmdOpenViaCloud { get; private init; }

    /// <summary>
    /// Gets the Save command.
    /// </summary>
    public DesignerCommand cmdSave { get; private init; }

    /// <summary>
    /// Gets the Save to the Cloud command.
    /// </summary>
    public DesignerCommand cmdSaveToCloud { get; private init; }

    /// <summary>
    /// Gets the <b>Save As</b> command.
    /// </summary>
    public DesignerCommand cmdSaveAs { get; private init; }

    /// <summary>
    /// Gets the <b>Save With Random Data</b> command.
    /// </summary>
    public DesignerCommand cmdSaveWithRandomData { get; private init; }

    /// <summary>
    /// Gets the <b>Save All</b> command.
    /// </summary>
    public DesignerCommand cmdSaveAll { get; private init; }

    /// <summary>
    /// Gets the Close command.
    /// </summary>
    public DesignerCommand cmdClose { get; private init; }

    /// <summary>
    /// Gets the Close All command.
    /// </summary>
    public DesignerCommand cmdCloseAll { get; private init; }

    /// <summary>
    /// Gets the preview command.
    /// </summary>
    public DesignerCommand cmdPreview { get; private init; }

    /// <summary>
    /// Gets the cloud preview command.
    /// </summary>
    public DesignerCommand cmdPreviewCloud { get; private init; }

    /// <summary>
    /// Gets the Printer Setup command.
    /// </summary>
    public DesignerCommand cmdPrinterSetup { get; private init; }

    /// <summary>
    /// Gets the Page Setup command.
    /// </summary>
    public DesignerCommand cmdPageSetup { get; private init; }

    /// <summary>
    /// Gets the Add Data command.
    /// </summary>
    public DesignerCommand cmdAddData { get; private init; }

    /// <summary>
    /// Gets the Sort Data Sources command.
    /// </summary>
    public DesignerCommand cmdSortDataSources { get; private init; }

    /// <summary>
    /// Gets the Choose Data command.
    /// </summary>
    public DesignerCommand cmdChooseData { get; private init; }

    /// <summary>
    /// Gets the Undo command.
    /// </summary>
    public DesignerCommand cmdUndo { get; private init; }

    /// <summary>
    /// Gets the Redo command.
    /// </summary>
    public DesignerCommand cmdRedo { get; private init; }

    /// <summary>
    /// Gets the Cut to Clipboard command.
    /// </summary>
    public DesignerCommand cmdCut { get; private init; }

    /// <summary>
    /// Gets the Copy to Clipboard command.
    /// </summary>
    public DesignerCommand cmdCopy { get; private init; }

    /// <summary>
    /// Gets the Paste from Clipboard command.
    /// </summary>
    public DesignerCommand cmdPaste { get; private init; }

    /// <summary>
    /// Gets the format painter command.
    /// </summary>
    public DesignerCommand cmdFormatPainter { get; private init; }

    /// <summary>
    /// Gets the Delete objects command.
    /// </summary>
    public DesignerCommand cmdDelete { get; private init; }

    /// <summary>
    /// Gets the Copy page command.
    /// </summary>
    public DesignerCommand cmdCopyPage { get; private init; }

    /// <summary>
    /// Gets the Delete page command.
    /// </summary>
    public DesignerCommand cmdDeletePage { get; private init; }

    /// <summary>
    /// Gets the Select All command.
    /// </summary>
    public DesignerCommand cmdSelectAll { get; private init; }

    /// <summary>
    /// Gets the Group command.
    /// </summary>
    public DesignerCommand cmdGroup { get; private init; }

    /// <summary>
    /// Gets the Ungroup command.
    /// </summary>
    public DesignerCommand cmdUngroup { get; private init; }

    /// <summary>
    /// Gets the Edit command.
    /// </summary>
    public DesignerCommand cmdEdit { get; private init; }

    /// <summary>
    /// Gets the <b>Find command</b>.
    /// </summary>
    public DesignerCommand cmdFind { get; private init; }

    /// <summary>
    /// Gets the <b>Replace Command</b>.
    /// </summary>
    public DesignerCommand cmdReplace { get; private init; }

    /// <summary>
    /// Gets the <b>Bring to Front command</b>.
    /// </summary>
    public DesignerCommand cmdBringToFront { get; private init; }

    /// <summary>
    /// Gets the <b>Send to Back command</b>.
    /// </summary>
    public DesignerCommand cmdSendToBack { get; private init; }

    /// <summary>
    /// Gets the Insert Object command.
    /// </summary>
    public DesignerCommand cmdInsert { get; private init; }

    /// <summary>
    /// Gets the Insert Band command.
    /// </summary>
    public DesignerCommand cmdInsertBand { get; private init; }

    /// <summary>
    /// Gets the Recently used files command.
    /// </summary>
    public RecentFilesCommand cmdRecentFiles { get; private init; }

    /// <summary>
    /// Gets the Select Language command.
    /// </summary>
    public DesignerCommand cmdSelectLanguage { get; private init; }

    /// <summary>
    /// Gets the Start Page command.
    /// </summary>
    public DesignerCommand cmdViewStartPage { get; private init; }

    /// <summary>
    /// Gets the Report Settings command.
    /// </summary>
    public DesignerCommand cmdReportSettings { get; private init; }

    /// <summary>
    /// Gets the Options command.
    /// </summary>
    public DesignerCommand cmdOptions { get; private init; }

    /// <summary>
    /// Gets the Styles command.
    /// </summary>
    public DesignerCommand cmdReportStyles { get; private init; }

    /// <summary>
    /// Gets the Report Validation command.
    /// </summary>
    public DesignerCommand cmdReportValidation { get; private init; }

    /// <summary>
    /// Gets the Help command.
    /// </summary>
    public DesignerCommand cmdHelpContents { get; private init; }

    /// <summary>
    /// Gets the "Work with account" command.
    /// </summary>
    public DesignerCommand cmdAccount { get; private init; }

    /// <summary>
    /// Gets the About command.
    /// </summary>
    public DesignerCommand cmdAbout { get; private init; }

    /// <summary>
    /// Gets the Move selected points command.
    /// </summary>
    public DesignerCommand cmdPolySelectMove { get; private init; }

    /// <summary>
    /// Gets the Select points by pointer command.
    /// </summary>
    public DesignerCommand cmdPolySelectPointer { get; private init; }

    /// <summary>
    /// Gets the Add new points on the line command.
    /// </summary>
    public DesignerCommand cmdPolySelectAddPoint { get; private init; }

    /// <summary>
    /// Gets the Mode to add Bézier points command.
    /// </summary>
    public DesignerCommand cmdPolySelectBezier { get; private init; }

    /// <summary>
    /// Gets the Remove points command.
    /// </summary>
    public DesignerCommand cmdPolySelectRemovePoint { get; private init; }

    #endregion Public commands

    #region Public methods

    /// <summary>
    /// Saves the designer options and the UI style to the Config file.
    /// </summary>
    public void SaveConfig()
    {
      InnerDesigner.SaveConfig();
    }

    /// <summary>
    /// Restores designer options and the UI style from the Config file.
    /// </summary>
    public void RestoreConfig()
    {
      InnerDesigner.RestoreConfig();
    }

    /// <summary>
    /// Starts the autosave timer.
    /// </summary>
    public void StartAutoSave()
    {
      InnerDesigner.StartAutoSave();
    }

    /// <summary>
    /// Stops the autosave timer and removes the autosaved file.
    /// </summary>
    public void StopAutoSave()
    {
      InnerDesigner.StopAutoSave();
    }

    /// <summary>
    /// Call this method when the parent form is closing, to allow the designer to save the current report.
    /// </summary>
    /// <param name="e">CancelEventArgs. Set its Cancel property to true to stop form closing.</param>
    public void ParentWindowClosing(CancelEventArgs e)
    {
      // The WPF CancelEventArgs is turned into a Windows Forms FormClosingEventArgs that starts
      // with the current Cancel value, because the inner designer expects that type. Only its
      // Cancel result is copied back.
      System.Windows.Forms.FormClosingEventArgs f = new System.Windows.Forms.FormClosingEventArgs(System.Windows.Forms.CloseReason.UserClosing, e.Cancel);
      InnerDesigner.ParentFormClosing(f);
      e.Cancel = f.Cancel;
    }

    #endregion

    #region Ctor

    // The window whose events are already handled by this control.
    private Window? hookedWindow;

    /// <summary>
    /// Constructs new instance of <see cref="WpfDesignerControl"/>
    /// </summary>
    public WpfDesignerControl()
    {
      // Setup internal control & binding to event from parent form.
      InnerDesigner = new();
      // The designer is a Windows Forms control type whose WPF visual is exposed through its
      // control member; that visual becomes this control's content.
      System.Windows.Controls.Control designer = ((System.Windows.Forms.Control)InnerDesigner).control;
      // NaN width and height mean auto size, so together with Stretch the hosted designer fills
      // whatever space this control gets.
      designer.Width = double.NaN;
      designer.Height = double.NaN;
      designer.HorizontalAlignment = HorizontalAlignment.Stretch;
      designer.VerticalAlignment = VerticalAlignment.Stretch;
      Content = designer;
      // Layout rounding snaps the hosted visual to whole pixels, which avoids blurry edges when
      // the designer is scaled.
      UseLayoutRounding = true;

      // Window-dependent setup waits for Loaded because the parent window is only known once the
      // control is in the visual tree.
      Loaded += (s, e) =>
      {
        Window? window = Window.GetWindow(this);
        // Outside a Window (for example in another GUI host) none of the DPI, style or window
        // event setup is done.
        if (window == null)
          return;

        // The callback makes the designer recompute its DPI-dependent state whenever the rescaler
        // reports a change.
        System.Windows.Forms.DpiRescaler.Install(window, InnerDesigner, this, (_, _) => InnerDesigner.UpdateDpiDependencies(null));
        InnerDesigner.UpdateUIStyle();
        InnerDesigner.UpdateFirstDialogPage();

        // RestoreConfig runs before StartAutoSave so the autosave starts with the restored
        // settings.
        if (HandleWindowEvents && hookedWindow != window)
        {
          hookedWindow = window;
          RestoreConfig();
          StartAutoSave();
          // Loaded can fire more than once if the control is removed and re-added; the setup
          // below runs only once for each parent window.
          window.Closing += (_, f) =>
          {
            ParentWindowClosing(f);
            // Config is saved and autosave stopped only when closing goes ahead; a cancelled close
            // leaves the session running.
            if (!f.Cancel)
            {
              SaveConfig();
              StopAutoSave();
            }
          };
        }
      };


      #region Wrap inner commands

      cmdNew = CreateCmd(InnerDesigner.cmdNew);
      cmdNewPage = CreateCmd(InnerDesigner.cmdNewPage);
      cmdNewDialog = CreateCmd(InnerDesigner.cmdNewDialog);
      // Open and Recent Files get their own wrapper types so their extra members (LoadFile,
      // IsCloudFile) stay reachable; all other commands use the plain wrapper.
      cmdOpen = new(this, InnerDesigner.cmdOpen);
      cmdOpenPage = CreateCmd(InnerDesigner.cmdOpenPage);
      cmdOpenViaCloud = CreateCmd(InnerDesigner.cmdOpenViaCloud);
      cmdSave = CreateCmd(InnerDesigner.cmdSave);
      cmdSaveToCloud = CreateCmd(InnerDesigner.cmdSaveToCloudCommand);
      cmdSaveAs = CreateCmd(InnerDesigner.cmdSaveAs);
      cmdSaveWithRandomData = CreateCmd(InnerDesigner.cmdSaveWithRandomData);
      cmdSaveAll = CreateCmd(InnerDesigner.cmdSaveAll);
      cmdClose = CreateCmd(InnerDesigner.cmdClose);
      cmdCloseAll = CreateCmd(InnerDesigner.cmdCloseAll);
      cmdPreview = CreateCmd(InnerDesigner.cmdPreview);
      cmdPreviewCloud = CreateCmd(InnerDesigner.cmdPreviewCloud);
      cmdPrinterSetup = CreateCmd(InnerDesigner.cmdPrinterSetup);
      cmdPageSetup = CreateCmd(InnerDesigner.cmdPageSetup);
      cmdAddData = CreateCmd(InnerDesigner.cmdAddData);
      cmdSortDataSources = CreateCmd(InnerDesigner.cmdSortDataSources);
      cmdChooseData = CreateCmd(InnerDesigner.cmdChooseData);
      cmdUndo = CreateCmd(InnerDesigner.cmdUndo);
      cmdRedo = CreateCmd(InnerDesigner.cmdRedo);
      cmdCut = CreateCmd(InnerDesigner.cmdCut);
      cmdCopy = CreateCmd(InnerDesigner.cmdCopy);
      cmdPaste = CreateCmd(InnerDesigner.cmdPaste);
      cmdFormatPainter = CreateCmd(InnerDesigner.cmdFormatPainter);
      cmdDelete = CreateCmd(InnerDesigner.cmdDelete);
      cmdCopyPage = CreateCmd(InnerDesigner.cmdCopyPage);
      cmdDeletePage = CreateCmd(InnerDesigner.cmdDeletePage);
      cmdSelectAll = CreateCmd(InnerDesigner.cmdSelectAll);
      cmdGroup = CreateCmd(InnerDesigner.cmdGroup);
      cmdUngroup = CreateCmd(InnerDesigner.cmdUngroup);
      cmdEdit = CreateCmd(InnerDesigner.cmdEdit);
      cmdFind = CreateCmd(InnerDesigner.cmdFind);
      cmdReplace = CreateCmd(InnerDesigner.cmdReplace);
      cmdBringToFront = CreateCmd(InnerDesigner.cmdBringToFront);
      cmdSendToBack = CreateCmd(InnerDesigner.cmdSendToBack);
      cmdInsert = CreateCmd(InnerDesigner.cmdInsert);
      cmdInsertBand = CreateCmd(InnerDesigner.cmdInsertBand);
      // The Recent Files command has its own wrapper type, so it is built directly instead of
      // through CreateCmd.
      cmdRecentFiles = new(this, InnerDesigner.cmdRecentFiles);
      cmdSelectLanguage = CreateCmd(InnerDesigner.cmdSelectLanguage);
      cmdViewStartPage = CreateCmd(InnerDesigner.cmdViewStartPage);
      cmdReportSettings = CreateCmd(InnerDesigner.cmdReportSettings);
      cmdOptions = CreateCmd(InnerDesigner.cmdOptions);
      cmdReportStyles = CreateCmd(InnerDesigner.cmdReportStyles);
      cmdReportValidation = CreateCmd(InnerDesigner.cmdReportValidation);
      cmdHelpContents = CreateCmd(InnerDesigner.cmdHelpContents);
      cmdAccount = CreateCmd(InnerDesigner.cmdAccount);
      cmdAbout = CreateCmd(InnerDesigner.cmdAbout);
      // The inner members here begin with an upper-case Cmd, unlike the other commands.
      cmdPolySelectMove = CreateCmd(InnerDesigner.CmdPolySelectMove);
      cmdPolySelectPointer = CreateCmd(InnerDesigner.CmdPolySelectPointer);
      cmdPolySelectAddPoint = CreateCmd(InnerDesigner.CmdPolySelectAddPoint);
      cmdPolySelectBezier = CreateCmd(InnerDesigner.CmdPolySelectBezier);
      cmdPolySelectRemovePoint = CreateCmd(InnerDesigner.CmdPolySelectRemovePoint);

      #endregion
    }

    // Helper to simplify wrapping DesignerCommand instances
    private DesignerCommand CreateCmd(Design.DesignerCommand innerCommand) => new(this, innerCommand);

    #endregion

    #region Inner command wrapper class

    /// <summary>
    /// Wrapper class for FastReport.Design.DesignerCommand.
    /// It implements the System.Windows.Input.ICommand interface to support WPF Command Binding.
    /// </summary>
    public class DesignerCommand : ICommand
    {
      /// <summary>
      /// Underlying <see cref="Design.DesignerCommand"/> object which this class wraps.
      /// </summary>
      internal Design.DesignerCommand InnerCommand { get; private init; }

      /// <summary>
      /// Starts false, so the first UI state change with the command enabled raises
      /// CanExecuteChanged.
      /// </summary>
      bool lastEnabledState;

      /// <inheritdoc />
      public event EventHandler? CanExecuteChanged;

      /// <inheritdoc />
      public bool CanExecute(object? parameter)
      {
        return InnerCommand.Enabled;
      }

      /// <inheritdoc />
      public void Execute(object? parameter)
      {
        InnerCommand.Invoke();
      }

      /// <summary>
      /// CanExecuteChanged is raised only when Enabled actually flips, so WPF does not requery
      /// every bound control on each UI state change.
      /// </summary>
      private void Designer_UIStateChanged(object? sender, System.EventArgs e)
      {
        bool currentEnabledState = InnerCommand.Enabled;
        if (currentEnabledState != lastEnabledState)
        {
          lastEnabledState = currentEnabledState;
          CanExecuteChanged?.Invoke(this, System.EventArgs.Empty);
        }
      }

      internal DesignerCommand(WpfDesignerControl designer, Design.DesignerCommand innerCommand)
      {
        InnerCommand = innerCommand;
        // The wrapper subscribes through the owning control's UIStateChanged, which passes the
        // handler to the inner designer's event. The designer therefore keeps every wrapper alive
        // for as long as it exists itself.
        designer.UIStateChanged += Designer_UIStateChanged;
      }
    }

    /// <summary>
    /// WPF version of <see cref="FastReport.Design.OpenCommand"/>
    /// </summary>
    public class OpenCommand : DesignerCommand
    {
      /// <summary>
      /// Load a file into <see cref="WpfDesignerControl"/>.
      /// </summary>
      /// <param name="fileName">File name to load.</param>
      /// <param name="silent">Silent mode, no error is displayed if you specify an incorrect filename.</param>
      public void LoadFile(string fileName, bool silent = false) => (InnerCommand as Design.OpenCommand)!.LoadFile(fileName, silent);

      internal OpenCommand(WpfDesignerControl designer, Design.OpenCommand innerCommand) : base(designer, innerCommand)
      {

      }
    }

    /// <summary>
    /// WPF version of <see cref="Design.RecentFilesCommand"/>
    /// </summary>
    public class RecentFilesCommand : DesignerCommand
    {
      /// <summary>
      /// Checks whether the specified file is a cloud file.
      /// </summary>
      /// <param name="fileName">File name to check.</param>
      /// <returns>True if the file is a cloud file.</returns>
      public bool IsCloudFile(string fileName) => (InnerCommand as Design.RecentFilesCommand)!.IsCloudFile(fileName);

      /// <summary>
      /// Load a file into <see cref="WpfDesignerControl"/>.
      /// </summary>
      /// <param name="fileName">File name to load.</param>
      public void LoadFile(string fileName) => (InnerCommand as Design.RecentFilesCommand)!.LoadFile(fileName);

      internal RecentFilesCommand(WpfDesignerControl designer, Design.RecentFilesCommand innerCommand) : base(designer, innerCommand)
      {

      }
    }
    #endregion
  }
}

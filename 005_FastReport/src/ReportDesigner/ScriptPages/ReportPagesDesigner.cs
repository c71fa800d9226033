/*
 * Hosts the report designer's bottom tab strip and the page designers it switches between, and
 * routes new, load, save, autosave, preview, undo and redo requests for the shared report. The tab
 * strip is laid out by RebuildTabs: a code tab at index 0 with a null Tag, one tab per report page
 * tagged with that page, and a trailing "+" tab with a null Tag. So tab index i shows
 * report.Pages[i - 1]. Tab events and page commands change report.Pages and then call RebuildTabs,
 * which reselects a tab and so drives SetActivePage. SetActivePage picks the matching page
 * designer from the plugin collection, which GetPageDesigner fills lazily. Most report-changing
 * operations run between Designer.Lock and Designer.Unlock.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ReportDesigner.ScriptPages
{
	internal class ReportPagesDesigner : DesignerPanelBase
	{
		private bool disposed;
		
		private FastReport.Design.Designer designer;
		private FastReport.Report report;
		private ScriptUndoHistory undoHistory;
		private ScriptEditorHost scriptEditor;
		
		private bool modified;
		private FastReport.PageBase activePage;
		private FastReport.Design.PluginCollection plugins;
		
		private FastReport.DevComponents.DotNetBar.TabStrip tabs;
		
		/// <summary>
		/// Set by Tabs_TabMoved during a drag and consumed by Tabs_MouseUp, so report.Pages is
		/// reordered once, after the drag ends.
		/// </summary>
		private bool tabMoved;
		/// <summary>
		/// True while RebuildTabs clears and refills the strip, so Tabs_SelectedTabChanged ignores
		/// the selection churn.
		/// </summary>
		private bool updatingTabs;

		public FastReport.Report Report
		{
			get { return report; }
		}
		
		public FastReport.Design.Designer Designer
		{
			get { return designer; }
		}

		public ScriptEditorHost GetScriptEditor()
		{
			return scriptEditor;
		}

		public FastReport.PageBase GetActivePage()
		{
			return activePage;
		}

		public void SetActivePage(FastReport.PageBase page)
		{
			// Only a different page does anything, which also stops the SelectedTabChanged raised
			// below from re-entering this method.
			if (activePage != page)
			{
				PageDesigner oldDesigner = GetPageDesigner(activePage);
				PageDesigner newDesigner = GetPageDesigner(page);
				
				oldDesigner.CancelPaste();
				
				// Pages of the same designer type share one designer instance, so the deactivate
				// and activate callbacks run only when the designer type changes.
				if (oldDesigner != newDesigner)
					oldDesigner.PageDeactivated();
				// activePage is assigned before the tab is selected, so the tab event's nested
				// SetActivePage call sees the same page and returns at once.
				activePage = page;

				foreach (FastReport.DevComponents.DotNetBar.TabItem tab in tabs.Tabs)
				{
					if (tab.Tag == activePage)
					{
						tabs.SelectedTab = tab;
						break;
					}
				};

				newDesigner.Page = page;
				newDesigner.FillObjects(true);
				
				newDesigner.BringToFront();
				if (oldDesigner != newDesigner)
					newDesigner.PageActivated();

				designer.SelectionChanged(null);
			}
		}

		public PageDesigner GetActivePageDesigner()
		{
			return GetPageDesigner(GetActivePage());
		}

		public int GetSelectedTabIndex()
		{
			return tabs.SelectedTabIndex;
		}

		public void SetSelectedTabIndex(int index)
		{
			tabs.SelectedTabIndex = index;
			// The explicit call switches the page even when no SelectedTabChanged handler runs. If
			// the handler already switched, this call finds the same page and does nothing.
			SetActivePage(tabs.SelectedTab.Tag as FastReport.PageBase);
		}

		public bool Modified
		{
			get { return modified; }
		}

		public DialogPageDesigner Editor
		{
			// A null page maps to DialogPageDesigner in GetPageDesigner, so this is the designer
			// used for the code tab.
			get { return GetPageDesigner(null) as DialogPageDesigner; }
		}

		public string Script
		{
			get { return Editor.Script; }
			set { Editor.Script = value; }
		}
		
		public string ReportName
		{
			get 
			{ 
				if (string.IsNullOrEmpty(report.FileName))
					return FastReport.Utils.Res.Get("Designer,ReportUntitled");
				else
					return report.FileName; 
			}
		}

		internal ScriptUndoHistory GetScriptUndo()
		{
			return undoHistory;
		}

		internal bool CanUndo()
		{
			int index = GetSelectedTabIndex();
			// On the code tab the text editor's own undo is used. Elsewhere one history entry is
			// the baseline "Save" entry added by ResetModified, so undo needs more than one entry.
			if (index == 0)
				return Editor.CanUndo();
			else
				return GetScriptUndo().UndoCount() > 1;
		}

		internal bool CanRedo()
		{
			int index = GetSelectedTabIndex();
			if (index == 0)
				return Editor.CanRedo();
			else
				return GetScriptUndo().RedoCount() > 0;
		}

		public FastReport.Design.PluginCollection Plugins
		{
			get { return plugins; }
		}

		private System.Drawing.Point GetDesignerOffset()
		{
			return new Point();
		}

		private PageDesigner GetPageDesigner(FastReport.PageBase page)
		{
			// Looks up by exact designer type, so the first page of each type creates the designer
			// and later pages reuse it from plugins.
			Type t = page == null ? typeof(DialogPageDesigner) : page.GetPageDesignerType();
			foreach (FastReport.Design.IDesignerPlugin plugin in plugins)
			{
				if (plugin.GetType() == t)
					return plugin as PageDesigner;
			}

			// The designer type must have a constructor taking the Designer. It is sized to the
			// workspace above the tab strip (GetDesignerOffset is always 0,0), added to the
			// workspace and registered as a plugin so later lookups find it.
			PageDesigner pageDesigner = Activator.CreateInstance(t, new object[]{designer}) as PageDesigner;
			pageDesigner.Location = new Point(GetDesignerOffset().X, 0);
			pageDesigner.Size = new Size(GetWorkspace().Width - GetDesignerOffset().X, GetWorkspace().Height - tabs.Height - GetDesignerOffset().Y);
			GetWorkspace().Controls.Add(pageDesigner);
			plugins.AddPlugin(pageDesigner);
			pageDesigner.RestoreState();
			pageDesigner.UpdateUIStyle();
			return pageDesigner;
		}

		private void Tabs_DoubleClick(object sender, EventArgs e)
		{
			// Only a double-click away from the selected tab, such as on empty strip space, adds a
			// page.
			if (!(sender as FastReport.DevComponents.DotNetBar.TabStrip).SelectedTab.IsMouseOver)
				AddReportPage();
		}

		private void Tabs_TabMoved(object sender, FastReport.DevComponents.DotNetBar.TabStripTabMovedEventArgs e)
		{
			// The code tab must stay at index 0, so any move into or out of that slot is
			// cancelled.
			if (e.OldIndex == 0 || e.NewIndex == 0)
				e.Cancel = true;
			else
				tabMoved = true;
		}

		private void Tabs_MouseUp(object sender, MouseEventArgs e)
		{
			if (tabMoved)
			{
				// Rebuilds report.Pages in tab order. Tabs with no page Tag (code and "+") are
				// skipped.
				while (report.Pages.Count > 0)
					report.Pages.RemoveAt(0);

				foreach (FastReport.DevComponents.DotNetBar.TabItem tab in tabs.Tabs)
				{
					if (tab.Tag is FastReport.PageBase)
						report.Pages.Add(tab.Tag as FastReport.PageBase);
				};
				
				Designer.SetModified(null, "MovePage");
			}

			tabMoved = false;
		}

		private void Tabs_TabItemClose(object sender, FastReport.DevComponents.DotNetBar.TabStripActionEventArgs e)
		{
			// Judged by the selected tab: the code and "+" tabs have no page and cannot be closed,
			// while a page tab closes through the designer's delete-page command.
			if (tabs.SelectedTab.Tag == null)
				e.Cancel = true;
			else
				Designer.cmdDeletePage.Invoke();
		}

		private void Tabs_SelectedTabChanged(object sender, FastReport.DevComponents.DotNetBar.TabStripTabChangedEventArgs e)
		{
			if (updatingTabs )
				return;

			// Selecting "+" appends a report page instead of showing it. AddReportPage then
			// rebuilds the tabs and selects the new page.
			if (tabs.SelectedTab.Text == "+")
				AddReportPage();
			else
				SetActivePage(tabs.SelectedTab.Tag as FastReport.PageBase);
		}

		private void Workspace_Resize(object sender, EventArgs e)
		{
			foreach (System.Windows.Forms.Control control in GetWorkspace().Controls)
			{
				if (control is PageDesigner)
					control.Size = new Size(GetWorkspace().Width - GetDesignerOffset().X, GetWorkspace().Height - tabs.Height - GetDesignerOffset().Y);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The disposed flag keeps plugins, undo history and editor from being disposed twice
			// on repeated calls.
			base.Dispose(disposing);
			if (!disposed)
			{
				for (int i=0; i < plugins.Count; i ++)
				{
					FastReport.Design.IDesignerPlugin plugin = plugins.GetPlugin(i);
					if (plugin is IDisposable)
						(plugin as IDisposable).Dispose();
				}

				// The report is disposed here only in MDI mode.
				if (designer.MdiMode)
				{
					if (report != null)
						report.Dispose();
				}
				
				undoHistory.Dispose();
				// scriptEditor is null when the designer is a preview page designer.
				if (scriptEditor != null)
					scriptEditor.Dispose();

				disposed = true;
			}
		}

		public bool CanClose()
		{
			// The page is deactivated before the save prompt. It is reactivated only when closing
			// is refused, since the page stays in use.
			GetActivePageDesigner().PageDeactivated();
			if (Designer.AskSave && !ConfirmDiscardChanges())
			{
				GetActivePageDesigner().PageActivated();
				return false;
			}
			return true;
		}

		internal void ActivateCurrentPage()
		{
			GetActivePageDesigner().FillObjects(true);
			GetActivePageDesigner().PageActivated();
			UpdateTitle();
		}

		internal void DeactivateCurrentPage()
		{
			GetActivePageDesigner().PageDeactivated();
		}

		internal void MarkModified()
		{
			modified = true;
			UpdateTitle();
		}

		internal void UpdateScript(object sender, string action, string objectName)
		{
			modified = true;
			// Pulls the current script text into the report before the undo snapshot is taken.
			report.ScriptText = Script;
			
			// "Transform" changes add no undo entry. Any other change records an entry and drops
			// the redo list, because a new action invalidates later states.
			if (action != "Transform")
			{
				undoHistory.AddUndo(action, objectName);
				undoHistory.ClearRedo();
			}
			// Only a "RegisterData" change clears the current selection when objects are refilled.
			bool resetSelection = action == "RegisterData";
			GetActivePageDesigner().FillObjects(resetSelection);
			
			RebuildTabs(GetSelectedTabIndex());
			UpdateTitle();
		}

		internal void ResetModified()
		{
			modified = false;
			// Leaves the history with a single "Save" entry, the baseline that CanUndo does not
			// count.
			undoHistory.Clear();
			undoHistory.ClearRedo();
			undoHistory.AddUndo("Save", null);
			Editor.Edit.Modified = false;
			UpdateTitle();
		}

		public void ClearActivePage()
		{
			SetActivePage(null);
		}

		internal void UpdateTitle()
		{
			Text = ReportName;
			
			string s = "";
			if (string.IsNullOrEmpty(FastReport.Utils.Config.DesignerSettings.Text))
				s = "FastReport.NET - " + ReportName;
			else
				s = FastReport.Utils.Config.DesignerSettings.Text + ReportName;
			// The trailing "*" follows the Save command's enabled state, not the modified field.
			if (Designer.cmdSave.Enabled)
				s += "*";

			Form f = Designer.FindForm();
			// Only the designer's own forms get the caption. Hosting forms of other types keep
			// their title.
			if (f != null && (f.GetType().Name.EndsWith("DesignerForm") || f.GetType().Name.EndsWith("PreviewPageDesignerForm")))
				f.Text = s;
		}

		public void RefreshDesigner()
		{
			bool hasReportPage = false;
			// Every report must have at least one ReportPage. If only dialog pages exist, or none
			// at all, a default report page is appended.
			foreach (FastReport.PageBase page in Report.Pages)
			{
				if (page is FastReport.ReportPage)
					hasReportPage = true;
			}
			
			if (!hasReportPage)
			{
				FastReport.ReportPage page = new FastReport.ReportPage();
				Report.Pages.Add(page);
				page.CreateUniqueName();
				page.SetDefaults();
			}
			
			Script = Report.ScriptText;
			// Index 1 selects the report's first page, whatever its type.
			RebuildTabs(1);
			UpdateTitle();
			// Called last so the load or refresh itself does not count as an edit.
			ResetModified();
			plugins.UpdateContent();
		}

		public void RebuildTabs(int selectedIndex)
		{
			updatingTabs = true;
			// Rebuilding keeps tab index i aligned with report.Pages[i - 1].
			tabs.Tabs.Clear();

			FastReport.DevComponents.DotNetBar.TabItem codeTab = new FastReport.DevComponents.DotNetBar.TabItem();
			codeTab.Text = FastReport.Utils.Res.Get("Designer,Report");
			codeTab.Image = (Image)FastReport.Utils.Res.GetImage(61);
			
			tabs.Tabs.Add(codeTab);
			// The code tab is hidden rather than omitted, so the index layout stays the same under
			// the DontEditCode restriction.
			if (Designer.Restrictions.DontEditCode)
				codeTab.Visible = false;
			
			foreach (FastReport.PageBase childPage in report.Pages)
			{
				FastReport.DevComponents.DotNetBar.TabItem pageTab = new FastReport.DevComponents.DotNetBar.TabItem();
				pageTab.Tag = childPage;
				pageTab.Text = childPage.PageName;
				FastReport.Utils.ObjectInfo info = FastReport.Utils.RegisteredObjects.GetObjectInfo(childPage);
				pageTab.Image = (Image)info.Image;
				
				tabs.Tabs.Add(pageTab);
			};

			FastReport.DevComponents.DotNetBar.TabItem addTab = new FastReport.DevComponents.DotNetBar.TabItem();
			addTab.Text = "+";
			tabs.Tabs.Add(addTab);
			
			updatingTabs = false;
			SetSelectedTabIndex(selectedIndex);
			tabs.Refresh();
		}

		public void ReloadPlugins()
		{
			Plugins.Localize();
			RebuildTabs(GetSelectedTabIndex());
		}

		public void ApplyUIStyle()
		{
			tabs.Style = FastReport.Utils.UIStyleUtils.GetTabStripStyle1(Designer.UIStyle);
			// Under VisualStudio2012Light the existing colour scheme is kept with white hot and
			// selected text. Other styles get a fresh scheme built from the strip style.
			if (FastReport.DevComponents.DotNetBar.StyleManager.Style == FastReport.DevComponents.DotNetBar.eStyle.VisualStudio2012Light)
			{
				tabs.ColorScheme.TabItemHotText = Color.White;
				tabs.ColorScheme.TabItemSelectedText = Color.White;
			}
			else
				tabs.ColorScheme = new FastReport.DevComponents.DotNetBar.TabColorScheme(tabs.Style);
			
			Plugins.UpdateUIStyle();
			// Re-sizes the page designers in case the new style changed the strip height.
			Workspace_Resize(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns false only when the user cancels or chooses to save and the save fails. Choosing
		/// No discards changes and returns true.
		/// </summary>
		internal bool ConfirmDiscardChanges()
		{
			if (Modified)
			{
				System.Windows.Forms.DialogResult result = AskSaveChanges();
				if (result == System.Windows.Forms.DialogResult.Cancel)
					return false;
				
				if (Designer.IsPreviewPageDesigner)
				{
					// A preview page designer does not save here. "No" clears the designer's
					// modified flag, and "Yes" falls through to return true.
					if (result == System.Windows.Forms.DialogResult.No)
						Designer.Modified = false;
				}
				else
				{
					if (result == System.Windows.Forms.DialogResult.Yes)
						return SaveReport(false);
				}
			}
			
			return true;
		}

		internal bool NewReport(bool askSave)
		{
			if (askSave)
			{
				if (!ConfirmDiscardChanges())
					return false;
			}
			
			Designer.Lock();
			
			try
			{
				Report.FileName = "";
				Report.Clear();
				Report.Dictionary.ReRegisterData();
				FastReport.Utils.Config.DesignerSettings.OnReportLoaded(this, new FastReport.Design.ReportLoadedEventArgs(Report));
			}
			finally
			{
				// In finally, so the tabs, script editor and title are resynced even if clearing
				// or the loaded-event handler throws.
				RefreshDesigner();
				Designer.Unlock();
			}
			
			return true;
		}

		private System.Windows.Forms.DialogResult AskSaveChanges()
		{
			string text = Designer.IsPreviewPageDesigner ? FastReport.Utils.Res.Get("Designer,Save,MessagePage") : string.Format(FastReport.Utils.Res.Get("Designer,Save,Message"), ReportName);
			return FastReport.Utils.FRMessageBox.Confirm(text, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
		}

		public bool LoadReport(string fileName)
		{
			FastReport.Design.OpenSaveDialogEventArgs dialogArgs = new FastReport.Design.OpenSaveDialogEventArgs(Designer);
			// With no file name the open dialog is shown first, and the unsaved-changes prompt
			// comes only after a file was chosen.
			if (string.IsNullOrEmpty(fileName))
			{
				FastReport.Utils.Config.DesignerSettings.ShowOpenDialog(Designer, dialogArgs);
				if (dialogArgs.Cancel)
					return false;
				fileName = dialogArgs.FileName;
			}

			bool result = ConfirmDiscardChanges();
			if (result)
			{
				try
				{
					Designer.Lock();
					
					FastReport.Design.OpenSaveReportEventArgs reportArgs = new FastReport.Design.OpenSaveReportEventArgs(Report, fileName, dialogArgs.Data, false);
					FastReport.Utils.Config.DesignerSettings.OpenReport(Designer, reportArgs);
					Report.FileName = fileName;
					
					// Only .frx files go to the recent list. Any other file is renamed in memory,
					// for example "a.xml" becoming "a.frx", so a later save writes .frx beside it.
					if (System.IO.Path.GetExtension(fileName).ToLower() == ".frx")
						Designer.cmdRecentFiles.AddFile(fileName);
					else
					{
						Report.FileName = System.IO.Path.ChangeExtension(fileName, ".frx");
					}
					
					FastReport.Utils.Config.DesignerSettings.OnReportLoaded(this, new FastReport.Design.ReportLoadedEventArgs(Report));
					result = true;
				}
				finally
				{
					RefreshDesigner();
					Designer.Unlock();
				}
			}
			
			return result;
		}

		public bool LoadAutoSave(string fileName)
		{
			FastReport.Design.OpenSaveDialogEventArgs dialogArgs = new FastReport.Design.OpenSaveDialogEventArgs(Designer);
			string autoSaveFile = FastReport.Utils.Config.AutoSaveFile;

			bool result = ConfirmDiscardChanges();
			if (result)
			{
				try
				{
					Designer.Lock();
					
					// Content comes from the autosave file, but FileName is set to the passed name
					// so the next save targets that path.
					FastReport.Design.OpenSaveReportEventArgs reportArgs = new FastReport.Design.OpenSaveReportEventArgs(Report, autoSaveFile, dialogArgs.Data, false);
					FastReport.Utils.Config.DesignerSettings.OpenReport(Designer, reportArgs);
					Report.FileName = fileName;
					
					FastReport.Utils.Config.DesignerSettings.OnReportLoaded(this, new FastReport.Design.ReportLoadedEventArgs(Report));
					result = true;
				}
				finally
				{
					RefreshDesigner();
					Designer.Unlock();
				}
			}
			
			return result;
		}

		public bool SaveReport(bool saveAs)
		{
			// A real save makes any pending autosave obsolete, so both the autosave report and its
			// stored-name file are removed first.
			if (System.IO.File.Exists(FastReport.Utils.Config.AutoSaveFileName))
				System.IO.File.Delete(FastReport.Utils.Config.AutoSaveFileName);

			if (System.IO.File.Exists(FastReport.Utils.Config.AutoSaveFile))
				System.IO.File.Delete(FastReport.Utils.Config.AutoSaveFile);
			
			Report.ScriptText = Script;
			while (true)
			{
				FastReport.Design.OpenSaveDialogEventArgs dialogArgs = new FastReport.Design.OpenSaveDialogEventArgs(Designer);
				string fileName = Report.FileName;
				// The dialog opens for Save As or for a report never saved. It proposes the bare
				// file name, or the localized untitled name when there is none.
				if (saveAs || string.IsNullOrEmpty(fileName))
				{
					if (string.IsNullOrEmpty(fileName))
						fileName = FastReport.Utils.Res.Get("Designer,ReportUntitled");
					else
						fileName = System.IO.Path.GetFileName(fileName);
					
					dialogArgs.FileName = fileName;
					FastReport.Utils.Config.DesignerSettings.ShowSaveDialog(Designer, dialogArgs);
					
					if (dialogArgs.Cancel)
						return false;
					fileName = dialogArgs.FileName;
				}
				
				FastReport.Design.OpenSaveReportEventArgs reportArgs = new FastReport.Design.OpenSaveReportEventArgs(Report, fileName, dialogArgs.Data, dialogArgs.IsPlugin());
				try
				{
					FastReport.Utils.Config.DesignerSettings.SaveReport(Designer, reportArgs);
					// A plugin save may choose its own target, so its FileName on the report is
					// kept.
					if (dialogArgs.IsPlugin())
						fileName = Report.FileName;
					Report.FileName = fileName;
					modified = false;
					Designer.UpdatePlugins(null);
					if (!dialogArgs.IsPlugin())
						Designer.cmdRecentFiles.AddFile(fileName);
					UpdateTitle();
					return true;
				}
				catch
				{
					FastReport.Utils.FRMessageBox.Error(FastReport.Utils.Res.Get("Designer,CantSave"));
					// After a failure the loop repeats with the dialog forced open, so the user
					// can pick another target or cancel. The method returns only on success or
					// cancel.
					saveAs = true;
				}
			}
		}

		public bool WriteAutoSave()
		{
			bool result = false;
			Report.ScriptText = Script;
			FastReport.Design.OpenSaveDialogEventArgs dialogArgs = new FastReport.Design.OpenSaveDialogEventArgs(Designer);
			FastReport.Design.OpenSaveReportEventArgs reportArgs = new FastReport.Design.OpenSaveReportEventArgs(Report, FastReport.Utils.Config.AutoSaveFile, dialogArgs.Data, dialogArgs.IsPlugin());

			try
			{
				Designer.Lock();
				Designer.PropertiesWindow.Saving = true;
				System.IO.Directory.CreateDirectory(FastReport.Utils.Config.AutoSaveFolder);
				// FileMode.Create overwrites any previous autosave.
				using (System.IO.FileStream stream = new System.IO.FileStream(FastReport.Utils.Config.AutoSaveFile, System.IO.FileMode.Create))
				{
					Report.Save(stream);
				}
				// Stores the report's real file name next to the autosave copy, so it can be
				// restored along with the content.
				System.IO.File.WriteAllText(FastReport.Utils.Config.AutoSaveFileName, Report.FileName);
				result = true;
			}
			catch
			{
				result = false;
			}
			finally
			{
				Designer.Unlock();
				Designer.PropertiesWindow.Saving = false;
			}

			return result;
		}

		public void PrepareReport()
		{
			GetActivePageDesigner().CancelPaste();
			int tabIndex = GetSelectedTabIndex();
			Report.ScriptText = Script;
			Designer.MessagesWindow.ClearMessages();
			// Snapshot taken before preparing so that the Undo(1) below restores the report as it
			// was before the run changed it.
			GetScriptUndo().AddUndo("PrepareReport", "PrepareReport");
			Designer.Lock();
			Designer.PropertiesWindow.SaveState();

			bool showProgress = FastReport.Utils.Config.ReportSettings.ShowProgress;
			// Progress is forced on for this run, and the user's setting is restored in finally.
			FastReport.Utils.Config.ReportSettings.ShowProgress = true;

			try
			{
				if (Report.Prepare())
					FastReport.Utils.Config.DesignerSettings.PreviewReport(Report, EventArgs.Empty);
			}
			finally
			{
				FastReport.Utils.Config.ReportSettings.ShowProgress = showProgress;

				Image picture = null;
				// The preview picture made during the run is held aside across the undo and put
				// back, so it survives the restore of the older state.
				if (Report.ReportInfo.SavePreviewPicture)
				{
					picture = Report.ReportInfo.Picture;
					Report.ReportInfo.Picture = null;
				}

				GetScriptUndo().Undo(1);
				GetScriptUndo().ClearRedo();
				if (Report.ReportInfo.SavePreviewPicture)
					Report.ReportInfo.Picture = picture;

				// The undo replaced the report's objects, so stale designer object lists are
				// cleared and the tabs are rebuilt at the previous index.
				Designer.Objects.Clear();
				Designer.SelectedObjects.Clear();
				RebuildTabs(tabIndex);

				Designer.PropertiesWindow.RestoreState();
				Designer.Unlock();
			}
		}

		public void UndoScriptChange(int actionsCount)
		{
			int tabIndex = GetSelectedTabIndex();

			// On the code tab only the text editor's own undo runs. The report-level history is
			// left untouched.
			if (tabIndex == 0)
			{
				Editor.Source.Undo();
				return;
			}
			
			Designer.Lock();
			
			Report.ScriptText = Script;
			// The history restores report state, so the script is copied in beforehand and read
			// back into the editor afterwards.
			GetScriptUndo().Undo(actionsCount);
			Script = Report.ScriptText;
			// With fewer pages now, the old index may be the "+" tab, which would add a page: the last page is shown instead.
			RebuildTabs(Math.Min(tabIndex, Report.Pages.Count));
			
			Designer.Unlock();
		}

		public void RedoScriptChange(int actionsCount)
		{
			int tabIndex = GetSelectedTabIndex();

			if (tabIndex == 0)
			{
				Editor.Source.Redo();
				return;
			}
			
			Designer.Lock();
			
			GetScriptUndo().Redo(actionsCount);
			Script = Report.ScriptText;
			// With fewer pages now, the old index may be the "+" tab, which would add a page: the last page is shown instead.
			RebuildTabs(Math.Min(tabIndex, Report.Pages.Count));
			
			Designer.Unlock();
		}

		public void AddReportPage()
		{
			FastReport.ReportPage page = new FastReport.ReportPage();
			Report.Pages.Add(page);
			page.SetDefaults();
			page.CreateUniqueName();
			// Tab index equals the page count for the last page, so the new page becomes selected.
			RebuildTabs(Report.Pages.Count);
			Designer.SetModified(this, "NewPage");
		}

		public void AddDialogPage()
		{
			FastReport.Dialog.DialogPage page = new FastReport.Dialog.DialogPage();
			Report.Pages.Add(page);
			page.SetDefaults();
			page.CreateUniqueName();
			RebuildTabs(Report.Pages.Count);
			Designer.SetModified(this, "NewPage");
		}

		public void DeleteActivePage()
		{
			Designer.Lock();
			// Later calls still reach the removed page through activePage until RebuildTabs
			// switches pages.
			Report.Pages.Remove(GetActivePage());
			foreach (FastReport.Base obj in GetActivePage().AllObjects)
			{
				// Subreport objects on the deleted page are deleted with it.
				if (obj is FastReport.SubreportObject)
					obj.Delete();
			}
			GetActivePage().Delete();
			// Selects the last remaining page. With three pages, deleting one leaves a count of 2,
			// and tab 2 shows Pages[1]. With no pages left, index 0 selects the code tab.
			RebuildTabs(Report.Pages.Count);
			Designer.Unlock();

			Designer.SetModified(this, "DeletePage");
		}

		public void DuplicateActivePage()
		{
			Designer.Lock();

			FastReport.ReportPage newPage = new FastReport.ReportPage();
			// The copy is always a ReportPage. Every copied object gets a fresh name so it doesn't
			// clash with the originals.
			newPage.AssignAll(GetActivePage());
			Report.Pages.Add(newPage);
			newPage.CreateUniqueName();
			foreach (object obj in newPage.AllObjects)
			{
				if (obj is FastReport.Base)
				{
					(obj as FastReport.Base).CreateUniqueName();
				}
			}

			RebuildTabs(Report.Pages.Count);
			Designer.Unlock();

			Designer.SetModified(this, "ClonePage");
		}

		public void SelectNextPage()
		{
			// Wraps to the code tab after the last tab. SelectPreviousPage does not wrap.
			if (!tabs.SelectNextTab())
				tabs.SelectedTabIndex = 0;
		}

		public void SelectPreviousPage()
		{
			tabs.SelectPreviousTab();
		}

		public ReportPagesDesigner(FastReport.Design.Designer designer, FastReport.Report report)
		{
			this.designer = designer;
			this.report = report;
			// Plugins, undo history and the tab strip must exist before RefreshDesigner, which
			// rebuilds the tabs and creates page designers.
			plugins = new FastReport.Design.PluginCollection(this.designer);
			undoHistory = new ScriptUndoHistory(this);
			if (!designer.IsPreviewPageDesigner)
				scriptEditor = new ScriptEditorHost(false);

			tabs = new FastReport.DevComponents.DotNetBar.TabStrip();
			tabs.Height = 30;
			tabs.Dock = DockStyle.Bottom;
			tabs.TabAlignment = FastReport.DevComponents.DotNetBar.eTabStripAlignment.Bottom;
			tabs.TabLayoutType = FastReport.DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
			tabs.AutoHideSystemBox = true;
			tabs.ShowFocusRectangle = false;
			tabs.CloseButtonVisible = false;
			tabs.TabItemClose += Tabs_TabItemClose;
			tabs.TabMoved += Tabs_TabMoved;
			tabs.MouseUp += Tabs_MouseUp;
			tabs.SelectedTabChanged += Tabs_SelectedTabChanged;
			tabs.DoubleClick += Tabs_DoubleClick;
			GetWorkspace().Controls.Add(tabs);
			GetWorkspace().Resize += Workspace_Resize;
			
			// Loads the report's pages and script into the new tabs and editor, and sets the
			// baseline undo entry.
			RefreshDesigner();
		}
	}
}

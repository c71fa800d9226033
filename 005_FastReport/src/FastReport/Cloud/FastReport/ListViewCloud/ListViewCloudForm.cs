/*
 * Runs a dialog that browses the cloud folder tree of one subscription. In open mode it downloads
 * a chosen file into Instance; in save mode it uploads ReportToSave into the current folder. Set
 * Mode (and ReportToSave for saving) before calling OnLoad, which installs the provider, wires
 * handlers for the mode and loads the root folder, falling back to another subscription on a 402
 * response. Navigation state is held in two parallel lists, folder display names and folder ids,
 * and their last entry is treated as the current folder. Every navigation path edits those lists,
 * rebuilds the breadcrumb bar from them and refills the list view in pages of 30 items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using FastReport.Cloud.FastReport.Models;
using FastReport.Forms;
using FastReport.Utils;
using ButtonX = FastReport.DevComponents.DotNetBar.ButtonX;
using ComboBoxEx = FastReport.DevComponents.DotNetBar.Controls.ComboBoxEx;
using eDotNetBarStyle = FastReport.DevComponents.DotNetBar.eDotNetBarStyle;
using RoundRectangleShapeDescriptor = FastReport.DevComponents.DotNetBar.RoundRectangleShapeDescriptor;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    /// <summary>
    /// Callers read Instance or CreatedFile after the dialog closes; both are left untouched on
    /// Cancel.
    /// </summary>
    internal class ListViewCloudForm : BaseForm
    {
        /// <summary>
        /// Assigned only by DownloadReport, just before Close, so it stays null when the dialog is
        /// cancelled or used for saving.
        /// </summary>
        internal OpeningInstance Instance { get; private set; }
        /// <summary>
        /// Payload of the create request in SaveReport; it must be set before the user can press
        /// Save or Enter in the name box.
        /// </summary>
        internal Report ReportToSave { get; set; }
        /// <summary>
        /// Assigned only on the templates branch of SaveReport; the reports branch sends the file
        /// and leaves this property unchanged.
        /// </summary>
        internal FileVM CreatedFile { get; set; }

        /// <summary>
        /// File entry that Select, Enter in the name box and double click hand to DownloadReport.
        /// Clicking a folder clears it, and so does typing any key other than Enter into the name
        /// box.
        /// </summary>
        private FileEntry selectedReport;
        /// <summary>
        /// Breadcrumb labels, one per entry of _directoryFileNameList at the same index, recreated
        /// by each BuildPathBar call; ParseWorkspace sets it to null until the next rebuild.
        /// </summary>
        private List<Label> _directoryList;
        private List<string> ItemsToDraw = new List<string>();
        
        /// <summary>
        /// Display names from the root to the current folder; index i names the folder whose id is
        /// _directoryIdList[i]. Entry 0 is the localized root caption, not a name from the server.
        /// </summary>
        private List<string> _directoryFileNameList = new List<string>();
        /// <summary>
        /// Folder ids parallel to _directoryFileNameList. Its last entry is the target of refresh,
        /// paging, folder creation, sorting, searching and saving, so it must never be empty once
        /// OnLoad has succeeded.
        /// </summary>
        private readonly List<string> _directoryIdList = new List<string>();
        /// <summary>
        /// Pixel budget for breadcrumb labels: panel width minus 80 in OnLoad, minus 50 after each
        /// resize. When the summed label widths exceed it, leading labels move into the overflow
        /// combo box.
        /// </summary>
        private int _maxLength;
        /// <summary>
        /// Page size for FillListView; a scroll-triggered request skips the rows already shown and
        /// takes the next 30.
        /// </summary>
        private const int MAX_AMOUNT = 30;
        
        private MyRes localizator = new MyRes("Forms,ListViewForm");
        
        /// <summary>
        /// Read once by HandleFormOpenMode to wire btnSelect and by Localize for captions, so it
        /// must be set before OnLoad; changing it later does not rewire the button.
        /// </summary>
        public Modes.FormOpenMode Mode;
        
        /// <summary>
        /// Folder last selected by a left click; btnOpen's handler opens whatever this holds at
        /// click time.
        /// </summary>
        private FileEntry folderToOpen;

        /// <summary>
        /// Sent with every list request. It is empty while the search box shows its localized
        /// placeholder.
        /// </summary>
        private string _searchPattern = "";
        /// <summary>
        /// Holds the placeholder text right after the search box is clicked, so the TextChanged
        /// raised by clearing the box does not send a request.
        /// </summary>
        private string _previousSearch;
        /// <summary>
        /// Toggled by column clicks; clicking the same column twice returns to None.
        /// </summary>
        private FileSorting _sortingPattern = FileSorting.None;
        
        public ListViewCloudForm()
        {
            InitializeComponent();
            // Runs again from the Load handler set in InitializeComponent, so sizes and images are
            // recomputed once the form has its final DPI.
            UpdateDpiDependencies();
        }
        
        /// <summary>
        /// Converts sizes written for 96 DPI into device pixels for the current DPI.
        /// </summary>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            cmbx_OtheDirs.ItemHeight = UIUtils.LogicalToDevice(this, 20);
            cmbx_OtheDirs.Size =UIUtils.LogicalToDevice(this, new Size(18,26));
            cmbx_Workspace.ItemHeight = UIUtils.LogicalToDevice(this, 20);
            cmbx_FileType.ItemHeight = UIUtils.LogicalToDevice(this, 20);
            tbReportName.Location = UIUtils.LogicalToDevice(this,new Point(5,4));
            cmbx_Workspace.Location = UIUtils.LogicalToDevice(this, new Point(356,365));
            lblSearchImg.Size = UIUtils.LogicalToDevice(this, new Size(16,15));
            // Reloads the form icon and button images at the current DPI.
            AddImages();
        }

        /// <summary>
        /// Returns false, showing an error box when the cause is recognised, if the provider cannot
        /// be set or no subscription's root folder can be read; the caller should not show the form
        /// then. HandleFormOpenMode and BindEvents attach handlers with +=, and each call adds them
        /// again, so call this once per form.
        /// </summary>
        internal bool OnLoad(IFRCloudProvider provider)
        {
            try
            {
               ProviderManager.SetProvider(provider, FilesModeItem.FilesMode);
            }
            catch (WebException e)
            {
                // A 401 gets the API or server message. Otherwise a message appears only if the
                // provider reports no subscriptions; any other failure returns false with no
                // message.
                if ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    MessageBox.Show(localizator.Get("ErrorMessageBox,ErrorInApiOrServer"),
                        localizator.Get("ErrorMessageBox,Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                } 
                else if (provider.Subscriptions.GetSubscriptions().Count == 0)
                {
                    MessageBox.Show(localizator.Get("ErrorMessageBox,ErrorInSubscriptions"),
                        localizator.Get("ErrorMessageBox,CaptionSubscriptions"), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                return false;
            }

            // Example: the designer panel width of 462 px gives a budget of 382 px until the form
            // is resized.
            _maxLength = pnlAddress.Width - 80;
            AddImages();
            // Disabled until BuildPathBar finds more than one folder in the path.
            btnBack.Enabled = false;
            HandleFormOpenMode();
            // The context menu starts with only the Create folder entry.
            AddCreateFolderItem();
            SetCmbxFileType();
            BindEvents();
            SetToolTips();
            try
            {
                try
                {
                    // Resets both path lists to the subscription's root and loads its first page;
                    // a WebException thrown here reaches the 402 fallback below.
                    ParseWorkspace(ProviderManager.Subscription);
                }
                catch (WebException webException)
                {
                    // On 402 Payment Required the other subscriptions are tried in order, and the
                    // first one whose root loads becomes the current subscription. flag stays true
                    // if none loads, or if the status was not 402.
                    var statusCode = (webException.Response as HttpWebResponse)?.StatusCode;
                    var flag = true;
                    if (statusCode == HttpStatusCode.PaymentRequired)
                    {
                        // The loop stops as soon as flag turns false, so later subscriptions are
                        // never queried.
                        for (int i = 0; i < ProviderManager.Subscriptions.Count && flag; i++)
                        {
                            var item = ProviderManager.Subscriptions.ElementAt(i);
                            // Compared by Name, so any subscription with the same name as the
                            // current one is skipped.
                            if (item.Name != ProviderManager.Subscription.Name)
                            {
                                try
                                {
                                    ParseWorkspace(item);
                                    flag = false;
                                    // Switched only after ParseWorkspace succeeded; a failing
                                    // candidate never becomes current.
                                    ProviderManager.Subscription = item;
                                }
                                catch (WebException e)
                                {
                                    //just search further
                                }
                            }
                        }
                    }

                    if (flag)
                    {
                        // A bare throw rethrows the first exception to the outer catch, which
                        // shows the subscriptions error and returns false.
                        throw;
                    }
                }
            }
            catch (WebException e)
            {
                MessageBox.Show(localizator.Get("ErrorMessageBox,ErrorInSubscriptions"),
                    localizator.Get("ErrorMessageBox,CaptionSubscriptions"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Runs after the fallback so the selection matches the final subscription. Setting
            // SelectedIndex raises SelectedIndexChanged, wired to cmbx_Workspace_Click, which
            // reloads that root and rebuilds the bar.
            FillWorkspaces();
            // Needs _maxLength set and both path lists filled, which the steps above guarantee.
            BuildPathBar();
            Localize();
            return true;
            
        }

        /// <summary>
        /// When isNotScrollUpdate is true, it clears the list and requests the first page. When
        /// false, it appends the next page by skipping the rows already shown: with 30 rows loaded,
        /// the request sends Skip 30, Take 30. Both requests carry the current search text and sort
        /// order. A response whose Count is zero leaves the list as it is, which after a clear
        /// means an empty list.
        /// </summary>
        internal void FillListView(string id, bool isNotScrollUpdate = true)
        {
            FilesVM  receivedFile;
            if (isNotScrollUpdate)
            {
                lwFolderAndFiles.Items.Clear();
                receivedFile = FileManager.GetFolderAndFiles(id, new SearchOptions()
                {
                    Take = MAX_AMOUNT,
                    SearchPattern = _searchPattern,
                    OrderBy = _sortingPattern
                });
            }
            else
            {
                receivedFile = FileManager.GetFolderAndFiles(id, new SearchOptions()
                {
                    Skip = lwFolderAndFiles.Items.Count,
                    Take = MAX_AMOUNT,
                    SearchPattern = _searchPattern,
                    OrderBy = _sortingPattern
                });
            }

            // Only a response with a non-zero Count reaches DeserializeFiles, which appends rows
            // without clearing.
            if (receivedFile.Count > 0)
            {
                
                DeserializeFiles(receivedFile);
            }
        }

        /// <summary>
        /// Must follow any change to the two path lists. CreateLabel reads _directoryIdList at each
        /// name index, so the id list must be at least as long as the name list.
        /// </summary>
        internal void BuildPathBar()
        {
            // Back is enabled only when a parent folder exists, which btn_Back_Click relies on
            // when it reads the second-to-last id.
            btnBack.Enabled = _directoryFileNameList.Count > 1;
            _directoryList = new List<Label>();
            // Clearing also removes tbAddresBar from the panel; panel_Address_Click adds it back
            // when editing starts.
            pnlAddress.Controls.Clear();

            for (int i = 0; i < _directoryFileNameList.Count; i++)
            {
                var directory = _directoryFileNameList[i];
                Label label = CreateLabel(directory, i);
                _directoryList.Add(label);
            }

            // Moves leading labels into the overflow combo when the bar is too wide.
            // GetStartingIndex then returns how many were moved, so only the remaining labels are
            // placed.
            TransformAddressBar();

            int startIndex = GetStartingIndex();
            RebuildPathBarAfterTransformation(startIndex);
        }

        /// <summary>
        /// Changes the content of report name textbox, which is used for saving only. 
        /// </summary>
        /// <param name="reportName">New text.</param>
        internal void SetReportTextBox(string reportName)
        {
            tbReportName.Text = reportName;
        }

        /// <summary>
        /// Sets items and index in comboBox which determines cloud instance type. 
        /// </summary>
        private void SetCmbxFileType()
        {
            // Disabled and holding a single item, the upper-cased mode name, so it only displays
            // the file type.
            cmbx_FileType.Enabled = false;
            cmbx_FileType.Items.Add(FilesModeItem.ToString().ToUpper());
            cmbx_FileType.SelectedIndex = 0;
        }

        /// <summary>
        /// Puts values in default tooltip entities for Copy path and Create folder buttons,
        /// localizes both values.
        /// </summary>
        private void SetToolTips()
        {
            ttCreateFolder.SetToolTip(btnCreateFolder, localizator.Get("CreateFolder"));
            ttCopyPath.SetToolTip(btnCopy, localizator.Get("CopyPath"));
        }
        
         /// <summary>
        /// Localizes buttons and headers of List view.
        /// </summary>
        private void Localize()
        {
            btnSelect.Text = localizator.Get("Select");
            btnCancel.Text = localizator.Get("Cancel");
            // Setting the placeholder raises TextChanged, which sees the placeholder text and only
            // resets _searchPattern, without sending a request.
            tbSearch.Text = localizator.Get("Search");
            btnOpen.Text = localizator.Get("Open");
            fileName1.Text = localizator.Get("FileNameHeader");
            dateModified.Text = localizator.Get("DateModHeader");
            fileSize.Text = localizator.Get("FileSizeHeader");
            fileType.Text = localizator.Get("FileTypeHeader");

            // In save mode the Select button is relabelled Save; HandleFormOpenMode has already
            // bound it to btn_Save_Click.
            if (Mode == Modes.FormOpenMode.SaveMode)
            {
                this.Text = localizator.Get("CaptionSaveMode");
                btnSelect.Text = localizator.Get("Save");
            }
            else
            {
                this.Text = localizator.Get("CaptionOpenMode");
            }
        }

        /// <summary>
        /// Changes button enability, binding and visibility depending on whether the window
        /// was opened for saving or for opening.
        /// </summary>
        private void HandleFormOpenMode()
        {
            // Select stays visible in both modes. In open mode it starts disabled until a file is
            // clicked; in save mode it is enabled from the start so the current folder can receive
            // the report.
            btnSelect.Visible = true;
            tbReportName.Visible = true;

            if (Mode == Modes.FormOpenMode.SaveMode)
            {
                btnSelect.Click += btn_Save_Click;
            }
            else
            {
                btnSelect.Enabled = false;
                btnSelect.Click += btn_Select_Click;
            }
        }

        /// <summary>
        /// Binds double and onMouseClick mouse events to list view and ToolStrip closing to its method.
        /// </summary>
        private void BindEvents()
        {
            // Scrolling drives paging: MyLwFolderAndFilesScroll requests the next page once the
            // bottom is reached.
            lwFolderAndFiles.MouseDoubleClick += LwFolderAndFilesMouseDoubleClick;
            lwFolderAndFiles.Scroll += MyLwFolderAndFilesScroll;
            lwFolderAndFiles.MouseClick += LwFolderAndFilesOnMouseClick;
            cmsFileActions.Closed += CmsFileActionsClosed;
            // The lambda reads folderToOpen when clicked, not when bound, so it opens the latest
            // folder chosen by a left click.
            btnOpen.Click += (sender, args) => LoadFolder(folderToOpen);
            this.Closed += OnClosed;
        }

        /// <summary>
        /// Adds an icon to the window and images to the buttons.
        /// </summary>
        private void AddImages()
        {
            // Called from OnLoad and from every DPI update, so icons follow the form's current
            // DPI.
            this.Icon = Res.GetIcon(259, UIUtils.Dpi(this));
            lwFolderAndFiles.SmallImageList = GetImages();
            btnCopy.Image = GetImage(6);
            btnCreateFolder.Image = GetImage(258);
            btnBack.Image = GetImage(257);
            lblSearchImg.Image = GetImage(181);
        }
        
        private void OnClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates new label for each element in current directory which is then appended on path container.
        /// </summary>
        /// <param name="name">Name of the directory.</param>
        /// <param name="accessId">Id of the directory.</param>
        /// <returns>The label with necessary settings.</returns>
        private Label CreateLabel(string name, int accessId)
        {
            // AccessibleName carries the folder id at accessId, which label_address_MouseClick
            // uses to navigate. The width is measured with MeasureString so TransformAddressBar
            // can sum widths before layout. Top is 5 logical pixels scaled by DPI: at 144 DPI, 5 ×
            // 144 / 96 = 7.5, which rounds to 8.
            var label = new Label();
            label.Size = Size.Empty;
            label.AccessibleName = _directoryIdList[accessId];
            label.AutoSize = true;
            label.Text = name;
            var length = label.CreateGraphics().MeasureString(label.Text, label.Font);
            label.Size = new Size((int) length.Width, (int) length.Height);
            label.Top = (int) Math.Round(5 * UIUtils.Dpi(this) / 96f);
            label.MouseHover += label_address_MouseHover;
            label.MouseLeave += label_address_MouseLeave;
            label.MouseClick += label_address_MouseClick;
            
            return label;
        }

        /// <summary>
        /// Creates a simple separator in form of "»".
        /// </summary>
        /// <param name="deltaX">The offset from the lower border of the control.
        /// Determines the position of the separator. </param>
        /// <returns>The separator with another position.</returns>
        private Label CreateSeparator(int deltaX)
        {
            // deltaX becomes Left. Top and the 10×23 maximum size are fixed pixels, not scaled by
            // DPI.
            return new Label {Text = "»", Left = deltaX, MaximumSize = new Size(10, 23), Top = 3};
        }

        /// <summary>
        /// Calculates whether the total length of the labels (path) is lower then the control box in which it is appended.
        /// Calls half of the addressbar replaced and fills all the others labels in comboBox otherwise.
        /// </summary>
        private void TransformAddressBar()
        {
            // Sums the label widths and compares them with _maxLength. Example: labels of 120, 150
            // and 140 px total 410, which exceeds a budget of 382, so ReplaceDirs runs. Otherwise
            // the combo is emptied and disabled, so GetStartingIndex returns 0 and every label is
            // shown.
            int currentLength = 0;
            _directoryList.ForEach(l => { currentLength += l.Width; });
            if (currentLength > _maxLength)
            {
                ReplaceDirs(currentLength);
            }
            else
            {
                cmbx_OtheDirs.Items.Clear();
                cmbx_OtheDirs.Enabled = false;
            }
        }
        
        /// <summary>
        /// Either tells from which index should existing labels start the addition or returns the standard
        /// beginning of path if no transformation was made. 
        /// </summary>
        /// <returns>
        /// Index at which the second half of existing labels list should start.
        /// </returns>
        private int GetStartingIndex()
        {
            // ReplaceDirs moves a leading run of labels, one combo item per label, so the item
            // count equals the index of the first label still shown.
            if (cmbx_OtheDirs.Items.Count > 0)
            {
                return cmbx_OtheDirs.Items.Count;
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Appends new labels to container, renders new separators.
        /// </summary>
        /// <param name="startIndex">Index at which the second half of existing labels list should start. </param>
        private void RebuildPathBarAfterTransformation(int startIndex)
        {
            // Places labels left to right from x = 3, with a separator after each label except the
            // last. Example: labels 60 and 80 px wide go at x = 3 and x = 63 plus the separator
            // width.
            var deltaX = 3;
            for (int i = startIndex; i < _directoryList.Count; i++)
            {
                var curLabel = _directoryList[i];
                curLabel.Left = deltaX;
                pnlAddress.Controls.Add(_directoryList[i]);
                deltaX += curLabel.Size.Width;
                // This compares against the name list count, which equals _directoryList.Count
                // because BuildPathBar builds one label per name.
                if (i < _directoryFileNameList.Count - 1)
                {
                    var sep = CreateSeparator(deltaX);
                    deltaX += sep.Width;
                    pnlAddress.Controls.Add(sep);
                }
            }
        }

        /// <summary>
        /// Parses current workspace to get its "parent" directory. Puts its name in filename list
        /// and id in idlist
        /// </summary>
        /// <param name="workspace">Workspace (current subscription) as the object.</param>.
        private void ParseWorkspace(SubscriptionVM workspace)
        {
            // Clears both lists and nulls the labels, so BuildPathBar must run afterwards. The
            // root id comes from ReportsFolder or TemplatesFolder depending on the files mode, and
            // the root name is a localized caption. If FillListView throws, both lists already
            // hold the new root.
            _directoryIdList.Clear();
            _directoryFileNameList.Clear();
            _directoryList = null;
            string id;
            if (FilesModeItem.FilesMode == Modes.CloudFilesMode.Reports)
            {
                id = workspace.ReportsFolder.FolderId;
                _directoryFileNameList.Add(localizator.Get("RootFolderReports"));
            }
            else
            {
                id = workspace.TemplatesFolder.FolderId;
                _directoryFileNameList.Add(localizator.Get("RootFolderTemplates"));
            }

            _directoryIdList.Add(id);
            FillListView(id);
        }

        /// <summary>
        /// Fills comboBox with all workspaces in account.
        /// </summary>
        private void FillWorkspaces()
        {
            // Adds names in enumeration order, then selects the first subscription equal to the
            // current one. If none is equal, nothing is selected and no reload happens.
            foreach (var subscription in ProviderManager.Subscriptions)
            {
                cmbx_Workspace.Items.Add(subscription.Name);
            }

            int curSubscriptionNumber = 0;
            
            foreach (var subscription in ProviderManager.Subscriptions)
            {
                if (subscription == ProviderManager.Subscription) 
                {
                    cmbx_Workspace.SelectedIndex = curSubscriptionNumber;
                    break;
                }

                curSubscriptionNumber++;
            }
        }
        
        /// <summary>
        /// Replaces the first half of labels to comboBox. 
        /// </summary>
        /// <param name="curLength">Length of the total addressbar without transformation.</param>
        private void ReplaceDirs(int curLength)
        {
            // Moves labels from the front into the overflow combo until the remaining width fits.
            // Pushing onto a stack and popping lists them deepest first. Example: a budget of 200
            // px with widths 120, 150 and 140 moves the first two (410 → 290 → 140). The combo
            // then lists the second folder, then the root, and only the third label stays on the
            // bar.
            cmbx_OtheDirs.Enabled = true;
            var reversedStack = new Stack<Label>();
            var curIndex = 0;
            while (curLength > _maxLength && curIndex < _directoryList.Count)
            {
                var label = _directoryList[curIndex];
                if (label != null)
                {
                    reversedStack.Push(label);
                    curLength -= label.Width;
                  }
                curIndex++;
            }
            // Cleared before filling so the items match only this rebuild's moved labels.
            cmbx_OtheDirs.Items.Clear();
            
            while (reversedStack.Count() != 0)
            {
                var label = reversedStack.Pop();
                ItemsToDraw.Add(label.Text);
                // Each item keeps the folder id from the label's AccessibleName; choosing it
                // navigates through cmbx_OtheDirs_SelectedIndexChanged.
                cmbx_OtheDirs.Items.Add(new OtherDirectoriesCmbbxItem {Text = label.Text, Id = label.AccessibleName});
            }
        }

        /// <summary>
        /// Receives files/reports in form of objects and appends a list view item for each of them.
        /// </summary>
        /// <param name="filesVM">Folder with files and files in form of an object.</param>.
        private void DeserializeFiles(FilesVM filesVM)
        {
            // Appends one row per entry and never clears, so callers decide between replacing and
            // paging. Folders are given size 0, and file sizes are narrowed to int.
            var files = filesVM.Files;
            foreach (var vmFile in files)
            {
                if (vmFile.Type == FileType.Folder)
                {
                    var subItem = FileEntry.CreateEmptyDirectory(vmFile.Name, null);
                    subItem.DateModified = vmFile.EditedTime.ToString();
                    subItem.Size = 0;
                    subItem.Id = vmFile.Id;
                    lwFolderAndFiles.Items.Add(ParseName(subItem));
                }
                else
                {
                    var subItem = FileEntry.CreateFile(vmFile.Name, vmFile.EditedTime.ToString(),
                        (int) vmFile.Size, null);
                    subItem.Id = vmFile.Id;
                    lwFolderAndFiles.Items.Add(ParseName(subItem));
                }
            }
        }

        /// <summary>
        /// Parses listViewItem.Name field in order to fill in 4 main subitems.
        /// </summary>
        /// <param name="subItem">Object from which ListViewItem is created.</param>
        /// <returns>Ready to use ListviewItem.</returns>
        private static ListViewItem ParseName(FileEntry subItem)
        {
            // Tag holds the FileEntry that every click handler reads back. Subitems follow the
            // column order date, type, size, with the id as a fifth subitem that has no column
            // header. A size of 0 shows as blank, so empty files look like folders in that column.
            var item = new ListViewItem();
            item.Text = subItem.FileName;
            item.Tag = subItem;
            // Folders are recognised by comparing the type text with "File Directory", the same
            // test RenameFile and the delete handler use.
            if (subItem.FileType == "File Directory")
            {
                item.ImageIndex = 66;
            }
            else
            {
                item.ImageIndex = 135;
            }

            item.SubItems.AddRange(new[]
            {
                subItem.DateModified, subItem.FileType,
                subItem.Size == 0 ? "" : subItem.Size.ToString(), subItem.Id
            });
            return item;
        }

        /// <summary>
        /// Synchronizes idList to the path.
        /// </summary>
        /// <param name="directoryId">Full id to destination folder.</param>
        private void UpdateProps(string directoryId)
        {
            // Cuts both lists back to the prefix ending at directoryId. Example: ids [r, a, b, c]
            // with directoryId b become [r, a, b], and the names are cut to the same three
            // entries. If the id is absent, nothing is removed. The cut is taken by count, so the
            // two lists must stay aligned.
            var curEnd = new List<string>();
            foreach (var id in _directoryIdList)
            {
                curEnd.Add(id);
                if (id == directoryId)
                    break;
            }

            _directoryIdList.Clear();
            _directoryIdList.AddRange(curEnd);
            var curFileNameList = new List<string>();
            for (int i = 0; i < curEnd.Count; i++)
            {
                curFileNameList.Add(_directoryFileNameList[i]);
            }

            _directoryFileNameList.Clear();
            _directoryFileNameList.AddRange(curFileNameList);
        }

        /// <summary>
        /// Open the given folder with all its files.
        /// </summary>
        /// <param name="fileEntry">Clicked file entry.</param>.
        private void LoadFolder(FileEntry fileEntry)
        {
            // Appends the folder to both lists, then rebuilds the bar and loads the folder's first
            // page.
            _directoryFileNameList.Add(fileEntry.FileName);
            _directoryIdList.Add(fileEntry.Id);
            lwFolderAndFiles.Items.Clear();
            // Open is hidden and Select shown again, because no row is selected in the new
            // listing.
            btnOpen.Visible = false;
            btnSelect.Visible = true;
            BuildPathBar();
            FillListView(fileEntry.Id);
        }

        /// <summary>
        /// Checks if the selected report exists. Downloads report from cloud
        /// to OpeningInstance with its FileEntry(FileName, DateModified, Id). Closes this window.  
        /// </summary>
        /// <param name="fileEntry">Clicked file entry.</param>
        private void DownloadReport(FileEntry fileEntry)
        {
            // A null entry, for example after typing in the name box, shows a message and keeps
            // the dialog open. Otherwise the file stream is downloaded and wrapped with the name
            // plus the mode suffix, the modified date, the file id and the current folder id.
            // Instance is set before Close so the caller can read it after the dialog returns.
            if (fileEntry == null)
            {
                MessageBox.Show(localizator.Get("NonExistingSelectedReport"));
                return;
            }

            var response =
                new OpeningInstance(FileManager.DownloadFile(fileEntry.Id).Stream,
                    fileEntry.FileName + FilesModeItem.ToString(), fileEntry.DateModified,
                    fileEntry.Id, _directoryIdList[_directoryIdList.Count - 1]);
            
            Instance = response;
            
            Close(); //closing after downloading
        }

        /// <summary>
        /// Renames the file via context menu Strip. A new window is created which waits for a new name passed.
        /// Sends both old and new name to server to perform the operation.  
        /// </summary>
        /// <param name="fileEntry">Clicked file entry.</param>
        private void RenameFile(FileEntry fileEntry)
        {
            // A null folderName means the dialog was dismissed without a name, and nothing
            // changes. If the name box text up to the first '.' equals the old name, it is
            // replaced with the new name plus the mode suffix. Only the first row whose text
            // matches the old name is renamed, together with its entry.
            using (EnterFolderNameForm enterFolderNameForm = new EnterFolderNameForm(EnterFolderNameForm.Mode.Rename))
            {
                enterFolderNameForm.SetTextBox(fileEntry.FileName);
                enterFolderNameForm.ShowDialog();

                if (enterFolderNameForm.folderName != null)
                {
                    //conversion is made on frontend to make things easier
                    FileVM fileVM = new FileVM();
                    fileVM.Id = fileEntry.Id;
                    fileVM.Type = fileEntry.FileType == "File Directory" ? FileType.Folder : FileType.File;

                    var renameVM = new RenameVM();
                    renameVM.Name = enterFolderNameForm.folderName;
                    if (tbReportName.Text.Split('.')[0] == fileEntry.FileName)
                    {
                        tbReportName.Text = renameVM.Name + FilesModeItem.ToString();
                    }
                    FileManager.Rename(fileVM, renameVM);
                    
                    foreach (ListViewItem item in lwFolderAndFiles.Items)
                    {
                        if (item.Text == fileEntry.FileName)
                        {
                            item.Text = renameVM.Name;
                            fileEntry.FileName = renameVM.Name;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A method used to manipulate with context menu double click. It is needed in two different cases:
        /// To add 1 option on empty space double click;
        /// To remove a previous item "Create folder" after doing it on empty
        /// area.
        /// </summary>
        private void AddCreateFolderItem()
        {
            // Resets the context menu to a single Create folder item. It runs at load and every
            // time the menu closes, so a menu built for a row does not carry over to a right click
            // elsewhere.
            cmsFileActions.Items.Clear();
            ToolStripMenuItem createFolder = new ToolStripMenuItem();
            createFolder.Text = localizator.Get("CreateFolder");
            createFolder.Image = GetImage(258);
            createFolder.Click += btn_CreateFolder_Click;
            cmsFileActions.Items.Add(createFolder);
        }

        /// <summary>
        /// Deletes the file after clicking on Delete in context Strip menu.
        /// </summary>
        /// <param name="file">File to delete.</param>
        private void DeleteFile(FileVM file)
        {
            // After the server delete, rows are matched by their displayed text, not by id.
            FileManager.Delete(file);
            foreach (ListViewItem item in lwFolderAndFiles.Items)
            {
                if (item.Text == file.Name)
                {
                    lwFolderAndFiles.Items.Remove(item);
                }
            }
        }
        
        /// <summary>
        /// Method checks if the report is in the cloud folder (case when user types new full path for the new report). 
        /// </summary>
        private void GetReportFromSearchAddress()
        {
            // Removes every occurrence of the mode suffix from the name box and picks the first
            // row with exactly that text. When nothing matches, selectedReport keeps its value,
            // which the name box's KeyPress handler has already set to null.
            foreach (ListViewItem lv in lwFolderAndFiles.Items)
            {
                if (lv.Text == tbReportName.Text.Replace(FilesModeItem.ToString(), ""))
                {
                    selectedReport = lv.Tag as FileEntry;
                    break;
                }
            }
        }

        /// <summary>
        /// Method checks what header was clicked.
        /// </summary>
        /// <param name="e"></param>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Column 0 sorts by name, 1 by edited time and 3 by size; a click on the type column
            // (2) is ignored.
            switch (e.Column)
            {
                case 0:
                    SortFilesByColumn(FileSorting.Name);
                    break;
                case 1:
                    SortFilesByColumn(FileSorting.EditedTime);
                    break;
                case 3:
                    SortFilesByColumn(FileSorting.Size);
                    break;
            }
        }

        /// <summary>
        /// Gives needed searching parameter to API and sorts out listView by the chosen column. 
        /// </summary>
        /// <param name="sortingType"></param>
        private void SortFilesByColumn(FileSorting sortingType)
        {
            lwFolderAndFiles.Items.Clear();
            // Clicking Name then Name again gives None; Name then Size gives Size. Either way the
            // first page of the current folder is fetched again.
            _sortingPattern = sortingType == _sortingPattern ? FileSorting.None : sortingType;
            lwFolderAndFiles.Items.Clear();
            FillListView(_directoryIdList[_directoryIdList.Count - 1]);
        }

        /// <summary>
        /// Executed when context menu is closed. (After clicking on "Select" , "Rename", "Delete" or just closing it).
        /// For folders doesn't actually execute. 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmsFileActionsClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Restores the single Create folder item after any row-specific menu.
            AddCreateFolderItem();
        }

        /// <summary>
        /// Reads the first selected row, which is the only one because MultiSelect is off. A right
        /// click builds the menu for the entry: folders get Open, Rename and Delete; files get
        /// Select, Rename and Delete in open mode, or only Rename and Delete in save mode. A left
        /// click on a file enables Select, while a left click on a folder swaps Select for Open.
        /// </summary>
        private void LwFolderAndFilesOnMouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = (sender as ListView).SelectedItems[0];
            FileEntry fileEntry = item.Tag as FileEntry;
            if (fileEntry != null)
            {
                if (e.Button == MouseButtons.Right)
                {
                    ToolStripMenuItem rename = new ToolStripMenuItem(localizator.Get("Rename"));
                    ToolStripMenuItem delete = new ToolStripMenuItem(localizator.Get("Delete"));
                    // The lambdas capture this fileEntry, so the menu acts on the row that was
                    // right-clicked even if the selection changes before a menu item is chosen.
                    delete.Click += (o, args) => DeleteFile(new FileVM()
                    {
                        Name = fileEntry.FileName,
                        Id = fileEntry.Id,
                        Type = fileEntry.FileType == "File Directory" ? FileType.Folder : FileType.File
                    });
                    rename.Click += (o, args) => RenameFile(fileEntry);

                    if (fileEntry.IsDirectory)
                    {
                        cmsFileActions.Items.Clear();
                        ToolStripMenuItem open = new ToolStripMenuItem(localizator.Get("Open"));
                        open.Click += (o, args) => LoadFolder(fileEntry);
                        cmsFileActions.Items.AddRange(new[] {open, rename, delete});
                        
                        // A right-clicked folder also clears the pending file choice and disables
                        // Select.
                        selectedReport = null;
                        tbReportName.Text = null;
                        btnSelect.Enabled = false;
                        
                    }
                    else if (Mode == Modes.FormOpenMode.OpenMode)
                    {
                        cmsFileActions.Items.Clear();
                        ToolStripMenuItem select = new ToolStripMenuItem(localizator.Get("Select"));
                        select.Click += (o, args) => DownloadReport(fileEntry);
                        cmsFileActions.Items.AddRange(new[] {select, rename, delete});
                    }
                    else
                    {
                        cmsFileActions.Items.Clear();
                        cmsFileActions.Items.AddRange(new[] {rename, delete});
                    }
                }
                else
                {
                    if (!fileEntry.IsDirectory)
                    {
                        btnSelect.Enabled = true;
                        btnSelect.Visible = true;
                        btnOpen.Visible = false;
                        if (Mode == Modes.FormOpenMode.OpenMode)
                        {
                            // Only open mode copies the file name into the name box; in save mode
                            // the box keeps the name being saved.
                            selectedReport = fileEntry;
                            tbReportName.Text = selectedReport.FileName + FilesModeItem.ToString();
                        }
                    }
                    else
                    {
                        selectedReport = null;
                        if (Mode == Modes.FormOpenMode.OpenMode)
                        {
                            tbReportName.Text = null;
                        }

                        if (fileEntry.IsDirectory)
                        {
                            folderToOpen = fileEntry;
                            btnOpen.Visible = true;
                            btnSelect.Visible = false;
                        }
                        else
                        {
                            btnOpen.Visible = false;
                            btnSelect.Visible = true;
                            btnSelect.Enabled = false;
                        }
                    }
                }
            }
        }

        private void MyLwFolderAndFilesScroll(object sender, EventArgs e)
        {
            // Loads the next page once the thumb reaches the end. Example: with nMax 100 and nPage
            // 20, nPos 81 satisfies 80 < 81, and the request skips the rows already loaded.
            SCROLLINFO info = (sender as ExtListView).GetFullScrollInfo(false);
            if (info.nMax-info.nPage<info.nPos)
            {
                FillListView(_directoryIdList[_directoryIdList.Count - 1], false);
            }
        }

        /// <summary>
        /// Implements the function of double click on a file in order to open.
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LwFolderAndFilesMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A folder opens. A file in open mode downloads selectedReport, which the single click
            // that comes before the double click has set. In save mode, double-clicking a file
            // does nothing.
            ListViewItem item = (sender as ListView).SelectedItems[0];
            FileEntry fileEntry = item.Tag as FileEntry;
            fileEntry.FileName = item.Text;
            if (fileEntry != null)
            {
                if (fileEntry.IsDirectory)
                {
                    LoadFolder(fileEntry);
                }
                else if (Mode == Modes.FormOpenMode.OpenMode)
                {
                    DownloadReport(selectedReport);
                }
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closes with Instance still null and CreatedFile unchanged.
            Close();
        }

        /// <summary>
        /// Implements creation of new folder in current directory with a new popup window where
        /// a name is waited from a user. If the OK was clicked, the server is accessed
        /// and current listview is updated to show him a new situation in the listView.
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CreateFolder_Click(object sender, EventArgs e)
        {
            // Used by both the toolbar button and the context menu item. The folder is created in
            // the current folder, and then the first page is reloaded so it appears under the
            // current sort and search.
            using (EnterFolderNameForm enterFolderNameForm = new EnterFolderNameForm(EnterFolderNameForm.Mode.Create))
            {
                enterFolderNameForm.ShowDialog();
                if (enterFolderNameForm.folderName != null)
                {
                    var folderVm = new FolderCreateVM();
                    folderVm.Name = enterFolderNameForm.folderName;
                    var folderId = _directoryIdList[_directoryIdList.Count - 1];
                    FileManager.CreateFolder(folderId, folderVm);
                    FillListView(folderId);
                }
            }
        }

        private void label_address_MouseHover(object sender, EventArgs e)
        {
            (sender as Label).BackColor = Color.FromArgb(75, Color.DeepSkyBlue);
        }

        private void label_address_MouseLeave(object sender, EventArgs e)
        {
            (sender as Label).BackColor = Color.Transparent;
        }

        private void label_address_MouseClick(object sender, EventArgs e)
        {
            // The label's AccessibleName, set in CreateLabel, is the folder id. The path is cut
            // back to that folder and reloaded, and clicking the current folder just reloads it.
            var buttonID = (sender as Label).AccessibleName;
            if (buttonID == null)
            {
                throw new Exception("error in getting ID");
            }

            UpdateProps(buttonID);
            BuildPathBar();
            FillListView(buttonID);
        }
        
        /// <summary>
        /// Hides every label on the bar, separators included, and shows the path joined with
        /// Path.Combine in the text box. The box is added back because BuildPathBar cleared the
        /// panel, and it is the last child after Add, so ActiveControl gives it focus.
        /// </summary>
        private void panel_Address_Click(object sender, EventArgs e)
        {
            //addreses bar on panel.
            foreach (Control control in pnlAddress.Controls)
            {
                if (control is Label lbl)
                {
                    lbl.Visible = false;
                }
            }

            tbAddresBar.Visible = true;
            var curAddress = "";
            foreach (var file in _directoryFileNameList)
            {
                curAddress = Path.Combine(curAddress, file);
            }

            tbAddresBar.Text = curAddress;
            pnlAddress.Controls.Add(tbAddresBar);
            ActiveControl = pnlAddress.Controls[pnlAddress.Controls.Count - 1];
        }
        
        private void textbox_AddresBar_MouseLeave(object sender, EventArgs e)
        {
            // Shows the labels again and hides every other child of the panel, including the
            // address text box, so moving the mouse off the box ends editing without navigating.
            if (!(sender is Panel))
            {
                foreach (Control control in pnlAddress.Controls)
                {
                    if (control is Label lbl)
                    {
                        lbl.Visible = true;
                    }
                    else
                    {
                        control.Visible = false;
                    }
                }
            }
        }
        
        private void btn_Copy_Click(object sender, EventArgs e)
        {
            // Copies the names joined with the platform separator. The button is disabled for 2.5
            // seconds; the Windows Forms timer ticks on the UI thread, which lets the handler
            // re-enable the button and stop the timer.
            var markSlash = Path.DirectorySeparatorChar;
            Clipboard.SetText(string.Join(markSlash.ToString(), _directoryFileNameList));
            btnCopy.Enabled = false;
            Timer holder = new Timer() {Interval = 2500};
            holder.Enabled = true;
            holder.Tick += (o, args) =>
            {
                btnCopy.Enabled = true;
                holder.Stop();
            };
        }
        
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            // The bar is not rebuilt here; the new budget takes effect at the next BuildPathBar.
            _maxLength = pnlAddress.Width - 50;
        }

        /// <summary>
        /// Actions on comboBox click.
        /// Check which directory is in comboBox and navigates to it (%currentdir%/comboBoxItem)
        /// by BuildPathbar method. 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbx_OtheDirs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Navigates to the hidden ancestor chosen from the overflow list by cutting the path
            // at its id; a selection that is not such an item throws.
            OtherDirectoriesCmbbxItem cmbbxItem = (sender as ComboBox).SelectedItem as OtherDirectoriesCmbbxItem;
            if (cmbbxItem == null)
            {
                throw new Exception("error in selecting other folders");
            }

            UpdateProps(cmbbxItem.Id);
            BuildPathBar();
            FillListView(cmbbxItem.Id);
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            // Cuts the path back to the parent and reloads it. Example: ids [r, a, b] become [r,
            // a], and folder a is listed. This needs at least two entries, which the Back button's
            // enabled state ensures.
            UpdateProps(_directoryIdList[_directoryIdList.Count - 2]);
            BuildPathBar();
            FillListView(_directoryIdList[_directoryIdList.Count - 1]);
        }

        private void btn_Select_Click(object sender, EventArgs e)
        {
            DownloadReport(selectedReport);
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            SaveReport();
        }

        private void SaveReport()
        {
            // Sends the name box text as given, with ReportToSave, to the current folder. Reports
            // mode uses ReportCreateVM and ignores the result; templates mode uses
            // TemplateCreateVM and keeps the returned file in CreatedFile. The dialog closes in
            // both cases.
            if (FilesModeItem.FilesMode == Modes.CloudFilesMode.Reports)
            {
                FileManager.CreateFile(_directoryIdList[_directoryIdList.Count - 1], new ReportCreateVM()
                {
                    Name = tbReportName.Text,
                    Report = ReportToSave
                });
            }
            else
            {
                CreatedFile = FileManager.CreateFile(_directoryIdList[_directoryIdList.Count - 1], new TemplateCreateVM()
                {
                    Name = tbReportName.Text,
                    Report = ReportToSave
                });
            }
            Close();
        }

        /// <summary>
        /// Set which subscription user wants to navigate workspaces to. If 402 is returned (that means that the subscription
        /// has ended/expired) error message is shown to a user. Workspace remains unchanged. 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbx_Workspace_Click(object sender, EventArgs e)
        {
            // Also runs when FillWorkspaces sets the selection. The subscription is picked by
            // matching the displayed name and its root is loaded. On 402 a message is shown and
            // the old subscription, text and root are restored; other WebExceptions are not caught
            // here.
            var oldSubscription = ProviderManager.Subscription;
            var newSub = sender as ComboBox;
            foreach (var subscription in ProviderManager.Subscriptions)
            {
                if (subscription.Name == newSub.Text)
                {
                    ProviderManager.Subscription = subscription;
                    break;
                }
            }

            try
            {
                ParseWorkspace(ProviderManager.Subscription);
            }
            catch (WebException webException)
            {
                if ((webException.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.PaymentRequired)
                {
                    MessageBox.Show(localizator.Get("ErrorMessageBox,ErrorInSubscriptions402"),
                        localizator.Get("ErrorMessageBox,CaptionSubscriptions402"), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    ProviderManager.Subscription = oldSubscription;
                    newSub.Text = oldSubscription.Name;
                    ParseWorkspace(ProviderManager.Subscription);
                }
            }
            // Rebuilds the bar for whichever root ParseWorkspace left in the lists.
            BuildPathBar();
        }
        /// <summary>
        /// Searching technic. Typed text is put in a _searchPattern, then the search request is made.
        /// "Search" command is set for UI only, the exact string to search cannot be this word. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textbox_Search_Click(object sender, EventArgs e)
        {
            // On the first click, the placeholder is removed. Clearing the box raises TextChanged,
            // which sees _previousSearch equal to the placeholder and skips the request, then sets
            // _previousSearch to the empty pattern. The next keystroke therefore searches.
            TextBox textBox = sender as TextBox;
            if (textBox.Text == localizator.Get("Search"))
            {
                _previousSearch = textBox.Text;
                textBox.Text = "";
                _searchPattern = textBox.Text;
            }
        }

        /// <summary>
        /// An emptied box gets its placeholder back; the TextChanged this raises does not send a
        /// request.
        /// </summary>
        private void textbox_Search_Leave(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text == "")
            {
                textBox.Text = localizator.Get("Search");
                _searchPattern = "";
            }
        }

        /// <summary>
        /// Each keystroke refetches the first page of the current folder, using the whole box text
        /// as the pattern: typing "ab" sends "a", then "ab".
        /// </summary>
        private void textbox_Search_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text == localizator.Get("Search"))
            {
                _previousSearch = _searchPattern;
                _searchPattern = "";
                return;
            }

            if (_previousSearch != localizator.Get("Search"))
            {
                _searchPattern = textBox.Text;
                lwFolderAndFiles.Items.Clear();
                FillListView(_directoryIdList[_directoryIdList.Count - 1]);
            }

            _previousSearch = _searchPattern;
        }

        /// <summary>
        /// Enter resolves a typed path to folder ids. Both '/' and '\' are accepted and turned into
        /// the platform separator before splitting. equalSubDirs counts the leading positions where a typed
        /// segment equals the current one, and the ids of that many current folders are reused.
        /// Each remaining segment is looked up one level at a time among the children of the last
        /// resolved folder, taking the first folder with exactly that name. With the current path
        /// "Reports\A\B", typing "Reports\A\C" reuses the ids of Reports and A and then searches A
        /// for C. Typing "Reports\A" needs no request at all.
        /// </summary>
        private void textbox_AddresBar_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                bool okIsClicked = true;
                var navigatedPath = (sender as TextBox).Text.Replace('/', Path.DirectorySeparatorChar)
                    .Replace('\\', Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar).ToList();
                int equalSubDirs = 0;
                for (int i = 0; i < _directoryFileNameList.Count && i < navigatedPath.Count; i++)
                {
                    if (_directoryFileNameList[i] == navigatedPath[i])
                    {
                        equalSubDirs++;
                    }
                    else
                    {
                        break;
                    }
                }

                List<String> idsOfFoldersInPath = new List<string>();
                // If the first typed segment differs from the root caption, equalSubDirs is 0 and
                // the path is rejected without any request.
                if (equalSubDirs > 0)
                {
                    for (int i = 0; i < equalSubDirs; i++)
                    {
                        idsOfFoldersInPath.Add(_directoryIdList[i]);
                    }
                }
                else
                {
                    okIsClicked = false;
                }

                for (int i = equalSubDirs; i < navigatedPath.Count && okIsClicked; i++)
                {
                    var filesVM =
                        FileManager.GetFolderAndFiles(idsOfFoldersInPath[idsOfFoldersInPath.Count - 1], null);
                    // A level with no entries means the next segment cannot exist.
                    if (filesVM.Count == 0)
                    {
                        okIsClicked = false;
                        break;
                    }

                    // okIsClicked is set false by each entry that does not match and true at the
                    // first matching folder, so after the loop it records whether this segment was
                    // found.
                    foreach (var file in filesVM.Files)
                    {
                        if (file.Name == navigatedPath[i]
                            && file.Type == FileType.Folder)
                        {
                            idsOfFoldersInPath.Add(file.Id);
                            okIsClicked = true;
                            break;
                        }
                        else
                        {
                            okIsClicked = false;
                        }
                    }
                }

                // On success, the names become the typed segments and the ids their resolved
                // folders, one per segment, so the two lists stay aligned.
                if (okIsClicked)
                {
                    _directoryIdList.Clear();
                    _directoryFileNameList.Clear();
                    for (int i = 0; i < idsOfFoldersInPath.Count; i++)
                    {
                        _directoryIdList.Add(idsOfFoldersInPath[i]);
                    }

                    for (int i = 0; i < navigatedPath.Count; i++)
                    {
                        _directoryFileNameList.Add(navigatedPath[i]);
                    }

                    BuildPathBar();
                    FillListView(idsOfFoldersInPath[idsOfFoldersInPath.Count - 1]);
                }
                else
                {
                    // On failure both lists stay as they were, and the message shows the path
                    // rebuilt with the platform separator.
                    MessageBox.Show(string.Format(
                            localizator.Get("ErrorMessageBox,InvalidPath"),
                            string.Join(Path.DirectorySeparatorChar.ToString(), navigatedPath)),
                        localizator.Get("ErrorMessageBox,CaptionNoPath"), MessageBoxButtons.OK,
                        MessageBoxIcon.Question);
                }
            }
        }

        private void cmbx_OtheDirs_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The background is always drawn. Text is drawn only for a real item, using its
            // ToString(); an index of -1 draws only the background.
            e.DrawBackground();
            if (e.Index >= 0)
            {
                UIUtils.DrawImageAndText(this, e, null, cmbx_OtheDirs.Items[e.Index].ToString());
            }
        }

        private void cmbx_Workspace_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                UIUtils.DrawImageAndText(this, e, null, cmbx_Workspace.Items[e.Index].ToString());
            }
        }
        
        private void cmbx_FileTypeDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                UIUtils.DrawImageAndText(this, e, null, cmbx_FileType.Items[e.Index].ToString());
            }
        }

        private void txtbx_ReportName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // In open mode, Enter downloads the row whose name was typed; in save mode it saves
            // under the typed name. Any other key clears the choice and, in open mode, disables
            // Select, so a typed name is acted on only through Enter.
            if (e.KeyChar == '\r')
            {
                if (Mode == Modes.FormOpenMode.OpenMode)
                {
                    GetReportFromSearchAddress();
                    DownloadReport(selectedReport);
                }
                else
                {
                    SaveReport();
                }
            }
            else
            {
                selectedReport = null;
                if (Mode == Modes.FormOpenMode.OpenMode)
                {
                    btnSelect.Enabled = false;
                }
            }
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private ColumnHeader dateModified;
        private ColumnHeader fileType;
        private ColumnHeader fileSize;
        private ContextMenuStrip cmsFileActions;
        private Panel pnlAddress;
        private TextBox tbAddresBar;
        private ComboBox cmbx_Workspace;
        private ColumnHeader fileName1;
        private TextBox tbSearch;
        private PictureBox lblSearchImg;
        private TextBox tbReportName;
        private Panel pnlSearch;
        private ToolTip ttCreateFolder;
        private ToolTip ttCopyPath;
        /// <summary>
        /// ExtListView supplies the Scroll event and GetFullScrollInfo used for paging.
        /// </summary>
        private ExtListView lwFolderAndFiles;
        private ButtonX btnSelect;
        private ButtonX btnOpen;
        private ButtonX btnCancel;
        private ButtonX btnBack;
        private ButtonX btnCreateFolder;
        private ButtonX btnCopy;
        private ComboBoxEx cmbx_OtheDirs;
        private ComboBox cmbx_FileType;
        private Panel pnlReportName;

        /// <summary>
        /// components owns the context menu and tooltips; child controls, including the breadcrumb
        /// labels, are disposed through the form's Controls by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes are in 96-DPI units and AutoScaleMode.Dpi rescales them. btnOpen and btnSelect
        /// share one location, and the click handlers keep only one of them visible. The workspace
        /// combo's SelectedIndexChanged is wired to cmbx_Workspace_Click, so selection changes made
        /// from code also reload the workspace.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.cmsFileActions = new ContextMenuStrip(this.components);
            this.lwFolderAndFiles = new ExtListView();
            this.btnSelect = new ButtonX();
            this.btnOpen = new ButtonX();
            this.btnCancel = new ButtonX();
            this.btnBack = new ButtonX();
            this.btnCreateFolder = new ButtonX();
            this.cmbx_OtheDirs = new ComboBoxEx();
            this.btnCopy = new ButtonX();
            this.btnOpen.Size = new Size(75, 25);
            this.btnOpen.Style = eDotNetBarStyle.VS2005;
            this.btnSelect.Size = new Size(75, 25);
            this.btnSelect.Style = eDotNetBarStyle.VS2005;
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Style = eDotNetBarStyle.VS2005;
            this.btnBack.Size = new Size(25, 26);
            this.btnBack.Style = eDotNetBarStyle.VS2005;
            this.btnCreateFolder.Size = new Size(25, 26);
            this.btnCreateFolder.Style = eDotNetBarStyle.VS2005;
            this.cmbx_OtheDirs.Style = eDotNetBarStyle.OfficeXP;
            this.btnCopy.Shape = new RoundRectangleShapeDescriptor();
            this.btnCopy.Style = eDotNetBarStyle.VS2005;
            this.btnCopy.Size = new Size(25, 26);
            this.tbAddresBar = new TextBox();
            this.pnlAddress = new Panel();
            this.cmbx_Workspace = new ComboBox();
            this.tbSearch = new TextBox();
            this.lblSearchImg = new PictureBox();
            this.tbReportName = new TextBox();
            this.pnlSearch = new Panel();
            this.ttCreateFolder = new ToolTip(this.components);
            this.ttCopyPath = new ToolTip(this.components);
            this.cmbx_FileType = new ComboBox();
            this.pnlReportName = new Panel();
            this.fileName1 = new ColumnHeader();
            this.dateModified = new ColumnHeader();
            this.fileType = new ColumnHeader();
            this.fileSize = new ColumnHeader();
            this.pnlAddress.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.pnlReportName.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsFileActions
            // 
            this.cmsFileActions.Name = "cmsFileActions";
            this.cmsFileActions.Size = new Size(61, 4);
            // 
            // btnOpen
            // 
            this.btnOpen.AccessibleRole = AccessibleRole.PushButton;
            this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOpen.Location = new Point(562, 365);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.TabIndex = 16;
            this.btnOpen.Visible = false;
            // 
            // btnSelect
            // 
            this.btnSelect.AccessibleRole = AccessibleRole.PushButton;
            this.btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSelect.Location = new Point(562, 365);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "Select";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(645, 365);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += btn_Cancel_Click;
            // 
            // btnBack
            // 
            this.btnBack.AccessibleRole = AccessibleRole.PushButton;
            this.btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBack.BackColor = SystemColors.ControlLightLight;
            this.btnBack.Location = new Point(502, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.TabIndex = 3;
            this.btnBack.Click += btn_Back_Click;
            // 
            // btnCreateFolder
            // 
            this.btnCreateFolder.AccessibleRole = AccessibleRole.PushButton;
            this.btnCreateFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCreateFolder.Location = new Point(556, 8);
            this.btnCreateFolder.MinimumSize = new Size(25, 26);
            this.btnCreateFolder.Name = "btnCreateFolder";
            this.btnCreateFolder.TabIndex = 4;
            this.btnCreateFolder.Click += btn_CreateFolder_Click;
            // 
            // cmbx_OtheDirs
            // 
            this.cmbx_OtheDirs.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbx_OtheDirs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbx_OtheDirs.DropDownWidth = 120;
            this.cmbx_OtheDirs.FlatStyle = FlatStyle.Popup;
            this.cmbx_OtheDirs.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point);
            this.cmbx_OtheDirs.FormattingEnabled = true;
            this.cmbx_OtheDirs.ItemHeight = 20;
            this.cmbx_OtheDirs.Location = new Point(11, 8);
            this.cmbx_OtheDirs.Name = "cmbxOtheDirs";
            this.cmbx_OtheDirs.Size = new Size(18, 26);
            this.cmbx_OtheDirs.TabIndex = 9;
            this.cmbx_OtheDirs.DrawItem += cmbx_OtheDirs_DrawItem;
            this.cmbx_OtheDirs.SelectedIndexChanged += cmbx_OtheDirs_SelectedIndexChanged;
            // 
            // btnCopy
            // 
            this.btnCopy.AccessibleRole = AccessibleRole.PushButton;
            this.btnCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCopy.BackColor = Color.White;
            this.btnCopy.Location = new Point(529, 8);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.TabIndex = 6;
            this.btnCopy.Click += btn_Copy_Click;
            // 
            // tbAddresBar
            // 
            this.tbAddresBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbAddresBar.BorderStyle = BorderStyle.None;
            this.tbAddresBar.Location = new Point(9, 5);
            this.tbAddresBar.Name = "tbAddresBar";
            this.tbAddresBar.Size = new Size(440, 16);
            this.tbAddresBar.TabIndex = 0;
            this.tbAddresBar.Visible = false;
            this.tbAddresBar.KeyPress += textbox_AddresBar_KeyPress;
            this.tbAddresBar.MouseLeave += textbox_AddresBar_MouseLeave;
            // 
            // pnlAddress
            // 
            this.pnlAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlAddress.BackColor = SystemColors.ControlLightLight;
            this.pnlAddress.BorderStyle = BorderStyle.FixedSingle;
            this.pnlAddress.Controls.Add(this.tbAddresBar);
            this.pnlAddress.Location = new Point(33, 8);
            this.pnlAddress.Name = "pnlAddress";
            this.pnlAddress.Size = new Size(462, 26);
            this.pnlAddress.TabIndex = 5;
            this.pnlAddress.Click += panel_Address_Click;
            // 
            // cmbx_Workspace
            // 
            this.cmbx_Workspace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmbx_Workspace.DrawMode = DrawMode.OwnerDrawVariable;
            this.cmbx_Workspace.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbx_Workspace.FormattingEnabled = true;
            this.cmbx_Workspace.ItemHeight = 19;
            this.cmbx_Workspace.Location = new Point(356, 365);
            this.cmbx_Workspace.Name = "cmbxWorkspace";
            this.cmbx_Workspace.Size = new Size(198, 25);
            this.cmbx_Workspace.TabIndex = 10;
            this.cmbx_Workspace.DrawItem += cmbx_Workspace_DrawItem;
            this.cmbx_Workspace.SelectedIndexChanged += cmbx_Workspace_Click;
            // 
            // cmbx_FileType
            // 
            this.cmbx_FileType.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmbx_FileType.DrawMode = DrawMode.OwnerDrawVariable;
            this.cmbx_FileType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbx_FileType.FormattingEnabled = true;
            this.cmbx_FileType.ItemHeight = 19;
            this.cmbx_FileType.Location = new Point(563, 335);
            this.cmbx_FileType.Name = "cmbxFileType";
            this.cmbx_FileType.Size = new Size(158, 25);
            this.cmbx_FileType.TabIndex = 16;
            this.cmbx_FileType.DrawItem += cmbx_FileTypeDrawItem;
            // 
            // tbSearch
            // 
            this.tbSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbSearch.BackColor = SystemColors.ControlLightLight;
            this.tbSearch.BorderStyle = BorderStyle.None;
            this.tbSearch.Location = new Point(6, 5);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new Size(96, 16);
            this.tbSearch.TabIndex = 12;
            this.tbSearch.Click += textbox_Search_Click;
            this.tbSearch.TextChanged += textbox_Search_TextChanged;
            this.tbSearch.Leave += textbox_Search_Leave;
            // 
            // lblSearchImg
            // 
            this.lblSearchImg.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSearchImg.AutoSize = true;
            this.lblSearchImg.BackColor = Color.White;
            this.lblSearchImg.Location = new Point(106, 4);
            this.lblSearchImg.Name = "lblSearchImg";
            this.lblSearchImg.Size = new Size(16, 15);
            this.lblSearchImg.TabIndex = 13;
            this.lblSearchImg.Text = "   ";
            // 
            // tbReportName
            // 
            this.tbReportName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbReportName.BorderStyle = BorderStyle.None;
            this.tbReportName.HideSelection = false;
            this.tbReportName.Location = new Point(5, 4);
            this.tbReportName.Name = "tbReportName";
            this.tbReportName.Size = new Size(528, 16);
            this.tbReportName.TabIndex = 14;
            this.tbReportName.KeyPress += txtbx_ReportName_KeyPress;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pnlSearch.BackColor = SystemColors.ControlLightLight;
            this.pnlSearch.BorderStyle = BorderStyle.FixedSingle;
            this.pnlSearch.Controls.Add(this.lblSearchImg);
            this.pnlSearch.Controls.Add(this.tbSearch);
            this.pnlSearch.Location = new Point(591, 8);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new Size(130, 26);
            this.pnlSearch.TabIndex = 15;
            // 
            // pnlReportName
            // 
            this.pnlReportName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlReportName.BackColor = SystemColors.Window;
            this.pnlReportName.BorderStyle = BorderStyle.FixedSingle;
            this.pnlReportName.Controls.Add(this.tbReportName);
            this.pnlReportName.Location = new Point(11, 335);
            this.pnlReportName.Name = "pnlReportName";
            this.pnlReportName.Size = new Size(543, 25);
            this.pnlReportName.TabIndex = 17;
            // 
            // lwFolderAndFiles
            // 
            this.lwFolderAndFiles.Activation = ItemActivation.TwoClick;
            this.lwFolderAndFiles.Alignment = ListViewAlignment.Left;
            this.lwFolderAndFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lwFolderAndFiles.BackColor = Color.White;
            this.lwFolderAndFiles.Columns.AddRange(new ColumnHeader[] {fileName1, dateModified, fileType, fileSize});
            this.lwFolderAndFiles.ContextMenuStrip = this.cmsFileActions;
            this.lwFolderAndFiles.FullRowSelect = true;
            this.lwFolderAndFiles.HideSelection = false;
            this.lwFolderAndFiles.Location = new Point(11, 41);
            this.lwFolderAndFiles.Margin = new Padding(2);
            this.lwFolderAndFiles.MinimumSize = new Size(570, 225);
            this.lwFolderAndFiles.MultiSelect = false;
            this.lwFolderAndFiles.Name = "lwFolderAndFiles";
            this.lwFolderAndFiles.Size = new Size(710, 289);
            this.lwFolderAndFiles.TabIndex = 0;
            this.lwFolderAndFiles.UseCompatibleStateImageBehavior = false;
            this.lwFolderAndFiles.View = View.Details;
            this.lwFolderAndFiles.ColumnClick += listView1_ColumnClick;
            // 
            // fileName1
            // 
            this.fileName1.Text = "Name";
            this.fileName1.Width = 250;
            // 
            // dateModified
            // 
            this.dateModified.Text = "Date modified";
            this.dateModified.Width = 200;
            // 
            // fileType
            // 
            this.fileType.Text = "Type";
            this.fileType.Width = 125;
            // 
            // fileSize
            // 
            this.fileSize.Text = "Size";
            this.fileSize.Width = 100;
            // 
            // ListViewCloudForm
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(733, 397);
            this.Controls.Add(this.cmbx_Workspace);
            this.Controls.Add(this.pnlReportName);
            this.Controls.Add(this.cmbx_FileType);
            this.Controls.Add(this.cmbx_OtheDirs);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.lwFolderAndFiles);
            this.Controls.Add(this.pnlAddress);
            this.Controls.Add(this.btnCreateFolder);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnOpen);
            this.Margin = new Padding(2);
            this.MinimumSize = new Size(637, 380);
            this.Name = "ListViewCloudForm";
            this.Text = " ";
            this.SizeChanged += Form1_SizeChanged;
            this.pnlAddress.ResumeLayout(false);
            this.pnlAddress.PerformLayout();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            this.pnlReportName.ResumeLayout(false);
            this.pnlReportName.PerformLayout();
            this.Load += (sender, args) => UpdateDpiDependencies();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

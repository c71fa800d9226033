using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Environment = System.Environment;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport.Cloud.FastReport.Models;
using FastReport.Utils;
using MessageBox = System.Windows.Forms.MessageBox;
using FastReport.Cloud.FastReport;
using FastReport.Forms;
using FastReport.Cloud.FastReport.Services;
using System.Collections;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    internal partial class ListViewCloudForm : BaseForm
    {
	    #region Private methods

	    private FileEntry selectedReport;
        private List<string> ItemsToDraw = new List<string>();
        private MyRes localizator = new MyRes("Designer,ListViewForm"); // invoke messages from xml file
        private List<string> _directoryFileNameList = new List<string>(); // directory path: add and remove names
        /// <summary>
        /// This runs parallel to _directoryFileNameList: index i holds the id of the folder named
        /// at index i, and index 0 is the workspace root. Every change must keep both lists the
        /// same length, because CreateLabel reads ids by the name's index.
        /// </summary>
        private readonly List<string> _directoryIdList = new List<string>(); // directory path: add and remove ids
        private List<Label> _directoryList; // transformations are made from this list

        /// <summary>
        /// The image list is static and shared by every instance of this form. OnClosed disposes
        /// the images it holds.
        /// </summary>
        private static System.Windows.Forms.ImageList _fileImages = new System.Windows.Forms.ImageList();
        private int _maxLength; // amount of available space in the panel_address
        private string _searchPattern = "";
        private const int MAX_AMOUNT = 100;
        public Modes.FormOpenMode Mode;
        private FileEntry folderToOpen;
        private string _previousSearch;
        private FileSorting _sortingPattern;

        internal OpeningInstance Instance { get; private set; }
	    internal Report ReportToSave {get; set;}
        internal FileVM CreatedFile {get; set;}
        /// <summary>
        /// The listWiev constructor
        /// </summary>
        public ListViewCloudForm()
	    {
		    InitializeComponent(); 
		    UpdateDpiDependencies(); // for some reasons, with this, the size of the form does not change, but the window itselft is bigger in dimension
	    }

        /// <summary>
        /// The procedure called when the form is loaded. It initializes all the necessary things
        /// </summary>
        /// <param name="provider"> The provider, customised by the user and imported from 
        /// the filepath customised by the user. This is then set as the main provider in the ProviderManager</param>
        /// <returns>An bool value, set to false if there was an exception, and to true otherwise</returns>
        internal bool OnLoad(IFRCloudProvider provider)
        {
            try
            {
                // All later FileManager calls depend on this provider. On failure the method
                // returns false before anything else is set up.
                ProviderManager.SetProvider(provider, FilesModeItem.FilesMode);
            }
            catch (Exception _)
            {
                MessageBox.Show(localizator.Get("ErrorMessageBox,ErrorInApiOrServer"),
                    localizator.Get("ErrorMessageBox,Caption"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            
            // _maxLength must be set before BuildPathBar. On resize it is set again with a
            // 50-pixel margin instead of 80.
            _maxLength = panel_Address.Width - 80; // initializing for the first time

            AddImages();
            btn_Back.Enabled = false;             
            HandleFormOpenMode();   // must be called before localization
            AddCreateFolderItem();  // adds option to create item in context menuStrip
            
            SetCmbxFileType();

            BindEvents();
            SetToolTips();
            try
            {
                // This must succeed before BuildPathBar, because CreateLabel reads ids from the
                // path lists it fills.
                ParseWorkspace(ProviderManager.Subscription);
            }
            catch (Exception _)
            {
                MessageBox.Show(localizator.Get("ErrorMessageBox,ErrorInSubscriptions"),
                    localizator.Get("ErrorMessageBox,CaptionSubscriptions"), MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                return false;
            }
            
            FillWorkspaces();
            BuildPathBar();
            Localize();
            return true;
        }

        /// <summary>
        /// This function is called when the form is loaded. This functions fills in the listView with the appropriate items.
        /// </summary>
        ///<param name="id"> This is the id of the folder that needs to be filled </param>
        ///<param name="isNotScrollUpdate"> This is a parameter that represents if the ScrollEnd has triggered this function,
        ///so on making http request the skip attribute will be filled correctly </param>
        internal void FillListView(string id, bool isNotScrollUpdate = true)
        {
            FilesVM response;

            // Clear the listview pentru a putea interpreta noile fisiere
            if (isNotScrollUpdate)
            {
                listView1.Items.Clear();
                // A fresh load starts at the first page of MAX_AMOUNT items, with the current
                // search and sort sent to the server.
                response = FileManager.GetFolderAndFiles(id, new SearchOptions()
                {
                    Take = MAX_AMOUNT,
                    SearchPattern = _searchPattern,
                    OrderBy = _sortingPattern
                });
            }
            else
            {
                // For a scroll update, the items already shown are skipped so the next page is
                // appended. For example, 100 items shown gives Skip 100 and Take 100.
                response = FileManager.GetFolderAndFiles(id, new SearchOptions()
                {
                    Skip = listView1.Items.Count,
                    Take = MAX_AMOUNT,
                    SearchPattern = _searchPattern,
                    OrderBy = _sortingPattern
                });
            }

            // An empty response leaves the list as it is, which is already empty after a fresh
            // load.
            if (response.Count > 0)
            {
                DeserializeFiles(response);
            }
        }

        ///<summary>
        /// Recurring calls to this function can lead to a very big file_path. However, file_path is limited in size
        /// This function determines when to minimize file_path to ...
        ///</summary>
        internal void BuildPathBar()
        {
            // Back is possible only below the root, which is always entry 0.
            btn_Back.Enabled = _directoryFileNameList.Count > 1; // back button to previous directory
            _directoryList = new();

            // splitting dirs into:
            // the ones that are added to the "main" directory path --- the returned value from the function 'replaceDirs'
            // the ones that are added to the drop down list(comboBox) --- the value is a stack, so when a tranformation is required,
            // the element from the top is removed first and added to the list

            panel_Address.Controls.Clear();

            for (int i = 0; i < _directoryFileNameList.Count; i++)
            {
                string dirName = _directoryFileNameList[i];
                Label label = CreateLabel(dirName, i);
                _directoryList.Add(label);
            }

            TransformAddressBar();
            int startIndex = GetStartingIndex();

            RebuildPathBarAfterTransformation(startIndex);
        }

        /// <summary>
        /// A simple function to fill in the textbox used in the SaveFile form
        /// </summary>
        /// <param name="reportName"> The name of the report</param>
        internal void SetReportTextBox(string reportName){txtbx_ReportName.Text = reportName;}

        private void SetCmbxFileType()
        {
            cmbx_filetype.Enabled = false;  // combobox not available to users in current version
            // The only entry is the current file mode in upper case.
            cmbx_filetype.Items.Add(FilesModeItem.ToString().ToUpper());
            cmbx_filetype.SelectedIndex = 0;
        }

        private void SetToolTips()
        {
            toolTip1.SetToolTip(btn_CreateFolder, localizator.Get("CreateFolder"));
            toolTip2.SetToolTip(btn_Copy, localizator.Get("CopyPath"));
        }

        ///<summary>
        ///Sets the texboxes,titleBar,buttons to the language chosen
        ///Take a look too in the Model.xml file.
        ///</summary>
        private void Localize()
	    {
		    btn_Select.Text = localizator.Get("Select");
		    btn_Cancel.Text = localizator.Get("Cancel");
		    textbox_Search.Text = localizator.Get("Search");
		    btn_Open.Text = localizator.Get("Open");
		    fileName1.Text = localizator.Get("FileNameHeader");
		    dateMod1.Text = localizator.Get("DateModHeader");
		    fileSize1.Text = localizator.Get("FileSizeHeader");    
		    type1.Text = localizator.Get("FileTypeHeader");
            if (Mode == Modes.FormOpenMode.SaveMode)
            {
                Text = localizator.Get("CaptionSaveMode");
                // In save mode the Select button is labeled and used as Save.
                btn_Select.Text = localizator.Get("Save");
            }
            else
            {
                    Text = localizator.Get("CaptionOpenMode");
            }
        }

        private void HandleFormOpenMode()
        {
            btn_Select.Visible = true;
            txtbx_ReportName.Visible = true;
            if (Mode == Modes.FormOpenMode.SaveMode)
            {
                // The Select button is wired only once, here, so Mode must be set before OnLoad.
                // In open mode it stays disabled until a file is clicked.
                btn_Select.Click += btn_Save_Click;
            }
            else
            {
                btn_Select.Enabled = false;
                btn_Select.Click += btn_Select_Click;
            }
        }

        private void BindEvents()
        {
            listView1.MouseDoubleClick += ListView1_MouseDoubleClick;
            listView1.MouseClick += ListView1OnMouseClick;
            contextMenuStrip1.Closed += ContextMenuStrip1_Closed;
            btn_Open.Click += (sender, args) => LoadFolder(folderToOpen);
            Closed += OnClosed;
        }

        ///<summary>
        /// Sets the imageList, and sets the icon of the form.
        /// ----------------------------> Note <---------------------------------
        /// The GetImage functions returns an image with Transparent background.
        ///</summary>
        private void AddImages()
        {
            // choosing the icon of the displayed window
            Bitmap newIcon = new Bitmap(GetImage(153), new Size(16, 16));
            Icon = Icon.FromHandle(newIcon.GetHicon());

            // adding the images to be displayed in the treeView
            listView1.SmallImageList = _fileImages;
            // The keys "file" and "report" are the ImageKey values ParseName assigns, with "file"
            // used for folders.
            _fileImages.Images.Add("file", GetImage(66));
            _fileImages.Images.Add("report", GetImage(135));

            btn_Copy.Image = GetImage(6);
            btn_CreateFolder.Image = GetImage(258);
            btn_Back.Image = GetImage(257);
            lbl_SearchImg.Image = GetImage(181);
        }
        
        private void OnClosed(object sender, EventArgs e)
        {
            foreach(Image img in _fileImages.Images)
                img.Dispose();
        }

        /// <summary>
        /// This function creates a label IN RUN TIME. These labels are used for displaying the directory path.
        /// </summary>
        /// <param name="name"> A name to be displayed to the screen , in this case, the directory name</param>
        /// <param name="accessId"> The accessebilityID set to this label. Used to get the id of the directory when the label is clicked</param>
        /// <returns></returns>
        private Label CreateLabel(string name, int accessId)
        {
            Label label = new Label();
            label.Size = Size.Empty;
            // The folder id travels in AccessibleName and is read back in label_address_MouseClick
            // to know which folder to open.
            label.AccessibleName = _directoryIdList[accessId];
            label.AutoSize = true;
            label.Text = name;

            // The width is set from the measured text so TransformAddressBar can sum widths before
            // the label is placed on the panel.
            SizeF textSize = label.CreateGraphics().MeasureString(label.Text, label.Font);
            label.Size = new Size((int)textSize.Width, (int)textSize.Height);
            label.Top = 4;
            label.MouseHover += label_address_MouseHover;
            label.MouseLeave += label_address_MouseLeave;
            label.MouseClick += label_address_MouseClick;

            return label;
        }

        private Label CreateSeparator(int deltaX)
        {
            return new Label()
            {
                Text = "»",
                Left = deltaX,
                MaximumSize = new Size(10, 23),
                Top = 3
            };
        }

        private void TransformAddressBar()
        {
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

        // set X cordinate for labels after transformations and add labels to panel_address
        private int GetStartingIndex()
        {
            // The number of folders moved into the drop-down equals the index of the first label
            // still drawn in the panel.
            if (cmbx_OtheDirs.Items.Count > 0)
                return cmbx_OtheDirs.Items.Count;

            return 0;
        }

        private void RebuildPathBarAfterTransformation(int startIndex)
        {
            int newX = 3;
            for (int i = startIndex; i < _directoryList.Count; i++)
            {
                Label label = _directoryList[i];
                label.Left = newX;
                panel_Address.Controls.Add(_directoryList[i]); // order does matter !!! 

                newX += label.Size.Width;

                // A separator goes between labels but not after the last one.
                // _directoryFileNameList and _directoryList have the same count here, since
                // BuildPathBar builds one label per name.
                if (i < _directoryFileNameList.Count() - 1)
                {
                    Label nextLabel = CreateSeparator(newX);

                    newX += nextLabel.Width;
                    panel_Address.Controls.Add(nextLabel);
                }
            }
        }

        /// <summary>
        /// Parsing the root directory of the current subscription. 
        /// </summary>
        /// <param name="workspace">The current workspace</param>
        private void ParseWorkspace(SubscriptionVM workspace)
        {
            // The path is reset to just the root of the workspace, with name and id at index 0.
            _directoryIdList.Clear();
            _directoryFileNameList.Clear();
            _directoryList=null;

            string id;
            if(FilesModeItem.FilesMode == Modes.CloudFilesMode.Templates)
            {
                id = workspace.TemplatesFolder.FolderId;
                _directoryFileNameList.Add(localizator.Get("RootFolderTemplates"));
            }
            else
            {
                id = workspace.ReportsFolder.FolderId;
                _directoryFileNameList.Add(localizator.Get("RootFolderReports"));
            }

            _directoryIdList.Add(id);
            FillListView(id);
        }

        /// <summary>
        /// A function to fill in the workspaces avialbel to the subscription. It also selects the current workspace as the selectedItem in the comboBox
        /// </summary>
        private void FillWorkspaces()
        {
            foreach (SubscriptionVM item in ProviderManager.Subscriptions)
                cmbx_Workspace.Items.Add(item.Name);

            int i = 0;
            foreach (var sub in ProviderManager.Subscriptions)
            {
                if (sub == ProviderManager.Subscription)
                {
                    // Combo items were added in the same order as Subscriptions, so i is also the
                    // combo index. Setting SelectedIndex raises SelectedIndexChanged, which runs
                    // cmbx_Workspace_Click and ParseWorkspace for the current subscription. If no
                    // subscription matches, nothing is selected.
                    cmbx_Workspace.SelectedIndex = i;
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// Labels are taken from the left (root first) until the remaining width fits _maxLength,
        /// so the deepest folders stay visible. For example, widths 60, 80, 90 and 70 (total 300)
        /// with _maxLength 200 move the first two (300 → 240 → 160). Only label widths count here,
        /// not separators.
        /// </summary>
        private void ReplaceDirs(int curLength)
        {
            cmbx_OtheDirs.Enabled = true;

            Stack<Label> directoriesToMove = new Stack<Label>();

            int i = 0;
            while (curLength > _maxLength && i < _directoryList.Count)
            {
                Label currentLabel = _directoryList[i];
                if (currentLabel != null)
                {
                    directoriesToMove.Push(currentLabel);
                    curLength -= currentLabel.Width;
                }

                i++;
            }

            cmbx_OtheDirs.Items.Clear();
            // Popping the stack lists the hidden folders nearest to the visible part first and the
            // root last. The number of combo items is also the number of leading labels that
            // RebuildPathBarAfterTransformation skips.
            while (directoriesToMove.Count() != 0)
            {
                Label label = directoriesToMove.Pop();
                ItemsToDraw.Add(label.Text);
                cmbx_OtheDirs.Items.Add(new OtherDirectoriesCmbbxItem()
                {
                    Text = label.Text, Id = label.AccessibleName
                });
            }
        }

        private void DeserializeFiles(FilesVM filesVM)
        {
	        var files = filesVM.Files;

	        foreach (var file in files)
	        {
		        if (file.Type == FileType.Folder)
		        {
			        FileEntry fileRow = FileEntry.CreateEmptyDirectory(file.Name);
			        fileRow.DateModified = file.EditedTime.ToString();
			        fileRow.Size = 0;
			        fileRow.Id = file.Id;

			        listView1.Items.Add(ParseName(fileRow));
		        }
		        else
		        {
			        FileEntry fileRow = FileEntry.CreateFile(file.Name, file.EditedTime.ToString(), (int)file.Size);
			        fileRow.Id = file.Id;

			        listView1.Items.Add(ParseName(fileRow));
		        }
	        }
        }

        private static ListViewItem ParseName(FileEntry subItem)
        {
            ListViewItem item = new ListViewItem();
            // item design
            item.Text = subItem.FileName;
            item.Tag = subItem;
            // Folders are recognized by the FileType text "File Directory", the same test
            // RenameFile and the delete handler use to send FileType.Folder.
            if (subItem.FileType == "File Directory")
            {
                item.ImageKey = "file";
            }
            else item.ImageKey = "report";

            // The subitems follow the column order date, type, size. The id is a fifth subitem
            // with no column header. A size of 0 shows as blank, which also applies to zero-byte
            // files.
            item.SubItems.AddRange(new string[]
            {
                subItem.DateModified, subItem.FileType,
                subItem.Size == 0 ? "" : subItem.Size.ToString(), subItem.Id
            });

            return item;
        }

        /// <summary>
        /// This truncates the path so that directoryId becomes its last entry, cutting both
        /// parallel lists to the same length. For example, ids [root, a, b, c] with directoryId a
        /// give [root, a] and the first two names. If the id is not in the list, both lists are
        /// kept whole.
        /// </summary>
        private void UpdateProps(string directoryId)
        {
            List<string> tempIdList = new List<string>();
            foreach (var id in _directoryIdList)
            {
                tempIdList.Add(id);
                if (id == directoryId)
                    break;
            }

            _directoryIdList.Clear();
            _directoryIdList.AddRange(tempIdList);

            List<string> tempNameList = new List<string>();
            for (int i = 0; i < tempIdList.Count; i++)
            {
                tempNameList.Add(_directoryFileNameList[i]);
            }

            _directoryFileNameList.Clear();
            _directoryFileNameList.AddRange(tempNameList);
        }
        
        private void LoadFolder(FileEntry fileEntry)
        {
            // The name and id are appended together so the two lists stay parallel.
            _directoryFileNameList.Add(fileEntry.FileName);
            _directoryIdList.Add(fileEntry.Id);

            listView1.Items.Clear();
            btn_Open.Visible = false;
            btn_Select.Visible = true;
            BuildPathBar();
            FillListView(fileEntry.Id);
        }

        private void DownloadReport(FileEntry fileEntry)
        {
            // With no selection the form stays open, and Instance is left as it was.
            if (fileEntry == null)
            {
                MessageBox.Show(localizator.Get("NonExistingSelectedReport"));
                return;
            }
            
            // The caller reads Instance after the form closes. The name gets the FilesModeItem
            // suffix, and the folder id is the last entry of the path, which is the current
            // folder.
            Instance = new OpeningInstance(
                FileManager.DownloadFile(fileEntry.Id).Stream,
                fileEntry.FileName + FilesModeItem.ToString(),
                fileEntry.DateModified,
                fileEntry.Id,
                _directoryIdList[_directoryIdList.Count - 1]);
            Close();
        }

        private void RenameFile(FileEntry fileEntry)
        {
            // Opening the 'EnterFolderNameForm' window
            using (EnterFolderNameForm createFormFolder = new EnterFolderNameForm())
            {
                createFormFolder.OnLoad(localizator.Get("OnLoadRename"));
                createFormFolder.SetTextBox(fileEntry.FileName);
                createFormFolder.ShowDialog();

                // folderName is null when the dialog gives no name, and then no request is sent.
                if (createFormFolder.folderName != null)
                {
                    // We retrieve the id of the selected file
                    FileVM file = new FileVM();
                    file.Id = fileEntry.Id;
                    file.Type = (fileEntry.FileType == "File Directory") ? FileType.Folder : FileType.Text;

                    // Determine the type of the file selected so we can rename it
                    RenameVM newName = new RenameVM();
                    newName.Name = createFormFolder.folderName;

                    // The report-name box is updated only when its text before the first '.'
                    // equals the old name.
                    if(txtbx_ReportName.Text.Split('.')[0] == fileEntry.FileName)
                    {
                        txtbx_ReportName.Text = newName.Name + FilesModeItem.ToString();
                    }

                    // The rename request is sent
                    FileManager.Rename(file, newName);

                    // We acces all the fileEntry items and update the just renamed file
                    foreach (ListViewItem item in listView1.Items)
                    {
                        // The list item is found by its displayed name, not by id. With duplicate
                        // names only the first is renamed.
                        if (item.Text == fileEntry.FileName)
                        {
                            item.Text = newName.Name;
                            fileEntry.FileName = newName.Name;
                            break;
                        }
                    }
                }
            }
        }

        private void AddCreateFolderItem()
        {
            contextMenuStrip1.Items.Clear();
            ToolStripMenuItem toolStripCreateFolder = new ToolStripMenuItem();
            toolStripCreateFolder.Text = localizator.Get("CreateFolder");
            toolStripCreateFolder.Image = GetImage(258);
            toolStripCreateFolder.Click += btn_CreateFolder_Click;
            contextMenuStrip1.Items.Add(toolStripCreateFolder);
        }

        private void DeleteFile(FileVM file)
        {
            FileManager.Delete(file);
            foreach (ListViewItem item in listView1.Items)
            {

                // Items are matched by their displayed name, not by id.
                if (item.Text == file.Name)
                {
                    listView1.Items.Remove(item);
                }
            }
        }

        ///<summary>
        ///Check the RENAME section for when you type names in the adress_bar
        ///Open / Save mode act diffrent in interpreting data.
        ///</summary>
        private void GetReportFromSearchAddress()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                // The FilesModeItem suffix is stripped because list items show names without it,
                // while the text box holds them with it.
                if (item.Text == txtbx_ReportName.Text.Replace(FilesModeItem.ToString(), ""))
                {
                    selectedReport = item.Tag as FileEntry;
                    return;
                }
            }
            // It arrives here only if the report that got inserted in the textbox dosent lie in the current folder
        }

        #endregion

        ///<summary>
        /// Sortings of elements when column is clicked.
        ///</summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The columns are 0 Name, 1 Date modified, 2 Type and 3 Size. The Type column has no
            // case, so clicking it does nothing.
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

        private void SortFilesByColumn(FileSorting sortingType)
        {
            listView1.Items.Clear();
            // Clicking the same column twice turns sorting off. Sorting is done by the server, so
            // the list is refetched from the first page.
            _sortingPattern = (sortingType == _sortingPattern) ? FileSorting.None : sortingType;
            listView1.Items.Clear(); // Updating the listView browser
            FillListView(_directoryIdList[_directoryIdList.Count - 1]);
        }

        ///<summary>
        /// Generates a CREATE FOLDER button in the cursor when right clicking
        ///</summary>
        private void ContextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // A right-click replaces the menu items with folder or file actions. When the menu
            // closes it goes back to holding only "create folder", which is what a right-click
            // shows until an item-specific menu is built again.
            AddCreateFolderItem();
        }

        ///<summary>
        ///Optimises ERROR when selecting more files and also setup the context menu for RENAME / DELETE
        ///</summary>
        private void ListView1OnMouseClick(object sender, MouseEventArgs e)
        {
            var listview = sender as ListView;

            // Determine what item was last selected 
            ListViewItem itemCurrent = listview.SelectedItems[0];

            // We take the item details from the last selected row
            var fileEntry = itemCurrent.Tag as FileEntry;

            if (fileEntry != null)
            {
                // Building up the contextMenuStrip
                // Items that will appear in all cases are rename/DELETE and addCreateFolderItem (found below)
                if (e.Button == MouseButtons.Right)
                {
                    // Creating the Rename button to be displayed wherever the right button is clicked on the form
                    ToolStripMenuItem toolStripRenameFolder = new ToolStripMenuItem(localizator.Get("Rename"));
                    ToolStripMenuItem toolStripDeleteFolder = new ToolStripMenuItem(localizator.Get("Delete"));

                    // Adding the images to the tool strip menu items
                    toolStripRenameFolder.Image = GetImage(24);
                    toolStripDeleteFolder.Image = GetImage(80);

                    // Creating the Delete button to be displayed wherever the right button is clicked on the form
                    toolStripDeleteFolder.Click += (o, args) => DeleteFile(new FileVM()
                    {
                        Name = fileEntry.FileName,
                        Id = fileEntry.Id,
                        Type = (fileEntry.FileType == "File Directory") ? FileType.Folder : FileType.Text
                    });
                    toolStripRenameFolder.Click += (o, args) => RenameFile(fileEntry);

                    // Checking which item was right-click pressed, we determine what items need to appear in the context menu strip
                    if (fileEntry.IsDirectory)  // If we have a folder
                    {
                        contextMenuStrip1.Items.Clear();
                        ToolStripMenuItem toolStripOpenFolder = new ToolStripMenuItem(localizator.Get("Open"));     // Creating the open button
                        toolStripOpenFolder.Click += (o, args) => LoadFolder(fileEntry);

                        // addCreateFolderItem adds the create folder to the context menu strip, we fill up the rest of it
                        // with the appropriate items.
                        contextMenuStrip1.Items.AddRange(new ToolStripMenuItem[]
                            {
                                toolStripOpenFolder,        // Openning a folder
                                toolStripRenameFolder,      // Renaming folder/file
                                toolStripDeleteFolder       // Deleting a folder/file but also the ones under it
                            }
                        );

                        // If we selected a directory, we need to make sure the file dosen't get replaced when the user
                        // accidentaly selects the wrong file
                        selectedReport = null;
                        // After a right-click on a folder, no report stays selected, so Select
                        // cannot act on an earlier file.
                        txtbx_ReportName.Text = null;
                        btn_Select.Enabled = false;
                    }
                    else if (Mode == Modes.FormOpenMode.OpenMode)     // If we have a file, and the mode of the application is 'OpenMode'
                    {
                        contextMenuStrip1.Items.Clear();
                        ToolStripMenuItem toolStripSelectFile = new ToolStripMenuItem(localizator.Get("Select"));   // Creating the select button
                        toolStripSelectFile.Image = GetImage(259);
                        toolStripSelectFile.Click += (o, args) => DownloadReport(fileEntry);
                        contextMenuStrip1.Items.AddRange(new ToolStripMenuItem[]
                            {
                                toolStripSelectFile,        // Selecting the currently right clicked file
                                toolStripRenameFolder,      // Renaming a file/folder
                                toolStripDeleteFolder       // Deleting a file/folder
                            }
                        );
                    }
                    else    // If we have a file and the mode of the application is not 'OpenMode'
                    {
                        contextMenuStrip1.Items.Clear();
                        contextMenuStrip1.Items.AddRange(new ToolStripMenuItem[]
                            {
                                toolStripRenameFolder,
                                toolStripDeleteFolder
                            }
                        );
                    }

                    return;
                }

                if (!fileEntry.IsDirectory)
                {
                    // Each time ListView.Activation will MouseClick, an event matching is created, so the file will be check
                    // double click, wich sequentially will DownloadFile
                    btn_Select.Enabled = true;
                    btn_Select.Visible = true;
                    btn_Open.Visible = false;

                    // In save mode a click on a file leaves the typed report name untouched.
                    if (Mode == Modes.FormOpenMode.OpenMode)
                    {
                        selectedReport = fileEntry;
                        txtbx_ReportName.Text = selectedReport.FileName + FilesModeItem.ToString();
                    }
                }
                else
                {
                    selectedReport = null;
                    if (Mode == Modes.FormOpenMode.OpenMode)
                        txtbx_ReportName.Text = null;
                    if (fileEntry.IsDirectory)
                    {
                        // btn_Open and btn_Select sit at the same place on the form, so showing
                        // one and hiding the other swaps the button for a folder or a file.
                        // btn_Open opens whatever folderToOpen holds when it is clicked.
                        folderToOpen = fileEntry;
                        btn_Open.Visible = true;
                        btn_Select.Visible = false;
                    }
                    else
                    {
                        btn_Open.Visible = false;
                        btn_Select.Visible = true;
                        btn_Select.Enabled = false;
                    }
                }
            }
        }

        ///<summary>
        ///A DoubleClick on the listView. It opens the folder if needed. If not, and the mode = openFile, it selected.
        ///If the object clicked isn't a Directory or an acceptable file format, nothing happends.
        ///</summary>
        private void ListView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var listView = sender as ListView;
            var itemCurrent = listView.SelectedItems[0];

            var fileEntry = itemCurrent.Tag as FileEntry;
            fileEntry.FileName = itemCurrent.Text;

            // We need to make sure everything gets checked before opening a a folder or a report,
            // otherwise ERRORS may occur during runtime
            if (fileEntry != null)
            {
                if (fileEntry.IsDirectory)      // If we have a directory
                {
                    LoadFolder(fileEntry);
                }
                else if (Mode == Modes.FormOpenMode.OpenMode)   // If we're dealing with a file
                {
                    // A double-click is preceded by the MouseClick of its first click, which
                    // already set selectedReport to this file in open mode.
                    DownloadReport(selectedReport);
                }
            }
        }

        ///<summary>
        ///Cancel button returnes null
        ///</summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        ///<summary>
        ///Creation of a folder. Pressing the button Create folder opens a new window, where the name of the folder can be set.
        ///Pressing OK returnes the results and sends a request to the server. The view is also refreshed to see the folder.
        ///</summary>
        private void btn_CreateFolder_Click(object sender, EventArgs e)
        {
            // Opening the 'EnterFolderNameForm' window
            using (EnterFolderNameForm createFormFolder = new EnterFolderNameForm())
            {
                createFormFolder.OnLoad(localizator.Get("OnLoadFolderName"));
                createFormFolder.ShowDialog();

                if (createFormFolder.folderName != null)
                {
                    FolderCreateVM folderCreateVm = new FolderCreateVM();
                    folderCreateVm.Name = createFormFolder.folderName;
                    string parentId = _directoryIdList[_directoryIdList.Count - 1];
                    // The new folder is created in the current folder, which is the last id of the
                    // path, and that folder is reloaded to show it.
                    FileManager.CreateFolder(parentId, folderCreateVm);
                    FillListView(parentId);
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
            string directoryID = (sender as Label).AccessibleName;
            if (directoryID == null)
                throw new Exception("error in getting ID");

            // The lists are truncated first because BuildPathBar builds labels from them and
            // FillListView loads the clicked folder.
            UpdateProps(directoryID);
            BuildPathBar();

            FillListView(directoryID);
        }

        /// <summary>
        /// This function is responsible for the visuals present when clicking on the path bar.
        /// When opening the folder through the path bar, the panel must be cleared, so a new element textbox will be added.
        /// When clicking on the textbox shows the current directory path
        /// </summary>
        private void panel_Address_Click(object sender, EventArgs e)
        {
            foreach (Control c in panel_Address.Controls)
            {
                if (c is Label)
                    c.Visible = false;
            }

            textbox_AddresBar.Visible = true;
            string builtPath = "";
            foreach (string item in _directoryFileNameList)
            {
                // For example, ["Reports", "A"] becomes "Reports\A" on Windows. The typed-address
                // handler splits on the same separator.
                builtPath = Path.Combine(builtPath, item);
            }
            textbox_AddresBar.Text = builtPath;
            // BuildPathBar clears every control in panel_Address, including textbox_AddresBar, so
            // it is added back here before being made the active control.
            panel_Address.Controls.Add(textbox_AddresBar);
            ActiveControl = panel_Address.Controls[panel_Address.Controls.Count - 1];
        }

        /// <summary>
        /// Hiding visual effects(the text box) when the mouse leaves it
        /// </summary>
        private void textbox_AddresBar_MouseLeave(object sender, EventArgs e)
        {
            // The separators are labels too, so they reappear together with the folder labels, and
            // everything else in the panel (the address text box) is hidden.
            if (!(sender is Panel))
                foreach (Control c in panel_Address.Controls)
                {
                    if (c is Label)
                        c.Visible = true;
                    else
                        c.Visible = false;
                }
        }

        ///<summary>
        /// Copies path to clipboard ,in filepath format, wich can be pasted anywhere.
        /// A TIMER is added for email-purpose, wich makes the copy button unreachble for 2.5s DISABLED
        ///</summary>
        private void btn_Copy_Click(object sender, EventArgs e)
        {
            char separator = Path.DirectorySeparatorChar;
            Clipboard.SetText(string.Join(separator.ToString(), _directoryFileNameList));
            btn_Copy.Enabled = false;
            // The button comes back after 2500 ms, and the timer stops itself on its first tick.
            Timer holder = new Timer() { Interval = 2500 };
            holder.Enabled = true;
            holder.Tick += (o, args) => { btn_Copy.Enabled = true; holder.Stop(); };
        }

        ///<summary>
        /// Changes the MaxLength of the path_bar
        ///</summary>
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            _maxLength = panel_Address.Width - 50;
        }

        /// <summary>
        /// Selects the directory chosen from the dropDown list. The selection is made from the comboBox by directory name.
        /// But backEnd works best with directory ids, so the directory id is taken from the selected item.
        /// </summary>
        private void cmbx_OtheDirs_SelectedIndexChanged(object sender, EventArgs e)
        {
            OtherDirectoriesCmbbxItem selectedDirectory = (sender as ComboBox).SelectedItem as OtherDirectoriesCmbbxItem;

            if (selectedDirectory == null)
                throw new Exception("error in selecting other folders");

            // This navigates to a folder hidden in the drop-down the same way a click on a path
            // label does.
            UpdateProps(selectedDirectory.Id);

            BuildPathBar();

            FillListView(selectedDirectory.Id);
        }

        ///<summary>
        ///The back button clicked functionality.
        ///</summary>
        private void btn_Back_Click(object sender, EventArgs e)
        {
            // This goes up one level. btn_Back is enabled only when the path has more than one
            // entry, so Count - 2 is at least 0.
            UpdateProps(_directoryIdList[_directoryIdList.Count - 2]);

            BuildPathBar();
            FillListView(_directoryIdList[_directoryIdList.Count - 1]);
        }

        ///<summary>
        ///Selects the a doc.
        ///</summary>
        private void btn_Select_Click(object sender, EventArgs e)
        {
            DownloadReport(selectedReport);
        }


        ///<summary>
        ///Saving mode, the selected document is chosen by user from the list, or typed into the adrees_bar
        ///</summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            SaveReport();
        }
        ///<summary>
        ///Method called by btn_Save_Click. Sends a http request to save the document on backend.
        ///</summary>
        private void SaveReport()
        {
            if(FilesModeItem.FilesMode == Modes.CloudFilesMode.Reports)
                FileManager.CreateFile(_directoryIdList[_directoryIdList.Count - 1], new ReportCreateVM()
                {
                    Name = txtbx_ReportName.Text,
                    Report = ReportToSave
                });
            else
            {
                // Only a template save keeps the created file for the caller. Both kinds are saved
                // into the current folder under the name typed in the box.
                CreatedFile = FileManager.CreateFile(_directoryIdList[_directoryIdList.Count - 1], new TemplateCreateVM()
                {
                    Name = txtbx_ReportName.Text,
                    Report = ReportToSave
                });
            }

            Close();
        }
        ///<summary>
        /// Sets the workspace and sets the subscription variable.
        ///</summary>
        private void cmbx_Workspace_Click(object sender, EventArgs e)
        {
            var cmbx = sender as ComboBox;
            foreach (var item in ProviderManager.Subscriptions)
            {
                // The workspace is matched by name, so the first subscription with that name wins.
                // Without a match the current subscription is kept.
                if (item.Name == cmbx.Text)
                {
                    ProviderManager.Subscription = item;
                    break;
                }
            }

            ParseWorkspace(ProviderManager.Subscription);
            BuildPathBar();
        }

        /// <summary>
        /// Clears the default "Search" text when the search box is clicked.
        /// </summary>
        private void textbox_Search_Click(object sender, EventArgs e)
        {
            var txtbox = sender as TextBox;
            if (txtbox.Text == localizator.Get("Search"))
            {
                // This marks the next TextChanged as caused by clearing the placeholder, not by
                // typing.
                _previousSearch = txtbox.Text;
                txtbox.Text = ""; // A free way to show general 'Search' text when not searching/looking for anything...
                _searchPattern = txtbox.Text;
            }
        }

        /// <summary>
        /// "Search" is displayed as default when there are no search patterns. When the mouse leaves the textbox, 
        /// "Search" must be brought back
        /// </summary>
        private void textbox_Search_Leave(object sender, EventArgs e)
        {
            var txtbox = sender as TextBox;
            if (txtbox.Text == "")
            {
                txtbox.Text = localizator.Get("Search");
                _searchPattern = "";
            }
        }

        ///<summary>
        ///Filters files by search pattern
        ///</summary>
        private void textbox_Search_TextChanged(object sender, EventArgs e)
        {
            var txtbox = sender as TextBox;

            // The localized "Search" text is a placeholder and means no filter. Putting it back in
            // Leave resets the pattern without reloading the list.
            if (txtbox.Text == localizator.Get("Search"))
            {
                // User has left the search box empty. There was no search pattern
                _previousSearch = _searchPattern;
                _searchPattern = "";
                return;
            }

            // It goes here every time a special character is pressed when "Search" is not in the Txtbox
            if (_previousSearch != localizator.Get("Search"))
            {
                // The pattern is applied by the server through SearchOptions, and the list is
                // refetched rather than filtered locally.
                _searchPattern = txtbox.Text; // Updating search pattern
                listView1.Items.Clear(); // Updating the listView browser
                FillListView(_directoryIdList[_directoryIdList.Count - 1]);
            }

            _previousSearch = _searchPattern;
        }

        /// <summary>
        /// Enter rebuilds the path from the typed address. Both '/' and '\' become the platform
        /// separator before splitting, so "Reports/A\B" gives the segments ["Reports", "A", "B"].
        /// Each segment must name a folder; on any failure the current path is kept and a message
        /// is shown.
        /// </summary>
        private void textbox_AddresBar_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                bool insertionAllowed = true;

                List<string> directoryPath = (sender as TextBox).Text.Replace('/', Path.DirectorySeparatorChar)
                    .Replace('\\', Path.DirectorySeparatorChar)
                    .Split(Path.DirectorySeparatorChar).ToList();

                int pathNumber = 0;

                // This counts the leading run of positions where the typed segment equals the
                // current segment. The first pathNumber known ids are then reused without a
                // request. For example, current path "Reports\A" and typed "Reports\A\B" give
                // pathNumber 2, so only B is looked up.
                for (int i = 0; i < _directoryFileNameList.Count && i < directoryPath.Count; i++)
                {
                    if (_directoryFileNameList[i] == directoryPath[i])
                    {
                        pathNumber++;
                    }
                    else break;
                }

                List<string> directoryIdList = new();
                if (pathNumber > 0)
                {
                    for (int i = 0; i < pathNumber; i++)
                    {
                        directoryIdList.Add(_directoryIdList[i]);
                    }
                }
                else
                {
                    // The root segment has to match, since there is no id to start resolving from.
                    insertionAllowed = false;
                }

                // Each remaining segment costs one request listing the children of the last
                // resolved folder. No SearchOptions are passed, so no search pattern or sorting
                // applies. A segment resolves only to a child of type Folder with exactly the same
                // name.
                for (int i = pathNumber; i < directoryPath.Count & insertionAllowed; i++)
                {
                    FilesVM response = FileManager.GetFolderAndFiles(directoryIdList[directoryIdList.Count - 1]);
                    // A folder with no children cannot contain the next segment, so the typed path
                    // is rejected.
                    if (response.Count == 0)
                    {
                        insertionAllowed = false;
                        break;
                    }

                    foreach (FileVM folder in response.Files)
                    {
                        if (folder.Name == directoryPath[i] && folder.Type == FileType.Folder)
                        {
                            directoryIdList.Add(folder.Id);
                            insertionAllowed = true;
                            break;
                        }

                        // This is reset after every non-matching child and set back to true on a
                        // match. After the loop it is true only when the segment was found, and
                        // the outer loop stops on false.
                        insertionAllowed = false;
                    }
                }

                if (insertionAllowed)
                {
                    // Both lists are replaced in full, the ids with the resolved ones and the
                    // names with the typed segments, so they stay the same length.
                    _directoryIdList.Clear();
                    _directoryFileNameList.Clear();
                    for (int i = 0; i < directoryIdList.Count; i++)
                    {
                        _directoryIdList.Add(directoryIdList[i]);
                    }

                    for (int i = 0; i < directoryPath.Count; i++)
                    {
                        _directoryFileNameList.Add(directoryPath[i]);
                    }

                    BuildPathBar();
                    FillListView(directoryIdList[directoryIdList.Count - 1]);
                }
                else
                {
                    MessageBox.Show(
                        string.Format(localizator.Get("ErrorMessageBox,InvalidPath"),
                            string.Join(Path.DirectorySeparatorChar.ToString(), directoryPath)),
                        localizator.Get("ErrorMessageBox,CaptionNoPath"), MessageBoxButtons.OK,
                        MessageBoxIcon.Question);
                }
            }
        }

        private void cmbx_OtheDirs_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw.
            if (e.Index != -1)
            {
                e.DrawBackground();
                Brush brush = Brushes.Black;
                Font font = cmbx_OtheDirs.Font;
                e.Graphics.DrawString(cmbx_OtheDirs.Items[e.Index].ToString(), font, brush, e.Bounds,
                    StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }
        
        private void cmbx_Workspace_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            e.DrawBackground();
            Brush brush = Brushes.Black;
            Font font = cmbx_Workspace.Font;
            e.Graphics.DrawString(cmbx_Workspace.Items[e.Index].ToString(), font, brush, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

        private void cmbx_FileTypeDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Brush brush = Brushes.Black;
            Font font = cmbx_Workspace.Font;
            e.Graphics.DrawString(cmbx_filetype.Items[e.Index].ToString(), font, brush, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

        ///<summary>
        /// If the name matches a report, DownLoadReport is called; if not, DownloadReport shows a MessageBox.
        /// IN Saving mode, the report is saved directly.
        ///</summary>
        private void txtbx_ReportName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == (char)13)
            {
                if (Mode == Modes.FormOpenMode.OpenMode)
                {
                    // A typed name is found only among the items currently listed in this folder.
                    // With no match selectedReport stays null, and DownloadReport shows a message
                    // instead of closing.
                    GetReportFromSearchAddress();
                    DownloadReport(selectedReport);
                }
                else SaveReport();
            }
            else
            {
                // Any key other than Enter drops the clicked selection, so the typed name is
                // matched again on Enter.
                selectedReport = null;
                if (Mode == Modes.FormOpenMode.OpenMode)
                {
                    btn_Select.Enabled = false;
                }
            }
        }
    }
}

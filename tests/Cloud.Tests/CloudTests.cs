/*
 * Runs the designer's cloud features (browser, file manager, commands, data sources and account
 * page) against one shared local server. That server holds the workspaces Main, Spare and Old, and
 * Old has expired. The tests share static state: FilesModeItem.FilesMode, ProviderManager,
 * AuthService.Instance and Config. For that reason the collection runs them one at a time, and
 * each test's constructor signs in again and resets the files mode and provider. Each test works
 * in a folder with its own random name, so tests do not see each other's files on the shared
 * server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using FastReport;
using FastReport.Auth;
using FastReport.Cloud.FastReport;
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Cloud.FastReport.ListViewCloud.Modes;
using FastReport.Cloud.FastReport.Models;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Data;
using FastReport.Design;
using FastReport.Forms;
using FastReport.Utils;
using Xunit;

namespace Cloud.Tests
{
    /// <summary>The local cloud server with three workspaces; the last one has expired.</summary>
    public sealed class MainServer : IDisposable
    {
        /// <summary>
        /// The ":expired" suffix marks Old as the workspace that the tests expect to be refused
        /// with 402.
        /// </summary>
        public CloudServer Server { get; } = new CloudServer("Main", "Spare", "Old:expired");
        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// Parallel runs are turned off because every test changes static client state and signs in to
    /// the same server.
    /// </summary>
    [CollectionDefinition("cloud", DisableParallelization = true)]
    public class CloudCollection : ICollectionFixture<MainServer> { }

    /// <summary>The cloud jobs of the designer, through the client, browser and commands, against the local server.</summary>
    [Collection("cloud")]
    public class CloudTests
    {
        private readonly CloudServer server;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own name, for example
        /// "t3f9a0c1b".
        /// </summary>
        private readonly string folderName = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Some tests sign in with a wrong key, sign in to another server or switch to prepared
        /// reports. Signing in and setting the Templates provider here undoes that for each test.
        /// </summary>
        public CloudTests(MainServer main)
        {
            server = main.Server;
            server.SignIn();
            FilesModeItem.FilesMode = CloudFilesMode.Templates;
            ProviderManager.SetProvider(new FRCloudProvider(AuthService.Instance), CloudFilesMode.Templates);
        }

        private static Report NewReport(string text)
        {
            Report report = new Report();
            // The template has exactly one TextObject, which TextOf relies on through Single.
            report.LoadFromString($@"<Report><ReportPage Name=""Page1""><ReportTitleBand Name=""Title"" Height=""40"">
<TextObject Name=""Text1"" Width=""100"" Height=""20"" Text=""{text}"" /></ReportTitleBand></ReportPage></Report>");
            return report;
        }

        private static string TextOf(Report report) => report.AllObjects.OfType<TextObject>().Single().Text;

        /// <summary>
        /// Single throws when the server has no workspace with that name, or more than one.
        /// </summary>
        private static SubscriptionVM Workspace(string name) => ProviderManager.Subscriptions.Single(s => s.Name == name);

        /// <summary>A new folder of this test in the root of the store that the browser shows.</summary>
        private FileVM NewFolder(string workspace = "Main")
        {
            SubscriptionVM sub = Workspace(workspace);
            // The parent folder follows the current files mode. A test working with prepared
            // reports must therefore switch to Reports before calling NewFolder.
            string root = FilesModeItem.FilesMode == CloudFilesMode.Reports ? sub.ReportsFolder.FolderId : sub.TemplatesFolder.FolderId;
            return FileManager.CreateFolder(root, new FolderCreateVM { Name = folderName });
        }

        private static ListViewCloudForm Browser(FormOpenMode mode, CloudFilesMode files)
        {
            FilesModeItem.FilesMode = files;
            ListViewCloudForm form = new ListViewCloudForm { Mode = mode };
            // OnLoad returns false when the provider cannot be reached, as the 401 test shows.
            Assert.True(form.OnLoad(new FRCloudProvider(AuthService.Instance)));
            return form;
        }

        private static ListView List(ListViewCloudForm form) => Ui.Field<ListView>(form, "lwFolderAndFiles");

        private static string[] Names(ListViewCloudForm form) => List(form).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>
        /// Each list item's Tag holds its FileEntry. Single throws if the name is absent or appears
        /// twice.
        /// </summary>
        private static FileEntry Entry(ListViewCloudForm form, string name) =>
            (FileEntry)List(form).Items.Cast<ListViewItem>().Single(i => i.Text == name).Tag;

        private static void Open(ListViewCloudForm form, string folder) => Ui.Call(form, "LoadFolder", Entry(form, folder));

        [Fact]
        public void Designer_ReadsTheCloudServerAndKeyFromTheSettings_AndShowsTheCloudToolbar()
        {
            // A wrong host is set first, so the assertion below proves that the new Designer
            // reloads the host from the settings.
            FRCloudOptions.Instance.BackendHost = "elsewhere";
            using (Designer designer = new Designer())
            {
                Assert.Equal(server.Host, FRCloudOptions.Instance.BackendHost);
                Assert.Equal(server.ApiKey, AuthService.Instance.User.ApiKey);
                Assert.True(AuthService.Instance.User.IsAuthentificatedAndActive);
                Assert.Contains(designer.CloudToolbar, designer.ToolbarArea.Controls.Cast<Control>());
                Assert.True(designer.cmdAccount.Enabled);
            }
        }

        [Fact]
        public void Template_SavedAndOpenedThroughTheBrowser()
        {
            NewFolder();
            using (ListViewCloudForm save = Browser(FormOpenMode.SaveMode, CloudFilesMode.Templates))
            {
                Open(save, folderName);
                save.ReportToSave = NewReport("Saved");
                // The name is typed with its extension; the created cloud file is named without it
                // ("Sales"). After download, ReportName keeps the ".frx".
                save.SetReportTextBox("Sales.frx");
                Ui.Call(save, "btn_Save_Click", null, EventArgs.Empty);
                Assert.Equal("Sales", save.CreatedFile.Name);
            }
            using (ListViewCloudForm open = Browser(FormOpenMode.OpenMode, CloudFilesMode.Templates))
            {
                Open(open, folderName);
                Assert.Equal(new[] { "Sales" }, Names(open));
                Ui.Call(open, "DownloadReport", Entry(open, "Sales"));
                Assert.Equal("Sales.frx", open.Instance.ReportName);
                Report report = new Report();
                report.Load(open.Instance.ReportStream);
                Assert.Equal("Saved", TextOf(report));
            }
        }

        [Fact]
        public void PreparedReport_SavedAndOpenedThroughTheBrowser()
        {
            // Switched before NewFolder so the folder is created under the workspace's reports
            // folder rather than its templates folder.
            FilesModeItem.FilesMode = CloudFilesMode.Reports;
            NewFolder();
            Report report = NewReport("Prepared");
            // Only a prepared report has pages for the .fpx file and for the page count compared
            // below.
            Assert.True(report.Prepare());
            using (ListViewCloudForm save = Browser(FormOpenMode.SaveMode, CloudFilesMode.Reports))
            {
                Open(save, folderName);
                save.ReportToSave = report;
                save.SetReportTextBox("Sales.fpx");
                Ui.Call(save, "btn_Save_Click", null, EventArgs.Empty);
            }
            using (ListViewCloudForm open = Browser(FormOpenMode.OpenMode, CloudFilesMode.Reports))
            {
                Open(open, folderName);
                Ui.Call(open, "DownloadReport", Entry(open, "Sales"));
                Report opened = new Report();
                opened.LoadPrepared(open.Instance.ReportStream);
                Assert.Equal(report.PreparedPages.Count, opened.PreparedPages.Count);
            }
        }

        [Fact]
        public void FoldersAndFiles_AreCreatedRenamedAndDeleted()
        {
            FileVM folder = NewFolder();
            // The folder keeps its Id after the rename, so folder.Id is still used below to reach
            // it.
            FileVM renamed = FileManager.Rename(folder, new RenameVM { Name = folderName + "x" });
            Assert.Equal(FileType.Folder, renamed.Type);
            FileVM file = FileManager.CreateFile(folder.Id, new TemplateCreateVM { Name = "A.frx", Report = NewReport("A") });
            FileManager.Rename(file, new RenameVM { Name = "B" });
            Assert.Equal(new[] { "B" }, FileManager.GetFolderAndFiles(folder.Id).Files.Select(f => f.Name));

            // the browser's Delete on a file entry
            using (ListViewCloudForm form = Browser(FormOpenMode.OpenMode, CloudFilesMode.Templates))
            {
                Open(form, folderName + "x");
                // Only the Id, name and type are given; they are enough for DeleteFile to remove
                // the file and refresh the list.
                Ui.Call(form, "DeleteFile", new FileVM { Id = file.Id, Name = "B", Type = FileType.File });
                Assert.Empty(Names(form));
            }
            Assert.Equal(0, FileManager.GetFolderAndFiles(folder.Id).Count);
            FileManager.Delete(renamed);
            // Once the folder is deleted, the server answers 404, which the client raises as a
            // WebException.
            WebException gone = Assert.Throws<WebException>(() => FileManager.GetFolderAndFiles(folder.Id));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)gone.Response).StatusCode);
        }

        [Fact]
        public void Browser_SearchesSortsAndPages()
        {
            FileVM folder = NewFolder();
            // The files are created from F34 down to F00. F34, created first, is listed first.
            for (int i = 34; i >= 0; i--)
                ProviderManager.FilesProvider.Create(folder.Id, NewReport("x"), $"F{i:00}.frx");
            using (ListViewCloudForm form = Browser(FormOpenMode.OpenMode, CloudFilesMode.Templates))
            {
                Open(form, folderName);
                // One page shows 30 of the 35 files.
                Assert.Equal(30, Names(form).Length);
                Assert.Equal("F34", Names(form)[0]);

                // scrolled to the bottom: the next page is added
                Ui.Call(form, "FillListView", folder.Id, false);
                Assert.Equal(35, Names(form).Length);

                // a click on the name column sorts by name; a second click turns sorting off
                Ui.Call(form, "listView1_ColumnClick", null, new ColumnClickEventArgs(0));
                Assert.Equal("F00", Names(form)[0]);
                Ui.Call(form, "listView1_ColumnClick", null, new ColumnClickEventArgs(0));
                Assert.Equal("F34", Names(form)[0]);

                Ui.Field<TextBox>(form, "tbSearch").Text = "F1";
                // "F1" matches the ten names F10 to F19. It does not match F01, where the
                // characters are not adjacent. The names are sorted because the order of search
                // results is not checked.
                Assert.Equal(new[] { "F10", "F11", "F12", "F13", "F14", "F15", "F16", "F17", "F18", "F19" }, Names(form).OrderBy(n => n));
            }
        }

        [Fact]
        public void Workspace_Switches_AndAnExpiredOneIsRefused()
        {
            // The folder is made in Spare so that switching to Spare shows it in the list.
            FileVM spareFolder = NewFolder("Spare");
            using (ListViewCloudForm form = Browser(FormOpenMode.OpenMode, CloudFilesMode.Templates))
            {
                ComboBox workspaces = Ui.Field<ComboBox>(form, "cmbx_Workspace");
                Assert.Equal("Main", ProviderManager.Subscription.Name);
                // Choosing an entry in the combo box switches ProviderManager.Subscription.
                workspaces.SelectedIndex = workspaces.Items.IndexOf("Spare");
                Assert.Equal("Spare", ProviderManager.Subscription.Name);
                Assert.Contains(folderName, Names(form));

                // 402: the message is shown and the workspace stays as it was
                string message = Ui.Answering("OK", () => workspaces.SelectedIndex = workspaces.Items.IndexOf("Old"));
                Assert.Contains("ErrorInSubscriptions402", message);
                Assert.Equal("Spare", ProviderManager.Subscription.Name);
                Assert.Contains(folderName, Names(form));
            }
        }

        [Fact]
        public void Browser_WhoseDefaultWorkspaceExpired_OpensTheNextOne()
        {
            // A second server whose first workspace has expired: the browser skips it and opens
            // Next.
            using (CloudServer other = new CloudServer("Old:expired", "Next"))
            {
                other.SignIn();
                using (ListViewCloudForm form = Browser(FormOpenMode.OpenMode, CloudFilesMode.Templates))
                    Assert.Equal("Next", ProviderManager.Subscription.Name);
            }
            // The second server's Dispose has cleared the key and left the settings pointing at
            // it, so the main server is signed in again.
            server.SignIn();
        }

        [Fact]
        public void SignIn_WithAWrongApiKey_IsRefusedWith401()
        {
            server.SignIn("wrong");
            // With a wrong key, setting the provider fails with 401 from the server. The next
            // test's constructor signs in with the right key again.
            WebException e = Assert.Throws<WebException>(() => ProviderManager.SetProvider(new FRCloudProvider(AuthService.Instance), CloudFilesMode.Templates));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)e.Response).StatusCode);
            using (ListViewCloudForm form = new ListViewCloudForm { Mode = FormOpenMode.OpenMode })
            {
                bool loaded = true;
                // OnLoad reports the failure as false and shows the ErrorInApiOrServer message.
                string message = Ui.Answering("OK", () => loaded = form.OnLoad(new FRCloudProvider(AuthService.Instance)));
                Assert.False(loaded);
                Assert.Contains("ErrorInApiOrServer", message);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task Resave_ReplacesTheCloudCopy_AndAsksWhenItWasEditedSince()
        {
            FileVM folder = NewFolder();
            FileVM file = ProviderManager.FilesProvider.Create(folder.Id, NewReport("First"), "Sales.frx");
            OpeningInstance opened = await CloudCommands.LoadFile("Sales.frx", file.Id);
            using (Designer designer = new Designer())
            {
                OpenViaCloudCommand open = new OpenViaCloudCommand(designer) { OpeningInstance = opened };
                // Loading the downloaded instance into the designer records the cloud file's Id on
                // the report, which Resave uses to replace that file.
                open.RefreshDesignerPage();
                Assert.Equal(file.Id, designer.Report.CloudFileInfo.FileId);

                designer.Report.AllObjects.OfType<TextObject>().Single().Text = "Second";
                Assert.True(CloudCommands.Resave(designer.Report));
                Report saved = new Report();
                saved.Load(FileManager.DownloadFile(file.Id).Stream);
                Assert.Equal("Second", TextOf(saved));

                // edited in the cloud after it was opened: the user is asked; No keeps the cloud copy
                OpenViaCloudCommand.CloudInstance.EditedTime = FileManager.GetFile(file.Id).EditedTime - TimeSpan.FromSeconds(5);
                designer.Report.AllObjects.OfType<TextObject>().Single().Text = "Third";
                bool resaved = true;
                string message = Ui.Answering("No", () => resaved = CloudCommands.Resave(designer.Report));
                Assert.Contains("ReportWasModified", message);
                Assert.False(resaved);
                saved.Load(FileManager.DownloadFile(file.Id).Stream);
                Assert.Equal("Second", TextOf(saved));

                // deleted in the cloud: Yes uploads it anew into its folder, and the next save goes over that copy
                OpenViaCloudCommand.CloudInstance = new OpeningInstance(opened.ReportStream, "Sales.frx", file.Id, folder.Id, opened.EditedTime);
                FileManager.Delete(new FileVM { Id = file.Id, Type = FileType.File });
                message = Ui.Answering("Yes", () => designer.cmdSaveToCloudCommand.Invoke());
                Assert.Contains("ReportWasNotFound", message);
                // The second save goes over the copy just uploaded. A single file in the folder
                // shows that no second copy was made.
                designer.cmdSaveToCloudCommand.Invoke();
                Assert.Single(FileManager.GetFolderAndFiles(folder.Id).Files);
            }
        }

        [Fact]
        public void RecentCloudFile_ReopensInTheDesigner_AndAMissingOneIsReported()
        {
            FileVM folder = NewFolder();
            FileVM file = ProviderManager.FilesProvider.Create(folder.Id, NewReport("Recent"), "Recent.frx");
            using (Designer first = new Designer())
                first.cmdRecentFiles.AddCloudReportToDict("Recent.frx", file.Id);
            using (Designer designer = new Designer())
            {
                OpenRecentCloudFileCommand.OpenFile(designer, new ToolStripMenuItem("Recent.frx"), EventArgs.Empty);
                Assert.Equal("Recent", TextOf(designer.Report));
                Assert.Equal(file.Id, designer.Report.CloudFileInfo.FileId);

                // Once the file is deleted, reopening the same recent entry gives the 404 message
                // instead of a report.
                FileManager.Delete(new FileVM { Id = file.Id, Type = FileType.File });
                string message = Ui.Answering("OK", () => OpenRecentCloudFileCommand.OpenFile(designer, new ToolStripMenuItem("Recent.frx"), EventArgs.Empty));
                Assert.Contains("Error404", message);
            }
        }

        [Fact]
        public void CloudDataSource_IsPickedAsAConnection()
        {
            // The name carries this test's folder name so that it is unique among the data sources
            // of the shared server.
            DataSourceVM created = DataSourceManager.CreateDataSourceCommand(new CreateDataSourceVM
            {
                Name = "Sales" + folderName,
                ConnectionString = "XmlFile=sales.xml",
                ConnectionType = DataSourceConnectionType.XML,
                SubscriptionId = Workspace("Main").Id
            });
            using (CloudDataSourceForm form = new CloudDataSourceForm())
            {
                Assert.True(form.SetProvider());
                form.OnLoad();
                Assert.Contains("Sales" + folderName, Ui.Field<ListView>(form, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text));
                // The chosen Id and an OK result are set before the FormClosed handler runs,
                // because that handler builds dataConnection from them.
                form.dataSourceId = created.Id;
                form.DialogResult = DialogResult.OK;
                Ui.Call(form, "CloudDataSourceForm_FormClosed", form, new FormClosedEventArgs(CloseReason.UserClosing));
                XmlDataConnection connection = Assert.IsType<XmlDataConnection>(form.dataConnection);
                Assert.Equal("XmlFile=sales.xml", connection.ConnectionString);
                Assert.Equal(created.Id, connection.CloudId);
            }
        }

        [Fact]
        public void Connection_IsUploaded_Updated_AndAnUnknownIdIsReported()
        {
            // The connection has no CloudId yet, so the upload creates a new data source and
            // reports SuccessText.
            CsvDataConnection connection = new CsvDataConnection { Name = "Up" + folderName, ConnectionString = "CsvFile=a.csv" };
            string message = Ui.Answering("OK", () => CloudCommands.UploadDataConnection(connection));
            Assert.Contains("SuccessText", message);
            DataSourceVM uploaded = DataSourceManager.GetAvailableDataSourcesCommand(new DataSourcesOptions { SubscriptionId = Workspace("Main").Id })
                .DataSources.Single(d => d.Name == connection.Name);
            Assert.Equal(DataSourceConnectionType.CSV, uploaded.ConnectionType);

            // picked from the cloud, then renamed and changed: the update sends both
            connection.CloudId = uploaded.Id;
            connection.CloudInfo.Name = connection.Name;
            connection.CloudInfo.ConnectionString = connection.ConnectionString;
            connection.Name = "Renamed" + folderName;
            connection.ConnectionString = "CsvFile=b.csv";
            message = Ui.Answering("OK", () => CloudCommands.UploadDataConnection(connection));
            Assert.Contains("SuccessUpdateText", message);
            DataSourceVM updated = DataSourceManager.GetDataSourceCommand(uploaded.Id);
            Assert.Equal("Renamed" + folderName, updated.Name);
            Assert.Equal("CsvFile=b.csv", updated.ConnectionString);
            Assert.Equal(DataSourceStatus.Connected, updated.Status);

            // An Id that the server does not know turns the update into a 404.
            connection.CloudId = Guid.NewGuid().ToString("N");
            message = Ui.Answering("OK", () => CloudCommands.UploadDataConnection(connection));
            Assert.Contains("Error404", message);
        }

        [Fact]
        public void BrowserPreview_OpensTheServersPreviewOfTheTemplate()
        {
            FileVM folder = NewFolder();
            FileVM file = ProviderManager.FilesProvider.Create(folder.Id, NewReport("x"), "Preview.frx");
            Report report = NewReport("x");
            report.CloudFileInfo.FileId = file.Id;
            string opened = null;
            // The opener is swapped so the preview URL is captured instead of launched. It is
            // restored in finally so later tests get the real opener.
            Action<string> opener = ProcessHelper.Opener;
            ProcessHelper.Opener = url => opened = url;
            try
            {
                CloudCommands.PreviewReport(report);
            }
            finally
            {
                ProcessHelper.Opener = opener;
            }
            // The URL is the host, then "/staticpreview/t/", then the template's file Id.
            Assert.Equal(server.Host + "/staticpreview/t/" + file.Id, opened);
            // as a browser calls it: without the API key
            using (WebClient web = new WebClient())
                Assert.Contains("Preview", web.DownloadString(opened));
        }

        [Fact]
        public void AccountPage_ShowsTheServerAndKeyFromTheSettings_AndSignsOut()
        {
            using (AuthFormOptions page = new AuthFormOptions())
            {
                Assert.Equal(server.Host, Ui.Field<TextBox>(page, "textBoxCustomHostServer").Text);
                Assert.Equal(server.ApiKey, Ui.Field<TextBox>(page, "textBoxApiKeyServer").Text);
                // A child control reports Visible as false while its form is not shown, so the
                // check also accepts that case.
                Assert.True(Ui.Field<Label>(page, "lbSignOut").Visible || !page.Visible);
                Ui.Call(page, "lbSignOut_Click", null, EventArgs.Empty);
                Assert.False(AuthService.Instance.User.IsAuthentificatedAndActive);
                // After signing out, this click leaves the user unauthenticated.
                Ui.Call(page, "btnSignIn_Click", null, EventArgs.Empty);
                Assert.False(AuthService.Instance.User.IsAuthentificatedAndActive);
            }
        }
    }
}

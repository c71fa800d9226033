/*
 * Static helpers let the designer open, save, resave and preview reports in a cloud store, and
 * pick or upload cloud data connections. The dialog-based entry points and UploadDataConnection
 * first call CheckAuthentication, which reopens the login dialog until the user is authenticated
 * or cancels. The shared isAborted flag records a cancel and is reset at the start of every check.
 * After that, a token refresh is attempted when possible. CheckAndSetReportProvider puts a
 * templates provider on ProviderManager before calls that go through FileManager or
 * DataSourceManager. The file dialogs use ListViewCloudForm, with the static
 * FilesModeItem.FilesMode set first to choose templates or reports.
 */
using FastReport;
using FastReport.Cloud.FastReport;
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Cloud.FastReport.ListViewCloud.Modes;
using FastReport.Cloud.FastReport.Models;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Data;
using FastReport.Forms;
using FastReport.Utils;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FastReport.Design
{
    /// <summary>
    /// Contains methods for performing various operations with cloud templates and preview.
    /// </summary>
    /// <remarks>
    /// This class is for internal use only. Do not use it in your reports.
    /// </remarks>
    static class CloudCommands
    {
        /// <summary>
        /// Set when the user cancels the login dialog; read by the login loop and by
        /// LoadFileDialog's retry loop, and cleared only by CheckAuthentication.
        /// </summary>
        private static bool isAborted = false;

        private static Auth.AuthService.AppUser User
        {
            get { return Auth.AuthService.Instance.User; }
        }

        /// <summary>
        /// Loops because a dialog that returns OK can still leave no active user; only a cancel,
        /// which sets isAborted, ends the loop without a login.
        /// </summary>
        private static void ShowWindowUntilAuthentificatedOrAborted()
        {
            while (!User.IsAuthentificatedAndActive && !isAborted)
            {
                ShowAuthWindow();
            }
        }

        private static void ShowAuthWindow()
        {
            using (var form = new Auth.AuthForm())
            {
                // OK without an active user means the login failed, so an error is shown and the
                // caller's loop asks again; any other dialog result counts as an abort.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (!User.IsAuthentificatedAndActive)
                    {
                        MyRes res = new MyRes("Forms,ListViewForm");
                        System.Windows.Forms.MessageBox.Show(res.Get("AuthError"), res.Get("AuthErrorCaption"), MessageBoxButtons.OK);
                    }
                }
                else
                {
                    isAborted = true;
                }
            }
        }

        private static void CheckAndSetReportProvider()
        {
            // The provider is replaced when none is set, when subscriptions or the current
            // subscription are unknown, or when Provider differs from its own Templates member.
            if (ProviderManager.Provider == null ||
                ProviderManager.Subscriptions == null ||
                ProviderManager.Subscription == null ||
                ProviderManager.Provider != ProviderManager.Provider.Templates)
            {
                ProviderManager.SetProvider(new FRCloudProvider(Auth.AuthService.Instance), CloudFilesMode.Templates);
            }
        }

        private static CreateDataSourceVM CreateCloudConnection(DataConnectionBase data)
        {
            var createSourceObj = new CreateDataSourceVM();

            // Maps the connection class name prefix to a cloud connection type. The tests are
            // case-sensitive except for CSV, which lowercases first, so "CsvDataConnection" maps
            // to CSV. Any other prefix throws to the caller.
            if (data.ClassName.StartsWith("MsSql"))
                createSourceObj.ConnectionType = DataSourceConnectionType.MSSQL;
            else if (data.ClassName.StartsWith("Firebird"))
                createSourceObj.ConnectionType = DataSourceConnectionType.FirebirdDB;
            else if (data.ClassName.StartsWith("Mongo"))
                createSourceObj.ConnectionType = DataSourceConnectionType.MongoDB;
            else if (data.ClassName.StartsWith("Postgres"))
                createSourceObj.ConnectionType = DataSourceConnectionType.Postgres;
            else if (data.ClassName.StartsWith("Oracle"))
                createSourceObj.ConnectionType = DataSourceConnectionType.OracleDB;
            else if (data.ClassName.StartsWith("MySql"))
                createSourceObj.ConnectionType = DataSourceConnectionType.MySQL;
            else if (data.ClassName.StartsWith("Json"))
                createSourceObj.ConnectionType = DataSourceConnectionType.JSON;
            else if (data.ClassName.StartsWith("Xml"))
                createSourceObj.ConnectionType = DataSourceConnectionType.XML;
            else if (data.ClassName.ToLower().StartsWith("csv"))
                createSourceObj.ConnectionType = DataSourceConnectionType.CSV;
            else
                throw new Exception("Error in creating connection");

            createSourceObj.ConnectionString = data.ConnectionString;
            createSourceObj.Name = data.Name;
            // Reads ProviderManager.Subscription, which UploadDataConnection sets up by calling
            // CheckAndSetReportProvider before this method.
            createSourceObj.SubscriptionId = ProviderManager.Subscription.Id;

            return createSourceObj;
        }

        private static FileVM SaveFile(Report report, CloudFilesMode cloudFilesMode)
        {
            if (!CheckAuthentication())
                return null;
            // The session is refreshed only when the auth service reports it can be, before any
            // cloud request is made.
            if (Auth.AuthService.Instance.CanRefresh) Auth.AuthService.Instance.Refresh();
            using (ListViewCloudForm form = new ListViewCloudForm())
            {
                form.Mode = FormOpenMode.SaveMode;
                FilesModeItem.FilesMode = cloudFilesMode;
                // Without a file name, the default is the report name followed by the text of
                // FilesModeItem, which depends on the mode set on the previous line, so this order
                // matters.
                var fileName = string.IsNullOrEmpty(report.FileName) ? $"{report.GetReportName}{FilesModeItem.ToString()}" : report.FileName;
                form.SetReportTextBox(fileName);
                form.ReportToSave = report;
                // The loop body returns at once, so this acts as an if: when the form cannot load
                // from the provider, nothing is saved and null is returned.
                while (!form.OnLoad(new FRCloudProvider(Auth.AuthService.Instance)))
                {
                    return null;
                }
                form.ShowDialog();
                // The dialog result is not checked; the caller gets whatever CreatedFile holds
                // after the form closes.
                return form.CreatedFile;
            }
        }

        private static OpeningInstance LoadFileDialog(CloudFilesMode cloudFilesMode)
        {
            if (!CheckAuthentication())
                return null;
            if (Auth.AuthService.Instance.CanRefresh) Auth.AuthService.Instance.Refresh();
            using (ListViewCloudForm form = new ListViewCloudForm())
            {
                form.Mode = FormOpenMode.OpenMode;
                FilesModeItem.FilesMode = cloudFilesMode;

                // Unlike SaveFile, a failed load here reopens the login dialog and retries until
                // the load succeeds or the user cancels.
                while (!form.OnLoad(new FRCloudProvider(Auth.AuthService.Instance)))
                {
                    ShowAuthWindow();
                    if (isAborted)
                        return null;
                }
                form.ShowDialog();
                return form.Instance;
            }
        }

        public static bool CheckAuthentication()
        {
            // Cleared first so that a cancel from an earlier call does not end this check
            // immediately.
            isAborted = false;
            ShowWindowUntilAuthentificatedOrAborted();
            // Both conditions are tested because the login loop can also exit by abort.
            return User.IsAuthentificatedAndActive && !isAborted;
        }

        public static FileVM SaveReportFile(Report report)
        {
            return SaveFile(report, CloudFilesMode.Templates);
        }

        public static FileVM SavePreviewFile(Report report)
        {
            return SaveFile(report, CloudFilesMode.Reports);
        }

        public static bool Resave(Report report)
        {
            // Shows no login dialog; it relies on the current session and on the file id already
            // stored in report.CloudFileInfo.
            CheckAndSetReportProvider();

            return FileManager.Resave(report.CloudFileInfo.FileId, report);
        }

        public static Stream LoadPreviewFile()
        {
            var instance = LoadFileDialog(CloudFilesMode.Reports);
            // Null when login is cancelled or no instance is returned; otherwise the chosen
            // report's stream.
            return instance?.ReportStream;
        }

        public static OpeningInstance LoadFile()
        {
            return LoadFileDialog(CloudFilesMode.Templates);
        }

        public static async Task<OpeningInstance> LoadFile(string key, string id)
        {
            // The refresh runs on a thread-pool task and the download in its continuation, so the
            // caller's thread is not blocked; with no continuation options, the download also runs
            // when the refresh throws.
            return await Task.Run(() =>
            {
                if (Auth.AuthService.Instance.CanRefresh) Auth.AuthService.Instance.Refresh();
            }).ContinueWith(_ =>
            {
                CheckAndSetReportProvider();

                var report = FileManager.DownloadFile(id);
                var fileInfo = FileManager.GetFile(id);
                // The stream comes from the download, and the edited time from a separate metadata
                // request for the same id.
                return new OpeningInstance(report.Stream, key, id, null, fileInfo.EditedTime);
            });
        }

        public static void PreviewReport(Report report)
        {
            var host = Config.Root.FindItem("Auth").FindItem("ConnectionInfo").GetProp("Server");
            // The URL is the configured server, or the default host from resources when none is
            // set, plus "/staticpreview/t/" and the file id. For example, host "srv" and id "42"
            // give "srv/staticpreview/t/42".
            ProcessHelper.StartProcess((string.IsNullOrEmpty(host) ? Res.Get("Forms,ServerWindow,DefaultServerHost") : host) + "/staticpreview/t/" + report.CloudFileInfo.FileId);
        }

        public static DataConnectionBase GetDataConnection()
        {
            if (!CheckAuthentication())
                return null;
            if (Auth.AuthService.Instance.CanRefresh) Auth.AuthService.Instance.Refresh();
            using (var form = new CloudDataSourceForm())
            {
                // When the form cannot set its provider, no dialog is shown and null is returned.
                if (!form.SetProvider()) return null;
                form.OnLoad();
                form.ShowDialog();

                if (form.dataConnection != null)
                {
                    DataConnectionBase data = form.dataConnection;
                    // The table structure and cloud id are copied onto the connection. CloudInfo
                    // records the name and connection string as they were picked, so
                    // UploadDataConnection can later send only the fields that changed.
                    data.TablesStructure = form.tableStructure;
                    data.CloudId = form.dataSourceId;
                    data.CloudInfo.Name = form.dataConnection.Name;
                    data.CloudInfo.ConnectionString = form.dataConnection.ConnectionString;
                    return data;
                }
            }
            return null;
        }

        public static void UploadDataConnection(DataConnectionBase data)
        {
            if (!CheckAuthentication())
                return;
            CheckAndSetReportProvider();
            if (Auth.AuthService.Instance.CanRefresh) Auth.AuthService.Instance.Refresh();

            var createSourceObj = CreateCloudConnection(data);
            if (ProviderManager.DataSourcesProvider == null)
            {
                ProviderManager.DataSourcesProvider = new FRCloudDataSourcesProvider(Auth.AuthService.Instance);
            }

            try
            {
                // An empty CloudId means the connection has no cloud counterpart yet, so a new
                // data source is created; otherwise the existing one is updated.
                if (string.IsNullOrEmpty(data.CloudId))
                    DataSourceManager.CreateDataSourceCommand(createSourceObj);
                else
                {
                    try
                    {
                        // The fetch runs first, so a bad or unknown id fails before any update.
                        // Then the subscription is set, and rename and connection-string updates
                        // are sent only when the values differ from CloudInfo.
                        DataSourceManager.FetchDataCommand(data.CloudId);

                        DataSourceManager.UpdateDataSourceSubscriptionCommand(data.CloudId, new UpdateDataSourceSubcriptionVM { SubscriptionId = ProviderManager.Subscription.Id });

                        if (data.CloudInfo.Name != data.Name)
                            DataSourceManager.RenameDataSourceCommand(data.CloudId, new RenameDataSourceVM { Name = data.Name });

                        if (data.CloudInfo.ConnectionString != data.ConnectionString)
                            DataSourceManager.UpdateConnectionStringCommand(data.CloudId, new UpdateDataSourceConnectionStringVM { ConnectionString = data.ConnectionString });
                    }
                    catch (WebException ex)
                    {
                        // A 400 or 404 from any call above gets its own message and ends the
                        // method. Other status codes are rethrown to the outer handler.
                        var webResponse = (HttpWebResponse)ex.Response;
                        if (webResponse.StatusCode == HttpStatusCode.BadRequest)
                        {
                            System.Windows.Forms.MessageBox.Show(Res.Get("Forms,DataWizard,MessageBox,ErrorInvalidID"), Res.Get("Forms,DataWizard,MessageBox,ErrorCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (webResponse.StatusCode == HttpStatusCode.NotFound)
                        {
                            System.Windows.Forms.MessageBox.Show(Res.Get("Forms,DataWizard,MessageBox,Error404"), Res.Get("Forms,DataWizard,MessageBox,ErrorCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                            throw;

                        return;
                    }
                }
                // The success message depends on whether CloudId was empty, that is, whether a
                // data source was created or updated.
                if (string.IsNullOrEmpty(data.CloudId))
                    System.Windows.Forms.MessageBox.Show(Res.Get("Forms,DataWizard,MessageBox,SuccessText"), Res.Get("Forms,DataWizard,MessageBox,SuccessCaption"), MessageBoxButtons.OK);
                else
                    System.Windows.Forms.MessageBox.Show(Res.Get("Forms,DataWizard,MessageBox,SuccessUpdateText"), Res.Get("Forms,DataWizard,MessageBox,SuccessUpdateCaption"), MessageBoxButtons.OK);
            }
            catch (Exception)
            {
                // Any other failure, including a rethrown web error, shows a generic error and is
                // not passed on to the caller.
                System.Windows.Forms.MessageBox.Show(Res.Get("Forms,DataWizard,MessageBox,ErrorText"), Res.Get("Forms,DataWizard,MessageBox,ErrorCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Reopens a recently used cloud report after a click on a button, toolbar item or menu item. The
 * sender's trimmed text is the report name, and it is the key into designer.CloudReportDictionary
 * that gives the file id. After the sign-in window, it continues only if the user is authenticated
 * and active. It then sets up templates-mode providers when none exist, refreshes the session when
 * possible, downloads the file and its edit time, and loads them into the designer. Finally it
 * records the report as recent again.
 */
using System;
using System.Net;
using System.Windows.Forms;
using FastReport.Auth;
using FastReport.Cloud.FastReport;
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Utils;
using CloudFilesMode = FastReport.Cloud.FastReport.ListViewCloud.Modes.CloudFilesMode;

namespace FastReport.Design
{
    internal abstract class OpenRecentCloudFileCommand
    {
        internal static void OpenFile(Designer designer, object sender, EventArgs e)
        {
            designer.UpdatePlugins(null);
            var reportName = "";
            if (sender is Button)
                reportName = (sender as Button).Text.Trim();
            else if (sender is DevComponents.DotNetBar.ButtonItem)
                reportName = (sender as DevComponents.DotNetBar.ButtonItem).Text.Trim();
            else if (sender is ToolStripMenuItem)
                reportName = (sender as ToolStripMenuItem).Text.Trim();

            var reportId = designer.CloudReportDictionary[reportName];
            var cloudCommand = new OpenViaCloudCommand(designer);
            cloudCommand.ShowWindowUntilAuthentificatedOrAborted(false);

            if (AuthService.Instance.User.IsAuthentificatedAndActive)
            {
                // Providers are only created when absent, so a mode chosen earlier stays in
                // effect.
                if (ProviderManager.Provider == null)
                    ProviderManager.SetProvider(new FRCloudProvider(AuthService.Instance), CloudFilesMode.Templates);

                if (AuthService.Instance.CanRefresh)
                    AuthService.Instance.Refresh();

                try
                {
                    // Download and GetFile are two separate requests; a WebException from either
                    // lands in the catch below.
                    var openingInstance = new OpeningInstance(
                        FileManager.DownloadFile(reportId).Stream,
                        reportName,
                        FileManager.GetFile(reportId).EditedTime.ToString(),
                        reportId,
                        null);
                    cloudCommand.OpeningInstance = openingInstance;
                    cloudCommand.RefreshDesignerPage();
                    designer.cmdRecentFiles.AddCloudReportToDict(reportName, reportId);
                }
                catch (WebException exc)
                {
                    var resources = new MyRes("Forms,ListViewForm,ErrorMessageBox");
                    var response = exc.Response as HttpWebResponse;
                    // Only a 404 response shows a message; any other WebException ends the command
                    // with no message and nothing loaded.
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                        MessageBox.Show(resources.Get("Error404"), resources.Get("Error404Caption"), MessageBoxButtons.OK);
                }
            }
        }
    }
}

/*
 * Opens a report from the recent cloud files list. The clicked button's or menu item's trimmed
 * text is used as the key into designer.CloudReportDictionary to find the file id. After an
 * authentication window, it sets a default templates provider if none exists and refreshes the
 * token when possible. It then downloads the file and loads it into the designer.
 */
using System;
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Cloud.FastReport;
using FastReport.Utils;
using System.Net;
using FastReport.Auth;

namespace FastReport.Design
{
	abstract class OpenRecentCloudFileCommand
	{

		#region Methods

		internal static void OpenFile(Designer designer, object sender, EventArgs e)
		{
			designer.UpdatePlugins(null);

			// The name stays empty if the sender is neither a Button nor a ToolStripMenuItem.
			string name = "";

			if (sender is System.Windows.Forms.Button)
			{
				name = (sender as System.Windows.Forms.Button).Text.Trim();
			}
			else if (sender is System.Windows.Forms.ToolStripMenuItem)
			{
				name = (sender as System.Windows.Forms.ToolStripMenuItem).Text.Trim();
			}

			string fileId = designer.CloudReportDictionary[name];
			OpenViaCloudCommand openViaCloudCommand = new OpenViaCloudCommand(designer);

			bool userCanceledAuthentification = false;
			openViaCloudCommand.ShowWindowUntilAuthentificatedOrAborted(false);

			if (AuthService.Instance.User.IsAuthentificatedAndActive && !userCanceledAuthentification)
			{
				// if provider is empty set the default one
				if (ProviderManager.Provider == null)
				{
					ProviderManager.SetProvider(new FRCloudProvider(FastReport.Auth.AuthService.Instance), Modes.CloudFilesMode.Templates);
				}

				if (FastReport.Auth.AuthService.Instance.CanRefresh)
				{
					FastReport.Auth.AuthService.Instance.Refresh();
				}

				// try to download report with specified fileId
				try
				{
					// Two requests are made: one downloads the content, and one reads the metadata
					// for the edited time stored with the opening instance.
					OpeningInstance inst = new OpeningInstance(FileManager.DownloadFile(fileId).Stream, name, FileManager.GetFile(fileId).EditedTime.ToString(), fileId, null);
					openViaCloudCommand.OpeningInstance = inst;
					openViaCloudCommand.RefreshDesignerPage();

					// The recent-files entry is recorded only after the report loaded without a
					// WebException.
					designer.cmdRecentFiles.AddCloudReportToDict(name, fileId);
				}
				catch (WebException ex)
				{
					MyRes res = new MyRes("Designer,ListViewForm,ErrorMessageBox");
					HttpWebResponse response = ex.Response as HttpWebResponse;
					// Only a 404 shows a message; other web errors end the method with no message.
					if (response != null && response.StatusCode == HttpStatusCode.NotFound)
					{
						System.Windows.Forms.MessageBox.Show(res.Get("Error404"), res.Get("Error404Caption"), System.Windows.Forms.MessageBoxButtons.OK);
					}
				}

			}

		}

		#endregion Methods

	}

}

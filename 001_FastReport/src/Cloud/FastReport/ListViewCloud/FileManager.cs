/*
 * Static front for cloud file and folder operations that forwards to
 * ProviderManager.FilesProvider. That provider is either the reports or the templates provider,
 * depending on the mode passed to SetProvider. Resave is the only method with its own logic. It
 * looks up the file tracked by OpenViaCloudCommand.CloudInstance and asks the user what to do if
 * the file is missing or was changed in the cloud. It then writes the report back, and it updates
 * CloudInstance.FileId when it uploads a new copy.
 */
using System;
using FastReport.Cloud.FastReport.Models;

using FastReport.Design;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
	static class FileManager
	{
		#region Create

		public static FileVM CreateFile(string folderId, FileCreateVM file)
		{
			return ProviderManager.FilesProvider.Create(folderId, file);
		}

		#endregion

		#region Read

		public static FilesVM GetFolderAndFiles(string folderId, SearchOptions options = null)
		{
			return ProviderManager.FilesProvider.GetFoldersAndFiles(folderId, options);
		}

		public static FileResponse DownloadFile(string id)
		{
			return ProviderManager.FilesProvider.Download(id);
		}

		#endregion

		#region Update

		public static FileVM Rename(FileVM folderOrFile, RenameVM newName)
		{
			return ProviderManager.FilesProvider.Rename(folderOrFile, newName);
		}

		#endregion

		#region Delete

		public static void Delete(FileVM file)
		{
			ProviderManager.FilesProvider.Delete(file);
		}

		#endregion

		#region folder

		public static FileVM CreateFolder(string currentFolderId, FolderCreateVM newFile)
		{
			return ProviderManager.FilesProvider.CreateFolder(currentFolderId, newFile);
		}

		#endregion

		#region Resave

		/// <summary>
		/// Returns true when the report was uploaded or overwritten, and false when the user
		/// declined. The lookup uses CloudInstance.FileId, while the overwrite at the end goes to
		/// cloudReportId.
		/// </summary>
		public static bool Resave(string cloudReportId, Report report)
		{
			bool isNotFound = false;
			Models.FileVM cloudVersionFile = new Models.FileVM();
			MyRes res = new MyRes("Designer,ListViewForm");
			try
			{
				cloudVersionFile = FileManager.GetFile(OpenViaCloudCommand.CloudInstance.FileId);
			}
			catch (System.Net.WebException)
			{
				// Any WebException from the lookup, not only a 404, is treated as the file being
				// gone.
				isNotFound = true;
			}
			if (isNotFound)
			{
				var doYouWantToManuallyUpload = MessageBox.Show(res.Get("ReportWasNotFound"), res.Get("ReportWasNotFoundCaption"), MessageBoxButtons.YesNo);
				if (doYouWantToManuallyUpload == DialogResult.Yes)
				{
					OpenViaCloudCommand.CloudInstance.ReportStream.Position = 0;
					FileVM createdFile = FileManager.CreateFile(OpenViaCloudCommand.CloudInstance.FolderId, new Models.TemplateCreateVM { Name = OpenViaCloudCommand.CloudInstance.ReportName, Report = report });
					// A new file's id replaces the tracked FileId so that later resaves target it.
					// The method still returns true when the create call returns null.
					if (createdFile != null)
						OpenViaCloudCommand.CloudInstance.FileId = createdFile.Id;
					return true;
				}
				return false;
			}
			else
			{
				// The cloud copy counts as modified only if it is more than one second newer than
				// the time stored when the file was opened. Example: opened at 10:00:00, cloud
				// 10:00:00.8 gives no prompt; cloud 10:00:02 asks before overwriting.
				if (DateTime.Compare(cloudVersionFile.EditedTime, OpenViaCloudCommand.CloudInstance.EditedTime + TimeSpan.FromSeconds(1)) > 0)
				{
					var doYouWantToOverwriteRes = MessageBox.Show(res.Get("ReportWasModified"), res.Get("ReportWasModifiedCaption"), MessageBoxButtons.YesNo);
					if (doYouWantToOverwriteRes == DialogResult.No)
					{
						return false;
					}
				}
				ProviderManager.FilesProvider.Resave(cloudReportId, new Models.TemplateCreateVM
				{
					Report = report
				});
				return true;
			}
			
		}

		public static FileVM GetFile(string id)
		{
			return ProviderManager.FilesProvider.GetFile(id);
		}

		#endregion
	}
}

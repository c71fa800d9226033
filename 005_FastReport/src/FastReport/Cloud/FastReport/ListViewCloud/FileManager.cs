/*
 * Forwards file and folder operations to ProviderManager.FilesProvider, which SetProvider points
 * at either the reports or the templates store. Resave adds a guarded save. It looks up the server
 * copy of the file held by Design.OpenViaCloudCommand.CloudInstance. If that lookup fails with a
 * WebException, it offers to re-create the file. If the server copy was edited after it was
 * opened, it asks before overwriting. The bool result tells whether anything was stored.
 */
using FastReport.Cloud.FastReport.Models;
using System.Net;
using FastReport.Utils;
using System;
using System.Windows.Forms;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    internal static class FileManager
    {
        public static FileVM CreateFile(string folderId, FileCreateVM file)
        {
            // Only Report and Name are sent; other fields of the view model are not passed on.
            return ProviderManager.FilesProvider.Create(folderId, file.Report, file.Name);
        }

        public static FilesVM GetFolderAndFiles(string folderId, SearchOptions options = null)
        {
            return ProviderManager.FilesProvider.GetFoldersAndFiles(folderId, options);
        }

        public static FileResponse DownloadFile(string id)
        {
            return ProviderManager.FilesProvider.Download(id);
        }

        public static FileVM Rename(FileVM folderOrFile, RenameVM newName)
        {
            return ProviderManager.FilesProvider.Rename(folderOrFile, newName);
        }

        public static void Delete(FileVM file)
        {
            ProviderManager.FilesProvider.Delete(file);
        }

        public static FileVM CreateFolder(string currentFolderId, FolderCreateVM newFile)
        {
            return ProviderManager.FilesProvider.CreateFolder(currentFolderId, newFile);
        }

        public static bool Resave(string cloudReportId, Report report)
        {
            var reportIsntExist = false;
            // The placeholder is only read when the lookup below succeeds.
            var serverReport = new FileVM();
            var resources = new MyRes("Forms,ListViewForm");
            try
            {
                serverReport = GetFile(Design.OpenViaCloudCommand.CloudInstance.FileId);
            } 
            catch(WebException)
            {
                // Any WebException, not only a not-found response, is treated as the file being
                // gone.
                reportIsntExist = true;
            }

            if(reportIsntExist == true)
            {
                var dialogResult = MessageBox.Show(resources.Get("ReportWasNotFound"), resources.Get("ReportWasNotFoundCaption"), MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    Design.OpenViaCloudCommand.CloudInstance.ReportStream.Position = 0;
                    FileVM createdFile = CreateFile(
                        Design.OpenViaCloudCommand.CloudInstance.FolderId,
                        new TemplateCreateVM() { Name = Design.OpenViaCloudCommand.CloudInstance.ReportName, Report = report }
                    );
                    // A re-created report is a new file, so the overwrite below is skipped for it;
                    // later saves go to the new file.
                    if (createdFile != null)
                        Design.OpenViaCloudCommand.CloudInstance.FileId = createdFile.Id;
                    return true;
                }
                // Declining re-creation stores nothing and reports false.
                return false;
            }

            // Allows one second of slack. If the report was opened at edit time T, a server time
            // of T+0.8s saves without asking, while T+1.5s prompts.
            if (DateTime.Compare(serverReport.EditedTime, Design.OpenViaCloudCommand.CloudInstance.EditedTime + TimeSpan.FromSeconds(1)) > 0)
            {
                var dialogResult = MessageBox.Show(resources.Get("ReportWasModified"), resources.Get("ReportWasModifiedCaption"), MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                    return false;
            }

            // Reached when the file exists and is either unchanged on the server or the user
            // agreed to overwrite it.
            ProviderManager.FilesProvider.Resave(
                cloudReportId,
                report
            );
            return true;
        }

        public static FileVM GetFile(string id)
        {
            return ProviderManager.FilesProvider.GetFile(id);
        }
    }
}

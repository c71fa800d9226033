/*
 * Gives the prepared-report area of the cloud the IFRCloudFilesProvider operations. An upload
 * saves the Report with SavePrepared into a memory stream and posts it as multipart form data to a
 * v2 folder route. Folder creation, listing, rename and delete use the v1 root through the
 * base-class helpers. Downloads go to a separate download/r/ path and return a FileResponse.
 * Resave and GetFile are not available here and throw NotSupportedException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using FastReport.Auth;
using FastReport.Cloud.FastReport.Models;

namespace FastReport.Cloud.FastReport
{
    internal sealed class FRCloudReportsProvider : FRCloudFilesProviderBase, IFRCloudFilesProvider
    {
        /// <summary>
        /// Passed to the base class, so the folder, list, rename and delete URLs all sit under this
        /// v1 root.
        /// </summary>
        private const string API_REPORTS_BASEPATH = "api/rp/v1/Reports";

        private const string API_REPORTS_BASEPATH_V2 = "api/rp/v2/Reports";

        public FRCloudReportsProvider(AuthService authService) : base(authService, API_REPORTS_BASEPATH) { }

        /// <summary>
        /// Writes the prepared pages of the report rather than its template, and hands the stream
        /// as is to the request helper.
        /// </summary>
        private static MemoryStream SaveReport(Report report)
        {
            MemoryStream file = new MemoryStream();
            report.SavePrepared(file);
            return file;
        }

        private static string CreateFileURL(string folderId)
        {
            // The upload route uses v2, unlike the base-class routes. For example, folder "f1"
            // gives "api/rp/v2/Reports/Folder/f1/File"; the id is joined without escaping.
            return "api/rp/v2/Reports/Folder/" + folderId + "/File";
        }

        public FileVM Create(string folderId, Report report, string reportName)
        {
            string url = CreateFileURL(folderId);
            MemoryStream file = SaveReport(report);
            // reportName becomes the uploaded file's name, and the server's reply is read as the
            // new FileVM.
            return Send<FileVM>(GetHttpWebRequestFile(url, file, reportName, "POST", XMULTIPART_FORM_DATA, APPLICATION_JSON));
        }

        public async Task<FileVM> CreateAsync(string folderId, Report report, string reportName)
        {
            string url = CreateFileURL(folderId);
            MemoryStream file = SaveReport(report);
            return await SendAsync<FileVM>(await GetHttpWebRequestFileAsync(url, file, reportName, "POST", XMULTIPART_FORM_DATA, APPLICATION_JSON));
        }

        public FileVM CreateFolder(string folderId, FolderCreateVM folderCreate)
        {
            string url = CreateFolderURL(folderId);
            return Send<FileVM>(GetHttpWebRequestContent(url, folderCreate, "POST", APPLICATION_JSON, APPLICATION_JSON));
        }

        public async Task<FileVM> CreateFolderAsync(string folderId, FolderCreateVM folderCreate)
        {
            string url = CreateFolderURL(folderId);
            return await SendAsync<FileVM>(await GetHttpWebRequestContentAsync(url, folderCreate, "POST", APPLICATION_JSON, APPLICATION_JSON));
        }

        public void Delete(FileVM folderOrFile)
        {
            string url = DeleteURL(folderOrFile);
            Send(GetHttpWebRequest(url, "DELETE", APPLICATION_JSON));
        }

        public async Task DeleteAsync(FileVM folderOrFile)
        {
            string url = DeleteURL(folderOrFile);
            await SendAsync(GetHttpWebRequest(url, "DELETE", APPLICATION_JSON));
        }

        public FileResponse Download(string id)
        {
            // Not under the API root: downloads use their own "download/r/" prefix, distinct from
            // the templates' "download/t/", and ask for text/plain.
            string url = "download/r/" + id;
            return DownloadFile(GetHttpWebRequest(url, "GET", TEXT_PLAIN));
        }

        public async Task<FileResponse> DownloadAsync(string id)
        {
            string url = "download/r/" + id;
            return await DownloadFileAsync(GetHttpWebRequest(url, "GET", TEXT_PLAIN));
        }

        public FilesVM GetFoldersAndFiles(string folderId, SearchOptions options = null)
        {
            string url = GetFoldersAndFilesURL(folderId, options);
            return Send<FilesVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        public async Task<FilesVM> GetFoldersAndFilesAsync(string folderId, SearchOptions options = null)
        {
            string url = GetFoldersAndFilesURL(folderId, options);
            return await SendAsync<FilesVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        public FileVM Rename(FileVM folderOrFile, RenameVM newName)
        {
            string url = RenameURL(folderOrFile);
            return Send<FileVM>(GetHttpWebRequestContent(url, newName, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        public async Task<FileVM> RenameAsync(FileVM folderOrFile, RenameVM newName)
        {
            string url = RenameURL(folderOrFile);
            return await SendAsync<FileVM>(await GetHttpWebRequestContentAsync(url, newName, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        /// <summary>
        /// Prepared reports cannot be resaved through this provider; callers get
        /// NotSupportedException.
        /// </summary>
        public void Resave(string id, Report updatedReport)
        {
            throw new NotSupportedException();
        }

        public Task ResaveAsync(string id, Report updatedReport)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Explicit interface member, so it can only be reached through IFRCloudFilesProvider,
        /// where it throws.
        /// </summary>
        FileVM IFRCloudFilesProvider.GetFile(string id)
        {
            throw new NotSupportedException();
        }

        Task<FileVM> IFRCloudFilesProvider.GetFileAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}

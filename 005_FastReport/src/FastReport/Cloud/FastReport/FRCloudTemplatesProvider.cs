/*
 * Gives the report-template area of the cloud the full IFRCloudFilesProvider operations. Templates
 * are saved with Report.Save, so the report definition, not prepared pages, is uploaded as
 * multipart form data. New files go to a v2 folder route, and updated content goes to a v2
 * File/{id}/Content route. Folder creation, listing, rename, delete and GetFile use the v1 root
 * through the base-class helpers, and downloads use a separate download/t/ path. Each operation
 * has a blocking and an awaitable form.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using FastReport.Auth;
using FastReport.Cloud.FastReport.Models;

namespace FastReport.Cloud.FastReport
{
    internal class FRCloudTemplatesProvider : FRCloudFilesProviderBase, IFRCloudFilesProvider
    {
        /// <summary>
        /// Passed to the base class, so every inherited URL helper, GetFileURL included, builds
        /// under this v1 root.
        /// </summary>
        private const string API_TEMPLATES_BASEPATH = "api/rp/v1/Templates";

        private const string API_TEMPLATES_BASEPATH_V2 = "api/rp/v2/Templates";

        public FRCloudTemplatesProvider(AuthService authService) : base(authService, API_TEMPLATES_BASEPATH) { }

        /// <summary>
        /// Writes the template definition with Save; the reports provider writes prepared output
        /// with SavePrepared instead.
        /// </summary>
        private static MemoryStream SaveReport(Report report)
        {
            MemoryStream file = new MemoryStream();
            report.Save(file);
            return file;
        }

        private static string CreateFileURL(string folderId)
        {
            // For example, folder "f1" gives "api/rp/v2/Templates/Folder/f1/File"; the id is
            // joined without escaping.
            return "api/rp/v2/Templates/Folder/" + folderId + "/File";
        }

        public FileVM Create(string folderId, Report report, string reportName)
        {
            string url = CreateFileURL(folderId);
            // The saved stream is sent as the file part named reportName, and the reply is read as
            // the created FileVM.
            MemoryStream file = SaveReport(report);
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
            // DeleteURL picks /File/{id} or /Folder/{id} from the item's Type; the DELETE sends no
            // body.
            Send(GetHttpWebRequest(url, "DELETE", APPLICATION_JSON));
        }

        public async Task DeleteAsync(FileVM folderOrFile)
        {
            string url = DeleteURL(folderOrFile);
            await SendAsync(GetHttpWebRequest(url, "DELETE", APPLICATION_JSON));
        }

        public FileResponse Download(string id)
        {
            // Downloads use the separate download/t/ prefix rather than the API root, and ask for
            // text/plain.
            string url = "download/t/" + id;
            return DownloadFile(GetHttpWebRequest(url, "GET", TEXT_PLAIN));
        }

        public async Task<FileResponse> DownloadAsync(string id)
        {
            string url = "download/t/" + id;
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

        private static string ResaveURL(string id)
        {
            // For example, id "t1" gives "api/rp/v2/Templates/File/t1/Content", the route that
            // replaces an existing template's content.
            return "api/rp/v2/Templates/File/" + id + "/Content";
        }

        public void Resave(string id, Report updatedReport)
        {
            string url = ResaveURL(id);
            MemoryStream file = SaveReport(updatedReport);
            // Overwrites the content of file id with a PUT. The upload's file name comes from
            // updatedReport.FileName, and no result is read back.
            Send(GetHttpWebRequestFile(url, file, updatedReport.FileName, "PUT", XMULTIPART_FORM_DATA, APPLICATION_JSON));
        }

        public async Task ResaveAsync(string id, Report updatedReport)
        {
            string url = ResaveURL(id);
            MemoryStream file = SaveReport(updatedReport);
            // Saving still runs synchronously here; only building the request and sending it are
            // awaited.
            await SendAsync(await GetHttpWebRequestFileAsync(url, file, updatedReport.FileName, "PUT", XMULTIPART_FORM_DATA, APPLICATION_JSON));
        }

        public FileVM GetFile(string id)
        {
            // Resolves to "api/rp/v1/Templates/File/{id}" and reads the reply as a FileVM.
            string url = GetFileURL(id);
            return Send<FileVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        public async Task<FileVM> GetFileAsync(string id)
        {
            string url = GetFileURL(id);
            return await SendAsync<FileVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }
    }
}

/*
 * Builds the URLs for cloud file providers that manage a folder-and-file tree under one API root.
 * A derived provider passes its root to the constructor, and the protected helpers put it in front
 * of Folder and File routes. The Rename and Delete URLs choose the file or the folder route from
 * the item's Type. The listing helper also adds paging, ordering and search options as a query
 * string. The class inherits the request plumbing from HttpMessages and sends nothing itself.
 */
using System;
using System.IO;
using System.Text;
using FastReport.Auth;
using FastReport.Cloud.FastReport.Models;

namespace FastReport.Cloud.FastReport
{
    internal abstract class FRCloudFilesProviderBase : HttpMessages
    {
        /// <summary>
        /// Root path set once by the derived class, for example "api/rp/v1/Templates"; every helper
        /// below starts from it.
        /// </summary>
        private readonly string API_BASEPATH;

        public FRCloudFilesProviderBase(AuthService authService, string API_BASEPATH) : base(authService)
        {
            this.API_BASEPATH = API_BASEPATH;
        }

        protected string CreateFolderURL(string folderId)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_BASEPATH).Append("/Folder/{id}/Folder");

            sb.Replace("{id}", folderId);

            return sb.ToString();
        }

        protected string RenameURL(FileVM folderOrFile)
        {
            string id = folderOrFile.Id;
            // Only FileType.File takes the file route; every other Type value is treated as a
            // folder.
            return folderOrFile.Type == FileType.File ? RenameFileURL(id) : RenameFolderURL(id);
        }

        protected string DeleteURL(FileVM folderOrFile)
        {
            string id = folderOrFile.Id;
            return folderOrFile.Type == FileType.File ? DeleteFileURL(id) : DeleteFolderURL(id);
        }

        /// <summary>
        /// folderId is required and gets escaped; a null options falls back to
        /// SearchOptions.Default. For example, folderId "a b", Take 20 and Desc true give
        /// ".../Folder/a%20b/ListFolderAndFiles?take=20&amp;desc=True", because StringBuilder
        /// writes a bool as True or False.
        /// </summary>
        protected string GetFoldersAndFilesURL(string folderId, SearchOptions options)
        {
            if (folderId == null)
            {
                throw new ArgumentNullException(nameof(folderId));
            }

            if(options == null)
            {
                options = SearchOptions.Default;
            }

            // The initial capacity of 64 only reserves room up front; the builder grows when the
            // URL is longer.
            StringBuilder sb = new StringBuilder(64)
                .Append(API_BASEPATH).Append("/Folder/{id}/ListFolderAndFiles?");

            sb.Replace("{id}", Uri.EscapeDataString(folderId));

            if(options.Skip is not null)
            {
                sb.Append("skip=").Append(options.Skip.Value).Append('&');
            }
            if(options.Take is not null)
            {
                sb.Append("take=").Append(options.Take.Value).Append('&');
            }

            if(options.OrderBy is not null)
            {
                sb.Append("orderBy=").Append(options.OrderBy.ToString()).Append('&');
            }
            if(options.Desc is not null)
            {
                sb.Append("desc=").Append(options.Desc.Value).Append('&');
            }
            if(!string.IsNullOrEmpty(options.SearchPattern))
            {
                sb.Append("searchPattern=").Append(Uri.EscapeDataString(options.SearchPattern)).Append('&');
            }

            // Removes the final '&', or the '?' when no option was added.
            sb.Length--;

            return sb.ToString();
        }

        protected string GetFileURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_BASEPATH).Append("/File/").Append(id);
            return sb.ToString();
        }

        private string RenameFileURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_BASEPATH).Append("/File/{id}/Rename");

            sb.Replace("{id}", id);

            return sb.ToString();
        }

        private string RenameFolderURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_BASEPATH).Append("/Folder/{id}/Rename");

            sb.Replace("{id}", id);

            return sb.ToString();
        }

        private string DeleteFileURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_BASEPATH).Append("/File/").Append(id);
            return sb.ToString();
        }

        private string DeleteFolderURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_BASEPATH).Append("/Folder/").Append(id);
            return sb.ToString();
        }

        /// <summary>
        /// Both parameters are ignored; the result is always the constant "api/".
        /// </summary>
        protected string GetBaseApi(string path, string version)
        {
            return "api/";
        }
    }
}

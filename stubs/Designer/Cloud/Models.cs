// The cloud client's view models of files, folders and workspaces (subscriptions), missing from the
// first commit; written from the providers, managers and file browser that use them.
using System;
using System.Collections.Generic;
using System.IO;
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models
{
    internal enum FileType
    {
        File,
        Folder
    }

    /// <summary>Sort orders of a folder listing; None keeps the server's order.</summary>
    internal enum FileSorting
    {
        None,
        Name,
        EditedTime,
        Size
    }

    /// <summary>A file or folder of a workspace.</summary>
    internal class FileVM
    {
        [JsonProperty("id", true)]
        public string Id { get; set; }
        [JsonProperty("name", true)]
        public string Name { get; set; }
        [JsonProperty("type", true)]
        public FileType Type { get; set; }
        [JsonProperty("editedTime", true)]
        public DateTime EditedTime { get; set; }
        [JsonProperty("size", true)]
        public long Size { get; set; }
    }

    /// <summary>One page of a folder listing; Count is the number of entries that match in the folder.</summary>
    internal class FilesVM
    {
        [JsonProperty("files", true)]
        public ICollection<FileVM> Files { get; set; }
        [JsonProperty("count", true)]
        public int Count { get; set; }
        [JsonProperty("skip", true)]
        public int Skip { get; set; }
        [JsonProperty("take", true)]
        public int Take { get; set; }
    }

    internal class FolderCreateVM
    {
        [JsonProperty("name", true)]
        public string Name { get; set; }
    }

    internal class RenameVM
    {
        [JsonProperty("name", true)]
        public string Name { get; set; }
    }

    /// <summary>A report to upload under a name.</summary>
    internal abstract class FileCreateVM
    {
        public string Name { get; set; }
        public Report Report { get; set; }
    }

    /// <summary>A report template (.frx) to upload.</summary>
    internal class TemplateCreateVM : FileCreateVM
    {
    }

    /// <summary>A prepared report (.fpx) to upload.</summary>
    internal class ReportCreateVM : FileCreateVM
    {
    }

    /// <summary>Paging, order and search of a folder listing; unset values are left out of the query.</summary>
    internal class SearchOptions
    {
        public static SearchOptions Default => new SearchOptions();

        public int? Skip { get; set; }
        public int? Take { get; set; }
        public FileSorting? OrderBy { get; set; }
        public bool? Desc { get; set; }
        public string SearchPattern { get; set; }
    }

    /// <summary>A downloaded file: the status code and the whole body.</summary>
    internal class FileResponse
    {
        public int StatusCode { get; }
        public Stream Stream { get; }

        public FileResponse(int statusCode, Stream stream)
        {
            StatusCode = statusCode;
            Stream = stream;
        }
    }

    /// <summary>The root folder of one kind of files in a workspace.</summary>
    internal class SubscriptionFolderVM
    {
        [JsonProperty("folderId", true)]
        public string FolderId { get; set; }
    }

    /// <summary>A workspace of the account, with its template and report root folders.</summary>
    internal class SubscriptionVM
    {
        [JsonProperty("id", true)]
        public string Id { get; set; }
        [JsonProperty("name", true)]
        public string Name { get; set; }
        [JsonProperty("templatesFolder", true)]
        public SubscriptionFolderVM TemplatesFolder { get; set; }
        [JsonProperty("reportsFolder", true)]
        public SubscriptionFolderVM ReportsFolder { get; set; }
    }

    internal class SubscriptionsVM
    {
        [JsonProperty("subscriptions", true)]
        public ICollection<SubscriptionVM> Subscriptions { get; set; }
    }
}

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    internal enum DataSourceConnectionType
    {
        MSSQL,
        MySQL,
        Postgres,
        OracleDB,
        FirebirdDB,
        MongoDB,
        JSON,
        XML,
        CSV
    }

    internal enum DataSourceStatus
    {
        Created,
        Updating,
        Connected,
        Error
    }
}

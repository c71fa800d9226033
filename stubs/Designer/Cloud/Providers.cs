// The cloud client's provider interfaces and its user-settings provider, missing from the first
// commit; written from the providers that implement them and the managers that call them.
using System.Collections.Generic;
using System.Threading.Tasks;
using FastReport.Auth;
using FastReport.Cloud.FastReport.Models;
using FastReport.Cloud.FastReport.Models.DataSource;

namespace FastReport.Cloud.FastReport
{
    internal interface IFRCloudProvider
    {
        IFRCloudFilesProvider Templates { get; }
        IFRCloudFilesProvider Reports { get; }
        IFRCloudSubscriptionsProvider Subscriptions { get; }
        IFRCloudDataSourcesProvider DataSources { get; }
        IFRCloudUserSettingsProvider UserSettings { get; }
    }

    /// <summary>The files of one store (templates or prepared reports).</summary>
    internal interface IFRCloudFilesProvider
    {
        FileVM Create(string folderId, Report report, string reportName);
        Task<FileVM> CreateAsync(string folderId, Report report, string reportName);
        FileVM CreateFolder(string folderId, FolderCreateVM folderCreate);
        Task<FileVM> CreateFolderAsync(string folderId, FolderCreateVM folderCreate);
        void Delete(FileVM folderOrFile);
        Task DeleteAsync(FileVM folderOrFile);
        FileResponse Download(string id);
        Task<FileResponse> DownloadAsync(string id);
        FilesVM GetFoldersAndFiles(string folderId, SearchOptions options = null);
        Task<FilesVM> GetFoldersAndFilesAsync(string folderId, SearchOptions options = null);
        FileVM Rename(FileVM folderOrFile, RenameVM newName);
        Task<FileVM> RenameAsync(FileVM folderOrFile, RenameVM newName);
        void Resave(string id, Report updatedReport);
        Task ResaveAsync(string id, Report updatedReport);
        FileVM GetFile(string id);
        Task<FileVM> GetFileAsync(string id);
    }

    internal interface IFRCloudSubscriptionsProvider
    {
        ICollection<SubscriptionVM> GetSubscriptions();
        Task<ICollection<SubscriptionVM>> GetSubscriptionsAsync();
    }

    internal interface IFRCloudUserSettingsProvider
    {
        UserSettingsVM GetUserSettings();
        Task<UserSettingsVM> GetUserSettingsAsync();
    }

    internal interface IFRCloudDataSourcesProvider
    {
        DataSourceVM CreateDataSource(CreateDataSourceVM dataSource);
        Task<DataSourceVM> CreateDataSourceAsync(CreateDataSourceVM dataSource);
        DataSourcesVM GetAvailableDataSources(DataSourcesOptions options);
        Task<DataSourcesVM> GetAvailableDataSourcesAsync(DataSourcesOptions options);
        DataSourceVM GetDataSource(string id);
        Task<DataSourceVM> GetDataSourceAsync(string id);
        void FetchData(string id);
        Task FetchDataAsync(string id);
        void UpdateSubscriptionDataSource(string id, UpdateDataSourceSubcriptionVM model);
        Task UpdateSubscriptionDataSourceAsync(string id, UpdateDataSourceSubcriptionVM model);
        void RenameDataSource(string id, RenameDataSourceVM model);
        Task RenameDataSourceAsync(string id, RenameDataSourceVM model);
        void UpdateConnectionString(string id, UpdateDataSourceConnectionStringVM model);
        Task UpdateConnectionStringAsync(string id, UpdateDataSourceConnectionStringVM model);
    }

    /// <summary>Reads the account's settings, such as its default workspace.</summary>
    internal class FRCloudUserSettingsProvider : HttpMessages, IFRCloudUserSettingsProvider
    {
        private const string API_USER_SETTINGS_BASEPATH = "api/manage/v1/UserSettings";

        public FRCloudUserSettingsProvider(AuthService authService) : base(authService) { }

        public UserSettingsVM GetUserSettings()
        {
            return Send<UserSettingsVM>(GetHttpWebRequest(API_USER_SETTINGS_BASEPATH, "GET", APPLICATION_JSON));
        }

        public async Task<UserSettingsVM> GetUserSettingsAsync()
        {
            return await SendAsync<UserSettingsVM>(GetHttpWebRequest(API_USER_SETTINGS_BASEPATH, "GET", APPLICATION_JSON));
        }
    }
}

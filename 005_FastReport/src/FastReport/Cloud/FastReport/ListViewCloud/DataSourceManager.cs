/*
 * Static pass-throughs that forward each data source operation unchanged to
 * ProviderManager.DataSourcesProvider and return its result as is. ProviderManager.SetProvider
 * must have run first. While that property is still null, every call here throws a
 * NullReferenceException. No method adds checks, caching or error handling, so any exception from
 * the provider reaches the caller.
 */
using FastReport.Cloud.FastReport.Models;
using FastReport.Cloud.FastReport.Models.DataSource;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    internal static class DataSourceManager
    {
        public static DataSourceVM CreateDataSourceCommand(CreateDataSourceVM dataSource)
        {
            return ProviderManager.DataSourcesProvider.CreateDataSource(dataSource);
        }

        public static DataSourceVM GetDataSourceCommand(string id)
        {
            return ProviderManager.DataSourcesProvider.GetDataSource(id);
        }

        /// <summary>
        /// The options go to the provider untouched, so any filtering or paging is done there.
        /// </summary>
        public static DataSourcesVM GetAvailableDataSourcesCommand(DataSourcesOptions options)
        {
            return ProviderManager.DataSourcesProvider.GetAvailableDataSources(options);
        }

        public static void FetchDataCommand(string id)
        {
            ProviderManager.DataSourcesProvider.FetchData(id);
        }

        public static void UpdateDataSourceSubscriptionCommand(string id, UpdateDataSourceSubcriptionVM model)
        {
            ProviderManager.DataSourcesProvider.UpdateSubscriptionDataSource(id, model);
        }

        public static void RenameDataSourceCommand(string id, RenameDataSourceVM model)
        {
            ProviderManager.DataSourcesProvider.RenameDataSource(id, model);
        }

        public static void UpdateConnectionStringCommand(string id, UpdateDataSourceConnectionStringVM model)
        {
            ProviderManager.DataSourcesProvider.UpdateConnectionString(id, model);
        }
    }
}

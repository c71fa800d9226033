/*
 * Static front for data source operations that forwards each call to
 * ProviderManager.DataSourcesProvider, read at call time. No method adds checks, caching or error
 * handling, so results and exceptions come straight from the provider. ProviderManager.SetProvider
 * must already have run, because the static DataSourcesProvider property is null until something
 * assigns it. The methods are grouped as create, read, fetch and update. Only the create and read
 * calls return data; fetch and the updates return nothing.
 */
using FastReport.Cloud.FastReport.Models.DataSourceModels;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    static class DataSourceManager
    {
        #region Create

        public static DataSourceVM CreateDataSourceCommand(CreateDataSourceVM dataSource)
        {
            return ProviderManager.DataSourcesProvider.CreateDataSource(dataSource);
        }

        #endregion

        #region Read

        public static DataSourceVM GetDataSourceCommand(string id)
        {
            return ProviderManager.DataSourcesProvider.GetDataSource(id);
        }

        public static DataSourcesVM GetAvailableDataSourcesCommand(DataSourcesOptions options)
        {
            return ProviderManager.DataSourcesProvider.GetAvailableDataSources(options);
        }

        #endregion

        #region Command

        public static void FetchDataCommand(string id)
        {
            ProviderManager.DataSourcesProvider.FetchData(id);
        }

        #endregion

        #region Update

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

        #endregion
    }
}

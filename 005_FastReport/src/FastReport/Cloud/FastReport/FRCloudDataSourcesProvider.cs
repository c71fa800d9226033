/*
 * Wraps the cloud data source endpoints, with one blocking and one awaitable method per operation.
 * Each public method first builds a relative URL with one of the protected helpers at the bottom.
 * It then builds a request through the inherited HttpMessages helpers and passes it to Send or
 * SendAsync, using the typed form when a view model comes back. Create and the update actions
 * serialize a model as a JSON body, while the reads and the fetch action send a GET with no body.
 * The class keeps no fields of its own; the AuthService goes straight to the base constructor.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Auth;

namespace FastReport.Cloud.FastReport
{
    internal class FRCloudDataSourcesProvider : HttpMessages, IFRCloudDataSourcesProvider
    {
        /// <summary>
        /// Relative root shared by every URL helper below. It has no leading or trailing slash, so
        /// each helper adds the separator itself.
        /// </summary>
        private const string API_DATA_SOURCE_BASEPATH = "api/data/v1/DataSources";

        public FRCloudDataSourcesProvider(AuthService authService) : base(authService) { }

        #region Create

        public DataSourceVM CreateDataSource(CreateDataSourceVM dataSource)
        {
            string url = CreateDataSourceURL();
            // POSTs to the bare collection path with the model serialized as JSON, and reads the
            // reply as the created DataSourceVM.
            return Send<DataSourceVM>(GetHttpWebRequestContent(url, dataSource, "POST", APPLICATION_JSON, APPLICATION_JSON));
        }

        public async Task<DataSourceVM> CreateDataSourceAsync(CreateDataSourceVM dataSource)
        {
            string url = CreateDataSourceURL();
            // Both building the body and sending are awaited. The GET methods below build their
            // request synchronously and only await the send.
            return await SendAsync<DataSourceVM>(await GetHttpWebRequestContentAsync(url, dataSource, "POST", APPLICATION_JSON, APPLICATION_JSON));
        }

        #endregion

        #region Get

        public DataSourcesVM GetAvailableDataSources(DataSourcesOptions options)
        {
            string url = GetAvailableDataSourcesURL(options);
            return Send<DataSourcesVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        public async Task<DataSourcesVM> GetAvailableDataSourcesAsync(DataSourcesOptions options)
        {
            string url = GetAvailableDataSourcesURL(options);
            return await SendAsync<DataSourcesVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        #endregion

        #region GetDataSource

        public DataSourceVM GetDataSource(string id)
        {
            string url = GetDataSourceURL(id);
            return Send<DataSourceVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        public async Task<DataSourceVM> GetDataSourceAsync(string id)
        {
            string url = GetDataSourceURL(id);
            return await SendAsync<DataSourceVM>(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }
        #endregion

        #region Actions

        /// <summary>
        /// Triggers the fetch action for the data source with a GET that has no body; no result is
        /// read back.
        /// </summary>
        public void FetchData(string id)
        {
            string url = GetFetchDataURL(id);
            Send(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        public async Task FetchDataAsync(string id)
        {
            string url = GetFetchDataURL(id);
            await SendAsync(GetHttpWebRequest(url, "GET", APPLICATION_JSON));
        }

        /// <summary>
        /// Sends the model as the JSON body of a PUT to .../{id}/updateSubscription and returns
        /// nothing to the caller.
        /// </summary>
        public void UpdateSubscriptionDataSource(string id, UpdateDataSourceSubcriptionVM model)
        {
            string url = GetUpdateSubscriptionDataSourceURL(id);
            Send(GetHttpWebRequestContent(url, model, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        public async Task UpdateSubscriptionDataSourceAsync(string id, UpdateDataSourceSubcriptionVM model)
        {
            string url = GetUpdateSubscriptionDataSourceURL(id);
            await SendAsync(await GetHttpWebRequestContentAsync(url, model, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        public void RenameDataSource(string id, RenameDataSourceVM model)
        {
            string url = GetRenameDataSourceURL(id);
            Send(GetHttpWebRequestContent(url, model, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        public async Task RenameDataSourceAsync(string id, RenameDataSourceVM model)
        {
            string url = GetRenameDataSourceURL(id);
            await SendAsync(await GetHttpWebRequestContentAsync(url, model, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        /// <summary>
        /// Same PUT pattern as rename, aimed at the ConnectionString action segment, whose capital
        /// letters go into the URL as written.
        /// </summary>
        public void UpdateConnectionString(string id, UpdateDataSourceConnectionStringVM model)
        {
            string url = GetUpdateDataSourceConnectionURL(id);
            Send(GetHttpWebRequestContent(url, model, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        public async Task UpdateConnectionStringAsync(string id, UpdateDataSourceConnectionStringVM model)
        {
            string url = GetUpdateDataSourceConnectionURL(id);
            await SendAsync(await GetHttpWebRequestContentAsync(url, model, "PUT", APPLICATION_JSON, APPLICATION_JSON));
        }

        #endregion
        #region Urls

        /// <summary>
        /// Returns the base path unchanged; the StringBuilder adds nothing but keeps the shape of
        /// the other helpers.
        /// </summary>
        protected string CreateDataSourceURL()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_DATA_SOURCE_BASEPATH);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the list query: each option that is set adds "name=value&amp;", and unset ones
        /// are skipped. For example, SubscriptionId "s1", Skip null and Take 10 give
        /// "api/data/v1/DataSources?subscriptionId=s1&amp;take=10". options itself must not be
        /// null, since its properties are read without a check.
        /// </summary>
        protected string GetAvailableDataSourcesURL(DataSourcesOptions options)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_DATA_SOURCE_BASEPATH).Append('?');
            if (options.SubscriptionId is not null)
            {
                sb.Append("subscriptionId=").Append(options.SubscriptionId).Append('&');
            }
            if(options.Skip is not null)
            {
                sb.Append("skip=").Append(options.Skip.Value).Append('&');
            }
            if (options.Take is not null)
            {
                sb.Append("take=").Append(options.Take.Value).Append('&');
            }
            // Drops the last character, which is always a separator: the trailing '&' after the
            // last set option, or the '?' itself when no option is set, leaving the bare base
            // path.
            sb.Length--;
            return sb.ToString();
        }

        protected string GetDataSourceURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_DATA_SOURCE_BASEPATH).Append("/{id}");
            // Puts the id into the placeholder. The base path holds no "{id}", so only the
            // appended segment changes, and the id goes in as given, without escaping.
            sb.Replace("{id}", id);
            return sb.ToString();
        }

        protected string GetFetchDataURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            // Yields "api/data/v1/DataSources/{id}/fetch" with the id inserted as given; the next
            // three helpers follow the same pattern with their own action segment.
            sb.Append(API_DATA_SOURCE_BASEPATH).Append($"/{id}/").Append("fetch");
            return sb.ToString();
        }

        protected string GetUpdateSubscriptionDataSourceURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_DATA_SOURCE_BASEPATH).Append($"/{id}/").Append("updateSubscription");
            return sb.ToString();
        }

        protected string GetRenameDataSourceURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_DATA_SOURCE_BASEPATH).Append($"/{id}/").Append("rename");
            return sb.ToString();
        }

        protected string GetUpdateDataSourceConnectionURL(string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(API_DATA_SOURCE_BASEPATH).Append($"/{id}/").Append("ConnectionString");
            return sb.ToString();
        }

        #endregion
    }
}

/*
 * Request body for creating a data source, with each property mapped to a camelCase JSON name.
 */
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    class CreateDataSourceVM
    {
        [JsonProperty("name", true)]
        public string Name { get; set; }
        [JsonProperty("connectionString", true)]
        public string ConnectionString { get; set; }
        [JsonProperty("subscriptionId", true)]
        public string SubscriptionId { get; set; }
        [JsonProperty("connectionType", true)]
        public DataSourceConnectionType ConnectionType { get; set; }
    }
}

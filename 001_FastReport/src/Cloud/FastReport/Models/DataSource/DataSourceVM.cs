/*
 * JSON model of one data source as returned by the data source provider, including its connection
 * details, structure and status. Instances come back from create and get calls.
 */
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    class DataSourceVM
    {
        [JsonProperty("id", true)]
        public string Id { get; set; }

        [JsonProperty("name", true)]
        public string Name { get; set; }
        [JsonProperty("connectionType", true)]
        public DataSourceConnectionType ConnectionType { get; set; }
        [JsonProperty("connectionString", true)]
        public string ConnectionString { get; set; }
        [JsonProperty("dataStructure", true)]
        public string DataStructure { get; set; }
        [JsonProperty("status", true)]
        public DataSourceStatus Status { get; set; }
    }
}

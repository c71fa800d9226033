/*
 * Request body holding only the replacement connection string for a data source.
 */
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    class UpdateDataSourceConnectionStringVM
    {
        [JsonProperty("connectionString", true)]
        public string ConnectionString { get; set; }
    }
}

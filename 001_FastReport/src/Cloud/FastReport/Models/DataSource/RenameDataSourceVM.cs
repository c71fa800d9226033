/*
 * Request body holding only the new data source name.
 */
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    class RenameDataSourceVM
    {
        [JsonProperty("name", true)]
        public string Name { get; set; }
    }
}

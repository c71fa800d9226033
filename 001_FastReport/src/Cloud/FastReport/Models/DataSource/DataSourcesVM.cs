/*
 * One page of data sources, with the total count and the skip and take values of that page.
 */
using System.Collections.Generic;
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    class DataSourcesVM
    {
        [JsonProperty("dataSources", true)]
        public ICollection<DataSourceVM> DataSources { get; set; }
        [JsonProperty("count", true)]
        public int Count { get; set; }
        [JsonProperty("skip", true)]
        public int Skip { get; set; }
        [JsonProperty("take", true)]
        public int Take { get; set; }
    }
}

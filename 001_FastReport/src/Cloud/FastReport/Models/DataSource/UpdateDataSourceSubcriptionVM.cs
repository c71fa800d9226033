/*
 * Request body that moves a data source to another subscription id.
 */
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    class UpdateDataSourceSubcriptionVM
    {
        [JsonProperty("subscriptionId", true)]
        public string SubscriptionId { get; set; }
    }
}

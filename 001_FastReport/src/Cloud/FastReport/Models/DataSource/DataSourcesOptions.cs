/*
 * Listing filter; Skip and Take are nullable, so either may be omitted.
 */
namespace FastReport.Cloud.FastReport.Models.DataSource
{
    class DataSourcesOptions
    {
        public int? Skip { get; set; }
        public int? Take { get; set; }
        public string SubscriptionId { get; set; }
    }
}

/*
 * User settings; ProviderManager matches DefaultSubscription against subscription ids.
 */
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models
{
	class UserSettingsVM
	{
		[JsonProperty("defaultSubscription", true)]
		public string DefaultSubscription { get; set; }
	}
}

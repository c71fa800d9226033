/*
 * Holds process-wide cloud state in static properties that SetProvider fills from a single
 * IFRCloudProvider. The file and data source managers read these properties on every call.
 * SetProvider must assign Subscriptions and UserSettingsProvider before calling
 * GetDefaultSubscription, which depends on both.
 */
using System.Collections.Generic;
using System.Linq;

using FastReport.Cloud.FastReport.Models;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
	static class ProviderManager
	{
		#region ctor, fields and properties

		public static IFRCloudProvider Provider { get; set; }

		public static IFRCloudDataSourcesProvider DataSourcesProvider { get; set; }

		public static ICollection<SubscriptionVM> Subscriptions { get; set; }

		public static SubscriptionVM Subscription { get; set; }

		public static IFRCloudFilesProvider FilesProvider { get; set; }

		public static IFRCloudUserSettingsProvider UserSettingsProvider { get; set; }

		#endregion ctor, fields and properties

		#region public methods

		public static void SetProvider(IFRCloudProvider provider, Modes.CloudFilesMode filesMode)
		{
			Provider = provider;

			DataSourcesProvider = provider.DataSources;

			Subscriptions = provider.Subscriptions.GetSubscriptions();

			UserSettingsProvider = provider.UserSettings;

			Subscription = GetDefaultSubscription();

			// Any mode other than Reports selects the templates provider.
			FilesProvider = filesMode == Modes.CloudFilesMode.Reports ? Provider.Reports : Provider.Templates;
		}

		#endregion public methods

		#region help methods

		static SubscriptionVM GetDefaultSubscription()
		{
			var settingsId = UserSettingsProvider.GetUserSettings().DefaultSubscription;
			foreach (var item in Subscriptions)
			{
				if (item.Id == settingsId)
				{
					return item;
				}
			}

			// Used when no subscription id matches the user's default. First() throws
			// InvalidOperationException if the collection is empty.
			return Subscriptions.First();
		}

		#endregion help methods
	}
}

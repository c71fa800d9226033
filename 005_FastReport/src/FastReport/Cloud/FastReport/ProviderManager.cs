/*
 * Keeps the active cloud provider, and the objects drawn from it, in static properties shared by
 * the whole process. SetProvider fills them in one pass: it stores the providers and loads the
 * subscription list and user settings from the server. It then picks the default subscription and
 * chooses the reports or the templates file provider.
 */
using System.Collections.Generic;
using System.Linq;
using FastReport.Cloud.FastReport.Models;
using FastReport.Cloud.FastReport.ListViewCloud.Modes;

namespace FastReport.Cloud.FastReport
{
    internal static class ProviderManager
    {
        public static IFRCloudProvider Provider
        {
            get;
            set;
        }
        public static IFRCloudDataSourcesProvider DataSourcesProvider
        {
            get;
            set;
        }
        public static ICollection<SubscriptionVM> Subscriptions
        {
            get;
            set;
        }
        public static SubscriptionVM Subscription
        {
            get;
            set;
        }
        public static IFRCloudFilesProvider FilesProvider
        {
            get;
            set;
        }
        public static IFRCloudUserSettingsProvider UserSettingsProvider
        {
            get;
            set;
        }

        public static void SetProvider(IFRCloudProvider provider, CloudFilesMode filesMode)
        {
            Provider = provider;
            DataSourcesProvider = provider.DataSources;
            // Blocking network call; SetProvider does not return until the subscription list has
            // arrived.
            Subscriptions = provider.Subscriptions.GetSubscriptions();
            UserSettingsProvider = provider.UserSettings;
            // Must stay after the assignments of Subscriptions and UserSettingsProvider, which
            // GetDefaultSubscription reads.
            Subscription = GetDefaultSubscription();

            // Any mode other than Reports selects the templates provider.
            FilesProvider = filesMode == CloudFilesMode.Reports
                ? Provider.Reports : Provider.Templates;

        }

        private static SubscriptionVM GetDefaultSubscription()
        {
            var defaultSubscriptionId = UserSettingsProvider.GetUserSettings().DefaultSubscription;
            foreach (var sub in Subscriptions)
            {
                if (sub.Id == defaultSubscriptionId) return sub;
            }

            // Falls back to the first subscription when none matches the user's default; an empty
            // list makes First throw InvalidOperationException.
            return Subscriptions.First();
        }
    }
}

/*
 * Holds the active cloud provider and its sub-providers in static properties shared by the other
 * ListViewCloud managers. SetProvider fills them in a fixed order: Subscriptions and
 * UserSettingsProvider must be assigned before GetDefaultSubscription runs, because it reads both.
 * FilesProvider points at the Reports store in Reports mode and at Templates in any other mode.
 */
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Cloud.FastReport.Models;
using System.Linq;
using System.Collections.Generic;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    internal static class ProviderManager
    {
        public static IFRCloudProvider Provider { get; set; }
        public static IFRCloudDataSourcesProvider DataSourcesProvider { get; set; }
        public static ICollection<SubscriptionVM> Subscriptions { get; set; }
        public static SubscriptionVM Subscription { get; set; }
        public static IFRCloudFilesProvider FilesProvider { get; set; }
        public static IFRCloudUserSettingsProvider UserSettingsProvider { get; set; }


        public static void SetProvider(IFRCloudProvider provider, Modes.CloudFilesMode filesMode)
        {
            Provider = provider;
            DataSourcesProvider = provider.DataSources;
            Subscriptions = provider.Subscriptions.GetSubscriptions();
            UserSettingsProvider = provider.UserSettings;
            Subscription = GetDefaultSubscription();

            FilesProvider = filesMode == Modes.CloudFilesMode.Reports ? Provider.Reports : Provider.Templates;
        }

        private static SubscriptionVM GetDefaultSubscription()
        {
            var defaultSubscriptionId =  UserSettingsProvider.GetUserSettings().DefaultSubscription;

            foreach(var s in Subscriptions)
            {
                if(s.Id == defaultSubscriptionId)
                    return s;
            }
            // Falls back to the first subscription when none matches the default id. An empty
            // collection makes First throw InvalidOperationException.
            return Subscriptions.First();
        }
    }
}

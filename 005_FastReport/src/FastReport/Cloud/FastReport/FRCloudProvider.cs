/*
 * Bundles one instance of each cloud provider behind the IFRCloudProvider interface. The
 * constructor creates all five with the same AuthService, and the properties expose those
 * instances through their interfaces. Templates and Reports share the IFRCloudFilesProvider type,
 * so callers choose between them by property.
 */
using FastReport.Auth;

namespace FastReport.Cloud.FastReport
{
    internal class FRCloudProvider : IFRCloudProvider
    {
        private readonly FRCloudSubscriptionsProvider _subscriptions;
        private readonly FRCloudTemplatesProvider _templates;
        private readonly FRCloudReportsProvider _reports;
        private readonly FRCloudDataSourcesProvider _dataSources;
        private readonly FRCloudUserSettingsProvider _userSettings;

        public IFRCloudFilesProvider Templates => _templates;

        public IFRCloudFilesProvider Reports => _reports;

        public IFRCloudSubscriptionsProvider Subscriptions => _subscriptions;

        public IFRCloudDataSourcesProvider DataSources => _dataSources;

        public IFRCloudUserSettingsProvider UserSettings => _userSettings;

        /// <summary>
        /// Every provider is created here, up front; none is built later on demand.
        /// </summary>
        public FRCloudProvider(AuthService authService)
        {
            _subscriptions = new FRCloudSubscriptionsProvider(authService);
            _templates = new FRCloudTemplatesProvider(authService);
            _reports = new FRCloudReportsProvider(authService);
            _dataSources = new FRCloudDataSourcesProvider(authService);
            _userSettings = new FRCloudUserSettingsProvider(authService);
        }
    }
}

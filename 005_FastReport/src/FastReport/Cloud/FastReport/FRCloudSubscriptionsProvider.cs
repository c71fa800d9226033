/*
 * Reads the account's subscriptions from the management API, either blocking or awaitable, and
 * unwraps the list from its SubscriptionsVM envelope. Both methods share one GET request builder.
 */
using System.Threading.Tasks;
using System.Net;
using FastReport.Auth;
using FastReport.Cloud.FastReport.Models;
using System.Collections.Generic;

namespace FastReport.Cloud.FastReport
{
    internal class FRCloudSubscriptionsProvider : HttpMessages, IFRCloudSubscriptionsProvider
    {
        private const string API_SUBSCRIPTIONS_BASEPATH = "api/manage/v1/Subscriptions/";

        public ICollection<SubscriptionVM> GetSubscriptions()
        {
            var sub = Send<SubscriptionsVM>(GetRequest());

            return sub.Subscriptions;
        }

        /// <summary>
        /// A new request is built for each call, because an HttpWebRequest serves a single
        /// exchange.
        /// </summary>
        private HttpWebRequest GetRequest()
        {
            return GetHttpWebRequest(API_SUBSCRIPTIONS_BASEPATH, "GET", APPLICATION_JSON);
        }

        public async Task<ICollection<SubscriptionVM>> GetSubscriptionsAsync()
        {
            // Returns the inner collection rather than the envelope.
            var sub = await SendAsync<SubscriptionsVM>(GetRequest());

            return sub.Subscriptions;
        }

        public FRCloudSubscriptionsProvider(AuthService authService) : base(authService)
        {
        }
    }
}

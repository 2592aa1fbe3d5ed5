using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Text;

namespace Autodesk.DataExchange.Events
{
    /// <summary>
    /// Handles L3 Subscribe and Unsubscribe calls with the L3 API.
    /// </summary>
    internal class EventsController: IEventsController
    {
        private IAuth auth;
        private ILogger logger;
        /// <summary>
        /// Subscriptions that are currently active for Autodesk Data Exchange
        /// </summary>
        internal List<Subscription> Subscriptions { get; set; }

        /// <summary>
        /// Internal setter, so another IL3API implementation can replace the L3API instance the
        /// constructor creates.
        /// </summary>
        internal IL3API L3API { get; set; }

        private PubnubSDK pubnubSDK;
        public event EventHandler<ExchangeUpdatedEventArgs>? ExchangeModified;

        /// <summary>
        /// Method to receive the Exchange Modified Events
        /// </summary>
        /// <param name="e"> event arguments for the exchange data sent </param>
        public void OnExchangeModified(ExchangeUpdatedEventArgs e)
        {
            // Raising with no handlers attached does nothing, because of the null-conditional
            // invoke.
            ExchangeModified?.Invoke(this, e);
        }

        /// <summary>
        /// The constructor attaches this instance to the static PubnubSDK.ExchangeModified event.
        /// The static event keeps a reference to the instance for as long as the handler stays
        /// attached.
        /// </summary>
        public EventsController(IAuth auth, ILogger logger)
        {
            this.auth = auth;
            this.logger = logger;
            this.Subscriptions = new List<Subscription>();
            this.L3API = new L3API();

            //Subscribing to the exchange modified event received from the Pubnub SDK
            PubnubSDK.ExchangeModified += ExchangeModifiedDataReceived;
        }

        /// <summary>
        /// Subscribe to Exchange Update events for a specific exchange
        /// </summary>
        /// <param name="exchangeID"> Exchange ID </param>
        public async void SubscribeToExchangeUpdateEvent(string exchangeID)
        {
            // The method returns void, so callers cannot await it or observe its failures. Every
            // exception is caught and logged here instead.
            try
            {
            DateTime currentTime = DateTime.UtcNow;
            // The expiry is 11 months ahead in UTC. AddMonths clamps the day, so the 31st of a
            // month plus 11 months lands on the 30th when the target month has 30 days.
            currentTime = currentTime.AddMonths(11);
            // The same string is sent to the service and stored on the Subscription, so the cached
            // expiry matches what was requested.
            string expiryTime = currentTime.ToString("yyyy-MM-ddTHH:mm:ssZ");

            // Both URNs point at the same exchange. Channel is the bare exchange ID, which is the
            // key that Unsubscribe and the init pass match on later.
            StringContent content = new StringContent(JsonConvert.SerializeObject(new L3SubscriptionRequestBody
            {
                EntityUrn = "urn:autodesk.data:exchange:" + exchangeID,
                PermissionUrn = "urn:autodesk.data:exchange:" + exchangeID,
                EventType = Constants.L3UpdateEvent,
                Protocol = "WSS",
                Channel = exchangeID,
                SubscriptionExpiry = expiryTime
            }), Encoding.UTF8, "application/json");

            HTTPResponse httpResponse = await L3API.L3SubscribeAPICall(content, auth);
            // Only 200 counts as success. Any other status is logged and nothing is added to
            // Subscriptions.
            if (httpResponse.StatusCode != 200)
            {
                logger.Error($"L3 Subscription API Call failed for Exchange-ID: {exchangeID}", nameof(SubscribeToExchangeUpdateEvent));
                logger.Error($"API Response: { httpResponse.Response } | Status Code: { httpResponse.StatusCode }", nameof(SubscribeToExchangeUpdateEvent));
                return;
            }

            // A null body fails at the null-forgiving dereference below, and that exception lands
            // in the catch.
            L3SubscriptionResponse? deserializedResponse = JsonConvert.DeserializeObject<L3SubscriptionResponse>(httpResponse.Response);

            Subscription sub = new Subscription
            {
                SubscriptionID = deserializedResponse!.SubscriptionID,
                Channel = deserializedResponse.Channel,
                SubscriptionExpiry = expiryTime
            };

            // Channel comes from the response, not from exchangeID.
            // UnsubscribeToExchangeUpdateEvent finds entries by that Channel.
            Subscriptions.Add(sub);

            if (pubnubSDK != null)
            {
                logger.Information("Exchange-ID: " + exchangeID + " subscribed to Pubnub", nameof(SubscribeToExchangeUpdateEvent));
            }
            }
            catch (Exception ex)
            {
                logger.Error($"L3 Subscription failed for Exchange-ID: {exchangeID} | {ex.Message}", nameof(SubscribeToExchangeUpdateEvent));
            }
        }

        /// <summary>
        /// Un-subscribe to Exchange Update events for a specific exchange
        /// </summary>
        /// <param name="exchangeID"> Exchange ID </param>
        /// <param name="isValid"> Flag to check if the call is for an exchange in the permission list which can be unsubscribed </param>
        public async Task UnsubscribeToExchangeUpdateEvent(string exchangeID, bool isValid = true)
        {
            // Find returns only the first match, so one call removes one entry per channel. An
            // unknown exchange ID returns without any network call.
            var removedSubscription = Subscriptions.Find(subscription => subscription.Channel == exchangeID);
            if (removedSubscription != null)
            {
                HTTPResponse httpResponse = await L3API.L3UnsubscribeAPICall(auth, subscriptionID: removedSubscription.SubscriptionID);
                // On failure the subscription stays in the list, so a later call can try again.
                if (httpResponse.StatusCode != 200)
                {
                    logger.Error($"L3 Delete a Subscription API Call failed for Exchange-ID: {exchangeID}", nameof(UnsubscribeToExchangeUpdateEvent));
                    logger.Error($"API Response: { httpResponse.Response } | Status Code: { httpResponse.StatusCode }", nameof(UnsubscribeToExchangeUpdateEvent));
                    return;
                }

                Subscriptions.Remove(removedSubscription);
                logger.Information("Exchange-ID: " + exchangeID + " successfully unsubscribed", nameof(UnsubscribeToExchangeUpdateEvent));
            }
        }

        /// <summary>
        /// Event handler for the Exchange Updated Pubnub events
        /// </summary>
        /// <param name="sender"> Object type of the caller </param>
        /// <param name="responseData"> The exchange data from pubnub </param>
        public void ExchangeModifiedDataReceived(object? sender, PubNubResponse responseData)
        {
            // Data must be non-null. A payload without it throws NullReferenceException back to
            // whoever raised the PubnubSDK event.
            ExchangeUpdatedEventArgs exchangeUpdatedEventArgs = new ExchangeUpdatedEventArgs
            {
                ExchangeID = responseData.Data!.ExchangeID,
                CollectionID = responseData.Data!.CollectionID,
                RevisionID = responseData.Data!.RevisionID,
                UpdateTime = responseData.Time
            };

            OnExchangeModified(exchangeUpdatedEventArgs);
        }

        /// <summary>
        /// At Init, renews or creates the subscriptions for the cached exchanges that were read
        /// and unsubscribes from the user's subscriptions that are not in the cached exchanges list.
        /// </summary>
        /// <param name="validCachedExchanges"> List of valid exchanges</param>
        public async Task SetSubscribeStatusForCachedExchanges(List<Core.Models.DataExchange> validCachedExchanges)
        {
            // If the existing exchanges have already been subscribed to before the app was restarted
            // do not call the API again
            if (pubnubSDK == null)
            {
                //The call to get the pubnub token, which is currently not being used.
                await GetPubnubCredentials();

                // The map is keyed by channel. If two subscriptions share a channel, only the last
                // one is kept and considered below.
                var subscriptionsMap = new Dictionary<string, Subscription>();
                //Get all subscriptions made by the user
                Subscriptions.Clear();
                // Rebuilds the list from the server. If a page fails, Subscriptions holds only the
                // pages fetched before it.
                await FetchAllSubscriptions();
                logger.Information("All active subscriptions: " + Subscriptions.Count.ToString(), nameof(SetSubscribeStatusForCachedExchanges));

                foreach (var sub in Subscriptions)
                {
                    subscriptionsMap[sub.Channel] = sub;
                }

                if (subscriptionsMap.Count > 0 || validCachedExchanges.Count > 0)
                {
                    // Exchanges not loaded from Read keep their key in the map, so their
                    // subscriptions are treated as stale below.
                    foreach (var exchange in validCachedExchanges)
                    {
                        // Check if the exchange is loaded from PostCreate or Read Event because subscription only needs to happen there
                        if (exchange.IsExchangeFromRead)
                        {
                            if (subscriptionsMap.ContainsKey(exchange.ExchangeID))
                            {
                                var subscription = subscriptionsMap[exchange.ExchangeID];
                                // A string ending in Z parses to local time, which is why the
                                // difference is taken against DateTime.Now.
                                var expiryTime = DateTime.Parse(subscription.SubscriptionExpiry);
                                // Days truncates, so 179 days and 23 hours counts as 179.
                                var days = (expiryTime - DateTime.Now).Days;
                                // Renews when fewer than 180 days remain. With an 11-month expiry,
                                // one made 6 months ago has about 150 days left and is renewed;
                                // one made 4 months ago has about 210 days left and is not.
                                if (days < 180)
                                {
                                    // Expiring soon so renew subscription
                                    DateTime time = DateTime.UtcNow;
                                    time = time.AddMonths(11);
                                    var newExtendedTime = time.ToString("yyyy-MM-ddTHH:mm:ssZ");
                                    //Call the L3 Patch API for updating subscription
                                    if (await UpdateSubscription(subscription, newExtendedTime))
                                    {
                                        // The cached expiry changes only after the PATCH succeeds.
                                        // A failed PATCH keeps the old value, so the next init
                                        // tries again.
                                        subscription.SubscriptionExpiry = newExtendedTime;
                                        logger.Information("Patch subscription expiry successful for exchange-ID: " + exchange.ExchangeID, nameof(SetSubscribeStatusForCachedExchanges));
                                    }
                                }
                                logger.Information("Pubnub subscribe calling for " + exchange.ExchangeID, nameof(SetSubscribeStatusForCachedExchanges));
                                logger.Information("Pubnub subscribe called for " + exchange.ExchangeID, nameof(SetSubscribeStatusForCachedExchanges));
                            }
                            else
                            {
                                // Not subscribed so subscribe to the exchange
                                SubscribeToExchangeUpdateEvent(exchange.ExchangeID);
                            }
                            // Removing the key marks this subscription as wanted. Whatever is left
                            // in the map after the loop is unsubscribed.
                            subscriptionsMap.Remove(exchange.ExchangeID);
                        }
                    }

                    // Remove any subscriptions that are associated with the user but don't appear in the cache map or permission map
                    if (subscriptionsMap.Count > 0)
                    {
                        // Unsubscribe the stale pubnub event
                        foreach (var staleSubscription in subscriptionsMap.Values)
                        {
                            // Calls run one at a time. Each success also removes the entry from
                            // Subscriptions, which is a different collection from the map being
                            // enumerated.
                            await UnsubscribeToExchangeUpdateEvent(staleSubscription.Channel, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function calls the L3 Patch API for renewing the subscription
        /// </summary>
        /// <param name="subscription">subscription to be renewed</param>
        /// <param name="newTime">updated expiry to be sent in the body</param>
        /// <returns> True if succcessful </returns>
        private async Task<bool> UpdateSubscription(Subscription subscription, string newTime)
        {
            StringContent updatedContent = new StringContent(JsonConvert.SerializeObject(new PatchSubscriptionRequestBody
            {
                SubscriptionExpiry = newTime
            }), Encoding.UTF8, "application/json");

            HTTPResponse httpResponse = await L3API.L3PatchSubscriptionAPICall(updatedContent, auth, subscriptionID: subscription.SubscriptionID);

            // Returns false instead of throwing, so the caller can leave the cached expiry
            // unchanged.
            if (httpResponse.StatusCode != 200)
            {
                logger.Error($"L3 Patch Subscription API Call failed for Exchange-ID: { subscription.Channel }", nameof(UpdateSubscription));
                logger.Error($"API Response: { httpResponse.Response } | Status Code: { httpResponse.StatusCode }", nameof(UpdateSubscription));
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function calls the L3 API to get the list of subscriptions a user has 
        /// </summary>
        private async Task FetchAllSubscriptions()
        {
            // The first page uses the full constant URL. Later pages append the server's relative
            // NextUrl to EventsAPIBaseURL.
            var url = Constants.L3SubscriptionsURL;
            PaginatedSubscriptionsResponse? subscriptionResults = null;

            while (url != null)
            {
                HTTPResponse httpResponse = await L3API.L3GetAllSubscriptions(url, auth);

                if (httpResponse.StatusCode != 200)
                {
                    logger.Error($"L3 Get All Subscriptions API Call failed.", nameof(FetchAllSubscriptions));
                    logger.Error($"API Response: { httpResponse.Response } | Status Code: { httpResponse.StatusCode }", nameof(FetchAllSubscriptions));
                    // Returns with whatever pages were already added to Subscriptions.
                    return;
                }

                subscriptionResults = JsonConvert.DeserializeObject<PaginatedSubscriptionsResponse>(httpResponse.Response);

                Subscriptions.AddRange(subscriptionResults!.Results);
                // A null NextUrl marks the last page.
                if (subscriptionResults.Pagination.NextUrl == null)
                {
                    break;
                }
                url = Constants.EventsAPIBaseURL + subscriptionResults.Pagination.NextUrl;
            }
        }

        /// <summary>
        /// This function calls the L3 API to get the credentials/pubnub token that the user has access to
        /// </summary>
        private async Task GetPubnubCredentials()
        {
            HTTPResponse httpResponse = await L3API.L3GetCredentials(auth);

            // A failed call is only logged, and initialization continues.
            if (httpResponse.StatusCode != 200)
            {
                logger.Error($"L3 Get Credentials API Call failed", nameof(GetPubnubCredentials));
                logger.Error($"API Response: { httpResponse.Response } | Status Code: { httpResponse.StatusCode }", nameof(GetPubnubCredentials));
                return;
            }

            JsonConvert.DeserializeObject<L3CredentialsResponse>(httpResponse.Response);
        }
    }
}

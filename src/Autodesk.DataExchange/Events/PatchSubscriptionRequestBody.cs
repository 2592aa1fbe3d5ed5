using Newtonsoft.Json;
namespace Autodesk.DataExchange.Events
{
    /// <summary>
    /// Body of the request for patching a subscription.
    /// </summary>
    internal class PatchSubscriptionRequestBody
    {
        /// <summary>
        /// Uses the same key as the subscribe body. EventsController fills both from one date
        /// format.
        /// </summary>
        [JsonProperty("subscriptionExpiry")]
        public string? SubscriptionExpiry { get; set; }

    }
}

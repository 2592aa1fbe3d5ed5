/*
 * Carries the fields of a subscription request; each JsonProperty attribute fixes the camel-case
 * JSON key that Newtonsoft.Json uses for that property.
 */
using Newtonsoft.Json;
namespace Autodesk.DataExchange.Events
{
    internal class L3SubscriptionRequestBody
    {

        [JsonProperty("entityUrn")]
        public string? EntityUrn { get; set; }

        [JsonProperty("permissionUrn")]
        public string? PermissionUrn { get; set; }

        [JsonProperty("eventType")]
        public string? EventType { get; set; }

        [JsonProperty("protocol")]
        public string? Protocol { get; set; }

        [JsonProperty("channel")]
        public string? Channel { get; set; }

        /// <summary>
        /// A plain string, so its date format is not checked here.
        /// </summary>
        [JsonProperty("subscriptionExpiry")]
        public string? SubscriptionExpiry { get; set; }

    }
}

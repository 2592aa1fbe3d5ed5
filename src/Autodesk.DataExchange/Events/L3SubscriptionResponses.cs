/*
 * Two plain response shapes: a subscription's identifier and channel, and a pair of subscription
 * and cipher keys.
 */
namespace Autodesk.DataExchange.Events
{
    internal class L3SubscriptionResponse
    {
        public string? SubscriptionID { get; set; }

        public string? Channel { get; set; }

    }

    internal class L3CredentialsResponse
    {
        public string? PubNubSubscriptionKey { get; set; }
        public string? PubNubCipherKey { get; set; }
    }
}

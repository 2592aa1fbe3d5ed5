/*
 * Checks how the SDK's EventsController keeps exchange-update subscriptions against the server
 * StandIn runs. Subscribing adds a subscription whose Channel is the exchange id, and
 * unsubscribing removes it and sends a DELETE for its SubscriptionID. Subscribing the cached
 * exchanges twice leaves a single subscription. Both tests first create a real exchange through
 * ExchangeJobTests.NewExchange, and they poll with WpfUiHost.WaitUntilAsync rather than asserting
 * as soon as the subscribe call returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Events;
using Xunit;

namespace DataExchange.Tests.SdkJobs
{
    public class EventJobTests
    {
        [Fact]
        public async Task ConnectorSubscribesToAndUnsubscribesFromExchangeUpdates()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Watched");
            // Cast to the concrete EventsController so the test can read its Subscriptions list.
            var events = (EventsController)client.EventsController;

            client.EventsController.SubscribeToExchangeUpdateEvent(id.ExchangeId);
            // The null-conditional skips any null entry in Subscriptions while polling.
            await WpfUi.WpfUiHost.WaitUntilAsync(() => events.Subscriptions.Any(s => s?.Channel == id.ExchangeId));
            // Single also asserts that exactly one subscription exists for this channel.
            var subscription = events.Subscriptions.Single(s => s.Channel == id.ExchangeId);

            await client.EventsController.UnsubscribeToExchangeUpdateEvent(id.ExchangeId);
            Assert.DoesNotContain(events.Subscriptions, s => s.Channel == id.ExchangeId);
            // RequestsOf filters StandIn's request log by the subscription id, so the DELETE must
            // match the log's "METHOD path -> status" form exactly.
            Assert.Contains(StandIn.RequestsOf(subscription.SubscriptionID), r => r == $"DELETE /fevnt/v1/subscriptions/{subscription.SubscriptionID} -> 200");
        }

        [Fact]
        public async Task CachedExchangesReadBeforeAreSubscribedAtStartAndASecondStartKeepsOneSubscription()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Cached");
            var events = (EventsController)client.EventsController;
            // IsExchangeFromRead marks the exchange as one read earlier, which is the kind the
            // start-up call subscribes.
            var cached = new List<Autodesk.DataExchange.Core.Models.DataExchange> { new Autodesk.DataExchange.Core.Models.DataExchange { ExchangeID = id.ExchangeId, IsExchangeFromRead = true } };

            await events.SetSubscribeStatusForCachedExchanges(cached);
            await WpfUi.WpfUiHost.WaitUntilAsync(() => events.Subscriptions.Any(s => s?.Channel == id.ExchangeId));
            // The second call runs after the subscription exists; the assertion below shows it
            // adds no duplicate.
            await events.SetSubscribeStatusForCachedExchanges(cached);

            Assert.Single(events.Subscriptions, s => s.Channel == id.ExchangeId);
        }
    }
}

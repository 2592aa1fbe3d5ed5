/*
 * Checks behaviour the SDK's jobs depend on, each seen through the public Client. Large syncs are
 * split into several requests and reads are paged, and a model can be read as it was at an earlier
 * revision. Throttled (429) and unavailable (503) answers are retried, and error statuses become
 * ApiException values. An exchange with no data gives a successful response with no model.
 * StandIn.Server.FailNext queues error answers for a path, and StandIn.RequestsOf reads back the
 * logged requests to confirm what the SDK sent. Reads use a client with its own connector name, so
 * they cannot be served from the writer's cache.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Exceptions;
using Xunit;

namespace DataExchange.Tests.SdkJobs
{
    /// <summary>The rules the SDK's jobs rest on, seen through the SDK against the stand-in.</summary>
    public class RuleTests
    {
        [Fact]
        public async Task LargeModelIsSyncedInBatchesAndReadBackPageByPage()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Large");
            var model = ElementDataModel.Create(client);
            // The assertions below expect 300 elements to take at least two sync requests and at
            // least two asset pages.
            for (int i = 0; i < 300; i++)
            {
                model.AddElement(new ElementProperties("column-" + i, "Column " + i, "Columns", "Round", "D300"));
            }
            var watch = Stopwatch.StartNew();
            Assert.True((await client.SyncExchangeDataAsync(id, model)).Value);
            Assert.True(StandIn.RequestsOf(id.ExchangeId).Count(r => r.Contains(":sync ->")) >= 2);

            // A separate connector name gives this client its own cache, so the 300 elements
            // really come back from the server.
            var read = (await StandIn.NewClient("SdkJobTests.Large").GetElementDataModelAsync(id)).Value;
            Assert.Equal(300, read.Elements.Count());
            Assert.True(StandIn.RequestsOf(id.ExchangeId).Count(r => r.StartsWith("GET") && r.Contains("/assets?")) >= 2);
            // The 20 s budget covers the batched sync and the paged read together.
            Assert.True(watch.ElapsedMilliseconds < 20000, watch.ElapsedMilliseconds + " ms");
        }

        [Fact]
        public async Task ModelIsReadAsItWasAtAnEarlierRevision()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Revisions");
            var model = ElementDataModel.Create(client);
            var beam = model.AddElement(new ElementProperties("beam-1", "Beam 1", "Beams", "W", "W12"));
            // The first sync stores Mark B-1; the second stores B-2 plus a second beam.
            await beam.CreateInstanceParameterAsync(new Parameter("Mark", "B-1"));
            await client.SyncExchangeDataAsync(id, model);
            beam.UpdateInstanceParameter(beam.FindInstanceParameter("Mark").SchemaId, "B-2");
            model.AddElement(new ElementProperties("beam-2", "Beam 2", "Beams", "W", "W12"));
            await client.SyncExchangeDataAsync(id, model);

            // With creation and two syncs the list holds three revisions. Index 1 must be the
            // first sync's, because only that state has a single beam marked B-1, so the list runs
            // newest first.
            var revisions = (await client.GetExchangeRevisionsAsync(id)).Value.Select(r => r.Id).ToList();
            var earlier = (await StandIn.NewClient("SdkJobTests.Revisions").GetElementDataModelAsync(id, null, revisions[1])).Value;
            Assert.Equal("B-1", earlier.Elements.Single().FindInstanceParameter("Mark").Value);
        }

        [Fact]
        public async Task ThrottledAndUnavailableAnswersAreRetried()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Retried");
            // Two failures are queued for the snapshots path, 429 then 503, so only the third
            // attempt gets a 200.
            StandIn.Server.FailNext("/exchanges/" + id.ExchangeId + "/snapshots", 429);
            StandIn.Server.FailNext("/exchanges/" + id.ExchangeId + "/snapshots", 503);

            // The single revision is the one made at creation.
            Assert.Single((await client.GetExchangeRevisionsAsync(id)).Value);
            // The last three characters of each log line are the status, so the log shows the two
            // failed attempts before the success.
            Assert.Equal(new[] { "429", "503", "200" }, StandIn.RequestsOf(id.ExchangeId + "/snapshots").Select(r => r.Substring(r.Length - 3)));
        }

        [Fact]
        public async Task ErrorAnswersBecomeApiExceptions()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Refused");
            // One 409 is queued for the details path; its message must carry the word "conflict".
            StandIn.Server.FailNext("/exchanges/" + id.ExchangeId, 409);

            var conflict = Assert.IsType<ApiException>((await client.GetExchangeDetailsAsync(id)).Errors.Single().Exception);
            Assert.Equal(409, conflict.StatusCode);
            Assert.Contains("conflict", conflict.Message);
            // An unknown exchange id makes the model read fail with 404 instead of returning an
            // empty model.
            var missing = new DataExchangeIdentifier { CollectionId = id.CollectionId, ExchangeId = "no-such-exchange", HubId = id.HubId };
            var notFound = Assert.IsType<ApiException>((await client.GetElementDataModelAsync(missing)).Errors.Single().Exception);
            Assert.Equal(404, notFound.StatusCode);
        }

        [Fact]
        public async Task AnExchangeWithNoDataHasNoModel()
        {
            var id = await ExchangeJobTests.NewExchange(StandIn.NewClient(), "Empty");

            // The exchange was created but never synced, so the read succeeds and Value is null
            // rather than an error.
            var response = await StandIn.NewClient("SdkJobTests.Empty").GetElementDataModelAsync(id);
            Assert.True(response.IsSuccess);
            Assert.Null(response.Value);
        }
    }
}

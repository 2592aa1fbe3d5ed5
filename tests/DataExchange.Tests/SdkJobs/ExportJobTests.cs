/*
 * Checks the three export paths on one synced exchange. These are a STEP file, a folder holding
 * one OBJ file, and viewable generation, whose completion arrives through the
 * ViewableGenerationCompleted event. The last part confirms the upload and registration requests
 * in StandIn's request log.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using Xunit;

namespace DataExchange.Tests.SdkJobs
{
    public class ExportJobTests
    {
        [Fact]
        public async Task ExchangeIsExportedAsStepAndObjAndGetsAViewable()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Exported");
            await client.SyncExchangeDataAsync(id, ModelJobTests.BuildModel(client));

            // Returns a file path; STEP files begin with the ISO-10303-21 header, and this one
            // must also mention the exchange id.
            string step = client.DownloadCompleteExchangeAsSTEP(id).Value;
            Assert.StartsWith("ISO-10303-21;", File.ReadAllText(step));
            Assert.Contains(id.ExchangeId, File.ReadAllText(step));
            // The OBJ export returns a folder; Single asserts that it holds exactly one .obj file,
            // whose "o" line names the exchange.
            string objFolder = client.DownloadCompleteExchangeAsOBJ(id.ExchangeId, id.CollectionId).Value;
            Assert.Contains("o " + id.ExchangeId, File.ReadAllText(Directory.GetFiles(objFolder, "*.obj").Single()));

            // A TaskCompletionSource turns the event into something the test can await;
            // TrySetResult ignores any later raises.
            var completed = new TaskCompletionSource<ViewableDetails>();
            // The event's sender is the ViewableDetails, not the client.
            client.ViewableGenerationCompleted += (sender, e) => completed.TrySetResult((ViewableDetails)sender);
            Assert.True((await client.GenerateViewableAsync(id.ExchangeId, id.CollectionId)).Value);
            Assert.Equal(ViewableGenerationStatus.Success, (await completed.Task).Status);
            var calls = StandIn.RequestsOf(id.ExchangeId);
            Assert.Contains(calls, r => r.StartsWith("POST") && r.Contains(id.ExchangeId + "/binaries:upload"));
            Assert.Contains(calls, r => r.StartsWith("POST") && r.Contains("/viewable:registration -> 200"));
        }
    }
}

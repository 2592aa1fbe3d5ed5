/*
 * Exercises creating, reading, listing and deleting exchanges through the SDK Client against the
 * server StandIn runs, and supplies the helpers other test classes use to get a fresh exchange.
 * CreateExchange sends an ACC create request for StandIn's seeded project and folder and returns
 * the ExchangeDetails. NewExchange turns those details into the DataExchangeIdentifier that most
 * SDK calls take, with the hub taken from StandIn.Project. The read test syncs one model so the
 * exchange gains a second revision. The delete test checks both the folder listing and that
 * reading details afterwards yields a 404 ApiException.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Models;
using Xunit;

namespace DataExchange.Tests.SdkJobs
{
    public class ExchangeJobTests
    {
        /// <summary>
        /// Creates an exchange named name and returns only the ids later calls need: collection,
        /// exchange and StandIn's hub.
        /// </summary>
        internal static async Task<DataExchangeIdentifier> NewExchange(Client client, string name)
        {
            var details = await CreateExchange(client, name);
            return new DataExchangeIdentifier { CollectionId = details.CollectionID, ExchangeId = details.ExchangeID, HubId = StandIn.Project.HubId };
        }

        /// <summary>
        /// Targets StandIn's seeded project and its exchanges folder, so every exchange made here
        /// lands in the folder the listing tests read.
        /// </summary>
        internal static async Task<ExchangeDetails> CreateExchange(Client client, string name)
        {
            var response = await client.CreateExchangeAsync(new ExchangeCreateRequestACC
            {
                Host = client.SDKOptions.HostingProvider,
                FileName = name,
                ACCFolderURN = StandIn.Folder,
                ProjectId = StandIn.Project.ProjectId,
                HubId = StandIn.Project.HubId,
                ProjectType = ProjectType.ACC,
                Description = "made by a test",
            });
            // Value holds the created exchange's details; callers read its ids and URNs.
            return response.Value;
        }

        [Fact]
        public async Task ExchangeIsCreatedInAProjectFolder()
        {
            var client = StandIn.NewClient();
            var details = await CreateExchange(client, "Created");

            Assert.Equal("Created", details.DisplayName);
            Assert.Equal(StandIn.Folder, details.FolderUrn);
            Assert.False(string.IsNullOrEmpty(details.CollectionID));
        }

        [Fact]
        public async Task ExchangeDetailsVersionsRevisionsAndFolderListingAreRead()
        {
            var client = StandIn.NewClient();
            var created = await CreateExchange(client, "Detailed");
            var id = new DataExchangeIdentifier { CollectionId = created.CollectionID, ExchangeId = created.ExchangeID, HubId = StandIn.Project.HubId };
            // Syncing a model adds a revision after the one made at creation, so the version URN
            // changes and two revisions are listed below.
            await client.SyncExchangeDataAsync(id, ModelJobTests.BuildModel(client));

            var details = (await client.GetExchangeDetailsAsync(id)).Value;
            Assert.Equal("Detailed", details.DisplayName);
            // ProjectName is the name StandIn gave its project, and ConnectorName is NewClient's
            // default connector name.
            Assert.Equal("Stand-in Project", details.ProjectName);
            Assert.Equal("US", details.HubRegion);
            Assert.Equal("SdkJobTests", details.Attributes["ConnectorName"]);
            string version = (await client.GetLatestExchangeVersionAsync(id)).Value;
            // The latest version equals the details' FileVersionUrn but differs from the one
            // returned at creation, because the sync made a new version.
            Assert.Equal(details.FileVersionUrn, version);
            Assert.NotEqual(created.FileVersionUrn, version);
            Assert.Equal(2, (await client.GetExchangeRevisionsAsync(id)).Value.Count());

            // The folder is listed directly through the hosting provider, and each entry's Item1
            // is compared with the exchange's FileUrn.
            var listed = await client.SDKOptions.HostingProvider.GetAllExchangesInfoAsync(StandIn.Project.ProjectId, StandIn.Folder, 0, false);
            Assert.Contains(listed.ExchangeIds, item => item.Item1 == details.FileUrn);
        }

        [Fact]
        public async Task ExchangeIsDeleted()
        {
            var client = StandIn.NewClient();
            var created = await CreateExchange(client, "Deleted");
            var id = new DataExchangeIdentifier { CollectionId = created.CollectionID, ExchangeId = created.ExchangeID, HubId = StandIn.Project.HubId };

            // Deletion is addressed by project and file URNs, not by the DataExchangeIdentifier.
            Assert.True((await client.DeleteExchangeAsync(created.ProjectUrn, created.FileUrn)).Value);

            var listed = await client.SDKOptions.HostingProvider.GetAllExchangesInfoAsync(StandIn.Project.ProjectId, StandIn.Folder, 0, false);
            Assert.DoesNotContain(listed.ExchangeIds, item => item.Item1 == created.FileUrn);
            // The details call does not throw after deletion: the failure comes back in the
            // response's Errors as an ApiException carrying the HTTP status.
            var error = Assert.IsType<Autodesk.DataExchange.Exceptions.ApiException>((await client.GetExchangeDetailsAsync(id)).Errors.Single().Exception);
            Assert.Equal(404, error.StatusCode);
        }
    }
}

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
        internal static async Task<DataExchangeIdentifier> NewExchange(Client client, string name)
        {
            var details = await CreateExchange(client, name);
            return new DataExchangeIdentifier { CollectionId = details.CollectionID, ExchangeId = details.ExchangeID, HubId = StandIn.Project.HubId };
        }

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
    }
}

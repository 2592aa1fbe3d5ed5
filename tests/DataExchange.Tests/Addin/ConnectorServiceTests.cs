using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AddinNETFramework;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using DataExchange.Tests.SdkJobs;
using Inventor;
using InventorConnector;
using InventorConnector.CADFramework.Models;
using InventorHost;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DataExchange.Tests.Addin
{
    /// <summary>The add-in's services: select, hide and show, the UI's service requests, parameter sync into iProperties, update check.</summary>
    public partial class ExchangeWorkflowTests
    {
        /// <summary>An exchange of a part with a body, loaded into an assembly (at its origin) that places a part of its own.</summary>
        private async Task<(ExchangeItem, Document, Connector, ComponentOccurrence)> LoadIntoAssemblyAsync(string name)
        {
            // The part is opened only to publish from, so its document is discarded.
            var (_, ui) = await OpenAsync(name + ".ipt", BodyPart);
            var item = await CreateAsync(ui, name);
            // Own:1 gives the assembly a second occurrence that the services must leave alone.
            var (assembly, loader) = await OpenAsync(name + ".iam", "{ 'type': 'assembly', 'occurrences': [ { 'name': 'Own:1', 'document': { 'type': 'part', 'name': 'Own.ipt' } } ] }");
            // The placement is set on the loader's form before the load that reads it, putting the
            // exchange's origin at 0, 0, 0.
            await loader.Forms.SetAsync(CustomFormId.AdvancedLoadOptions, ("placement-options-selector", "PlaceExchangeOriginAtXYZ"), ("x-input", "0"), ("y-input", "0"), ("z-input", "0"));
            await loader.Api.LoadExchangeAsync(Program.IdOf(item));
            return (item, assembly, loader, Program.ExchangeOccurrence(assembly));
        }

        /// <summary>
        /// Walks every property set in order and returns the first property of that name as text.
        /// It returns null when no set has it or its value is null. For example, "Description"
        /// gives "Bracket" for BodyPart.
        /// </summary>
        private static string IProperty(PropertySets sets, string name) =>
            (from PropertySet set in sets from Property property in set where property.Name == name select property.Value?.ToString()).FirstOrDefault();

        [Fact]
        public Task SelectElementsSelectsTheLoadedExchangesOccurrenceAndNothingForAnExchangeTheDocumentDoesNotHold() => OnInventor(async () =>
        {
            var (_, assembly, loader, occurrence) = await LoadIntoAssemblyAsync("Selected");

            // Elements are chosen by the exchange's name, the one given to CreateAsync.
            await loader.Api.SelectElementsAsync(new List<string> { "Selected" });
            // Exactly one object is selected: the exchange's occurrence, not Own:1.
            Assert.Same(occurrence, assembly.SelectSet.Cast<object>().Single());

            // A name the document does not hold leaves the selection empty rather than keeping the
            // earlier one.
            await loader.Api.SelectElementsAsync(new List<string> { "Not loaded here" });
            Assert.Empty(assembly.SelectSet);
        });

        [Fact]
        public Task HidingAnExchangeHidesItsOccurrenceAndRecordsItShowingBringsItBack() => OnInventor(async () =>
        {
            var (item, assembly, loader, occurrence) = await LoadIntoAssemblyAsync("Hidden");
            ComponentOccurrence own = ((AssemblyDocument)assembly).ComponentDefinition.Occurrences.Cast<ComponentOccurrence>().Single(o => o.Name == "Own:1");
            // Reads the visibility flag from the exchange record stored in the document, apart
            // from the occurrence itself.
            bool Recorded() => new ExchangeReader().ReadAssemblyExchange(assembly).Single(e => e.ExchangeID == item.ExchangeID).IsExchangeVisible;
            // An identifier not loaded here changes nothing, so both occurrences stay visible.
            await loader.SendAsync<SimpleBooleanResponse>(new SetExchangeVisibilityRequest { ExchangeIds = new[] { "not-loaded-here" }, Visible = false });
            Assert.True(occurrence.Visible && own.Visible);

            await loader.SendAsync<SimpleBooleanResponse>(new SetExchangeVisibilityRequest { ExchangeIds = new[] { item.ExchangeID }, Visible = false });
            // Only the exchange's occurrence hides, and the stored record turns false with it.
            Assert.Equal((false, true, false), (occurrence.Visible, own.Visible, Recorded()));

            await loader.SendAsync<SimpleBooleanResponse>(new SetExchangeVisibilityRequest { ExchangeIds = new[] { item.ExchangeID }, Visible = true });
            Assert.Equal((true, true), (occurrence.Visible, Recorded()));
        });

        [Fact]
        public Task ServiceRequestsAnswerTheExchangesLinkThumbnailDefaultNameTokenProgressStepsAndTakeTheWindowHandle() => OnInventor(async () =>
        {
            var (_, ui) = await OpenAsync("Served.ipt", BodyPart);
            await CreateAsync(ui, "Served");
            var exchange = (await ui.SendAsync<GetExchangesResponse>(new GetExchangesRequest { Filter = new ExchangeSearchFilter() })).Exchanges.Single();

            // The link ends with entityId= followed by the exchange's FileURN.
            Assert.EndsWith("entityId=" + exchange.FileURN, (await ui.SendAsync<GetExchangeLinkResponse>(new GetExchangeLinkRequest { Params = exchange })).Url);
            var thumbnail = await ui.SendAsync<GetExchangeThumbnailUrlResponse>(new GetExchangeThumbnailUrlRequest { ProjectId = exchange.ProjectURN, ExchangeId = exchange.FileURN });
            Assert.Equal($"{StandIn.Server.BaseUrl}/data/v1/projects/{exchange.ProjectURN}/items/{exchange.FileURN}/thumbnail", thumbnail.ThumbnailUrl);
            // With no parameters, the default name is "Untitled exchange".
            Assert.Equal("Untitled exchange", (await ui.SendAsync<GetExchangeNameResponse>(new GetExchangeNameRequest())).ExchangeName);
            Assert.Equal(A360LoginManager.GetInstance().GetOAuth2AccessToken(), (await ui.SendAsync<GetAccessTokenResponse>(new GetAccessTokenRequest())).AccessToken);
            var steps = await ui.SendAsync<GetProgressStepsResponse>(new GetProgressStepsRequest { Operation = "Load" });
            Assert.Equal(new[] { "Fetching exchange details", "Downloading exchange data", "Loading exchange" }, steps.Steps.Select(s => s.Title));
            await ui.SendAsync<SimpleBooleanResponse>(new SetUiWindowHandleRequest { UiWindowHandle = new IntPtr(0x1F00) });
            // The handle is read back from the application registry's process manager, proving the
            // request stored it there.
            Assert.Equal((nint)0x1F00, ((InteropBridge)ui.Bridge).GetApplicationRegistry().GetRequiredService<IProcessManager>().UiWindowHandle);
            // the categories of an exchange need its identifier
            var refused = await Assert.ThrowsAsync<InvalidOperationException>(() => ui.SendAsync<GetExchangeCategoriesResponse>(new GetExchangeCategoriesRequest()));
            Assert.Contains("Data Exchange Identifier cannot be null", refused.Message);
        });

        [Fact]
        public Task CancellingALoadEndsItsSessionAsCancelledByTheUserAndLoadsNothing() => OnInventor(async () =>
        {
            var (_, ui) = await OpenAsync("Cancelled.ipt", BodyPart);
            var item = await CreateAsync(ui, "Cancelled");
            var (target, loader) = await OpenAsync("CancelledTarget.ipt", BodyPart);
            int asked = StandIn.RequestsOf(item.ExchangeID).Count;
            // Not awaited, so the cancel can be sent while the load is running.
            Task load = loader.Api.LoadExchangeAsync(Program.IdOf(item));
            while (StandIn.RequestsOf(item.ExchangeID).Count == asked)
            {
                await Task.Delay(5); // the load has asked the cloud for the exchange
            }

            // Sent only once the load has reached the cloud, so it cancels a running load rather
            // than one not yet started.
            await loader.SendAsync<SimpleBooleanResponse>(new CancelOperationRequest());

            // The cancelled load ends in an exception of some kind.
            await Assert.ThrowsAnyAsync<Exception>(() => load);
            Assert.Empty(((PartDocument)target).ComponentDefinition.ReferenceComponents.ImportedComponents);
            // Session reports are JSON files in the shared Session-Reports folder. The single
            // LoadExchange report that mentions this exchange is picked out from those of other
            // tests.
            var session = Directory.GetFiles(Path.Combine(StandardAddInServer.ClientObj.SDKOptions.ConnectorRootPath, "Session-Reports"))
                .Select(file => JObject.Parse(File.ReadAllText(file))).Single(s => (string)s["OperationType"] == "LoadExchange" && s.ToString().Contains(item.ExchangeID));
            Assert.Equal("CancelledByUser", (string)session["Status"]);
        });

        [Fact]
        public Task IPropertiesOfALoadedExchangeComeFromItsParametersAndAfterReopeningFromTheAttributeSetOfTheSave() => OnInventor(async () =>
        {
            var (item, assembly, loader, occurrence) = await LoadIntoAssemblyAsync("SyncedAssembly");
            // This part's own Description is "Plate", so a later "Bracket" here can only come from
            // the exchange's parameters.
            var (part, partLoader) = await OpenAsync("SyncedPart.ipt", BodyPart.Replace("'Bracket'", "'Plate'"));
            await partLoader.Api.LoadExchangeAsync(Program.IdOf(item));
            // The part load left the part active, so the assembly is brought back before its
            // command runs.
            fixture.App.ActivateDocument(assembly);
            // These are the property sets of the document the exchange's occurrence references.
            PropertySets component = ((Document)occurrence.ReferencedDocumentDescriptor.ReferencedDocument).PropertySets;

            fixture.App.CommandManager.ControlDefinitions["AssemblyPropertiesCmd"].Execute();
            Assert.Null(IProperty(component, "Description")); // nothing selected: nothing synced
            fixture.App.InputEvents.Select(assembly, occurrence);
            // With the occurrence selected, the command copies the exchange's Description and
            // Thickness into its iProperties.
            fixture.App.CommandManager.ControlDefinitions["AssemblyPropertiesCmd"].Execute();
            Assert.Equal(("Bracket", "5 mm"), (IProperty(component, "Description"), IProperty(component, "Thickness")));

            // the save records the assembly's own parameters only (the part's stay with the part)
            assembly.Save();
            string saved = assembly.FullFileName;
            var records = assembly.AttributeSets.Cast<AttributeSet>().Select(set => set.Name).Where(name => name.StartsWith("DXSDKParam_"));
            // The set is named "DXSDKParam_" plus the FileURN with every ':' and '.' replaced by
            // '_'. For example, "urn:a.b" becomes "DXSDKParam_urn_a_b".
            Assert.Equal("DXSDKParam_" + item.FileURN.Replace(":", "_").Replace(".", "_"), records.Single());
            fixture.App.CloseDocument(assembly);
            // Closing drops the document's cache entry, so after reopening the values must come
            // from the saved attribute set.
            Assert.Null(ConnectorInventorModel.PropertyCacheManager.FindDocumentCacheByDisplayName("SyncedAssembly.iam"));

            assembly = fixture.App.OpenDocument(saved);
            occurrence = Program.ExchangeOccurrence(assembly);
            component = ((Document)occurrence.ReferencedDocumentDescriptor.ReferencedDocument).PropertySets;
            // A hand edit, which the next sync must overwrite with the exchange's value.
            component["Design Tracking Properties"]["Description"].Value = "changed by hand";
            fixture.App.InputEvents.Select(assembly, occurrence);
            fixture.App.CommandManager.ControlDefinitions["AssemblyPropertiesCmd"].Execute();
            Assert.Equal("Bracket", IProperty(component, "Description"));

            // in a part, the imported body's parameters become the part's iProperties
            fixture.App.ActivateDocument(part);
            fixture.App.InputEvents.Select(part, ((PartDocument)part).ComponentDefinition.ReferenceComponents.ImportedComponents.Cast<object>().Single());
            fixture.App.CommandManager.ControlDefinitions["PartiPropertiesCmd"].Execute();
            // The part's own "Plate" is replaced by the imported body's "Bracket".
            Assert.Equal("Bracket", IProperty(part.PropertySets, "Description"));
        });

        [Fact]
        public Task CheckConnectorUpdatesAnswersOutdatedOnceANewerVersionIsPublishedAndRefusesOneWithoutADownload() => OnInventor(async () =>
        {
            var (_, ui) = await OpenAsync("Updates.ipt", BodyPart);
            string connector = StandardAddInServer.ClientObj.SDKOptions.ConnectorName;
            // Before any newer version is published, no update is reported.
            Assert.False((await ui.SendAsync<CheckConnectorUpdatesResponse>(new CheckConnectorUpdatesRequest())).IsUpdateAvailable);

            // A version published with a null download URL makes the check fail, with a message
            // naming DownloadUrl.
            StandIn.Server.PublishConnectorVersion(connector, "99.0.0", null);
            var refused = await Assert.ThrowsAsync<InvalidOperationException>(() => ui.SendAsync<CheckConnectorUpdatesResponse>(new CheckConnectorUpdatesRequest()));
            Assert.Contains("DownloadUrl", refused.Message);

            // The same version published again, now with a download URL, is reported as the
            // available update.
            StandIn.Server.PublishConnectorVersion(connector, "99.0.0", StandIn.Server.BaseUrl + "/downloads/connector.msi");
            var answer = await ui.SendAsync<CheckConnectorUpdatesResponse>(new CheckConnectorUpdatesRequest());
            Assert.Equal((true, "99.0.0"), (answer.IsUpdateAvailable, answer.LatestVersion.Version));
        });
    }
}

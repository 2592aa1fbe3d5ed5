using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using DataExchange.Tests.SdkJobs;
using Inventor;
using InventorConnector;
using InventorConnector.CADFramework.Models;
using InventorConnector.ConnectorReadWriteModel;
using InventorConnector.CustomForm;
using InventorConnector.Enum;
using InventorHost;
using Xunit;

namespace DataExchange.Tests.Addin
{
    /// <summary>The add-in's exchange workflows: each test opens its documents and presses the button for each, as the host example does.</summary>
    [Collection("SessionManager")]
    public partial class ExchangeWorkflowTests : IClassFixture<ConnectorFixture>
    {
        private const string BodyPart = @"{ 'type': 'part', 'units': 'mm', 'features': ['Extrusion1'], 'bodies': ['Solid1'],
            'properties': { 'Design Tracking Properties': { 'Description': 'Bracket' } }, 'parameters': { 'Thickness': '5 mm' } }";

        private readonly ConnectorFixture fixture;

        public ExchangeWorkflowTests(ConnectorFixture fixture) => this.fixture = fixture;

        private Task OnInventor(Func<Task> work) => fixture.Inventor.RunAsync(async () => { await work(); return true; });

        /// <summary>Opens a document written under this name and starts the connector on it.</summary>
        private async Task<(Document, Connector)> OpenAsync(string name, string json)
        {
            Document document = fixture.App.OpenDocument(AddinSetup.WriteDocument(name, json));
            return (document, await Connector.OpenAsync(fixture.App));
        }

        private async Task<Connector> ActivateAsync(Document document)
        {
            fixture.App.ActivateDocument(document);
            return await Connector.OpenAsync(fixture.App);
        }

        private static Task<ExchangeItem> CreateAsync(Connector ui, string name) => AddinSetup.CreateExchangeAsync(ui.Api, name, "Inventor Workflows");

        /// <summary>A second SDK client, off Inventor's thread (the stand-in's sign-in waits on its own continuations).</summary>
        private static Task<T> ReadAsync<T>(Func<Autodesk.DataExchange.Client, Task<T>> read) => Task.Run(() => read(StandIn.NewClient("AddinTests.Reader")));

        /// <summary>The exchange as a second SDK client reads it from the cloud, with each element's geometry.</summary>
        private static Task<(ElementDataModel, Dictionary<string, List<ElementGeometry>>)> ReadAsync(ExchangeItem item) => ReadAsync(async reader =>
        {
            ElementDataModel model = (await reader.GetElementDataModelAsync(Program.IdOf(item))).Value;
            var elements = model.Elements.ToList();
            var geometries = await model.GetElementGeometriesAsync(elements);
            return (model, elements.ToDictionary(e => e.Name, e => geometries[e].ToList()));
        });

        private static string Record(Document document, ExchangeItem item) =>
            new ExchangeReader().ReadAssemblyExchange(document).Where(e => e.ExchangeID == item.ExchangeID).Select(e => $"{e.ViewID}|{e.ModelOrientation}").SingleOrDefault();

        private static IEnumerable<string> StepDescriptions(IEnumerable<ElementGeometry> geometries) =>
            geometries.OfType<FileGeometry>().Select(f => File.ReadLines(f.FilePath).First(l => l.StartsWith("FILE_DESCRIPTION")).Split('\'')[1]);

        [Fact]
        public Task SketchOnlyPartIsWrittenAsPrimitivesWithTheAdvancedCreateOptions() => OnInventor(async () =>
        {
            var (document, ui) = await OpenAsync("SketchOnly.ipt", @"{ 'type': 'part', 'designViews': ['Default', 'Machining'], 'sketches': [ { 'plane': 3,
                'lines': [[0, 0, 4, 0]], 'circles': [[2, 1, 0.5]], 'arcs': [[1, 1, 1.5, 1, 0.5, 1]], 'ellipses': [[3, 1, 1, 0, 0.6, 0.3]], 'points': [[0.5, 0.5]] } ] }");
            await ui.Forms.SetAsync(CustomFormId.AdvancedCreateOptions, ("filter-selector", "filter-by-view"), ("view-selector", "Machining"), ("model-orientation", "Z-Up"));

            var item = await CreateAsync(ui, "SketchOnly");

            Assert.Equal("Machining|Z-Up", Record(document, item));
            var geometry = (await ReadAsync(item)).Item2["SketchOnly"].OfType<PrimitiveGeometry>().Select(p => p.Geometry).ToList();
            var curves = geometry.OfType<GeometryContainer>().Select(c => string.Join(",", c.Curves.Select(curve => curve is Autodesk.GeometryPrimitives.Data.Circle circle && circle.Range != null ? "Arc" : curve.GetType().Name)));
            Assert.Equal(new[] { "Circle,Ellipse,Arc", "Line" }, curves.OrderBy(c => c));
            Assert.Equal(0.5, geometry.OfType<DesignPoint>().Single().Geometry.Position.X);
        });

        [Fact]
        public Task ASketchExchangeLoadedIntoAPartIsDrawnOnItsPlaneWithItsArcStartAndEllipseAxisAsWritten() => OnInventor(async () =>
        {
            var (_, ui) = await OpenAsync("Curves.ipt", @"{ 'type': 'part', 'sketches': [ { 'plane': 3,
                'arcs': [[1, 1, 1, 1.5, 0.5, 1]], 'ellipses': [[3, 1, 1, 0, 0.6, 0.3]] } ] }");
            var item = await CreateAsync(ui, "Curves");
            var (target, loader) = await OpenAsync("CurvesTarget.ipt", "{ 'type': 'part' }");
            await loader.Api.LoadExchangeAsync(Program.IdOf(item));

            var sketches = ((PartDocument)target).ComponentDefinition.Sketches.Cast<PlanarSketch>().ToList();
            Arc3d arc = sketches.SelectMany(s => s.SketchArcs.Cast<SketchArc>()).Single().Geometry3d;
            EllipseFull ellipse = sketches.SelectMany(s => s.SketchEllipses.Cast<SketchEllipse>()).Single().Geometry3d;
            Assert.Equal((0.0, 0.0, 1.0), (ellipse.Normal.X, ellipse.Normal.Y, ellipse.Normal.Z));
            Assert.Equal((1.0, 1.5), (Math.Round(arc.StartPoint.X, 6), Math.Round(arc.StartPoint.Y, 6)));
            Assert.Equal((0.6, 0.0, 0.5), (Math.Round(ellipse.MajorAxisVector.X, 6), Math.Round(ellipse.MajorAxisVector.Y, 6), ellipse.MinorMajorRatio));
        });

        [Fact]
        public Task AssemblyWithBodiesIsWrittenByTheConverterWithItsParametersAndIProperties() => OnInventor(async () =>
        {
            var (_, ui) = await OpenAsync("BodiesFrame.iam", @"{ 'type': 'assembly', 'parameters': { 'Span': '200 mm' },
                'properties': { 'Design Tracking Properties': { 'Description': 'Frame' } }, 'occurrences': [
                { 'name': 'Rail:1', 'properties': { 'Position': 'left' }, 'document': { 'type': 'part', 'name': 'Rail.ipt', 'features': ['Extrusion1'], 'bodies': ['Solid1'] } },
                { 'name': 'Rail:2', 'document': { 'type': 'part', 'name': 'Rail.ipt', 'features': ['Extrusion1'], 'bodies': ['Solid1'] } } ] }");

            var item = await CreateAsync(ui, "BodiesFrame");

            var (model, geometries) = await ReadAsync(item);
            Assert.Equal(new[] { "Rail:1", "Rail:2" }, geometries.Keys.OrderBy(k => k));
            Assert.Equal("Solid1 of Rail (Extrusion1)", StepDescriptions(geometries["Rail:1"]).Single());
            Assert.Equal("left", model.Elements.Single(e => e.Name == "Rail:1").InstanceParameters.Single(p => p.Name == "Position").Value);
            Assert.Contains(model.Parameters, p => p.Name == "Description" && (string)p.Value == "Frame");
            Assert.Contains(model.Parameters, p => p.Name == "Span");
        });

        [Fact]
        public Task UpdateAfterAChangeWritesTheChangedIPropertyAndTheNewBody() => OnInventor(async () =>
        {
            var (document, ui) = await OpenAsync("ChangedBracket.ipt", BodyPart);
            var item = await CreateAsync(ui, "ChangedBracket");
            document.PropertySets["Design Tracking Properties"]["Description"].Value = "Bracket, reinforced";
            ImportedComponents imported = ((PartDocument)document).ComponentDefinition.ReferenceComponents.ImportedComponents;
            string gusset = Path.Combine(AddinSetup.Folder, "ChangedGusset.stp");
            File.WriteAllText(gusset, "ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION(('Gusset'),'2;1');\nENDSEC;\nDATA;\nENDSEC;\nEND-ISO-10303-21;\n");
            imported.Add(imported.CreateDefinition(gusset));

            await ui.Api.UpdateExchangeAsync("ChangedBracket");

            var (model, geometries) = await ReadAsync(item);
            Assert.Equal(new[] { "Gusset", "Solid1 of ChangedBracket (Extrusion1)" }, StepDescriptions(geometries["ChangedBracket"]).OrderBy(d => d));
            Assert.Equal("Bracket, reinforced", model.Parameters.Single(p => p.Name == "Description").Value);
            Assert.False(document.Dirty);
        });

        [Fact]
        public Task LoadPlacesTheExchangeInAnAssemblyAtTheChosenPointAndGetLatestUpdatesIt() => OnInventor(async () =>
        {
            var (source, ui) = await OpenAsync("LatestSource.ipt", BodyPart);
            var item = await CreateAsync(ui, "LatestSource");
            var (target, loader) = await OpenAsync("LatestTarget.iam", "{ 'type': 'assembly', 'units': 'mm' }");
            await loader.Forms.SetAsync(CustomFormId.AdvancedLoadOptions, ("placement-options-selector", "PlaceExchangeOriginAtXYZ"), ("x-input", "100"), ("y-input", "0"), ("z-input", "50"));

            await loader.Api.LoadExchangeAsync(Program.IdOf(item));

            ComponentOccurrence occurrence = ((AssemblyDocument)target).ComponentDefinition.Occurrences.Cast<ComponentOccurrence>().Single();
            double[] cells = new double[16];
            occurrence.Transformation.GetMatrixData(ref cells);
            Assert.Equal(new[] { 10.0, 0, 5 }, new[] { cells[3], cells[7], cells[11] });
            Assert.Equal("v1", ((ImportedDataExchangeComponent)occurrence.ImportedComponent).VersionData);

            ui = await ActivateAsync(source);
            source.PropertySets["Design Tracking Properties"]["Description"].Value = "Bracket, galvanized";
            await ui.Api.UpdateExchangeAsync("LatestSource");
            loader = await ActivateAsync(target);
            await loader.Api.LoadLatestExchangeAsync("LatestSource");

            Assert.Equal("v2", ((ImportedDataExchangeComponent)occurrence.ImportedComponent).VersionData);
        });

        [Fact]
        public Task UnloadTakesTheExchangeOutOfThePartAndDeleteRemovesItFromTheCloud() => OnInventor(async () =>
        {
            var (source, ui) = await OpenAsync("UnloadSource.ipt", BodyPart);
            var item = await CreateAsync(ui, "UnloadSource");
            var (target, loader) = await OpenAsync("UnloadTarget.ipt", BodyPart);
            await loader.Api.LoadExchangeAsync(Program.IdOf(item));
            ImportedComponents imported = ((PartDocument)target).ComponentDefinition.ReferenceComponents.ImportedComponents;
            Assert.Equal(item.ExchangeID + ".stp", imported.Cast<ImportedComponent>().Single().Name);

            await loader.Api.UnloadExchangeAsync("UnloadSource");
            ui = await ActivateAsync(source);
            await ui.Api.DeleteExchangeAsync("UnloadSource");

            Assert.Empty(imported);
            Assert.Null(Record(target, item));
            Assert.Null(Record(source, item));
            Assert.False((await ReadAsync(reader => reader.GetExchangeDetailsAsync(Program.IdOf(item)))).IsSuccess);
        });

        [Fact]
        public Task ABlankDocumentIsNotWritten() => OnInventor(async () =>
        {
            var (_, ui) = await OpenAsync("Blank.ipt", "{ 'type': 'part' }");

            var refused = await Assert.ThrowsAnyAsync<Exception>(() => CreateAsync(ui, "Blank"));

            Assert.Contains("Blank Document", refused.Message);
        });

        private static string Asset(string id, string type, string name, double x = 0) =>
            $"{{ '{(type == "instance" ? "id" : "customId")}': '{id}', 'type': 'autodesk.design:assets.{type}-1.0.0', 'components': {{ 'insert': {{ " +
            $"'autodesk.design:components.base-1.0.0': {{ 'objectInfo': {{ 'String': {{ 'sourceId': '{name}', 'name': '{name}', 'revision': '' }} }} }}, " +
            "'autodesk.design:components.unit-1.0.0': { 'lengthUnit': { 'autodesk.unit.unit:centimeters-1.0.1': { 'unit': {} } } }" +
            (type == "instance" ? $", 'autodesk.design:components.transformation-1.0.0': {{ 'transformation': {{ 'autodesk.math:matrix44d-1.0.0': {{ 'matrixRepresentation': {{ 'array<Float64>': {{ 'elements': {{ 'insert': [[0, [1, 0, 0, {x}, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1]]] }} }} }} }} }} }}" : "") +
            " } } }";

        private static string Relationship(string type, string from, string to, string components = null) =>
            $"{{ 'type': 'autodesk.design:relationship.{type}-1.0.0', 'from': {{ 'asset': {{ 'id': '{from}' }} }}, 'to': {{ 'asset': {{ 'id': '{to}' }} }}" +
            (components == null ? "" : $", 'components': {{ 'insert': {components} }}") + " }";

        private static string ConsumerLog(string name, params string[] messages) =>
            AddinSetup.WriteDocument(name, "{ 'tasks': [ { 'messages': [ { 'message_type': 'Get Exchange', 'request': {}, 'response': {} }, " + string.Join(", ", messages) + " ] } ] }");

        [Fact]
        public Task PostSyncMessagesOfTheConsumerLogBecomeTheExchangeDataWithItsModelStructure() => OnInventor(async () =>
        {
            string log = ConsumerLog("Parsed.fdxConsumer.log", "{ 'message_type': 'Post Sync', 'request': { 'body': { 'root': 'R', " +
                $"'assets': {{ 'insert': [ {Asset("R", "design", "Frame")}, {Asset("I", "instance", "Rail:1").Replace("'id'", "'customId'")}, {Asset("D", "design", "Rail")} ] }}, " +
                $"'relationships': {{ 'insert': [ {Relationship("containment", "R", "I")}, {Relationship("reference", "I", "D", "{ 'autodesk.design:components.modelstructure-1.0.0': { 'model_structure': { 'Bool': { 'value': 1 } } } }")} ] }} }} }} }}");

            ExchangeData data = await new ExchangeDataHelper().ParseATFJSON(log, "US", CancellationToken.None);

            Assert.Equal("R", data.RootAsset.Id);
            Element rail = ElementDataModel.Create(StandardAddInServer.ClientObj, data).Elements.Single();
            Assert.Equal("Rail:1", rail.Name);
            Assert.Equal("Rail", rail.Type); // the model-structure design asset names the element's type group
        });

        [Fact]
        public Task UpdateLogMergesAModifiedElementIntoTheAssetsReadBefore() => OnInventor(async () =>
        {
            string closure = string.Join(", ", new[] { Asset("R", "design", "Frame"), Asset("I", "instance", "Rail:1") }
                .Select(asset => asset.Replace("'customId'", "'id'").Replace("'components': { 'insert': {", "'attributes': { 'data': [] }, 'components': { 'data': { 'insert': {") + " }"));
            string log = ConsumerLog("Parsed.fdxUpdateConsumer.log",
                $"{{ 'message_type': 'Get Asset Closure', 'response': {{ 'body': {{ 'root': 'R', 'assets': [ {closure} ] }} }} }}",
                $"{{ 'message_type': 'Post Sync', 'request': {{ 'body': {{ 'assets': {{ 'insert': [], 'modify': [ {Asset("I", "instance", "Rail:1", 10)} ] }}, 'relationships': {{ 'insert': [] }} }} }} }}");

            ExchangeData data = await new ExchangeDataHelper().ParseUpdateATFJSON(log, new ExchangeData(), "US", CancellationToken.None);

            Assert.Equal(10, ((InstanceAsset)data.GetAssetById("I")).Transformation.MatrixRepresentation.Elements[3]);
        });

        [Fact]
        public Task PlacementCommittedInTheLoadFormIsKeptForTheNextLoadAndCancelForgetsIt() => OnInventor(async () =>
        {
            var form = new AdvancedLoadForm(CustomFormId.AdvancedLoadOptions, null);
            await form.HandleInputUpdatedAsync(new SelectorDescriptor("placement-options-selector") { Selected = { "PlaceExchangeOriginAtXYZ" } });
            await form.HandleInputUpdatedAsync(new TextFieldDescriptor("x-input") { Value = "12.5" });
            await form.HandleFormSubmissionAsync(true);

            Assert.Equal(12.5, InventorConnector.Helper.Utilities.ExchangePlacementDetails.ExchangePlacement.X);
            var next = new AdvancedLoadForm(CustomFormId.AdvancedLoadOptions, null);
            Assert.Equal((ExchangePlacementOptions.PlaceExchangeOriginAtXYZ, 12.5), (next.PlacementOptions, next.X));

            await next.HandleFormSubmissionAsync(false);
            Assert.Null(InventorConnector.Helper.Utilities.ExchangePlacementDetails);
        });

        [Fact]
        public void DeletingAnExchangeRecordKeepsTheOtherExchangesOfTheDocument()
        {
            var app = new Inventor.StandIn.InventorApplication();
            Document document = app.OpenDocument(AddinSetup.WriteDocument("Records.iam", @"{ 'type': 'assembly', 'attributeSets': {
                'exchange_1': { 'ExchangeID': 'ex-1', 'FileUrn': 'urn:item:1' }, 'exchange_2': { 'ExchangeID': 'ex-2', 'FileUrn': 'urn:item:2' } } }"));

            ExchangeCreator.DeleteAssemblyLevelAttributeSet(document, "urn:item:1");

            Assert.Equal("ex-2", new ExchangeReader().ReadAssemblyExchange(document).Single().ExchangeID);
        }
    }
}

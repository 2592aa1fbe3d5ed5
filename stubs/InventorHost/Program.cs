// Stands in for the Inventor host's part of a session with the Data Exchange connector: starts the cloud stand-in,
// points the SDK (DXSDKAPIBaseURL) and the add-in's settings (InventorConnector.dll.config) at it, loads the add-in
// into the Inventor stand-in (Activate), then runs the connector's jobs as a user would: opens documents from description
// files, presses the ribbon button for each and sends the connector UI's requests (the custom forms' choices too) through
// the bridge's in-process IConnectorAPI as the web UI would, printing each result, read back from the cloud by a second
// SDK client and from the documents: 4. create from a sketch-only part with the advanced create options, 5. create from
// a part and an assembly with bodies (ATFX translator and InvConvertor stand-ins), 6. update after a change, 7. load
// into an assembly (placed at X, Y, Z) and into a part, get latest after an update, then, on the loaded exchanges,
// 9. select and hide/show, 10. the UI's service requests (link, thumbnail, categories, default name, token, progress
// steps, window handle; a load cancelled while it runs), 11. parameter sync into iProperties, kept in the document by a
// save and restored after closing and reopening it, 12. check for connector updates (the cloud stand-in publishes a newer
// version), show log file and help (Mono cannot open a file or URL: what comes back is printed), and last 8. unload and
// delete. The work runs on the main thread's Dispatcher loop, where the add-in's main-thread calls are sent.
//
//   mono InventorHost.exe [documents folder]      (default: Documents: Plate.ipt, Bracket.ipt, Frame.iam, Base.ipt, Gusset.stp)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Xml.Linq;
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.TestHarness;
using DataExchange.CloudStandIn;
using Inventor;
using Inventor.StandIn;
using InventorConnector;
using InventorConnector.CADFramework.Models;

namespace InventorHost
{
    public static class Program
    {
        internal const string AddInClientId = "{3A1D4827-B6D7-4D22-A784-D2F512C93E4A}";

        public static int Main(string[] args)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string sourceFolder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(baseDir, "Documents"));
            string dataPath = Path.Combine(baseDir, "AppData");
            if (Directory.Exists(dataPath))
            {
                Directory.Delete(dataPath, true);
            }

            // the add-in saves the documents (their exchanges are recorded in them): work on a copy of the folder
            string workFolder = Path.Combine(dataPath, "Documents");
            foreach (string file in Directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(workFolder, file.Substring(sourceFolder.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }

            using (var cloud = new CloudServer())
            {
                cloud.SeedDefault();
                string baseUrl = cloud.Start();
                Environment.SetEnvironmentVariable("DXSDKAPIBaseURL", baseUrl);
                WriteAddInSettings(baseUrl + "/exchange/", dataPath);
                Console.WriteLine($"cloud stand-in: {baseUrl}");

                int exitCode = 1;
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
                SynchronizationContext.SetSynchronizationContext(new DispatcherContext(dispatcher));
                var frame = new DispatcherFrame();
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(async () =>
                {
                    try
                    {
                        await RunAsync(workFolder, cloud);
                        exitCode = 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine($"FAILED: {e}");
                    }
                    finally
                    {
                        frame.Continue = false;
                    }
                }));
                Dispatcher.PushFrame(frame);
                return exitCode;
            }
        }

        private static async Task RunAsync(string documents, CloudServer cloud)
        {
            var inventor = new InventorApplication();
            inventor.LoadAddIn(new StandardAddInServer(), AddInClientId);
            PrintRibbons(inventor, "Activate");

            Document plate = inventor.OpenDocument(Path.Combine(documents, "Plate.ipt"));
            Console.WriteLine($"opened {plate.DisplayName}");
            Connector ui = await Connector.OpenAsync(inventor);
            Console.WriteLine($"connector open: signed in as {AddinNETFramework.A360LoginManager.GetInstance().GetUserName()}, bridge initialized");
            var project = cloud.AddProject("Stand-in Hub", "Stand-in Project", "Project Files/Exchanges");
            string folder = project.FolderIds["Project Files/Exchanges"];
            Client reader = NewReader();

            Console.WriteLine("-- 4. create an exchange from a sketch-only part, with the advanced create options");
            await PrintExchangesAsync(ui.Api, plate);
            var inputs = await ui.Forms.SetAsync(CustomFormId.AdvancedCreateOptions, ("filter-selector", "filter-by-view"), ("view-selector", "Machining"), ("model-orientation", "Z-Up"));
            PrintForm(inputs);
            var sketch = await ui.Api.CreateExchangeAsync("Plate sketch", folder, project.ProjectId, project.HubId);
            Console.WriteLine($"CreateExchange: {sketch.Name} ({sketch.ExchangeID})");
            await PrintExchangeAsync(reader, sketch);
            PrintRecord(plate, sketch);
            await PrintExchangesAsync(ui.Api, plate);

            Console.WriteLine("-- 5. create an exchange from a part with a body, its parameters and iProperties");
            async Task<(Document, ExchangeItem)> CreateFromAsync(string file, string name)
            {
                Document document = inventor.OpenDocument(Path.Combine(documents, file));
                Console.WriteLine($"opened {document.DisplayName}");
                ui = await Connector.OpenAsync(inventor);
                await PrintExchangesAsync(ui.Api, document);
                var item = await ui.Api.CreateExchangeAsync(name, folder, project.ProjectId, project.HubId);
                Console.WriteLine($"CreateExchange: {item.Name} ({item.ExchangeID})");
                await PrintExchangeAsync(reader, item);
                return (document, item);
            }
            var (bracket, body) = await CreateFromAsync("Bracket.ipt", "Bracket");
            var (frame, assembly) = await CreateFromAsync("Frame.iam", "Frame");

            Console.WriteLine("-- 6. update the exchange after a change to the document");
            inventor.ActivateDocument(bracket);
            ui = await Connector.OpenAsync(inventor);
            bracket.PropertySets["Design Tracking Properties"]["Description"].Value = "Angle bracket, reinforced";
            ImportedComponents imported = ((PartDocument)bracket).ComponentDefinition.ReferenceComponents.ImportedComponents;
            imported.Add(imported.CreateDefinition(Path.Combine(documents, "Gusset.stp")));
            Console.WriteLine($"changed {bracket.DisplayName}: Description, Gusset.stp imported as a body; dirty {bracket.Dirty}");
            var updated = await ui.Api.UpdateExchangeAsync("Bracket");
            Console.WriteLine($"UpdateExchange: {updated.Name}; {bracket.DisplayName} dirty {bracket.Dirty}");
            await PrintExchangeAsync(reader, updated);

            Console.WriteLine("-- 7. load the exchange into an assembly (placement at X, Y, Z) and into a part");
            var bracketId = IdOf(body);
            inventor.ActivateDocument(frame);
            ui = await Connector.OpenAsync(inventor);
            await PrintExchangesAsync(ui.Api, frame);
            PrintForm(await ui.Forms.SetAsync(CustomFormId.AdvancedLoadOptions, ("placement-options-selector", "PlaceExchangeOriginAtXYZ"), ("x-input", "100"), ("y-input", "0"), ("z-input", "50")));
            var loaded = await ui.Api.LoadExchangeAsync(bracketId);
            Console.WriteLine($"LoadExchange: {loaded?.Name}");
            PrintOccurrences(frame);
            await PrintExchangesAsync(ui.Api, frame);
            Document basePart = inventor.OpenDocument(Path.Combine(documents, "Base.ipt"));
            Console.WriteLine($"opened {basePart.DisplayName}");
            ui = await Connector.OpenAsync(inventor);
            loaded = await ui.Api.LoadExchangeAsync(bracketId);
            Console.WriteLine($"LoadExchange: {loaded?.Name}");
            PrintBodies(basePart);

            Console.WriteLine("-- 7. get latest: the part changes and its exchange is updated, the assembly gets the latest version");
            inventor.ActivateDocument(bracket);
            ui = await Connector.OpenAsync(inventor);
            await PrintExchangesAsync(ui.Api, bracket);
            bracket.PropertySets["Design Tracking Properties"]["Description"].Value = "Angle bracket, galvanized";
            updated = await ui.Api.UpdateExchangeAsync("Bracket");
            Console.WriteLine($"UpdateExchange: {updated.Name}");
            inventor.ActivateDocument(frame);
            ui = await Connector.OpenAsync(inventor);
            await PrintExchangesAsync(ui.Api, frame);
            await ui.Api.LoadLatestExchangeAsync("Bracket");
            Console.WriteLine("LoadLatestExchange: Bracket");
            PrintOccurrences(frame);

            Console.WriteLine("-- 9. select the loaded exchange's elements, hide and show it, in the assembly and in the part");
            await SelectAndHideAsync(ui, frame, "Bracket");
            inventor.ActivateDocument(basePart);
            ui = await Connector.OpenAsync(inventor);
            await SelectAndHideAsync(ui, basePart, "Bracket");

            Console.WriteLine("-- 10. the connector UI's service requests: cancel a load into the part; link, thumbnail, categories, name, token, progress steps, window handle");
            await CancelAsync(ui, cloud, IdOf(assembly), basePart);
            inventor.ActivateDocument(frame);
            ui = await Connector.OpenAsync(inventor);
            await ServiceRequestsAsync(ui, "Frame");

            Console.WriteLine("-- 11. parameter sync into iProperties: the loaded exchange selected, iProperties started; save, close, reopen");
            SyncParameters(inventor, frame);
            frame.Save();
            PrintParameterRecords(frame);
            string framePath = frame.FullFileName;
            inventor.CloseDocument(frame);
            Console.WriteLine($"closed Frame.iam: its parameter cache {(ConnectorInventorModel.PropertyCacheManager.FindDocumentCacheByDisplayName("Frame.iam") == null ? "is dropped" : "is kept")}");
            frame = inventor.OpenDocument(framePath);
            Property description = ((Document)ExchangeOccurrence(frame).ReferencedDocumentDescriptor.ReferencedDocument).PropertySets["Design Tracking Properties"]["Description"];
            description.Value = "changed by hand";
            Console.WriteLine($"reopened {frame.DisplayName}; the component's Description changed by hand");
            SyncParameters(inventor, frame);
            Console.WriteLine($"  parameters restored from the attribute set for: {string.Join(", ", ConnectorInventorModel.PropertyCacheManager.RestoredCache.ToDictionary().Keys)}");
            inventor.ActivateDocument(basePart);
            SyncParameters(inventor, basePart);

            Console.WriteLine("-- 12. check for connector updates, show the log file, help");
            inventor.ActivateDocument(frame);
            ui = await Connector.OpenAsync(inventor);
            var updates = await ui.SendAsync<CheckConnectorUpdatesResponse>(new CheckConnectorUpdatesRequest());
            Console.WriteLine($"CheckConnectorUpdates: current {updates.CurrentVersion}, latest {updates.LatestVersion.Version}, update available {updates.IsUpdateAvailable}");
            var newer = new Version(updates.CurrentVersion.Split('-')[0]);
            cloud.PublishConnectorVersion(StandardAddInServer.ClientObj.SDKOptions.ConnectorName, $"{newer.Major + 1}.0.0", cloud.BaseUrl + "/downloads/inventor-connector.msi");
            updates = await ui.SendAsync<CheckConnectorUpdatesResponse>(new CheckConnectorUpdatesRequest());
            Console.WriteLine($"CheckConnectorUpdates after a newer version is published: current {updates.CurrentVersion}, latest {updates.LatestVersion.Version} at {updates.LatestVersion.DownloadUrl}, update available {updates.IsUpdateAvailable}");
            await PrintAnswerAsync("ShowLogFile", () => ui.SendAsync<SimpleBooleanResponse>(new ShowLogFileRequest()), r => r.Success.ToString());
            try
            {
                var button = inventor.UserInterfaceManager.Ribbons["Assembly"].RibbonTabs["id_TabManage"].RibbonPanels.Cast<RibbonPanelObject>()
                    .SelectMany(panel => panel.CommandControls.Cast<CommandControl>()).Select(control => control.ControlDefinition).OfType<ButtonDefinitionObject>().First(b => b.DisplayName == "Data Exchange");
                Console.WriteLine($"Help: {button.RaiseHelp()}");
            }
            catch (Exception e)
            {
                Console.WriteLine($"Help: the help page could not be opened ({e.GetType().Name}: {e.Message})");
            }

            Console.WriteLine("-- 8. unload the exchange from the assembly and the part, delete the sketch exchange");
            await ui.Api.UnloadExchangeAsync("Bracket");
            Console.WriteLine("UnloadExchange: Bracket");
            PrintOccurrences(frame);
            PrintRecord(frame, body);
            await PrintExchangesAsync(ui.Api, frame);
            inventor.ActivateDocument(basePart);
            ui = await Connector.OpenAsync(inventor);
            await ui.Api.UnloadExchangeAsync("Bracket");
            Console.WriteLine("UnloadExchange: Bracket");
            PrintBodies(basePart);
            await PrintExchangesAsync(ui.Api, basePart);
            inventor.ActivateDocument(plate);
            ui = await Connector.OpenAsync(inventor);
            await ui.Api.DeleteExchangeAsync("Plate sketch");
            Console.WriteLine("DeleteExchange: Plate sketch");
            PrintRecord(plate, sketch);
            await PrintExchangesAsync(ui.Api, plate);
            var gone = await reader.GetExchangeDetailsAsync(IdOf(sketch));
            Console.WriteLine($"  the cloud {(gone.IsSuccess ? "still has it" : "has it no more: " + gone.Errors.FirstOrDefault()?.Message)}");

            inventor.UnloadAddIns();
            PrintRibbons(inventor, "Deactivate");
        }

        /// <summary>Selects the exchange's elements (and an exchange the document does not hold), hides and shows it.</summary>
        private static async Task SelectAndHideAsync(Connector ui, Document document, string name)
        {
            await ui.Api.SelectElementsAsync(new List<string> { name });
            Console.WriteLine($"SelectElements {name}: {document.DisplayName} selects {Selection(document)}");
            await ui.Api.SelectElementsAsync(new List<string> { "Not in this document" });
            Console.WriteLine($"SelectElements of an exchange it does not hold: {document.DisplayName} selects {Selection(document)}");
            var exchange = await ui.Api.GetExchangeItemAsync(name);
            foreach (bool visible in new[] { false, true })
            {
                var answer = await ui.SendAsync<SimpleBooleanResponse>(new SetExchangeVisibilityRequest { ExchangeIds = new[] { exchange.ExchangeID }, Visible = visible });
                var listed = (await ui.SendAsync<GetExchangesResponse>(new GetExchangesRequest { Filter = new ExchangeSearchFilter() })).Exchanges.First(e => e.ExchangeID == exchange.ExchangeID);
                Console.WriteLine($"SetExchangeVisibility {visible}: {answer.Success}; the exchange is listed visible {listed.IsExchangeVisible}");
                if (document is AssemblyDocument)
                {
                    PrintOccurrences(document);
                }
                else
                {
                    PrintBodies(document);
                    var sketches = ((PartDocument)document).ComponentDefinition.Sketches.Cast<Sketch>().Where(s => s.Name.Contains(exchange.ExchangeID)).Select(s => s.Name + (s.Visible ? "" : ", hidden")).ToList();
                    Console.WriteLine($"  the exchange's sketches, which a part hides (not its imported body): {(sketches.Count == 0 ? "none" : string.Join("; ", sketches))}");
                }
            }
        }

        private static string Selection(Document document)
        {
            var names = document.SelectSet.Cast<object>().Select(entity => entity switch
            {
                ComponentOccurrence occurrence => "occurrence " + occurrence.Name,
                ImportedComponent component => "imported component " + component.Name,
                Sketch sketch => "sketch " + sketch.Name,
                _ => entity.GetType().Name,
            }).ToList();
            return names.Count == 0 ? "nothing" : string.Join(", ", names);
        }

        /// <summary>What the connector UI asks the connector for besides the exchange jobs.</summary>
        private static async Task ServiceRequestsAsync(Connector ui, string name)
        {
            var exchange = (await ui.SendAsync<GetExchangesResponse>(new GetExchangesRequest { Filter = new ExchangeSearchFilter() })).Exchanges.First(e => e.ExchangeTitle == name);
            var identifier = new DataExchangeIdentifier { ExchangeId = exchange.ExchangeID, CollectionId = exchange.CollectionID, HubId = exchange.HubId };
            await PrintAnswerAsync("GetExchangeLink", () => ui.SendAsync<GetExchangeLinkResponse>(new GetExchangeLinkRequest { Params = exchange }), r => r.Url);
            await PrintAnswerAsync("GetExchangeThumbnailUrl", () => ui.SendAsync<GetExchangeThumbnailUrlResponse>(new GetExchangeThumbnailUrlRequest { ProjectId = exchange.ProjectURN, ExchangeId = exchange.FileURN }), r => r.ThumbnailUrl);
            await PrintAnswerAsync("GetExchangeCategories", () => ui.SendAsync<GetExchangeCategoriesResponse>(new GetExchangeCategoriesRequest { Identifier = identifier }), r => r.Categories.Any() ? string.Join(", ", r.Categories) : "none");
            await PrintAnswerAsync("GetExchangeCategories without an identifier", () => ui.SendAsync<GetExchangeCategoriesResponse>(new GetExchangeCategoriesRequest()), r => string.Join(", ", r.Categories));
            await PrintAnswerAsync("GetExchangeName", () => ui.SendAsync<GetExchangeNameResponse>(new GetExchangeNameRequest()), r => r.ExchangeName);
            await PrintAnswerAsync("GetAccessToken", () => ui.SendAsync<GetAccessTokenResponse>(new GetAccessTokenRequest()), r => r.AccessToken.Length > 24 ? r.AccessToken.Substring(0, 24) + "..." : r.AccessToken);
            foreach (string operation in new[] { "Create", "Update", "Load" })
            {
                await PrintAnswerAsync("GetProgressSteps " + operation, () => ui.SendAsync<GetProgressStepsResponse>(new GetProgressStepsRequest { Operation = operation }), r => string.Join(" / ", r.Steps.Select(step => step.Title)));
            }
            IProcessManager processManager = ((InteropBridge)ui.Bridge).GetApplicationRegistry().GetRequiredService<IProcessManager>();
            await PrintAnswerAsync("SetUiWindowHandle 0x1F00", () => ui.SendAsync<SimpleBooleanResponse>(new SetUiWindowHandleRequest { UiWindowHandle = new IntPtr(0x1F00) }),
                r => $"{r.Success}; the UI process's window handle is now 0x{(long)processManager.UiWindowHandle:X}");
        }

        /// <summary>Cancels a load once it asks the cloud for the exchange; the session report says how it ended.</summary>
        private static async Task CancelAsync(Connector ui, CloudServer cloud, DataExchangeIdentifier exchange, Document document)
        {
            var requests = new StringWriter();
            cloud.Log = TextWriter.Synchronized(requests);
            Task<ExchangeItem> load = ui.Api.LoadExchangeAsync(exchange);
            while (!requests.ToString().Contains(exchange.ExchangeId))
            {
                await Task.Delay(5);
            }
            cloud.Log = null;
            await PrintAnswerAsync("CancelOperation", () => ui.SendAsync<SimpleBooleanResponse>(new CancelOperationRequest()), r => r.Success.ToString());
            await PrintAnswerAsync("LoadExchange (cancelled)", () => load, r => r?.Name);
            string report = Directory.GetFiles(StandardAddInServer.ClientObj.SDKOptions.ConnectorRootPath, "*.json", SearchOption.AllDirectories)
                .Where(file => Path.GetFileName(Path.GetDirectoryName(file)) == "Session-Reports").OrderBy(File.GetLastWriteTimeUtc).Last();
            var session = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(report));
            Console.WriteLine($"  session report: {session["OperationType"]} {session["Status"]}");
            PrintBodies(document);
        }

        private static async Task PrintAnswerAsync<T>(string request, Func<Task<T>> send, Func<T, string> describe)
        {
            try
            {
                Console.WriteLine($"{request}: {describe(await send())}");
            }
            catch (Exception e)
            {
                Console.WriteLine($"{request}: refused: {e.Message}");
            }
        }

        /// <summary>The one occurrence that places a loaded exchange in the assembly.</summary>
        internal static ComponentOccurrence ExchangeOccurrence(Document assembly) =>
            ((AssemblyDocument)assembly).ComponentDefinition.Occurrences.Cast<ComponentOccurrence>().Single(o => o.ImportedComponent is ImportedDataExchangeComponent);

        /// <summary>The user selects the exchange's occurrence (assembly) or imported body (part) and starts the iProperties command.</summary>
        private static void SyncParameters(InventorApplication inventor, Document document)
        {
            object selected;
            string command;
            PropertySets properties;
            if (document is AssemblyDocument)
            {
                var occurrence = ExchangeOccurrence(document);
                (selected, command, properties) = (occurrence, "AssemblyPropertiesCmd", ((Document)occurrence.ReferencedDocumentDescriptor.ReferencedDocument).PropertySets);
            }
            else
            {
                selected = ((PartDocument)document).ComponentDefinition.ReferenceComponents.ImportedComponents.Cast<ImportedComponent>().First();
                (command, properties) = ("PartiPropertiesCmd", document.PropertySets);
            }
            Console.WriteLine($"  {document.DisplayName}: iProperties before: {IProperties(properties)}");
            document.SelectSet.Clear();
            inventor.InputEvents.Select(document, selected);
            inventor.CommandManager.ControlDefinitions[command].Execute();
            Console.WriteLine($"{command} on {document.DisplayName}: iProperties of the selected component: {IProperties(properties)}");
        }

        private static string IProperties(PropertySets sets)
        {
            var values = from PropertySet set in sets from Property property in set
                         where property.Value != null && property.Value.ToString() != "" select $"{property.Name}={property.Value}";
            return string.Join(", ", values);
        }

        private static void PrintParameterRecords(Document document)
        {
            foreach (AttributeSet set in document.AttributeSets)
            {
                if (set.Name.StartsWith("DXSDKParam_"))
                {
                    foreach (Inventor.Attribute attribute in set)
                    {
                        Console.WriteLine($"  {document.DisplayName} saved attribute set {set.Name}: {attribute.Name} = {attribute.Value}");
                    }
                }
            }
        }

        private static void PrintBodies(Document document)
        {
            foreach (ImportedComponent component in ((PartDocument)document).ComponentDefinition.ReferenceComponents.ImportedComponents)
            {
                Console.WriteLine($"  imported component {component.Name}");
            }
        }

        private static void PrintOccurrences(Document document)
        {
            foreach (ComponentOccurrence occurrence in ((AssemblyDocument)document).ComponentDefinition.Occurrences)
            {
                double[] cells = new double[16];
                occurrence.Transformation.GetMatrixData(ref cells);
                string link = occurrence.ImportedComponent is ImportedDataExchangeComponent exchange ? $", exchange {exchange.VersionData}" : "";
                Console.WriteLine($"  occurrence {occurrence.Name} at ({cells[3]}, {cells[7]}, {cells[11]}) cm{link}{(occurrence.Visible ? "" : ", hidden")}");
            }
        }

        /// <summary>A second SDK client, signed in as the same user, that reads exchanges back from the cloud.</summary>
        private static Client NewReader() => new Client(new SDKOptionsDefaultSetup
        {
            AuthProvider = new SignedInUser(),
            ConnectorName = "InventorHost.Reader",
            ConnectorVersion = "1.0.0",
            HostApplicationName = "InventorHost",
            HostApplicationVersion = "2027",
        });

        /// <summary>The exchange's elements as the cloud has them: geometry counts and parameters.</summary>
        private static async Task PrintExchangeAsync(Client reader, ExchangeItem item)
        {
            ElementDataModel model = (await reader.GetElementDataModelAsync(IdOf(item))).Value;
            int revisions = (await reader.GetExchangeRevisionsAsync(IdOf(item))).Value.Count();
            Console.WriteLine($"  read back at revision {revisions}; exchange parameters: {string.Join(", ", model.Parameters.Select(p => $"{p.Name}={p.Value}"))}");
            var elements = model.Elements.ToList();
            var geometries = await model.GetElementGeometriesAsync(elements);
            foreach (Element element in elements)
            {
                var kinds = geometries[element].GroupBy(Describe).Select(g => g.Count() + " " + g.Key);
                var parameters = element.InstanceParameters.Select(p => $"{p.Name}={p.Value}");
                Console.WriteLine($"  element {element.Name}: geometry {string.Join(", ", kinds)}; parameters {string.Join(", ", parameters)}");
            }
        }

        internal static DataExchangeIdentifier IdOf(ExchangeItem item) =>
            new DataExchangeIdentifier { ExchangeId = item.ExchangeID, CollectionId = item.ContainerID, HubId = item.HubId };

        private static string Describe(ElementGeometry geometry)
        {
            switch (geometry)
            {
                case PrimitiveGeometry primitive when primitive.Geometry is Autodesk.GeometryPrimitives.Data.DX.GeometryContainer container:
                    return "curve set(s) of " + string.Join("/", container.Curves.GroupBy(c => c is Autodesk.GeometryPrimitives.Data.Circle circle && circle.Range != null ? "Arc" : c.GetType().Name).Select(g => g.Count() + " " + g.Key));
                case PrimitiveGeometry primitive:
                    return primitive.Geometry?.GetType().Name;
                case FileGeometry file:
                    string description = File.ReadLines(file.FilePath).FirstOrDefault(line => line.StartsWith("FILE_DESCRIPTION"));
                    return Path.GetExtension(file.FilePath) + " file " + description?.Split('\'')[1];
                default:
                    return geometry.GetType().Name;
            }
        }

        private static void PrintForm(IEnumerable<IInputDescriptor> inputs)
        {
            foreach (IInputDescriptor input in inputs)
            {
                string value = input is SelectorDescriptor selector ? string.Join(", ", selector.Selected) : (input as TextFieldDescriptor)?.Value;
                Console.WriteLine($"  form input {input.Id}: {value}");
            }
        }

        /// <summary>The exchange as the document records it (its attribute set).</summary>
        private static void PrintRecord(Document document, ExchangeItem item)
        {
            var record = new ExchangeReader().ReadAssemblyExchange(document).FirstOrDefault(e => e.ExchangeID == item.ExchangeID);
            Console.WriteLine(record == null ? $"  {document.DisplayName} records no exchange {item.ExchangeID}"
                : $"  {document.DisplayName} records it: view {record.ViewID}, model state {record.ModelState}, orientation {record.ModelOrientation}");
        }

        private static void PrintRibbons(InventorApplication inventor, string step)
        {
            foreach (string ribbon in new[] { "Assembly", "Part" })
            {
                foreach (RibbonPanelObject panel in inventor.UserInterfaceManager.Ribbons[ribbon].RibbonTabs["id_TabManage"].RibbonPanels)
                {
                    string buttons = string.Join(", ", panel.CommandControls.Cast<CommandControl>().Select(control => control.ControlDefinition.DisplayName));
                    Console.WriteLine($"{step}: {ribbon} ribbon, Manage tab, panel '{panel.DisplayName}': {buttons}");
                }
            }
        }

        private static async Task PrintExchangesAsync(IConnectorAPI api, Document document)
        {
            var exchanges = (await api.GetExchangesAsync()).ToList();
            Console.WriteLine($"GetExchanges: {exchanges.Count} exchange(s) in {document.DisplayName}");
            foreach (var exchange in exchanges)
            {
                Console.WriteLine($"  {exchange.Name} ({exchange.ExchangeID}) in folder {exchange.FolderURN}, version {exchange.FileVersion}");
            }
        }

        /// <summary>The bridge the add-in made when the button was pressed, once its in-process side is initialized.</summary>
        public static async Task<IInteropBridge> WaitForBridgeAsync()
        {
            for (int waited = 0; waited < 30000; waited += 50)
            {
                IInteropBridge bridge = StandardAddInServer.UiManagerNew?.InteropBridge;
                if (bridge != null && bridge.Initialized)
                {
                    return bridge;
                }
                await Task.Delay(50);
            }
            throw new TimeoutException("The connector did not start its bridge.");
        }

        /// <summary>Rewrites the add-in's settings (beside it) with its Data Exchange API URLs and its data folder.</summary>
        public static void WriteAddInSettings(string exchangeApiUrl, string dataPath)
        {
            string path = typeof(StandardAddInServer).Assembly.Location + ".config";
            XDocument settings = XDocument.Load(path);
            foreach (XElement setting in settings.Root.Element("appSettings").Elements("add"))
            {
                string key = (string)setting.Attribute("key");
                if (key == "prod" || key == "stg")
                {
                    setting.SetAttributeValue("value", exchangeApiUrl);
                }
                else if (key == "ApplicationDataPath")
                {
                    setting.SetAttributeValue("value", dataPath);
                }
            }
            settings.Save(path);
        }
    }

    /// <summary>The connector as the web UI reaches it: the bridge's IConnectorAPI and the custom forms.</summary>
    public sealed class Connector
    {
        private Connector(IInteropBridge bridge)
        {
            Bridge = bridge;
            Api = new ConnectorAPI(bridge);
            Forms = new ConnectorForms(bridge);
        }

        public IInteropBridge Bridge { get; }
        public IConnectorAPI Api { get; }
        public ConnectorForms Forms { get; }

        /// <summary>Sends any other request of the web UI (ConnectorForms.SendAsync).</summary>
        internal Task<T> SendAsync<T>(Autodesk.DataExchange.UI.Messages.BaseRequest request) where T : Autodesk.DataExchange.UI.Messages.BaseResponse => Forms.SendAsync<T>(request);

        /// <summary>
        /// Presses the Data Exchange button for the active document. No UI process is connected (the bridge serves
        /// in-process), so each press starts the connector afresh on the active document, as after closing its window.
        /// </summary>
        public static async Task<Connector> OpenAsync(InventorApplication inventor)
        {
            inventor.PressButton("Data Exchange");
            var connector = new Connector(await Program.WaitForBridgeAsync());
            // The host shows no WPF dialog: the user has ticked "save automatically" in the add-in's save-document dialog before.
            StandardAddInServer.ClientObj.SDKOptions.Storage.Add("AutoSaveDocuments" + AddinNETFramework.A360LoginManager.GetInstance().GetUserName(), new AutoSave { IsAutoSave = true });
            return connector;
        }
    }

    /// <summary>Inventor's signed-in user as an SDK client sees it.</summary>
    public sealed class SignedInUser : IAuth
    {
        public Task<string> GetAuthTokenAsync() => Task.FromResult(GetAuthToken());

        public string GetAuthToken(bool isForceRefresh = false) => AddinNETFramework.A360LoginManager.GetInstance().GetOAuth2AccessToken();

        public Task<UserAccount> GetUserAccountAsync() => Task.FromResult(new UserAccount());
    }

    /// <summary>Continues awaited work on the Dispatcher loop (Mono has no DispatcherSynchronizationContext).</summary>
    public sealed class DispatcherContext : SynchronizationContext
    {
        /// <summary>
        /// CreateCopy is not overridden, so a copy of this context is a plain
        /// SynchronizationContext that posts to the thread pool. WPF's
        /// DispatcherSynchronizationContext instead copies onto the same Dispatcher.
        /// </summary>
        private readonly Dispatcher dispatcher;

        public DispatcherContext(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => callback(state)));
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => callback(state)));
        }
    }
}

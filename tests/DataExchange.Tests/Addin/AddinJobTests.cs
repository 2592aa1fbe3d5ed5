using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using AddinNETFramework;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.TestHarness;
using DataExchange.Tests.SdkJobs;
using Inventor;
using Inventor.StandIn;
using InventorConnector;
using InventorConnector.CADFramework.Models;
using InventorHost;
using Xunit;

namespace DataExchange.Tests.Addin
{
    /// <summary>Inventor's main thread: a thread running a Dispatcher loop, where the add-in's main-thread calls go (test helper).</summary>
    public sealed class InventorThread : IDisposable
    {
        /// <summary>
        /// This frame is pushed as the thread's loop. Setting Continue to false in Dispose lets
        /// PushFrame return and the thread end.
        /// </summary>
        private readonly DispatcherFrame frame = new DispatcherFrame();
        private Dispatcher dispatcher;

        public InventorThread()
        {
            // The constructor waits on this, so the dispatcher field is set before RunAsync can
            // use it.
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                dispatcher = Dispatcher.CurrentDispatcher;
                // It is installed on this thread before the loop starts, so any code that awaits
                // here captures it as the current context.
                SynchronizationContext.SetSynchronizationContext(new DispatcherContext(dispatcher));
                ready.Set();
                Dispatcher.PushFrame(frame);
            }) { IsBackground = true };
            thread.Start();
            ready.Wait();
        }

        public Task<T> RunAsync<T>(Func<Task<T>> work)
        {
            var result = new TaskCompletionSource<T>();
            // The lambda is async void, so an exception inside it would never reach the caller.
            // The TaskCompletionSource carries back the result or the exception instead, and its
            // task completes only when the work has run to its end on the dispatcher.
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(async () =>
            {
                try { result.SetResult(await work()); }
                catch (Exception e) { result.SetException(e); }
            }));
            return result.Task;
        }

        /// <summary>
        /// This is queued at Normal priority, so work already posted runs before the loop stops.
        /// </summary>
        public void Dispose() => dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => frame.Continue = false));
    }

    /// <summary>Documents as description files in a folder of their own, and the add-in's settings on the cloud stand-in (test helper).</summary>
    public static class AddinSetup
    {
        /// <summary>
        /// Single quotes stand for double quotes and WriteDocument swaps them, so no value in these
        /// descriptions may contain an apostrophe.
        /// </summary>
        public const string SketchOnlyPart = @"{ 'type': 'part', 'units': 'mm',
            'sketches': [ { 'name': 'Sketch1', 'plane': 3, 'lines': [[0, 0, 4, 0], [4, 0, 4, 2]], 'circles': [[2, 1, 0.5]] } ] }";

        public static readonly string Folder = Path.Combine(StandIn.WorkFolder, "Addin");

        static AddinSetup()
        {
            Directory.CreateDirectory(Folder);
            Program.WriteAddInSettings(StandIn.Server.BaseUrl + "/exchange/", Path.Combine(Folder, "AppData"));
        }

        public static string WriteDocument(string name, string json)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, json.Replace('\'', '"'));
            return path;
        }

        /// <summary>Creates an exchange of the active document in a folder of its own, as the web UI asks for it.</summary>
        public static Task<Autodesk.DataExchange.Core.ExchangeItem> CreateExchangeAsync(IConnectorAPI api, string name, string folder)
        {
            var project = StandIn.Server.AddProject("Stand-in Hub", "Stand-in Project", "Project Files/" + folder);
            return api.CreateExchangeAsync(name, project.FolderIds["Project Files/" + folder], project.ProjectId, project.HubId);
        }
    }

    /// <summary>Inventor with the add-in loaded, a sketch-only part open and the connector started by its button, signed out before (test fixture).</summary>
    public sealed class ConnectorFixture : IDisposable
    {
        public InventorThread Inventor { get; } = new InventorThread();
        public InventorApplication App { get; private set; }
        public StandardAddInServer AddIn { get; } = new StandardAddInServer();
        public Document Document { get; private set; }
        public IInteropBridge Bridge { get; private set; }
        public IConnectorAPI Api { get; private set; }

        public ConnectorFixture()
        {
            // The test thread blocks here until the whole setup has run on the Inventor thread; an
            // exception there is rethrown here and fails the fixture.
            Inventor.RunAsync(async () =>
            {
                App = new InventorApplication();
                App.LoadAddIn(AddIn, Program.AddInClientId);
                Document = App.OpenDocument(AddinSetup.WriteDocument("Plate.ipt", AddinSetup.SketchOnlyPart));
                // The user is signed out first, so starting the connector has to sign in;
                // TheButtonSignsIn... checks that it did.
                A360LoginManager.SignedInUser.SignedIn = false;
                var connector = await Connector.OpenAsync(App);
                Bridge = connector.Bridge;
                Api = connector.Api;
                return true;
            }).GetAwaiter().GetResult();
        }

        /// <summary>Creates an exchange of the open document in a folder of its own, as the web UI asks for it.</summary>
        public Task<Autodesk.DataExchange.Core.ExchangeItem> CreateExchangeAsync(string name, string folder) =>
            Inventor.RunAsync(() => AddinSetup.CreateExchangeAsync(Api, name, folder));

        public void Dispose()
        {
            // The add-ins are unloaded on the Inventor thread before that thread is stopped, and
            // the session manager is disabled last.
            Inventor.RunAsync(() => { App.UnloadAddIns(); return Task.FromResult(true); }).GetAwaiter().GetResult();
            Inventor.Dispose();
            SessionManager.GetInstance().DisableSessionManager();
        }
    }

    /// <summary>
    /// Tests in this collection are not run in parallel with each other, as they share the add-in's
    /// static fields and the session manager.
    /// </summary>
    [Collection("SessionManager")]
    public class AddinStartTests
    {
        private static CommandControlObject[] Controls(InventorApplication app, string ribbon) =>
            app.UserInterfaceManager.Ribbons[ribbon].RibbonTabs["id_TabManage"].RibbonPanels.Cast<RibbonPanelObject>()
                .SelectMany(panel => panel.CommandControls.Cast<CommandControlObject>()).ToArray();

        [Fact]
        public void ActivatePutsTheButtonOnThePartAndAssemblyRibbonsAndHooksTheEventsDeactivateUndoesIt()
        {
            var app = new InventorApplication();
            app.LoadAddIn(new StandardAddInServer(), Program.AddInClientId);

            foreach (string ribbon in new[] { "Part", "Assembly" })
            {
                // Single fails the test unless the tab has exactly one Data Exchange panel; the
                // next line fails it unless that panel holds exactly one control.
                var panel = app.UserInterfaceManager.Ribbons[ribbon].RibbonTabs["id_TabManage"].RibbonPanels.Cast<RibbonPanelObject>().Single(p => p.DisplayName == "Data Exchange");
                Assert.Equal("Data Exchange", panel.CommandControls.Cast<CommandControl>().Single().ControlDefinition.DisplayName);
            }
            // the add-in hides Inventor's own Data Exchange import button when a document comes to the front
            app.OpenDocument(AddinSetup.WriteDocument("Start.ipt", AddinSetup.SketchOnlyPart));
            // Assert.All also passes when no control has this internal name.
            Assert.All(Controls(app, "Part").Where(c => c.ControlDefinition.InternalName == "Autodesk:MFGInterop:FdxImportCmd"), c => Assert.False(c.Visible));

            app.UnloadAddIns();

            Assert.DoesNotContain(Controls(app, "Part").Concat(Controls(app, "Assembly")), c => c.ControlDefinition.DisplayName == "Data Exchange");
            Assert.All(Controls(app, "Part").Where(c => c.ControlDefinition.InternalName == "Autodesk:MFGInterop:FdxImportCmd"), c => Assert.True(c.Visible));
            Assert.Null(StandardAddInServer.InventorApp);
        }
    }

    /// <summary>
    /// One ConnectorFixture serves all tests of this class, so each test creates its exchange under
    /// its own name and folder.
    /// </summary>
    [Collection("SessionManager")]
    public class ConnectorJobTests : IClassFixture<ConnectorFixture>
    {
        private readonly ConnectorFixture fixture;

        public ConnectorJobTests(ConnectorFixture fixture) => this.fixture = fixture;

        [Fact]
        public void TheButtonSignsInAndStartsTheSdkClientAndTheBridgeOnTheStandIn()
        {
            Assert.True(A360LoginManager.SignedInUser.SignedIn);
            Assert.Equal(A360LoginManager.SignedInUser.UserName, fixture.AddIn.LoginData.User);
            // This expects the SDK's root path under AddinSetup.Folder, where the written settings
            // put AppData.
            Assert.StartsWith(AddinSetup.Folder, StandardAddInServer.ClientObj.SDKOptions.ConnectorRootPath);
            Assert.Equal(StandIn.Server.BaseUrl + "/exchange/", ConnectorInventorModel.FdxAPIBaseURL);
            Assert.Equal(StandIn.Server.BaseUrl + "/exchange", Autodesk.DataExchange.Core.Models.Constants.ExchangeAPIBaseURL);
            // the UI process (adskdxui.exe) is not there: its launch failed, the bridge serves in-process
            Assert.True(fixture.Bridge.Initialized);
            Assert.False(fixture.Bridge.ClientConnected);
            Assert.Same(StandardAddInServer.baseExchangeModel, StandardAddInServer.ConnectorInvModel);
        }

        [Fact]
        public async Task GetExchangesListsTheExchangesRecordedInTheOpenDocument()
        {
            var created = await fixture.CreateExchangeAsync("Listed", "Inventor");

            var listed = await fixture.Inventor.RunAsync(() => fixture.Api.GetExchangesAsync());

            Assert.Contains(listed, e => e.ExchangeID == created.ExchangeID && e.Name == "Listed");
            // Besides appearing in the API's list, the exchange must be recorded in the document's
            // own attribute sets, which are read here without the connector.
            Assert.Contains(new ExchangeReader().ReadAssemblyExchange(fixture.Document), e => e.ExchangeID == created.ExchangeID);
        }

        [Fact]
        public async Task AnExchangeWhoseFolderWasDeletedIsNotListed()
        {
            var created = await fixture.CreateExchangeAsync("Gone", "Inventor Gone");
            var folder = StandIn.Server.AddProject("Stand-in Hub", "Stand-in Project", "Project Files/Inventor Gone").FolderIds["Project Files/Inventor Gone"];
            // The exchange is shown to be listed before the deletion, so its later absence comes
            // from the deleted folder alone.
            Assert.Contains(await fixture.Inventor.RunAsync(() => fixture.Api.GetExchangesAsync()), e => e.ExchangeID == created.ExchangeID);

            StandIn.Server.SetFolderState(folder, readOnly: false, deleted: true);
            var listed = await fixture.Inventor.RunAsync(() => fixture.Api.GetExchangesAsync());

            Assert.DoesNotContain(listed, e => e.ExchangeID == created.ExchangeID);
        }
    }

    public class ExchangeRecordTests
    {
        [Fact]
        public void ExchangesAreReadFromTheDocumentsExchangeAttributeSetsNewestFirst()
        {
            var app = new InventorApplication();
            Document document = app.OpenDocument(AddinSetup.WriteDocument("Recorded.ipt", @"{ 'type': 'part', 'attributeSets': {
                'exchange_1': { 'ExchangeID': 'ex-1', 'FileUrn': 'urn:item:1', 'ModelState': '[Primary]', 'IsExchangeFromRead': 'True', 'CreatedDateTime': '2024-05-01T10:00:00' },
                'Exchange_2': { 'ExchangeID': 'ex-2', 'CreatedDateTime': '2025-01-01T10:00:00' },
                'DXSDKParam_urn_item_1': { 'DXSDKParameters': '{}' } } }"));

            // The sets exchange_1 and Exchange_2 differ in case and both count, while the
            // DXSDKParam set is not an exchange, so exactly two come back.
            var exchanges = new ExchangeReader().ReadAssemblyExchange(document);

            // ex-2 has the later CreatedDateTime, so it comes first. ex-1, the one carrying
            // FileUrn, ModelState and IsExchangeFromRead, is at index 1.
            Assert.Equal(new[] { "ex-2", "ex-1" }, exchanges.Select(e => e.ExchangeID));
            Assert.Equal("urn:item:1", exchanges[1].FileUrn);
            Assert.Equal("[Primary]", exchanges[1].ModelState);
            Assert.True(exchanges[1].IsExchangeFromRead);
        }
    }
}

// Stands in for the Inventor host's part of a session with the Data Exchange connector: starts the cloud stand-in,
// points the SDK (DXSDKAPIBaseURL) and the add-in's settings (InventorConnector.dll.config) at it, loads the add-in
// into the Inventor stand-in (Activate), opens a document from a description file, presses the ribbon button, then
// sends the connector UI's requests through the bridge's in-process IConnectorAPI as the web UI would, printing each
// result. The work runs on the main thread's Dispatcher loop, where the add-in's main-thread calls are sent.
//
//   mono InventorHost.exe [document description file]      (default: Documents/Plate.ipt)
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Xml.Linq;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.TestHarness;
using DataExchange.CloudStandIn;
using Inventor;
using Inventor.StandIn;
using InventorConnector;

namespace InventorHost
{
    public static class Program
    {
        private const string AddInClientId = "{3A1D4827-B6D7-4D22-A784-D2F512C93E4A}";

        public static int Main(string[] args)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string documentPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(baseDir, "Documents", "Plate.ipt"));
            string dataPath = Path.Combine(baseDir, "AppData");
            if (Directory.Exists(dataPath))
            {
                Directory.Delete(dataPath, true);
            }

            // the add-in saves the document (its exchanges are recorded in it): work on a copy of its folder
            string sourceFolder = Path.GetDirectoryName(documentPath), workFolder = Path.Combine(dataPath, "Documents");
            foreach (string file in Directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(workFolder, file.Substring(sourceFolder.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            documentPath = Path.Combine(workFolder, Path.GetFileName(documentPath));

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
                        await RunAsync(documentPath, cloud);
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

        private static async Task RunAsync(string documentPath, CloudServer cloud)
        {
            var inventor = new InventorApplication();
            inventor.LoadAddIn(new StandardAddInServer(), AddInClientId);
            PrintRibbons(inventor, "Activate");

            Document document = inventor.OpenDocument(documentPath);
            Console.WriteLine($"opened {document.DisplayName}");

            inventor.PressButton("Data Exchange");
            IInteropBridge bridge = await WaitForBridgeAsync();
            Console.WriteLine($"connector open: signed in as {AddinNETFramework.A360LoginManager.GetInstance().GetUserName()}, bridge initialized");
            IConnectorAPI api = new ConnectorAPI(bridge);

            await PrintExchangesAsync(api, document);
            var project = cloud.AddProject("Stand-in Hub", "Stand-in Project", "Project Files/Exchanges");
            var created = await api.CreateExchangeAsync("Plate exchange", project.FolderIds["Project Files/Exchanges"], project.ProjectId, project.HubId);
            Console.WriteLine($"CreateExchange: {created.Name} ({created.ExchangeID})");
            await PrintExchangesAsync(api, document);

            inventor.UnloadAddIns();
            PrintRibbons(inventor, "Deactivate");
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

    /// <summary>Continues awaited work on the Dispatcher loop (Mono has no DispatcherSynchronizationContext).</summary>
    public sealed class DispatcherContext : SynchronizationContext
    {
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

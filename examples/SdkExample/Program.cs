/*
 * Main runs everything in order. It uses the address from the environment or starts a server, gets
 * one access token through SignInAsync, and wraps that token in a HostSignIn that both clients
 * built by NewClient share. The writer client finds a folder, creates the exchange, and builds and
 * syncs the model. The DataExchangeIdentifier taken from the created exchange is the only link to
 * the reader client, which loads the model, geometries, revisions and version through it. Nothing
 * refreshes the token between the two halves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Models;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using DataExchange.CloudStandIn;
using Newtonsoft.Json.Linq;

namespace SdkExample
{
    /// <summary>
    /// A connector's round trip through the SDK: find a project folder, create an exchange in it, sync a small model,
    /// read the model back with another connector and print what it holds. Runs against the cloud stand-in: the one at
    /// DXSDKAPIBaseURL, else one started here (the variable must be set before the SDK first reads its service URLs).
    /// </summary>
    public static class Program
    {
        /// <summary>The host application's own sign-in, as the SDK sees it.</summary>
        private sealed class HostSignIn : IAuth
        {
            /// <summary>
            /// The single access token fetched in Main; every call through this provider gets it
            /// unchanged.
            /// </summary>
            private readonly string token;

            public HostSignIn(string token) => this.token = token;

            public Task<string> GetAuthTokenAsync() => Task.FromResult(token);

            /// <summary>
            /// isForceRefresh is ignored, so a forced refresh hands back the same token.
            /// </summary>
            public string GetAuthToken(bool isForceRefresh = false) => token;

            /// <summary>
            /// The account returned is a new UserAccount with nothing filled in from the sign-in.
            /// </summary>
            public Task<UserAccount> GetUserAccountAsync() => Task.FromResult(new UserAccount());
        }

        public static async Task<int> Main()
        {
            string cloud = Environment.GetEnvironmentVariable("DXSDKAPIBaseURL");
            // An address already in the environment wins; a server is started in this process only
            // when the variable is unset.
            if (cloud == null)
            {
                var server = new CloudServer();
                server.SeedDefault();
                // The assignment inside the call also stores Start's address in cloud, so the
                // printout and SignInAsync reach the server just started.
                Environment.SetEnvironmentVariable("DXSDKAPIBaseURL", cloud = server.Start());
            }
            Console.WriteLine("cloud: " + cloud);
            var auth = new HostSignIn(await SignInAsync(cloud));
            var writer = NewClient(auth, "SdkExample.Writer");

            // a folder of the first project, found through the ACC hosting provider
            var project = (await writer.SDKOptions.HostingProvider.GetHubsProjectsAsync()).First();
            var top = (await writer.SDKOptions.HostingProvider.GetProjectFoldersAsync(project)).First();
            // First() throws when the project has no top folder; a top folder without children is
            // used itself through the ?? fallback.
            var folder = (await writer.SDKOptions.HostingProvider.GetChildrenFoldersAsync(top)).FirstOrDefault() ?? top;
            Console.WriteLine($"project: {project.ProjectName}, folder: {folder.FolderName}");

            // The time of day in the file name keeps repeated runs apart. CloudServer's CreateItem
            // answers a second live item with the same name in one folder with 409, so two runs
            // within the same second still collide.
            var exchange = (await writer.CreateExchangeAsync(new ExchangeCreateRequestACC
            {
                Host = writer.SDKOptions.HostingProvider, FileName = "Example " + DateTime.Now.ToString("HHmmss"), ACCFolderURN = folder.FolderId,
                ProjectId = project.ProjectId, HubId = project.HubId, ProjectType = ProjectType.ACC,
            })).Value;
            // From here on this identifier is the only handle on the exchange: the sync and every
            // read by the second client pass it.
            var id = new DataExchangeIdentifier { CollectionId = exchange.CollectionID, ExchangeId = exchange.ExchangeID, HubId = project.HubId };
            Console.WriteLine($"created: {exchange.DisplayName} ({exchange.ExchangeID})");

            var model = ElementDataModel.Create(writer);
            var wall = model.AddElement(new ElementProperties("wall-1", "Wall 1", "Walls", "Basic Wall", "Generic 200"));
            await wall.CreateInstanceParameterAsync(new Parameter("Fire Rating", "EI 60"));
            string step = Path.Combine(Path.GetTempPath(), "sdk-example-wall.stp");
            // A minimal ISO 10303-21 file with an empty DATA section is written to the temp
            // folder, so the file geometry below has a real path to point at.
            File.WriteAllText(step, "ISO-10303-21;\nHEADER;\nFILE_NAME('wall');\nENDSEC;\nDATA;\nENDSEC;\nEND-ISO-10303-21;\n");
            var concrete = new RenderStyle("Concrete", new RGBA(128, 128, 128, 255), 0);
            // The wall gets two geometries that share the concrete style: the STEP file above, and
            // a primitive line from the origin along the unit x vector whose parameter range 0 to
            // 4 makes it four units long.
            model.SetElementGeometry(wall, new List<ElementGeometry>
            {
                ElementDataModel.CreateFileGeometry(new GeometryProperties(step, concrete)),
                ElementDataModel.CreatePrimitiveGeometry(new GeometryProperties(new GeometryContainer
                {
                    Curves = { new Line(new Point3d(0, 0, 0), new Vector3d(1, 0, 0)) { Range = new ParamRange { Low = 0, High = 4 } } },
                }, concrete)),
            });
            // The door is added after the wall's geometry is set, with the wall passed as the
            // second argument, and it gets no geometry of its own.
            model.AddElement(new ElementProperties("door-1", "Door 1", "Doors", "Single", "900x2100"), wall);
            Console.WriteLine("synced: " + (await writer.SyncExchangeDataAsync(id, model)).Value);

            // This second client has its own connector name but the same sign-in, so what it
            // prints comes from the synced exchange and not from the writer's in-memory model.
            var reader = NewClient(auth, "SdkExample.Reader");
            var read = (await reader.GetElementDataModelAsync(id)).Value;
            foreach (var element in read.Elements)
            {
                // Each instance parameter is appended as ", name = value", so an element without
                // parameters ends at the closing bracket.
                Console.WriteLine($"element: {element.Name} [{element.Category} / {element.Family} / {element.Type}]" +
                    string.Concat(element.InstanceParameters.Select(p => $", {p.Name} = {p.Value}")));
            }
            foreach (var entry in await read.GetElementGeometriesAsync(read.Elements))
            {
                foreach (var geometry in entry.Value)
                {
                    // File geometries show their path; any other geometry prints only its runtime
                    // type name.
                    Console.WriteLine($"geometry of {entry.Key.Name}: " + (geometry is FileGeometry file ? "file " + file.FilePath : geometry.GetType().Name));
                }
            }
            var revisions = (await reader.GetExchangeRevisionsAsync(id)).Value;
            Console.WriteLine($"revisions: {revisions.Count()}, file version: {(await reader.GetLatestExchangeVersionAsync(id)).Value}");
            // Main gives 0 whenever it reaches the end; a failing call throws out of Main instead
            // of returning another code.
            return 0;
        }

        /// <summary>
        /// Each call builds a separate Client, and the connector name is what tells the two apart
        /// in this run.
        /// </summary>
        private static Client NewClient(IAuth auth, string connectorName) => new Client(new SDKOptionsDefaultSetup
        {
            AuthProvider = auth, ConnectorName = connectorName, ConnectorVersion = "1.0.0",
            HostApplicationName = "SdkExample", HostApplicationVersion = "1.0",
        });

        /// <summary>The host's sign-in against the stand-in's authentication service: authorize, then code for token.</summary>
        private static async Task<string> SignInAsync(string cloud)
        {
            // This address is never contacted; it only has to be the same in the authorize and
            // token requests.
            const string redirect = "http://127.0.0.1/sdk-example";
            // Redirects are turned off so the authorize response itself comes back with its
            // Location header, instead of a request being made to the redirect address.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var authorize = await http.GetAsync($"{cloud}/authentication/v2/authorize?response_type=code&client_id=standin-client&redirect_uri={Uri.EscapeDataString(redirect)}");
                // From a Location ending in ?code=abc&state=x, the query splits into code=abc and
                // state=x, and the text after "code=" gives abc. The value is not URL-decoded, a
                // missing code makes First throw, and Location must be absolute for Query to work.
                string code = authorize.Headers.Location.Query.TrimStart('?').Split('&').First(p => p.StartsWith("code=")).Substring(5);
                // OAuth 2.0 requires the redirect_uri in the token request to equal the one sent
                // to authorize, which is why both use the same constant.
                var token = await http.PostAsync($"{cloud}/authentication/v2/token", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["grant_type"] = "authorization_code", ["code"] = code, ["redirect_uri"] = redirect,
                    ["client_id"] = "standin-client", ["client_secret"] = "standin-secret",
                }));
                // A reply without access_token yields null rather than an exception.
                return (string)JObject.Parse(await token.Content.ReadAsStringAsync())["access_token"];
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using DataExchange.CloudStandIn;
using Newtonsoft.Json.Linq;

[assembly: Xunit.TestFramework("DataExchange.Tests.SdkJobs.StandIn+Framework", "DataExchange.Tests")]

namespace DataExchange.Tests.SdkJobs
{
    /// <summary>
    /// One cloud stand-in for the whole test run, started before any test (so before any SDK type reads its service URLs:
    /// Core.Models.Constants takes DXSDKAPIBaseURL once, in its static constructor).
    /// </summary>
    internal static class StandIn
    {
        /// <summary>
        /// One server for the whole run. Project and Folder are set by Start and read by every
        /// test.
        /// </summary>
        internal static readonly CloudServer Server = new CloudServer();
        internal static CloudServer.SeededProject Project;
        internal static string Folder;

        /// <summary>Where the tests' files and the SDK's application data go (beside the test assembly, emptied at each run).</summary>
        internal static readonly string WorkFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SdkJobsWork");
        private static string token;

        /// <summary>xunit's test framework, created before any test runs: it starts the stand-in first.</summary>
        public sealed class Framework : Xunit.Sdk.XunitTestFramework
        {
            public Framework(Xunit.Abstractions.IMessageSink messageSink) : base(messageSink)
            {
                Start();
            }
        }

        private static void Start()
        {
            // BaseUrl is set only once the server has started, so Start runs at most once per
            // process.
            if (Server.BaseUrl != null)
            {
                return; // discovery and execution may share the process
            }
            // The log is attached before the server starts, so every request it answers is
            // recorded.
            Server.SeedDefault();
            Server.Log = new RequestLog();
            Project = Server.AddProject("Stand-in Hub", "Stand-in Project", "Project Files/Exchanges");
            Folder = Project.FolderIds["Project Files/Exchanges"];
            // Server.Start returns the base URL. It must be in the environment before any SDK type
            // reads it.
            Environment.SetEnvironmentVariable("DXSDKAPIBaseURL", Server.Start());
            // the SDK's workspace, logs and cache go under the application-data folder
            if (Directory.Exists(WorkFolder))
            {
                // A previous run's files are removed, recursively, so each run starts empty.
                Directory.Delete(WorkFolder, true);
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(WorkFolder).FullName);
        }

        /// <summary>
        /// The server appends while tests read, so both sides lock this list.
        /// </summary>
        private static readonly List<string> requests = new List<string>();

        /// <summary>The requests the stand-in answered ("METHOD path -> status") that name the given id.</summary>
        internal static List<string> RequestsOf(string id)
        {
            // Matching is by substring, so an exchange id also matches requests on its sub-paths
            // such as "/snapshots".
            lock (requests) return requests.Where(r => r.Contains(id)).ToList();
        }

        private sealed class RequestLog : TextWriter
        {
            public override System.Text.Encoding Encoding => System.Text.Encoding.UTF8;

            /// <summary>
            /// Only WriteLine(string) is overridden: each answered request arrives as one line.
            /// </summary>
            public override void WriteLine(string value)
            {
                lock (requests) requests.Add(value);
            }
        }

        /// <summary>A token of the stand-in's user, signed in the way a host application would (authorize, then code for token).</summary>
        internal static string Token => token ?? (token = SignIn().GetAwaiter().GetResult());

        /// <summary>
        /// Runs at most once per process through Token, whose first use caches the result.
        /// </summary>
        private static async Task<string> SignIn()
        {
            // Redirects are not followed, so the code can be read from the authorize answer's
            // Location header.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                const string redirect = "http://127.0.0.1/host-callback";
                var authorize = await http.GetAsync($"{Server.BaseUrl}/authentication/v2/authorize?response_type=code&client_id=standin-client&redirect_uri={Uri.EscapeDataString(redirect)}");
                // Takes the value of the first query parameter, so the redirect must put code
                // first.
                string code = authorize.Headers.Location.Query.Split('&')[0].Split('=')[1];
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["grant_type"] = "authorization_code", ["code"] = code, ["redirect_uri"] = redirect,
                    ["client_id"] = "standin-client", ["client_secret"] = "standin-secret",
                });
                var answer = await http.PostAsync($"{Server.BaseUrl}/authentication/v2/token", form);
                // Only access_token is read from the token answer.
                return (string)JObject.Parse(await answer.Content.ReadAsStringAsync())["access_token"];
            }
        }

        /// <summary>An SDK client set up as a connector does it, signed in through the host; each connector name has its own cache.</summary>
        internal static Client NewClient(string connectorName = "SdkJobTests") => new Client(new SDKOptionsDefaultSetup
        {
            AuthProvider = new TestAuth(Token), // the host's sign-in as the SDK sees it
            ConnectorName = connectorName,
            ConnectorVersion = "1.0.0",
            HostApplicationName = "StandInHost",
            HostApplicationVersion = "2027",
        });
    }
}

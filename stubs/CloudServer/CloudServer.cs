// Stands in for the Autodesk cloud as the SDK and the add-in see it: one HTTP server on 127.0.0.1 whose base URL
// replaces https://developer.api.autodesk.com (set DXSDKAPIBaseURL to it). This file holds the listener, the routing,
// the caller's identity (read from the bearer token), error answers asked for with FailNext (throttling, outages), the
// seeding of the ACC tree and the schemas, and the program's entry point.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DataExchange.CloudStandIn
{
    /// <summary>In-memory stand-in for the Autodesk cloud services; start it, point the SDK at <see cref="BaseUrl"/>.</summary>
    public sealed partial class CloudServer : IDisposable
    {
        private readonly object gate = new object();
        private readonly List<Route> routes = new List<Route>();
        private HttpListener listener;

        public CloudServer()
        {
            MapExchange();
            MapAcc();
            MapServices();
        }

        /// <summary>Base URL (no trailing slash) once started, e.g. http://127.0.0.1:5123.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>Where one line per request is written (null: nowhere).</summary>
        public TextWriter Log { get; set; }

        /// <summary>Starts listening on 127.0.0.1 (a free port when <paramref name="port"/> is 0) and returns the base URL.</summary>
        public string Start(int port = 0)
        {
            for (int attempt = 0; ; attempt++)
            {
                int p = port;
                if (p == 0)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    p = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                var l = new HttpListener();
                // Only plain HTTP on the loopback address is served here, whereas the Autodesk
                // endpoints this stands in for are reached over HTTPS.
                l.Prefixes.Add($"http://127.0.0.1:{p}/");
                l.Prefixes.Add($"http://localhost:{p}/");
                try
                {
                    l.Start();
                }
                catch (HttpListenerException) when (port == 0 && attempt < 5)
                {
                    continue;
                }
                listener = l;
                BaseUrl = $"http://127.0.0.1:{p}";
                Task.Run(AcceptLoop);
                return BaseUrl;
            }
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null)
            {
                try { l.Stop(); l.Close(); } catch (ObjectDisposedException) { }
            }
        }

        public void Dispose() => Stop();

        private sealed class Fault
        {
            public string Path;
            public int Status, Count;
        }

        private readonly List<Fault> faults = new List<Fault>();

        /// <summary>Answers the next <paramref name="count"/> requests whose path contains <paramref name="pathPart"/> with
        /// <paramref name="status"/> (e.g. 429 or 503, as the service does under load) instead of serving them.</summary>
        public void FailNext(string pathPart, int status, int count = 1)
        {
            lock (gate) faults.Add(new Fault { Path = pathPart, Status = status, Count = count });
        }

        private async Task AcceptLoop()
        {
            var l = listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { break; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            Reply reply;
            try
            {
                var body = new MemoryStream();
                req.InputStream.CopyTo(body);
                var segs = req.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
                var call = new Call { Method = req.HttpMethod, Body = body.ToArray(), Query = ParseForm(req.Url.Query.TrimStart('?')), Headers = req.Headers };
                lock (gate)
                {
                    var fault = faults.FirstOrDefault(f => req.Url.AbsolutePath.Contains(f.Path));
                    if (fault != null && --fault.Count == 0) faults.Remove(fault);
                    if (fault != null) throw new HttpError(fault.Status, ((HttpStatusCode)fault.Status).ToString(), "Failure asked for by FailNext");
                }
                var route = routes.FirstOrDefault(r => r.Method == call.Method && Match(r.Pattern, segs, call.Vars = new Dictionary<string, string>()));
                if (route == null)
                {
                    bool otherMethod = routes.Any(r => Match(r.Pattern, segs, new Dictionary<string, string>()));
                    throw new HttpError(otherMethod ? 405 : 404, otherMethod ? "METHOD_NOT_ALLOWED" : "NOT_FOUND", $"No route for {call.Method} {req.Url.AbsolutePath}");
                }
                if (!route.Open)
                {
                    Authenticate(call, req.Headers["Authorization"]);
                }
                object result;
                lock (gate)
                {
                    result = route.Handler(call);
                }
                reply = result as Reply ?? new Reply { Json = (JToken)result };
            }
            catch (HttpError e)
            {
                reply = new Reply { Status = e.Status, Json = e.Body ?? ErrorJson(e.Status, e.Code, e.Message) };
            }
            catch (Exception e)
            {
                reply = new Reply { Status = 500, Json = ErrorJson(500, "INTERNAL_ERROR", e.ToString()) };
            }
            Log?.WriteLine($"{req.HttpMethod} {req.Url.PathAndQuery} -> {reply.Status}");
            Write(ctx.Response, reply);
        }

        private static void Write(HttpListenerResponse res, Reply reply)
        {
            try
            {
                res.StatusCode = reply.Status;
                if (reply.Location != null)
                {
                    res.RedirectLocation = reply.Location;
                }
                // like the service, leave out fields that have no value (the SDK's response models refuse explicit nulls)
                (reply.Json as JContainer)?.Descendants().OfType<JProperty>().Where(p => p.Value is JValue v && v.Value == null).ToList().ForEach(p => p.Remove());
                byte[] bytes = reply.Bytes ?? (reply.Json == null ? new byte[0] : Encoding.UTF8.GetBytes(reply.Json.ToString(Formatting.None)));
                res.ContentType = reply.ContentType ?? "application/json; charset=utf-8";
                res.ContentLength64 = bytes.Length;
                res.OutputStream.Write(bytes, 0, bytes.Length);
                res.OutputStream.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        private static JObject ErrorJson(int status, string code, string detail) =>
            new JObject { ["id"] = NewId(), ["status"] = status.ToString(), ["code"] = code, ["title"] = ((HttpStatusCode)status).ToString(), ["detail"] = detail };

        // ---- routing ---------------------------------------------------------------------------------------------

        private sealed class Route
        {
            public string Method;
            public string[] Pattern;
            public bool Open;
            public Func<Call, object> Handler;
        }

        private void Map(string method, string pattern, Func<Call, object> handler, bool open = false) =>
            routes.Add(new Route { Method = method, Pattern = pattern.Split('/'), Handler = handler, Open = open });

        /// <summary>Matches path segments against a pattern; "{x}" takes a segment, "{x}:verb" and "prefix:{x}" take part of one.</summary>
        private static bool Match(string[] pattern, string[] segs, Dictionary<string, string> vars)
        {
            if (pattern.Length != segs.Length)
            {
                return false;
            }
            for (int i = 0; i < pattern.Length; i++)
            {
                string p = pattern[i], s = segs[i];
                int open = p.IndexOf('{');
                if (open < 0)
                {
                    if (p != s) return false;
                    continue;
                }
                int close = p.IndexOf('}');
                string prefix = p.Substring(0, open), suffix = p.Substring(close + 1);
                if (s.Length <= prefix.Length + suffix.Length || !s.StartsWith(prefix, StringComparison.Ordinal) || !s.EndsWith(suffix, StringComparison.Ordinal))
                {
                    return false;
                }
                vars[p.Substring(open + 1, close - open - 1)] = s.Substring(prefix.Length, s.Length - prefix.Length - suffix.Length);
            }
            return true;
        }

        /// <summary>One request as the handlers see it.</summary>
        private sealed class Call
        {
            public string Method;
            public byte[] Body;
            public Dictionary<string, string> Vars;
            public Dictionary<string, string> Query;
            public System.Collections.Specialized.NameValueCollection Headers;
            public string UserId, UserName, Email, ClientId;
            private JToken json;

            public string Var(string name) => Vars[name];

            public string Q(string name) => Query.TryGetValue(name, out var v) && v.Length > 0 ? v : null;

            public JToken Json
            {
                get
                {
                    if (json == null && Body.Length > 0)
                    {
                        try { json = Parse(Encoding.UTF8.GetString(Body)); }
                        catch (JsonException e) { throw new HttpError(400, "BAD_INPUT", "Body is not JSON: " + e.Message); }
                    }
                    return json;
                }
            }

            public JObject Object => Json as JObject ?? throw new HttpError(400, "BAD_INPUT", "A JSON object body is required");

            public int Limit(int fallback, int max)
            {
                string l = Q("limit") ?? Q("page[limit]");
                return l == null ? fallback : int.TryParse(l, out int n) && n > 0 ? Math.Min(n, max) : throw new HttpError(400, "BAD_INPUT", "Invalid limit " + l);
            }
        }

        private sealed class Reply
        {
            public int Status = 200;
            public JToken Json;
            public byte[] Bytes;
            public string ContentType, Location;
        }

        private sealed class HttpError : Exception
        {
            public HttpError(int status, string code, string detail, JToken body = null) : base(detail)
            {
                Status = status;
                Code = code;
                Body = body;
            }

            public int Status { get; }
            public string Code { get; }
            public JToken Body { get; }
        }

        private static HttpError NotFound(string what, string id) => new HttpError(404, "NOT_FOUND", $"{what} '{id}' was not found");

        // ---- small helpers ---------------------------------------------------------------------------------------

        private static string NewId() => Guid.NewGuid().ToString();

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");

        private static JToken Parse(string text) =>
            JsonConvert.DeserializeObject<JToken>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });

        /// <summary>Property by name, ignoring case (request models are written by the SDK side, names camel- or Pascal-cased).</summary>
        private static JToken P(JToken o, string name) => (o as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        private static string S(JToken o, string name) => P(o, name)?.Type == JTokenType.Null ? null : (string)P(o, name);

        private static Dictionary<string, string> ParseForm(string text)
        {
            var d = new Dictionary<string, string>();
            foreach (var part in text.Split('&').Where(x => x.Length > 0))
            {
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq), v = eq < 0 ? "" : part.Substring(eq + 1);
                d[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
            }
            return d;
        }

        private static string B64Url(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static byte[] FromB64Url(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }

        /// <summary>Reads the caller from "Bearer &lt;JWT&gt;": the user is the sub (or user_id/userid) claim; expired tokens are refused.</summary>
        private static void Authenticate(Call call, string authorization)
        {
            const string bearer = "Bearer ";
            JObject claims = null;
            if (authorization != null && authorization.StartsWith(bearer, StringComparison.OrdinalIgnoreCase))
            {
                var parts = authorization.Substring(bearer.Length).Trim().Split('.');
                // The payload is only decoded: the JWT signature and issuer are never checked, so
                // any well-formed token with a sub claim passes, whereas the Autodesk service
                // accepts only tokens it issued and signed.
                try { claims = parts.Length == 3 ? Parse(Encoding.UTF8.GetString(FromB64Url(parts[1]))) as JObject : null; }
                catch (Exception) { claims = null; }
            }
            call.UserId = S(claims, "sub") ?? S(claims, "user_id") ?? S(claims, "userid");
            if (call.UserId == null)
            {
                throw new HttpError(401, "UNAUTHORIZED", "A bearer token (JWT with a sub claim) is required");
            }
            if (claims["exp"] != null && (long)claims["exp"] < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                throw new HttpError(401, "TOKEN_EXPIRED", "The access token has expired");
            }
            call.UserName = S(claims, "name") ?? S(claims, "user_name") ?? S(claims, "email") ?? call.UserId;
            call.Email = S(claims, "email");
            call.ClientId = S(claims, "client_id");
        }

        // ---- seeding ---------------------------------------------------------------------------------------------

        /// <summary>Ids of a seeded project: hub, project and each folder by its path ("Project Files/Exchanges").</summary>
        public sealed class SeededProject
        {
            public string HubId { get; internal set; }
            public string ProjectId { get; internal set; }
            public Dictionary<string, string> FolderIds { get; } = new Dictionary<string, string>();
        }

        /// <summary>Adds (or finds) a hub and a project in it, with folders given as paths; the first segment of a path is a top folder.</summary>
        public SeededProject AddProject(string hub, string project, params string[] folderPaths) => AddProject(hub, "US", project, "ACC", folderPaths);

        public SeededProject AddProject(string hub, string region, string project, string projectType, string[] folderPaths)
        {
            lock (gate)
            {
                var h = hubs.FirstOrDefault(x => x.Name == hub);
                if (h == null)
                {
                    hubs.Add(h = new Hub { Id = "b." + NewId(), Name = hub, Region = region });
                }
                var p = h.Projects.FirstOrDefault(x => x.Name == project);
                if (p == null)
                {
                    h.Projects.Add(p = new Project { Id = "b." + NewId(), Name = project, Type = projectType, Hub = h });
                    projects[p.Id] = p;
                }
                var seeded = new SeededProject { HubId = h.Id, ProjectId = p.Id };
                foreach (var path in folderPaths)
                {
                    Folder parent = null;
                    foreach (var name in path.Split('/'))
                    {
                        var siblings = parent == null ? p.TopFolders : parent.Folders;
                        var f = siblings.FirstOrDefault(x => x.Name == name);
                        if (f == null)
                        {
                            siblings.Add(f = new Folder { Id = "urn:adsk.wipprod:fs.folder:co." + NewId(), Name = name, Project = p, Parent = parent, Created = Now() });
                            folders[f.Id] = f;
                        }
                        parent = f;
                    }
                    seeded.FolderIds[path] = parent.Id;
                }
                return seeded;
            }
        }

        /// <summary>Marks a folder read-only (no create/upload permission) and/or deleted.</summary>
        public void SetFolderState(string folderId, bool readOnly, bool deleted)
        {
            lock (gate)
            {
                var f = folders[folderId];
                f.ReadOnly = readOnly;
                f.Deleted = deleted;
            }
        }

        /// <summary>Registers an OAuth client for the authentication endpoints (no secret: a public PKCE client).</summary>
        public void AddClient(string clientId, string clientSecret = null)
        {
            lock (gate) clients[clientId] = clientSecret;
        }

        /// <summary>Sets the user that the authorize endpoint signs in.</summary>
        public void SetUser(string id, string name, string email)
        {
            lock (gate) user = new SignedInUser { Id = id, Name = name, Email = email };
        }

        /// <summary>Adds a property-set schema (JSON with a typeid) to the schema service.</summary>
        public void AddSchema(string schemaJson)
        {
            var schema = (JObject)Parse(schemaJson);
            lock (gate) schemas[(string)schema["typeid"]] = schema;
        }

        /// <summary>Seeds from JSON: {user:{id,name,email}, clients:[{id,secret}], projects:[{hub,region,project,type,folders:[paths]}], schemas:[…]}.</summary>
        public void LoadSeed(string json)
        {
            var seed = (JObject)Parse(json);
            if (seed["user"] is JObject u)
            {
                SetUser((string)u["id"], (string)u["name"], (string)u["email"]);
            }
            foreach (var c in seed["clients"] ?? new JArray())
            {
                AddClient((string)c["id"], (string)c["secret"]);
            }
            foreach (var p in seed["projects"] ?? new JArray())
            {
                AddProject((string)p["hub"], (string)p["region"] ?? "US", (string)p["project"], (string)p["type"] ?? "ACC", p["folders"]?.Select(x => (string)x).ToArray() ?? new string[0]);
            }
            foreach (var s in seed["schemas"] ?? new JArray())
            {
                AddSchema(s.ToString());
            }
        }

        /// <summary>
        /// The program's default seed: one user, one client, one hub with one ACC project, a top folder with one subfolder;
        /// the schema service knows the specs of custom parameters (text, yes/no, integer, number), their group and the units.
        /// </summary>
        public void SeedDefault()
        {
            LoadSeed(@"{
            'user': { 'id': 'standin-user', 'name': 'Stand-in User', 'email': 'standin.user@example.com' },
            'clients': [ { 'id': 'standin-client', 'secret': 'standin-secret' }, { 'id': 'standin-pkce-client' } ],
            'projects': [ { 'hub': 'Stand-in Hub', 'region': 'US', 'project': 'Stand-in Project', 'type': 'ACC', 'folders': [ 'Project Files/Exchanges' ] } ],
            'schemas': [
                { 'typeid': 'autodesk.spec:spec.string-2.0.0', 'constants': [ { 'id': 'name', 'typeid': 'String', 'value': 'Text' } ] },
                { 'typeid': 'autodesk.spec:spec.bool-1.0.0', 'constants': [ { 'id': 'name', 'typeid': 'String', 'value': 'Yes/No' } ] },
                { 'typeid': 'autodesk.spec:spec.int64-2.0.0', 'constants': [ { 'id': 'name', 'typeid': 'String', 'value': 'Integer' } ] },
                { 'typeid': 'autodesk.spec.aec:number-2.0.0', 'constants': [ { 'id': 'name', 'typeid': 'String', 'value': 'Number' } ] },
                { 'typeid': 'autodesk.parameter.group:data-1.0.0', 'constants': [ { 'id': 'name', 'typeid': 'String', 'value': 'Data' } ] } ] }");
            foreach (var unit in new[]
            {
                "feet-1.0.1 Feet Imperial", "radians-1.0.0 Radians Metric", "centimeters-1.0.1 Centimeters Metric", "meters-1.0.0 Meters Metric",
                "millimeters-1.0.1 Millimeters Metric", "decimeters-1.0.1 Decimeters Metric", "inches-1.0.1 Inches Imperial",
                "microinches-1.0.0 Microinches Imperial", "microns-1.0.0 Microns Metric", "miles-1.0.1 Miles Imperial", "mils-1.0.0 Mils Imperial",
                "nanometers-1.0.0 Nanometers Metric", "yards-1.0.1 Yards Imperial", "hectometers-1.0.1 Hectometers Metric", "kilometers-1.0.1 Kilometers Metric",
            }.Select(u => u.Split(' ')))
            {
                AddSchema(new JObject
                {
                    ["typeid"] = "autodesk.unit.unit:" + unit[0],
                    ["constants"] = new JArray(new JObject { ["id"] = "name", ["typeid"] = "String", ["value"] = unit[1] }, new JObject { ["id"] = "unitSystem", ["typeid"] = "String", ["value"] = unit[2] }),
                }.ToString());
            }
        }

        /// <summary>One line per hub, project and folder, for people running the program by hand.</summary>
        public string Describe()
        {
            var sb = new StringBuilder();
            lock (gate)
            {
                foreach (var h in hubs)
                {
                    sb.AppendLine($"hub {h.Id} {h.Name} ({h.Region})");
                    foreach (var p in h.Projects)
                    {
                        sb.AppendLine($"  project {p.Id} {p.Name} ({p.Type})");
                        foreach (var f in folders.Values.Where(f => f.Project == p))
                        {
                            sb.AppendLine($"    folder {f.Id} {f.Path}");
                        }
                    }
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>Runs the stand-in as a program: DataExchange.CloudStandIn.exe [port] [seed.json]; prints the base URL, serves until killed.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new CloudServer { Log = Console.Error };
            if (args.Length > 1)
            {
                server.LoadSeed(File.ReadAllText(args[1]));
            }
            else
            {
                server.SeedDefault();
            }
            Console.WriteLine(server.Start(args.Length > 0 ? int.Parse(args[0]) : 0));
            Console.Write(server.Describe());
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

// Stands in for the Data Exchange REST API ({base}/exchange/v1): collections, exchanges, snapshot revisions, assets and
// relationships read by revision window, fulfillments (start, sync, finish, status, discard), binary upload/download
// through URLs that point back at this server, and viewable registration.
using Newtonsoft.Json.Linq;

namespace DataExchange.CloudStandIn
{
    public sealed partial class CloudServer
    {
        private const string X = "exchange/v1/collections/{c}/exchanges/{e}";
        private const int SyncUrlChunk = 500;

        private readonly Dictionary<string, Collection> collections = new Dictionary<string, Collection>();
        private readonly Dictionary<string, Exchange> exchanges = new Dictionary<string, Exchange>();
        private readonly Dictionary<string, Fulfillment> fulfillments = new Dictionary<string, Fulfillment>();
        private readonly Dictionary<string, Binary> binaries = new Dictionary<string, Binary>(); // by exchange|id|revision
        private readonly Dictionary<string, Binary> blobs = new Dictionary<string, Binary>();    // by URL token

        private sealed class Collection
        {
            public string Id, ProjectId, HubId, Host, UserId, Created;
        }

        /// <summary>One state of an asset or relationship from revision <see cref="Rev"/> on; a null body means removed.</summary>
        private sealed class Entry
        {
            public int Rev;
            public JObject Body;
        }

        private sealed class Revision
        {
            public string Id, UserId, Time;
        }

        private sealed class Exchange
        {
            public string Id, Type, Root, CreatedBy, Created, ModifiedBy, Modified;
            public Collection Collection;
            public JArray Attributes;
            public JObject Components, Extra;
            public Item Item;
            public bool Deleted;
            public readonly List<Revision> Revisions = new List<Revision>();
            public readonly Dictionary<string, List<Entry>> Assets = new Dictionary<string, List<Entry>>();
            public readonly Dictionary<string, List<Entry>> Relationships = new Dictionary<string, List<Entry>>();
        }

        private sealed class Fulfillment
        {
            public string Id, RevisionId, Status, Order, Created;
            public Exchange Exchange;
            public JArray Errors;
            public readonly List<JObject> Syncs = new List<JObject>();
        }

        private sealed class Binary
        {
            public string Token, Id, RevisionId;
            public Exchange Exchange;
            public Fulfillment Fulfillment;
            public byte[][] Parts;
            public bool Finished;

            public bool Downloadable => Finished && (Fulfillment == null || Fulfillment.Status == "FINISHED");
        }

        private void MapExchange()
        {
            Map("GET", "exchange/v1/collections", FindCollection);
            Map("POST", "exchange/v1/collections", CreateCollection);
            Map("POST", "exchange/v1/collections/{c}/exchanges", CreateExchange);
            Map("GET", "exchange/v1/collections/{c}/exchanges", c => ListExchanges(c, FindCollection(c.Var("c"))));
            Map("GET", "exchange/v1/exchanges", c => ListExchanges(c, null));
            Map("GET", "exchange/v1/exchanges/{e}", c => ExchangeJson(exchanges.TryGetValue(c.Var("e"), out var ex) && !ex.Deleted ? ex : throw NotFound("Exchange", c.Var("e"))));
            Map("GET", X, c => ExchangeJson(FindExchange(c)));
            Map("GET", X + "/snapshots:exchange/revisions", ListRevisions);
            Map("GET", X + "/assets:sync-urls", c => SyncUrls(c, true));
            Map("GET", X + "/relationships:sync-urls", c => SyncUrls(c, false));
            Map("GET", X + "/assets", c => Page(c, true));
            Map("GET", X + "/relationships", c => Page(c, false));
            Map("POST", X + "/fulfillments:start", StartFulfillment);
            Map("POST", X + "/fulfillments/{f}:sync", SyncFulfillment);
            Map("POST", X + "/fulfillments/{f}:finish", FinishFulfillment);
            Map("POST", X + "/fulfillments/{f}:discard", DiscardFulfillment);
            Map("POST", X + "/fulfillments/{f}/binaries:upload", c => UploadBinaries(c, FindFulfillment(c, true)));
            Map("POST", X + "/fulfillments/{f}/binaries:finish", c => FinishBinaries(c, FindFulfillment(c, false)));
            Map("GET", X + "/fulfillments/{f}", c => FulfillmentJson(FindFulfillment(c, false)));
            Map("POST", X + "/binaries:upload", c => UploadBinaries(c, null));
            Map("POST", X + "/binaries:finish", c => FinishBinaries(c, null));
            Map("POST", X + "/assets/binaries:download", DownloadBinaries);
            Map("POST", X + "/viewable:registration", RegisterViewable);
            Map("PUT", "blobs/{t}/{part}", PutBlob, open: true);
            Map("GET", "blobs/{t}", GetBlob, open: true);
        }

        // ---- collections and exchanges ---------------------------------------------------------------------------

        private Collection FindCollection(string id) => collections.TryGetValue(id, out var col) ? col : throw NotFound("Collection", id);

        private Exchange FindExchange(Call c)
        {
            var col = FindCollection(c.Var("c"));
            return exchanges.TryGetValue(c.Var("e"), out var ex) && ex.Collection == col && !ex.Deleted ? ex : throw NotFound("Exchange", c.Var("e"));
        }

        private static JObject Audit(string userId, string date) => new JObject { ["userId"] = userId, ["date"] = date };

        private static JArray Attrs(params (string name, string value)[] attrs) =>
            new JArray(attrs.Select(a => new JObject { ["name"] = a.name, ["value"] = a.value, ["category"] = "system" }));

        private static JObject CollectionJson(Collection col) => new JObject
        {
            ["id"] = col.Id,
            ["createdBy"] = Audit(col.UserId, col.Created),
            ["lastModifiedBy"] = Audit(col.UserId, col.Created),
            ["attributes"] = new JObject { ["data"] = Attrs(("projectId", col.ProjectId), ("hubId", col.HubId), ("host", col.Host)) },
        };

        /// <summary>GET collections?filters=attribute.projectId==X: the one collection whose attributes match, else 404.</summary>
        private object FindCollection(Call c)
        {
            var clauses = ParseFilters(c.Q("filters"));
            var found = collections.Values.FirstOrDefault(col => Matches(clauses, CollectionJson(col)["attributes"]["data"]));
            return found == null ? throw new HttpError(404, "COLLECTION_NOT_FOUND", "No collection matches " + c.Q("filters")) : CollectionJson(found);
        }

        private object CreateCollection(Call c)
        {
            string projectId = S(c.Object, "projectId"), hubId = S(c.Object, "hubId");
            if (projectId == null || hubId == null)
            {
                throw new HttpError(400, "BAD_INPUT", "projectId and hubId are required");
            }
            if (!projects.TryGetValue(projectId, out var project) || project.Hub.Id != hubId)
            {
                throw NotFound("Project", projectId + " in hub " + hubId);
            }
            var col = collections.Values.FirstOrDefault(x => x.ProjectId == projectId);
            if (col == null)
            {
                col = new Collection { Id = NewId(), ProjectId = projectId, HubId = hubId, Host = S(c.Object, "host"), UserId = c.UserId, Created = Now() };
                collections[col.Id] = col;
            }
            return CollectionJson(col);
        }

        /// <summary>Creates an exchange; an ACC host component makes the exchange's item in the named folder (fileId/versionId are filled in).</summary>
        private object CreateExchange(Call c)
        {
            var col = FindCollection(c.Var("c"));
            var body = (JObject)c.Object.DeepClone();
            var ex = new Exchange
            {
                Id = NewId(), Collection = col, Type = S(body, "type"), CreatedBy = c.UserId, ModifiedBy = c.UserId, Created = Now(),
                Components = (JObject)(P(P(body, "components"), "insert") ?? new JObject()).DeepClone(),
                Attributes = new JArray((P(body, "attributes") as JArray ?? new JArray()).Select(a => new JObject
                {
                    ["name"] = S(a, "name"), ["value"] = S(a, "value"), ["category"] = S(a, "category") ?? "application",
                })),
                Extra = new JObject(body.Properties().Where(p => !new[] { "type", "components", "attributes" }.Contains(p.Name.ToLowerInvariant()))),
            };
            ex.Modified = ex.Created;
            foreach (var hostKey in ex.Components.Properties().Select(p => p.Name).Where(k => k.StartsWith("autodesk.data:exchange.host.")).ToList())
            {
                var file = ex.Components[hostKey]?["host"]?["autodesk.data:exchange.file-1.0.0"]?["file"]?["String"] as JObject
                    ?? throw new HttpError(400, "BAD_INPUT", $"Host component {hostKey} has no file");
                string folderId = S(file, "folderId"), name = S(file, "name");
                if (!folders.TryGetValue(folderId ?? "", out var folder) || folder.Deleted || folder.Project.Id != col.ProjectId)
                {
                    throw NotFound("Folder", folderId + " in project " + col.ProjectId);
                }
                if (folder.ReadOnly)
                {
                    throw new HttpError(403, "FORBIDDEN", $"No permission to create items in folder {folder.Path}");
                }
                ex.Item = CreateItem(folder, name, c);
                file["fileId"] = ex.Item.Id;
                file["versionId"] = ex.Item.Tip.Id;
                ex.Attributes.Add(Attrs(("exchangeFileUrn", ex.Item.Id))[0]);
            }
            if (!ex.Components.Properties().Any(p => p.Name.StartsWith("autodesk.data:exchange.source.")))
            {
                // the exchange's own schema namespace, where the custom parameter schemas of its fulfillments go
                ex.Components["autodesk.data:exchange.source.default-1.0.0"] = new JObject { ["source"] = new JObject { ["String"] = new JObject { ["id"] = Guid.NewGuid().ToString("N") } } };
            }
            ex.Revisions.Add(new Revision { Id = NewId(), UserId = c.UserId, Time = ex.Created });
            exchanges[ex.Id] = ex;
            return ExchangeJson(ex);
        }

        private static JObject ExchangeJson(Exchange ex)
        {
            var o = new JObject
            {
                ["id"] = ex.Id,
                ["type"] = ex.Type,
                ["collection"] = new JObject { ["id"] = ex.Collection.Id },
                ["createdBy"] = Audit(ex.CreatedBy, ex.Created),
                ["lastModifiedBy"] = Audit(ex.ModifiedBy, ex.Modified),
                ["revisionId"] = ex.Revisions[ex.Revisions.Count - 1].Id,
                ["attributes"] = new JObject { ["data"] = ex.Attributes.DeepClone() },
                ["components"] = new JObject { ["data"] = new JObject { ["insert"] = ex.Components.DeepClone() } },
            };
            o.Merge(ex.Extra.DeepClone());
            return o;
        }

        /// <summary>GET exchanges?filters=attribute.name==value (all clauses must hold), paged by offset cursor.</summary>
        private object ListExchanges(Call c, Collection col)
        {
            var clauses = ParseFilters(c.Q("filters"));
            var found = exchanges.Values.Where(ex => !ex.Deleted && (col == null || ex.Collection == col)).Where(ex => Matches(clauses, ex.Attributes)).ToList();
            return Paged(found.Select(ExchangeJson).ToList(), c, 50);
        }

        /// <summary>Whether attributes (name/value objects) satisfy all "attribute.name==value" / "!=" clauses.</summary>
        private static bool Matches(List<KeyValuePair<string, string>> clauses, JToken attributes) => clauses.All(f =>
            f.Key.StartsWith("attribute.") ? Compare(f, (string)attributes.FirstOrDefault(a => (string)a["name"] == f.Key.TrimEnd('!').Substring(10))?["value"])
            : throw new HttpError(400, "BAD_INPUT", "Unsupported filter " + f.Key));

        private static JObject Paged(IList<JObject> all, Call c, int size)
        {
            int start = int.TryParse(c.Q("cursor"), out int s) ? s : 0, limit = c.Limit(size, 1000);
            return new JObject
            {
                ["pagination"] = new JObject { ["limit"] = limit, ["cursor"] = start + limit < all.Count ? (start + limit).ToString() : null },
                ["results"] = new JArray(all.Skip(start).Take(limit)),
            };
        }

        private object ListRevisions(Call c)
        {
            var ex = FindExchange(c);
            // The componentChanged, attributeChanged and permissionChanged flags are fixed values
            // in this stub, whatever the revision changed; the service reports what each revision
            // actually changed.
            var list = ex.Revisions.AsEnumerable().Reverse().Select(r => new JObject
            {
                ["revisionId"] = r.Id, ["resourceId"] = ex.Id, ["changeTime"] = r.Time,
                ["createdBy"] = Audit(r.UserId, r.Time), ["lastModifiedBy"] = Audit(r.UserId, r.Time),
                ["componentChanged"] = true, ["attributeChanged"] = false, ["permissionChanged"] = false,
            }).ToList();
            return Paged(list, c, 50);
        }

        // ---- reading assets and relationships ------------------------------------------------------------------

        private static List<KeyValuePair<string, string>> ParseFilters(string filters)
        {
            var list = new List<KeyValuePair<string, string>>();
            foreach (var clause in (filters ?? "").Split(new[] { ";", " and " }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()))
            {
                int at = clause.IndexOf("==", StringComparison.Ordinal), ne = clause.IndexOf("!=", StringComparison.Ordinal);
                int op = at >= 0 && (ne < 0 || at < ne) ? at : ne;
                if (op <= 0)
                {
                    throw new HttpError(400, "BAD_INPUT", "Invalid filter clause " + clause);
                }
                list.Add(new KeyValuePair<string, string>(clause.Substring(0, op) + (op == ne ? "!" : ""), clause.Substring(op + 2)));
            }
            return list;
        }

        /// <summary>A clause "key==v" / "key!=v" (key ends with '!') against a value; "*" means "present".</summary>
        private static bool Compare(KeyValuePair<string, string> f, string actual)
        {
            bool hit = f.Value == "*" ? actual != null : actual == f.Value;
            return f.Key.EndsWith("!") ? !hit : hit;
        }

        private static int RevisionIndex(Exchange ex, string id)
        {
            int i = ex.Revisions.FindIndex(r => r.Id == id);
            return i >= 0 ? i : throw new HttpError(400, "BAD_INPUT", $"Revision {id} is not a revision of exchange {ex.Id}");
        }

        private static Entry At(List<Entry> history, int rev) => history.LastOrDefault(e => e.Rev <= rev);

        /// <summary>
        /// The assets (or relationships) of the snapshot at revision "to" (latest unless toRevision/cursor says otherwise); with
        /// fromRevision, only what changed after it: INSERT, MODIFY, or REMOVE (then the last state is returned).
        /// </summary>
        private List<(JObject body, int rev, string op)> Select(Exchange ex, bool assets, string filters, ref int to)
        {
            int from = -1;
            var rest = new List<KeyValuePair<string, string>>();
            foreach (var f in ParseFilters(filters))
            {
                if (f.Key == "exchange.snapshot.fromRevision") from = RevisionIndex(ex, f.Value);
                else if (f.Key == "exchange.snapshot.toRevision") to = to < 0 ? RevisionIndex(ex, f.Value) : to;
                else if (assets && (f.Key.TrimEnd('!') == "asset.type.name" || f.Key.StartsWith("asset.parameter."))) rest.Add(f);
                else throw new HttpError(400, "BAD_INPUT", "Unsupported filter " + f.Key);
            }
            if (to < 0 || to >= ex.Revisions.Count)
            {
                to = ex.Revisions.Count - 1;
            }
            if (from > to)
            {
                throw new HttpError(400, "BAD_INPUT", "fromRevision is later than toRevision");
            }
            var result = new List<(JObject body, int rev, string op)>();
            foreach (var history in (assets ? ex.Assets : ex.Relationships).Values)
            {
                Entry now = At(history, to), then = from < 0 ? null : At(history, from);
                string op = now?.Body != null ? (then?.Body == null ? "INSERT" : now.Rev > from ? "MODIFY" : null) : then?.Body != null ? "REMOVE" : null;
                var body = now?.Body ?? then?.Body;
                if (op != null && rest.All(f => Compare(f, f.Key.StartsWith("asset.type.") ? (string)body["type"] : ParameterValue(body, f.Key.TrimEnd('!').Substring(16)))))
                {
                    result.Add((body, now.Rev, op));
                }
            }
            return result;
        }

        /// <summary>A parameter of an asset by name: a key of its parameter component whose name part ("q:name-1.0.0") is or ends with ".name".</summary>
        private static string ParameterValue(JObject asset, string name)
        {
            var parameters = asset["components"]?["autodesk.design:components.parameter-1.0.0"] as JObject;
            var hit = parameters?.Properties().FirstOrDefault(p =>
            {
                string n = p.Name.Substring(p.Name.LastIndexOf(':') + 1).Split('-')[0];
                return n.Equals(name, StringComparison.OrdinalIgnoreCase) || n.EndsWith("." + name, StringComparison.OrdinalIgnoreCase);
            });
            return hit?.Value.ToString();
        }

        /// <summary>The response form of a stored body: components under data.insert, attributes under data, plus revision and operation.</summary>
        private static JObject Render(Exchange ex, JObject body, int rev, string op, bool asset)
        {
            var o = (JObject)body.DeepClone();
            o["components"] = new JObject { ["data"] = new JObject { ["insert"] = o["components"] ?? new JObject() } };
            if (asset)
            {
                o["attributes"] = new JObject { ["data"] = o["attributes"] ?? new JArray() };
            }
            else if (o["attributes"] != null && o["attributes"].Type != JTokenType.Object)
            {
                o.Remove("attributes"); // a relationship's attributes are one object
            }
            o["revisionId"] = ex.Revisions[rev].Id;
            o["operation"] = op;
            o["createdBy"] = o["lastModifiedBy"] = Audit(ex.Revisions[rev].UserId, ex.Revisions[rev].Time);
            return o;
        }

        /// <summary>Cursor "to.start.end": the pinned snapshot revision and the slice of the selection a sync URL covers.</summary>
        private static int[] ReadCursor(string cursor)
        {
            var parts = cursor?.Split('.').Select(x => int.TryParse(x, out int n) ? n : -1).ToArray();
            return cursor == null ? new[] { -1, 0, int.MaxValue } : parts.Length == 3 && parts.All(n => n >= 0) ? parts : throw new HttpError(400, "BAD_INPUT", "Invalid cursor " + cursor);
        }

        private object SyncUrls(Call c, bool assets)
        {
            var ex = FindExchange(c);
            int to = -1;
            var all = Select(ex, assets, c.Q("filters"), ref to);
            string kind = assets ? "assets" : "relationships", filters = c.Q("filters") == null ? "" : "filters=" + Uri.EscapeDataString(c.Q("filters")) + "&";
            var urls = new List<JObject>();
            for (int start = 0; start < all.Count; start += SyncUrlChunk)
            {
                urls.Add(new JObject { ["url"] = $"{BaseUrl}/exchange/v1/collections/{ex.Collection.Id}/exchanges/{ex.Id}/{kind}?{filters}cursor={to}.{start}.{Math.Min(all.Count, start + SyncUrlChunk)}" });
            }
            var page = Paged(urls, c, 50);
            page["root"] = assets ? ex.Root : null;
            return page;
        }

        private object Page(Call c, bool assets)
        {
            var ex = FindExchange(c);
            var cursor = ReadCursor(c.Q("cursor"));
            int to = cursor[0], start = cursor[1], limit = c.Limit(100, 1000);
            var all = Select(ex, assets, c.Q("filters"), ref to);
            int end = Math.Min(cursor[2], all.Count);
            return new JObject
            {
                ["pagination"] = new JObject { ["limit"] = limit, ["cursor"] = start + limit < end ? $"{to}.{start + limit}.{end}" : null },
                ["results"] = new JArray(all.Skip(start).Take(Math.Max(0, Math.Min(limit, end - start))).Select(x => Render(ex, x.body, x.rev, x.op, assets))),
                ["root"] = assets ? ex.Root : null,
            };
        }

        // ---- fulfillments ----------------------------------------------------------------------------------------

        private Fulfillment FindFulfillment(Call c, bool open)
        {
            var ex = FindExchange(c);
            var f = fulfillments.TryGetValue(c.Var("f"), out var x) && x.Exchange == ex ? x : throw NotFound("Fulfillment", c.Var("f"));
            return !open || f.Status == "INITIAL" ? f : throw new HttpError(409, "CONFLICT", $"Fulfillment {f.Id} is {f.Status}");
        }

        private static JObject FulfillmentJson(Fulfillment f)
        {
            var o = new JObject { ["id"] = f.Id, ["status"] = f.Status, ["revisionId"] = f.RevisionId, ["createdDate"] = f.Created, ["executionOrder"] = f.Order };
            if (f.Errors != null)
            {
                o["errors"] = f.Errors; // only when there are errors: the SDK treats any errors list as a failure
            }
            return o;
        }

        private object StartFulfillment(Call c)
        {
            var ex = FindExchange(c);
            var f = new Fulfillment { Id = NewId(), RevisionId = NewId(), Status = "INITIAL", Exchange = ex, Created = Now(), Order = S(c.Json, "executionOrder") };
            fulfillments[f.Id] = f;
            return FulfillmentJson(f);
        }

        private object SyncFulfillment(Call c)
        {
            var f = FindFulfillment(c, true);
            f.Syncs.Add((JObject)c.Object.DeepClone());
            return new JObject { ["id"] = f.Id, ["status"] = f.Status };
        }

        private object DiscardFulfillment(Call c)
        {
            var f = FindFulfillment(c, true);
            f.Status = "DISCARDED";
            foreach (var b in binaries.Where(kv => kv.Value.Fulfillment == f).ToList())
            {
                binaries.Remove(b.Key);
                blobs.Remove(b.Value.Token);
            }
            return FulfillmentJson(f);
        }

        private static IEnumerable<JObject> Changes(Fulfillment f, string part, string change) =>
            f.Syncs.SelectMany(s => P(P(s, part), change) as JArray ?? new JArray()).OfType<JObject>();

        /// <summary>
        /// Applies every sync of the fulfillment at once to the latest snapshot and, when it is consistent, commits it as the
        /// fulfillment's revision; otherwise the fulfillment FAILS with errors and nothing changes.
        /// </summary>
        private object FinishFulfillment(Call c)
        {
            var f = FindFulfillment(c, true);
            var ex = f.Exchange;
            var errors = new List<string>();
            var assets = Latest(ex.Assets);
            var rels = Latest(ex.Relationships);
            var byEnd = new Dictionary<string, HashSet<string>>(); // asset id, or "from>to", -> ids of the relationships there

            void Index(string relId, bool add)
            {
                string from = RelEnd(rels[relId], "from"), to = RelEnd(rels[relId], "to");
                foreach (var end in new[] { from, to, from + ">" + to })
                {
                    if (!byEnd.TryGetValue(end, out var set)) byEnd[end] = set = new HashSet<string>();
                    if (add) set.Add(relId); else set.Remove(relId);
                }
            }

            void PutRel(string id, JObject rel)
            {
                if (rels.ContainsKey(id)) Index(id, false);
                rels[id] = rel;
                Index(id, true);
            }

            void DropRel(string id)
            {
                Index(id, false);
                rels.Remove(id);
            }

            List<JObject> Between(JObject r)
            {
                string id = S(r, "id"), from = RelEnd(r, "from"), to = RelEnd(r, "to"), type = S(r, "type");
                if (id != null) return rels.TryGetValue(id, out var one) ? new List<JObject> { one } : new List<JObject>();
                return (byEnd.TryGetValue(from + ">" + to, out var set) ? set : new HashSet<string>()).Select(x => rels[x])
                    .Where(x => type == null || (string)x["type"] == type).ToList();
            }

            foreach (var id in rels.Keys.ToList()) Index(id, true);

            // Removing an asset removes its relationships; removeRelationships rules with removeAssets also remove what it contains.
            void RemoveAsset(string id, JArray rules)
            {
                if (!assets.Remove(id) || !byEnd.TryGetValue(id, out var set)) return;
                foreach (var rel in set.ToList().Where(rels.ContainsKey).Select(x => rels[x]))
                {
                    DropRel((string)rel["id"]);
                    var rule = rules?.FirstOrDefault(r => S(r, "type") == (string)rel["type"]);
                    if (rule != null && (bool?)P(rule, "removeAssets") == true && RelEnd(rel, "from") == id)
                    {
                        RemoveAsset(RelEnd(rel, "to"), rules);
                    }
                }
            }

            void RemoveAssets()
            {
                foreach (var r in Changes(f, "assets", "remove")) RemoveAsset(S(r, "id"), P(r, "removeRelationships") as JArray);
            }

            void RemoveRels()
            {
                foreach (var r in Changes(f, "relationships", "remove"))
                {
                    foreach (var rel in Between(r)) DropRel((string)rel["id"]);
                }
            }

            void WriteAssets()
            {
                foreach (var a in Changes(f, "assets", "insert"))
                {
                    string id = S(a, "customId") ?? S(a, "id") ?? NewId();
                    assets[id] = Apply(assets.TryGetValue(id, out var old) ? old : null, a, id);
                }
                foreach (var a in Changes(f, "assets", "modify"))
                {
                    string id = S(a, "id");
                    if (id != null && assets.TryGetValue(id, out var old)) assets[id] = Apply(old, a, id);
                    else errors.Add($"Cannot modify asset {id}: it does not exist");
                }
            }

            void WriteRels()
            {
                foreach (var r in Changes(f, "relationships", "insert"))
                {
                    string from = RelEnd(r, "from"), to = RelEnd(r, "to");
                    if (!assets.ContainsKey(from ?? "") || !assets.ContainsKey(to ?? ""))
                    {
                        errors.Add($"Relationship {S(r, "type")} from {from} to {to} names an asset that does not exist");
                        continue;
                    }
                    var old = Between(new JObject { ["from"] = P(r, "from"), ["to"] = P(r, "to"), ["type"] = S(r, "type") }).FirstOrDefault();
                    string id = (string)old?["id"] ?? S(r, "id") ?? NewId();
                    PutRel(id, Apply(old, r, id));
                }
                foreach (var r in Changes(f, "relationships", "modify"))
                {
                    var found = Between(r);
                    if (found.Count == 0) errors.Add($"Cannot modify relationship {S(r, "id") ?? RelEnd(r, "from") + "->" + RelEnd(r, "to")}: it does not exist");
                    foreach (var old in found) PutRel((string)old["id"], Apply(old, r, (string)old["id"]));
                }
            }

            bool insertFirst = string.Equals(f.Order, "INSERT_FIRST", StringComparison.OrdinalIgnoreCase);
            if (!insertFirst) { RemoveRels(); RemoveAssets(); }
            WriteAssets();
            WriteRels();
            if (insertFirst) { RemoveRels(); RemoveAssets(); }
            string root = f.Syncs.Select(s => S(s, "root")).LastOrDefault(r => r != null) ?? ex.Root;
            if (root != null && !assets.ContainsKey(root))
            {
                errors.Add($"Root asset {root} does not exist");
            }
            if (errors.Count > 0)
            {
                f.Status = "FAILED";
                f.Errors = new JArray(errors.Select(e => ErrorJson(400, "INVALID_SYNC_DATA", e)));
                return FulfillmentJson(f);
            }

            int rev = ex.Revisions.Count;
            ex.Revisions.Add(new Revision { Id = f.RevisionId, UserId = c.UserId, Time = Now() });
            Commit(ex.Assets, assets, rev);
            Commit(ex.Relationships, rels, rev);
            foreach (var schema in Changes(f, "schemas", "insert"))
            {
                schemas[S(schema, "typeid") ?? throw new HttpError(400, "BAD_INPUT", "A schema without typeid")] = schema;
                // constant values arrive as text; the schema service keeps them typed by their typeid
                foreach (var constant in (P(schema, "constants") as JArray ?? new JArray()).OfType<JObject>().Where(k => k["value"]?.Type == JTokenType.String))
                {
                    string text = (string)constant["value"];
                    switch (S(constant, "typeid"))
                    {
                        case "Bool": constant["value"] = bool.Parse(text); break;
                        case "Int64": constant["value"] = long.Parse(text, System.Globalization.CultureInfo.InvariantCulture); break;
                        case "Float64": constant["value"] = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture); break;
                    }
                }
            }
            ex.Root = root;
            ex.ModifiedBy = c.UserId;
            ex.Modified = ex.Revisions[rev].Time;
            if (ex.Item != null)
            {
                AddVersion(ex.Item, c, "versions:autodesk.bim360:FDX");
                foreach (var file in ex.Components.Properties().Select(p => p.Value["host"]?["autodesk.data:exchange.file-1.0.0"]?["file"]?["String"]).OfType<JObject>())
                {
                    file["versionId"] = ex.Item.Tip.Id;
                }
            }
            f.Status = "FINISHED";
            return FulfillmentJson(f);
        }

        private static Dictionary<string, JObject> Latest(Dictionary<string, List<Entry>> store) =>
            store.Where(kv => kv.Value[kv.Value.Count - 1].Body != null).ToDictionary(kv => kv.Key, kv => kv.Value[kv.Value.Count - 1].Body);

        /// <summary>Records, at revision <paramref name="rev"/>, every body that was added, changed or removed.</summary>
        private static void Commit(Dictionary<string, List<Entry>> store, Dictionary<string, JObject> next, int rev)
        {
            foreach (var kv in store.Where(kv => kv.Value[kv.Value.Count - 1].Body != null && !next.ContainsKey(kv.Key)))
            {
                kv.Value.Add(new Entry { Rev = rev });
            }
            foreach (var kv in next)
            {
                if (!store.TryGetValue(kv.Key, out var history))
                {
                    store[kv.Key] = history = new List<Entry>();
                }
                if (history.Count == 0 || !JToken.DeepEquals(history[history.Count - 1].Body, kv.Value))
                {
                    history.Add(new Entry { Rev = rev, Body = kv.Value });
                }
            }
        }

        private static string RelEnd(JToken rel, string end) => S(P(P(rel, end), "asset"), "id");

        /// <summary>A new stored body: the old one (if any) with the request's components change set and other fields applied.</summary>
        private static JObject Apply(JObject old, JObject request, string id)
        {
            var o = old == null ? new JObject() : (JObject)old.DeepClone();
            var components = o["components"] as JObject ?? new JObject();
            foreach (var p in request.Properties())
            {
                switch (p.Name.ToLowerInvariant())
                {
                    case "id": case "customid": case "removerelationships": case "operation": case "revisionid":
                        break;
                    case "components":
                        foreach (var set in new[] { "insert", "modify" })
                        {
                            foreach (var comp in (P(p.Value, set) as JObject)?.Properties() ?? Enumerable.Empty<JProperty>()) components[comp.Name] = comp.Value.DeepClone();
                        }
                        var removed = P(p.Value, "remove");
                        foreach (var name in removed is JObject ro ? ro.Properties().Select(x => x.Name) : (removed as JArray)?.Select(x => (string)x) ?? Enumerable.Empty<string>()) components.Remove(name);
                        break;
                    case "attributes":
                        o["attributes"] = P(p.Value, "data") ?? p.Value.DeepClone();
                        break;
                    case "from": case "to":
                        o[p.Name.ToLowerInvariant()] = new JObject { ["asset"] = new JObject { ["id"] = RelEnd(request, p.Name) } };
                        break;
                    default:
                        o[p.Name.ToLowerInvariant() == "type" ? "type" : p.Name] = p.Value.DeepClone();
                        break;
                }
            }
            o["id"] = id;
            o["components"] = components;
            return o;
        }

        // ---- binaries and viewables ------------------------------------------------------------------------------

        private static string BinaryKey(Exchange ex, string id, string rev) => ex.Id + "|" + id + "|" + rev;

        private static JArray Items(Call c) => P(c.Object, "binaries") as JArray ?? throw new HttpError(400, "BAD_INPUT", "binaries is required");

        /// <summary>Registers binaries (the fulfillment's revision, or the one asked for) and hands out one upload URL per part.</summary>
        private object UploadBinaries(Call c, Fulfillment f)
        {
            var ex = f?.Exchange ?? FindExchange(c);
            var result = new JArray();
            foreach (var item in Items(c))
            {
                int parts = (int?)P(item, "parts") ?? 1;
                if (parts < 1 || parts > 1000)
                {
                    throw new HttpError(400, "BAD_INPUT", "parts must be 1..1000");
                }
                var b = new Binary
                {
                    Token = Guid.NewGuid().ToString("N"), Id = S(item, "id") ?? NewId(), Exchange = ex, Fulfillment = f, Parts = new byte[parts][],
                    RevisionId = f?.RevisionId ?? S(item, "revisionId") ?? ex.Revisions[ex.Revisions.Count - 1].Id,
                };
                binaries[BinaryKey(ex, b.Id, b.RevisionId)] = b;
                blobs[b.Token] = b;
                var urls = (bool?)P(item, "includeUploadUrl") == false ? new JArray() : new JArray(Enumerable.Range(0, parts).Select(i => $"{BaseUrl}/blobs/{b.Token}/{i}"));
                result.Add(new JObject { ["id"] = b.Id, ["revisionId"] = b.RevisionId, ["parts"] = parts, ["uploadUrls"] = urls, ["status"] = "PENDING" });
            }
            return new JObject { ["binaries"] = result };
        }

        private object FinishBinaries(Call c, Fulfillment f)
        {
            var ex = f?.Exchange ?? FindExchange(c);
            var result = new JArray();
            foreach (var item in Items(c))
            {
                string id = S(item, "id"), rev = S(item, "revisionId") ?? f?.RevisionId ?? ex.Revisions[ex.Revisions.Count - 1].Id;
                binaries.TryGetValue(BinaryKey(ex, id, rev), out var b);
                string problem = b == null ? "binary was not registered" : b.Parts.Any(p => p == null) ? "not every part was uploaded" : null;
                if (problem == null)
                {
                    b.Finished = true;
                }
                var o = new JObject { ["id"] = id, ["revisionId"] = rev, ["status"] = problem == null ? "COMPLETED" : "FAILED", ["uploadStatus"] = problem == null ? "COMPLETED" : "FAILED" };
                if (problem != null)
                {
                    o["reason"] = problem;
                }
                result.Add(o);
            }
            return new JObject { ["binaries"] = result };
        }

        /// <summary>Download URLs for finished binaries (of finished fulfillments); without revisionId, the newest one.</summary>
        private object DownloadBinaries(Call c)
        {
            var ex = FindExchange(c);
            var result = new JArray();
            foreach (var item in Items(c))
            {
                string id = S(item, "id"), rev = S(item, "revisionId");
                var b = binaries.Values.Where(x => x.Exchange == ex && x.Id == id && (rev == null || x.RevisionId == rev) && x.Downloadable)
                    .OrderBy(x => ex.Revisions.FindIndex(r => r.Id == x.RevisionId)).LastOrDefault();
                result.Add(b == null
                    ? new JObject { ["id"] = id, ["revisionId"] = rev, ["status"] = "FAILED", ["reason"] = "binary not found" }
                    : new JObject { ["id"] = id, ["revisionId"] = b.RevisionId, ["status"] = "COMPLETED", ["downloadUrl"] = $"{BaseUrl}/blobs/{b.Token}" });
            }
            return new JObject { ["binaries"] = result };
        }

        private object PutBlob(Call c)
        {
            if (!blobs.TryGetValue(c.Var("t"), out var b) || !int.TryParse(c.Var("part"), out int part) || part < 0 || part >= b.Parts.Length)
            {
                throw NotFound("Upload URL", c.Var("t") + "/" + c.Var("part"));
            }
            if (b.Finished || (b.Fulfillment != null && b.Fulfillment.Status != "INITIAL"))
            {
                throw new HttpError(409, "CONFLICT", "The upload is closed");
            }
            b.Parts[part] = c.Body;
            return new Reply { Json = null };
        }

        private object GetBlob(Call c)
        {
            var b = blobs.TryGetValue(c.Var("t"), out var x) && x.Downloadable ? x : throw NotFound("Download URL", c.Var("t"));
            return new Reply { Bytes = b.Parts.SelectMany(p => p).ToArray(), ContentType = "application/octet-stream" };
        }

        private object RegisterViewable(Call c)
        {
            var ex = FindExchange(c);
            string asset = S(c.Object, "assetId"), rev = S(c.Object, "revisionId");
            if (!binaries.TryGetValue(BinaryKey(ex, asset, rev), out var b) || !b.Downloadable)
            {
                throw NotFound("Binary", asset + " at revision " + rev);
            }
            return new JObject { ["fileName"] = S(c.Object, "fileName"), ["assetId"] = asset, ["revisionId"] = rev, ["registeredBy"] = Audit(c.UserId, Now()) };
        }
    }
}

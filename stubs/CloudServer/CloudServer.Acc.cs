// Stands in for ACC / Autodesk Data Management ({base}/project/v1, {base}/data/v1) and the region API ({base}/region/v1):
// hubs, projects, top folders, folder contents and search (the exchange items), item metadata with a thumbnail, the
// CheckPermission and CheckDeletedFolder commands, and deleting an exchange item (a "Deleted" version). JSON:API shapes.
using System.Drawing;
using System.Drawing.Imaging;
using Newtonsoft.Json.Linq;

namespace DataExchange.CloudStandIn
{
    public sealed partial class CloudServer
    {
        private const string FdxMime = "application/vnd.autodesk.fdx";
        private const int DmPage = 200;

        private readonly List<Hub> hubs = new List<Hub>();
        private readonly Dictionary<string, Project> projects = new Dictionary<string, Project>();
        private readonly Dictionary<string, Folder> folders = new Dictionary<string, Folder>();
        private readonly Dictionary<string, Item> items = new Dictionary<string, Item>();

        private sealed class Hub
        {
            public string Id, Name, Region;
            public readonly List<Project> Projects = new List<Project>();
        }

        private sealed class Project
        {
            public string Id, Name, Type;
            public Hub Hub;
            public readonly List<Folder> TopFolders = new List<Folder>();
        }

        private sealed class Folder
        {
            public string Id, Name, Created;
            public Project Project;
            public Folder Parent;
            public bool ReadOnly, Deleted;
            public readonly List<Folder> Folders = new List<Folder>();
            public readonly List<Item> Items = new List<Item>();

            public string Path => (Parent == null ? "" : Parent.Path) + "/" + Name;
        }

        private sealed class Item
        {
            public string Id, Name, CreatedBy, CreatedByName, Created;
            public Folder Folder;
            public bool Deleted;
            public readonly List<ItemVersion> Versions = new List<ItemVersion>();

            public ItemVersion Tip => Versions[Versions.Count - 1];
        }

        private sealed class ItemVersion
        {
            public string Id, Type, UserId, UserName, Time;
            public int Number;
        }

        private void MapAcc()
        {
            // Every hub here is reported with the BIM 360 account extension, so any other
            // filter[extension.type] value gives an empty list. The hubs service instead returns
            // the hubs of the requested type, such as personal or team hubs.
            Map("GET", "project/v1/hubs", c => new JObject { ["data"] = new JArray(hubs.Where(h => c.Q("filter[extension.type]") is string t ? t == "hubs:autodesk.bim360:Account" : true).Select(HubJson)) });
            Map("GET", "project/v1/hubs/{h}", c => new JObject { ["data"] = HubJson(FindHub(c)) });
            Map("GET", "project/v1/hubs/{h}/projects", c => new JObject { ["data"] = new JArray(FindHub(c).Projects.Select(ProjectJson)) });
            Map("GET", "project/v1/hubs/{h}/projects/{p}", c => new JObject { ["data"] = ProjectJson(FindProject(c, true)) });
            Map("GET", "project/v1/hubs/{h}/projects/{p}/topFolders", c => new JObject { ["data"] = new JArray(FindProject(c, true).TopFolders.Where(f => !f.Deleted).Select(FolderJson)) });
            Map("GET", "data/v1/projects/{p}/folders/{f}/contents", Contents);
            Map("GET", "data/v1/projects/{p}/folders/{f}/search", Search);
            Map("GET", "data/v1/projects/{p}/items/{i}", ItemMetadata);
            Map("GET", "data/v1/projects/{p}/items/{i}/thumbnail", Thumbnail);
            Map("POST", "data/v1/projects/{p}/commands", Command);
            // Only Deleted versions are accepted here; on the Data Management service this
            // endpoint also creates new file versions from uploaded storage.
            Map("POST", "data/v1/projects/{p}/versions", DeleteItem);
            Map("GET", "region/v1/containers/urn:adsk.bim360dm:dm.project:{p}", Region);
        }

        private Hub FindHub(Call c) => hubs.FirstOrDefault(h => h.Id == c.Var("h")) ?? throw NotFound("Hub", c.Var("h"));

        private Project FindProject(Call c, bool inHub)
        {
            var p = projects.TryGetValue(c.Var("p"), out var x) ? x : throw NotFound("Project", c.Var("p"));
            return !inHub || p.Hub == FindHub(c) ? p : throw NotFound("Project", c.Var("p") + " in hub " + c.Var("h"));
        }

        private Folder FindFolder(Call c)
        {
            var p = FindProject(c, false);
            return folders.TryGetValue(c.Var("f"), out var f) && f.Project == p && !f.Deleted ? f : throw NotFound("Folder", c.Var("f"));
        }

        private static JObject Link(string href) => new JObject { ["href"] = href };

        private static JObject Ref(string type, string id) => new JObject { ["data"] = new JObject { ["type"] = type, ["id"] = id } };

        private static JObject Extension(string type, JObject data = null) => new JObject { ["type"] = type, ["version"] = "1.0", ["data"] = data ?? new JObject() };

        private JObject HubJson(Hub h) => new JObject
        {
            ["type"] = "hubs",
            ["id"] = h.Id,
            ["attributes"] = new JObject { ["name"] = h.Name, ["region"] = h.Region, ["extension"] = Extension("hubs:autodesk.bim360:Account") },
            ["links"] = new JObject { ["self"] = Link($"{BaseUrl}/project/v1/hubs/{h.Id}") },
            ["relationships"] = new JObject { ["projects"] = new JObject { ["links"] = new JObject { ["related"] = Link($"{BaseUrl}/project/v1/hubs/{h.Id}/projects") } } },
        };

        private JObject ProjectJson(Project p) => new JObject
        {
            ["type"] = "projects",
            ["id"] = p.Id,
            ["attributes"] = new JObject { ["name"] = p.Name, ["extension"] = Extension("projects:autodesk.bim360:Project", new JObject { ["projectType"] = p.Type }) },
            ["links"] = new JObject { ["self"] = Link($"{BaseUrl}/project/v1/hubs/{p.Hub.Id}/projects/{p.Id}") },
            ["relationships"] = new JObject
            {
                ["hub"] = Ref("hubs", p.Hub.Id),
                ["topFolders"] = new JObject { ["links"] = new JObject { ["related"] = Link($"{BaseUrl}/project/v1/hubs/{p.Hub.Id}/projects/{p.Id}/topFolders") } },
            },
        };

        private JObject FolderJson(Folder f)
        {
            var o = new JObject
            {
                ["type"] = "folders",
                ["id"] = f.Id,
                ["attributes"] = new JObject
                {
                    ["name"] = f.Name, ["displayName"] = f.Name, ["createTime"] = f.Created, ["lastModifiedTime"] = f.Created, ["hidden"] = f.Deleted,
                    ["objectCount"] = f.Folders.Count(x => !x.Deleted) + f.Items.Count(x => !x.Deleted),
                    ["extension"] = Extension("folders:autodesk.bim360:Folder", new JObject { ["folderType"] = "normal" }),
                },
                ["links"] = new JObject { ["self"] = Link($"{BaseUrl}/data/v1/projects/{f.Project.Id}/folders/{f.Id}") },
                ["relationships"] = new JObject
                {
                    ["contents"] = new JObject { ["links"] = new JObject { ["related"] = Link($"{BaseUrl}/data/v1/projects/{f.Project.Id}/folders/{f.Id}/contents") } },
                },
            };
            if (f.Parent != null)
            {
                o["relationships"]["parent"] = Ref("folders", f.Parent.Id);
            }
            return o;
        }

        private JObject ItemJson(Item i, bool withPath)
        {
            var attributes = new JObject
            {
                ["displayName"] = i.Name, ["createTime"] = i.Created, ["createUserId"] = i.CreatedBy, ["createUserName"] = i.CreatedByName,
                ["lastModifiedTime"] = i.Tip.Time, ["lastModifiedUserId"] = i.Tip.UserId, ["lastModifiedUserName"] = i.Tip.UserName,
                ["hidden"] = i.Deleted, ["reserved"] = false, ["versionNumber"] = i.Tip.Number, ["extension"] = Extension("items:autodesk.bim360:FDX"),
            };
            if (withPath)
            {
                attributes["pathInProject"] = i.Folder.Path;
            }
            return new JObject
            {
                ["type"] = "items",
                ["id"] = i.Id,
                ["attributes"] = attributes,
                ["links"] = new JObject { ["self"] = Link($"{BaseUrl}/data/v1/projects/{i.Folder.Project.Id}/items/{i.Id}") },
                ["relationships"] = new JObject { ["tip"] = Ref("versions", i.Tip.Id), ["parent"] = Ref("folders", i.Folder.Id) },
            };
        }

        private JObject VersionJson(Item i, ItemVersion v) => new JObject
        {
            ["type"] = "versions",
            ["id"] = v.Id,
            ["attributes"] = new JObject
            {
                ["name"] = i.Name, ["displayName"] = i.Name, ["versionNumber"] = v.Number, ["mimeType"] = FdxMime, ["createTime"] = v.Time,
                ["createUserId"] = v.UserId, ["createUserName"] = v.UserName, ["lastModifiedTime"] = v.Time, ["lastModifiedUserId"] = v.UserId,
                ["lastModifiedUserName"] = v.UserName, ["extension"] = Extension(v.Type),
            },
            ["links"] = new JObject { ["self"] = Link($"{BaseUrl}/data/v1/projects/{i.Folder.Project.Id}/versions/{Uri.EscapeDataString(v.Id)}") },
            ["relationships"] = new JObject
            {
                ["item"] = Ref("items", i.Id),
                ["thumbnails"] = new JObject { ["meta"] = new JObject { ["link"] = Link($"{BaseUrl}/data/v1/projects/{i.Folder.Project.Id}/items/{i.Id}/thumbnail") } },
            },
        };

        /// <summary>The exchange's file: an item (with its first version) in the folder; names are unique among a folder's items.</summary>
        private Item CreateItem(Folder folder, string name, Call c)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new HttpError(400, "BAD_INPUT", "The exchange file has no name");
            }
            if (folder.Items.Any(i => !i.Deleted && i.Name == name))
            {
                throw new HttpError(409, "CONFLICT", $"An item named '{name}' already exists in {folder.Path}");
            }
            var guid = NewId();
            var item = new Item { Id = "urn:adsk.wipprod:dm.lineage:" + guid, Name = name, Folder = folder, CreatedBy = c.UserId, CreatedByName = c.UserName, Created = Now() };
            AddVersion(item, c, "versions:autodesk.bim360:FDX");
            folder.Items.Add(item);
            items[item.Id] = item;
            return item;
        }

        private static void AddVersion(Item item, Call c, string type)
        {
            int n = item.Versions.Count + 1;
            item.Versions.Add(new ItemVersion
            {
                Id = $"urn:adsk.wipprod:fs.file:vf.{item.Id.Substring(item.Id.LastIndexOf(':') + 1)}?version={n}",
                Number = n, Type = type, UserId = c.UserId, UserName = c.UserName, Time = Now(),
            });
        }

        /// <summary>JSON:API page of data (+ included) with next/prev links built from the request's own query.</summary>
        private JObject DmPageOf(Call c, string path, List<JObject> data, List<JObject> included)
        {
            int page = int.TryParse(c.Q("page[number]"), out int n) && n >= 0 ? n : 0, size = c.Limit(DmPage, DmPage);
            string Url(int number) => $"{BaseUrl}/{path}?" + string.Join("&", c.Query.Where(kv => kv.Key != "page[number]")
                .Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value)).Concat(new[] { "page[number]=" + number }));
            var links = new JObject { ["self"] = Link(Url(page)) };
            if ((page + 1) * size < data.Count) links["next"] = Link(Url(page + 1));
            if (page > 0) links["prev"] = Link(Url(page - 1));
            var o = new JObject { ["jsonapi"] = new JObject { ["version"] = "1.0" }, ["links"] = links, ["data"] = new JArray(data.Skip(page * size).Take(size)) };
            if (included != null)
            {
                o["included"] = new JArray(included.Skip(page * size).Take(size));
            }
            return o;
        }

        /// <summary>A folder's subfolders and items; filter[extension.type] keeps one kind. Included holds each item's tip version.</summary>
        private object Contents(Call c)
        {
            var f = FindFolder(c);
            string type = c.Q("filter[extension.type]");
            var subfolders = f.Folders.Where(x => !x.Deleted && (type == null || type == "folders:autodesk.bim360:Folder")).ToList();
            var list = f.Items.Where(i => !i.Deleted && (type == null || type == "items:autodesk.bim360:FDX")).ToList();
            return DmPageOf(c, $"data/v1/projects/{f.Project.Id}/folders/{f.Id}/contents",
                subfolders.Select(FolderJson).Concat(list.Select(i => ItemJson(i, false))).ToList(),
                subfolders.Count == 0 ? list.Select(i => VersionJson(i, i.Tip)).ToList() : null);
        }

        /// <summary>Tip versions of the items in a folder and all its subfolders (filter[mimeType]); included holds the items.</summary>
        private object Search(Call c)
        {
            var f = FindFolder(c);
            var found = new List<Item>();
            void Walk(Folder x)
            {
                found.AddRange(x.Items.Where(i => !i.Deleted));
                foreach (var sub in x.Folders.Where(s => !s.Deleted)) Walk(sub);
            }
            // Only filter[mimeType] is read, and any value other than the exchange mime type
            // yields an empty page. The Data Management search also filters on other attributes,
            // such as the display name.
            if ((c.Q("filter[mimeType]") ?? FdxMime) == FdxMime)
            {
                Walk(f);
            }
            return DmPageOf(c, $"data/v1/projects/{f.Project.Id}/folders/{f.Id}/search", found.Select(i => VersionJson(i, i.Tip)).ToList(), found.Select(i => ItemJson(i, false)).ToList());
        }

        private Item FindItem(Call c)
        {
            var p = FindProject(c, false);
            return items.TryGetValue(c.Var("i"), out var i) && i.Folder.Project == p ? i : throw NotFound("Item", c.Var("i"));
        }

        private object ItemMetadata(Call c)
        {
            var i = FindItem(c);
            return new JObject
            {
                ["jsonapi"] = new JObject { ["version"] = "1.0" },
                ["data"] = ItemJson(i, c.Q("includePathInProject") == "true"),
                ["included"] = new JArray(VersionJson(i, i.Tip)),
            };
        }

        /// <summary>A small PNG whose colour is derived from the item's current version.</summary>
        private object Thumbnail(Call c)
        {
            var i = FindItem(c);
            int hash = i.Tip.Id.GetHashCode();
            using (var bitmap = new Bitmap(64, 64))
            using (var g = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                g.Clear(Color.FromArgb(255, hash & 0xFF, (hash >> 8) & 0xFF, (hash >> 16) & 0xFF));
                bitmap.Save(stream, ImageFormat.Png);
                return new Reply { Bytes = stream.ToArray(), ContentType = "image/png" };
            }
        }

        private static readonly string[] ReadActions = { "read", "view", "download", "collaborate" };

        /// <summary>CheckPermission (read-only folders lack create/upload/share/admin; nobody is admin) and CheckDeletedFolder.</summary>
        private object Command(Call c)
        {
            var p = FindProject(c, false);
            var data = P(c.Object, "data");
            string type = S(P(P(data, "attributes"), "extension"), "type");
            var resources = (P(P(P(data, "relationships"), "resources"), "data") as JArray ?? new JArray()).ToList();
            if (resources.Count > 50)
            {
                throw new HttpError(400, "BAD_INPUT", "At most 50 resources per command");
            }
            Folder Known(JToken r) => folders.TryGetValue(S(r, "id") ?? "", out var f) && f.Project == p ? f : null;
            JObject result;
            if (type == "commands:autodesk.core:CheckPermission")
            {
                var required = (P(P(P(P(data, "attributes"), "extension"), "data"), "requiredActions") as JArray ?? new JArray()).Select(a => (string)a).ToList();
                result = new JObject
                {
                    ["requiredActions"] = new JArray(required),
                    ["permissions"] = new JArray(resources.Select(r =>
                    {
                        var f = Known(r);
                        var details = new JObject(required.Select(a => new JProperty(a, f != null && !f.Deleted && a != "admin" && (!f.ReadOnly || ReadActions.Contains(a)))));
                        return new JObject { ["type"] = "folders", ["id"] = S(r, "id"), ["permission"] = details.Properties().All(x => (bool)x.Value), ["details"] = details };
                    })),
                };
            }
            else if (type == "commands:autodesk.core:CheckDeletedFolder")
            {
                result = new JObject { ["deletion"] = new JArray(resources.Select(r => new JObject { ["type"] = "folders", ["id"] = S(r, "id"), ["deleted"] = Known(r)?.Deleted ?? true })) };
            }
            else
            {
                throw new HttpError(400, "BAD_INPUT", "Unsupported command " + type);
            }
            return new JObject
            {
                ["jsonapi"] = new JObject { ["version"] = "1.0" },
                ["data"] = new JObject
                {
                    ["type"] = "commands", ["id"] = NewId(),
                    ["attributes"] = new JObject { ["status"] = "committed", ["extension"] = new JObject { ["type"] = type, ["version"] = "1.0.0", ["data"] = result } },
                },
            };
        }

        /// <summary>POST versions of type versions:autodesk.core:Deleted: deletes the item and with it the exchange whose file it is.</summary>
        private object DeleteItem(Call c)
        {
            var p = FindProject(c, false);
            var data = P(c.Object, "data");
            string type = S(P(P(data, "attributes"), "extension"), "type"), itemId = S(P(P(P(data, "relationships"), "item"), "data"), "id");
            if (type != "versions:autodesk.core:Deleted")
            {
                throw new HttpError(400, "BAD_INPUT", "Only versions:autodesk.core:Deleted versions can be created here");
            }
            var item = items.TryGetValue(itemId ?? "", out var i) && i.Folder.Project == p ? i : throw NotFound("Item", itemId);
            if (item.Deleted)
            {
                throw new HttpError(409, "CONFLICT", $"Item {itemId} is already deleted");
            }
            if (item.Folder.ReadOnly)
            {
                throw new HttpError(403, "FORBIDDEN", $"No permission to delete items in {item.Folder.Path}");
            }
            AddVersion(item, c, type);
            item.Deleted = true;
            foreach (var ex in exchanges.Values.Where(x => x.Item == item))
            {
                ex.Deleted = true;
            }
            return new Reply { Status = 201, Json = new JObject { ["jsonapi"] = new JObject { ["version"] = "1.0" }, ["data"] = VersionJson(item, item.Tip) } };
        }

        private object Region(Call c)
        {
            string guid = c.Var("p");
            var p = projects.Values.FirstOrDefault(x => x.Id == guid || x.Id == "b." + guid) ?? throw NotFound("Project", guid);
            return new JObject { ["region"] = p.Hub.Region, ["containerId"] = "urn:adsk.bim360dm:dm.project:" + guid };
        }
    }
}

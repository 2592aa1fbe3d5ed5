// Stands in for InvConvertor.exe, the converter the Inventor add-in starts (from InvConvertor/ beside the add-in) to write a
// document with bodies into a Data Exchange. It reads the ATFX export the add-in made with Inventor's ATFX translator (the
// translator stand-in writes it as JSON: the document description of stubs/Inventor/StandIn/DocumentFile.cs, placed
// documents inline), finds the exchange through the Data Exchange API URL it is given and writes the document into the
// fulfillment the add-in opened, which the add-in then completes with parameters and finishes:
//   - the root design asset, named after the document;
//   - a part: one instance asset for the part; an assembly: one per placed occurrence (sub-assemblies nest), each with the
//     orientation transform applied at the top level; each instance has a model-structure design asset named after the
//     document it places, which holds one B-rep geometry asset per solid body or imported STEP file. Its binary, uploaded
//     to the fulfillment, is what the cloud keeps for a B-rep: a BrepTopologicalData protobuf message whose body (field 1)
//     is the body in the internal form of the geometry stand-in (stubs/Geometry/GeometryUtilities/SDK.cs: a header line
//     naming the source format, then the source), here STEP data: the imported file itself, or one naming the body, its
//     document and features;
//   - every asset's base component carries a source id (the occurrence path, "/<body>" for a body): on an update the
//     assets the exchange has are read first, those found again are modified, new ones inserted and the others removed.
// Each API call is logged with its request and response, in the form the add-in parses, to "<document>.fdxConsumer.log"
// for an initial write or "<document>.fdxUpdateConsumer.log" for an update:
//   { "tasks": [ { "name": "<workflow>", "messages": [ { "message_type": "Get Exchange" | "Get Asset Closure" |
//       "Upload Binaries" | "Post Sync", "request": { "method", "url", "body" }, "response": { "status", "body" } } ] } ] }
// The assets read for an update are logged as one "Get Asset Closure" response body { "root", "assets" } per page.
//
//   InvConvertor.exe <fulfillment id> <atfxz file> <access token> <exchanges URL> <initial|update> <transform (16 numbers)>
//                    <template> <orientation> <proxy URL>
// The transform already holds the orientation (Y-up or Z-up) the add-in worked out; the display unit is the document's
// own, so the template and orientation names are not read again. Exit code 0 when the document was written and the log
// saved; 1 otherwise (no log then: a log of an earlier run is deleted first).
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InvConvertor
{
    public static class Program
    {
        private const string Design = "autodesk.design:assets.design-1.0.0", Instance = "autodesk.design:assets.instance-1.0.0",
            Geometry = "autodesk.design:assets.geometry-1.0.0", Containment = "autodesk.design:relationship.containment-1.0.0",
            Reference = "autodesk.design:relationship.reference-1.0.0", Base = "autodesk.design:components.base-1.0.0";

        private static HttpClient http;
        private static readonly JArray Messages = new JArray();

        public static int Main(string[] args)
        {
            if (args.Length != 9)
            {
                Console.Error.WriteLine("usage: InvConvertor.exe <fulfillment id> <atfxz file> <access token> <exchanges URL> <initial|update> <transform> <template> <orientation> <proxy URL>");
                return 1;
            }
            try
            {
                Run(args[0], args[1], args[2], args[3], args[4], args[5], args[8]).GetAwaiter().GetResult();
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("InvConvertor: " + e.Message);
                return 1;
            }
        }

        private static async Task Run(string fulfillmentId, string atfxz, string token, string exchangesUrl, string workflow, string transform, string proxy)
        {
            string log = atfxz.Substring(0, atfxz.Length - ".atfxz".Length) + (workflow == "update" ? ".fdxUpdateConsumer.log" : ".fdxConsumer.log");
            File.Delete(log);
            JObject export = JObject.Parse(File.ReadAllText(atfxz));
            if ((string)export["format"] != "atfx-standin")
            {
                throw new InvalidDataException($"{atfxz} is not an ATFX export of the translator stand-in.");
            }
            var handler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(proxy))
            {
                handler.Proxy = new WebProxy(proxy);
                handler.UseProxy = true;
            }
            http = new HttpClient(handler);
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            JObject exchange = (JObject)((await Call("Get Exchange", HttpMethod.Get, exchangesUrl, null))["results"] as JArray)?.FirstOrDefault()
                ?? throw new InvalidOperationException("No exchange answers " + exchangesUrl);
            string api = exchangesUrl.Substring(0, exchangesUrl.IndexOf("v1/exchanges", StringComparison.Ordinal));
            string exchangeUrl = $"{api}v1/collections/{exchange["collection"]["id"]}/exchanges/{exchange["id"]}";

            // what the exchange holds now, by source id (an update finds its elements and bodies again)
            var existing = new Dictionary<string, JObject>();
            string cursor = null;
            while (workflow == "update")
            {
                string url = exchangeUrl + "/assets" + (cursor == null ? "" : "?cursor=" + Uri.EscapeDataString(cursor));
                JObject page = await Call(null, HttpMethod.Get, url, null);
                Log("Get Asset Closure", HttpMethod.Get, url, null, 200, new JObject { ["root"] = page["root"], ["assets"] = page["results"] });
                foreach (JObject asset in page["results"].OfType<JObject>())
                {
                    string source = (string)asset.SelectToken($"components.data.insert['{Base}'].objectInfo.String.sourceId");
                    if (!string.IsNullOrEmpty(source))
                    {
                        existing[source] = asset;
                    }
                }
                if ((cursor = (string)page["pagination"]?["cursor"]) == null)
                {
                    break;
                }
            }

            var writer = new ExchangeWriter(existing, exchangeUrl + "/fulfillments/" + fulfillmentId, Path.GetDirectoryName(Path.GetFullPath(atfxz)));
            JObject document = (JObject)export["document"];
            string name = NameOf(document, (string)export["source"]);
            string rootId = writer.Asset(name, Design, name, Units(document), null);
            double[] orientation = transform.Split(',').Select(v => double.Parse(v.Trim(), CultureInfo.InvariantCulture)).ToArray();
            if ((string)document["type"] == "assembly")
            {
                foreach (JObject occurrence in document["occurrences"].OfType<JObject>())
                {
                    string child = await writer.Occurrence(occurrence, name, orientation);
                    writer.Relate(Containment, rootId, child, null);
                }
            }
            else
            {
                string part = writer.Asset(name + "/" + name, Instance, name, Units(document), orientation);
                writer.Relate(Containment, rootId, part, null);
                writer.Relate(Reference, part, await writer.Structure(document, name + "/" + name, name), ModelStructure);
            }
            await writer.UploadAsync();
            await Call("Post Sync", HttpMethod.Post, writer.Fulfillment + ":sync", writer.SyncBody(rootId));

            File.WriteAllText(log, new JObject { ["tasks"] = new JArray(new JObject { ["name"] = workflow, ["messages"] = Messages }) }.ToString(Formatting.Indented));
            Console.WriteLine($"{log}: {writer.Summary}");
        }

        private static readonly JObject ModelStructure = new JObject
        {
            ["autodesk.design:components.modelstructure-1.0.0"] = new JObject { ["model_structure"] = new JObject { ["Bool"] = new JObject { ["value"] = 1 } } }
        };

        /// <summary>Builds the assets and relationships of the document and the binaries of its bodies.</summary>
        private sealed class ExchangeWriter
        {
            private readonly Dictionary<string, JObject> existing;
            private readonly HashSet<string> written = new HashSet<string>();
            private readonly JArray inserts = new JArray(), modifies = new JArray(), relationships = new JArray();
            private readonly List<(string id, byte[] content)> binaries = new List<(string, byte[])>();
            private readonly Dictionary<string, string> revisions = new Dictionary<string, string>();
            private readonly string baseDir;

            internal ExchangeWriter(Dictionary<string, JObject> existing, string fulfillment, string baseDir)
            {
                this.existing = existing;
                Fulfillment = fulfillment;
                this.baseDir = baseDir;
            }

            internal string Fulfillment { get; }

            internal string Summary => $"{inserts.Count} asset(s) inserted, {modifies.Count} modified, {existing.Keys.Count(k => !written.Contains(k))} removed, {binaries.Count} binary(ies)";

            /// <summary>An asset with this source id: the one the exchange has (modified) or a new one (inserted).</summary>
            internal string Asset(string source, string type, string name, JObject units, double[] transform, JObject extra = null)
            {
                written.Add(source);
                var components = new JObject
                {
                    [Base] = new JObject { ["objectInfo"] = new JObject { ["String"] = new JObject { ["sourceId"] = source, ["name"] = name, ["revision"] = "" } } },
                    ["autodesk.design:components.unit-1.0.0"] = units
                };
                if (transform != null)
                {
                    components["autodesk.design:components.transformation-1.0.0"] = new JObject
                    {
                        ["transformation"] = new JObject
                        {
                            ["autodesk.math:matrix44d-1.0.0"] = new JObject
                            {
                                ["matrixRepresentation"] = new JObject { ["array<Float64>"] = new JObject { ["elements"] = new JObject { ["insert"] = new JArray { new JArray(0, JArray.FromObject(transform)) } } } }
                            }
                        }
                    };
                }
                if (extra != null)
                {
                    components.Merge(extra);
                }
                if (existing.TryGetValue(source, out JObject old))
                {
                    string id = (string)old["id"];
                    modifies.Add(new JObject { ["id"] = id, ["type"] = type, ["components"] = new JObject { ["insert"] = components } });
                    return id;
                }
                string newId = Guid.NewGuid().ToString("N").ToUpperInvariant();
                inserts.Add(new JObject { ["customId"] = newId, ["type"] = type, ["components"] = new JObject { ["insert"] = components } });
                return newId;
            }

            internal void Relate(string type, string from, string to, JObject components)
            {
                var relationship = new JObject { ["type"] = type, ["from"] = new JObject { ["asset"] = new JObject { ["id"] = from } }, ["to"] = new JObject { ["asset"] = new JObject { ["id"] = to } } };
                if (components != null)
                {
                    relationship["components"] = new JObject { ["insert"] = components.DeepClone() };
                }
                relationships.Add(relationship);
            }

            /// <summary>An occurrence: its instance and, below it, what the placed document holds.</summary>
            internal async Task<string> Occurrence(JObject occurrence, string parent, double[] orientation)
            {
                string name = (string)occurrence["name"], source = parent + "/" + name;
                double[] matrix = (occurrence["transform"] as JArray)?.Select(v => (double)v).ToArray() ?? Identity;
                JObject placed = occurrence["document"] as JObject;
                string instance = Asset(source, Instance, name, Units(placed), orientation == null ? matrix : Multiply(orientation, matrix));
                string file = (string)occurrence["file"];
                Relate(Reference, instance, await Structure(placed, source, NameOf(placed, file), file), ModelStructure);
                return instance;
            }

            /// <summary>The model-structure design asset of a placed document: its bodies, or the occurrences of a sub-assembly.</summary>
            internal async Task<string> Structure(JObject document, string source, string name, string file = null)
            {
                string design = Asset(source + "#design", Design, name, Units(document), null);
                if (document == null)
                {
                    // an imported STEP file placed on its own
                    Relate(Containment, design, Body(source + "/" + Path.GetFileName(file), Path.GetFileName(file), File.ReadAllBytes(Resolve(file))), null);
                }
                else if ((string)document["type"] == "assembly")
                {
                    foreach (JObject occurrence in document["occurrences"].OfType<JObject>())
                    {
                        Relate(Containment, design, await Occurrence(occurrence, source, null), null);
                    }
                }
                else
                {
                    string features = string.Join(", ", (document["features"] as JArray ?? new JArray()).Select(f => (string)f));
                    foreach (string body in (document["bodies"] as JArray ?? new JArray()).Select(b => (string)b))
                    {
                        Relate(Containment, design, Body(source + "/" + body, body, Step(body, $"{body} of {name} ({features})")), null);
                    }
                    foreach (string imported in (document["importedComponents"] as JArray ?? new JArray()).Select(f => (string)f))
                    {
                        Relate(Containment, design, Body(source + "/" + Path.GetFileName(imported), Path.GetFileName(imported), File.ReadAllBytes(Resolve(imported))), null);
                    }
                }
                return design;
            }

            /// <summary>A B-rep geometry asset whose binary (uploaded to the fulfillment) is the body's STEP data.</summary>
            private string Body(string source, string name, byte[] content)
            {
                content = Brep(content);
                var reference = new JObject { ["String"] = new JObject { ["id"] = Guid.NewGuid().ToString() }, ["Uint32"] = new JObject { ["start"] = 0, ["end"] = content.Length } };
                var extra = new JObject
                {
                    ["autodesk.design:components.geometry-1.0.0"] = new JObject { ["geometry"] = new JObject { ["autodesk.design:geometry.brep-1.0.0"] = new JObject() } },
                    ["autodesk.data:binary.reference.component-1.0.0"] = new JObject { ["binary_reference"] = reference }
                };
                binaries.Add(((string)reference["String"]["id"], content));
                return Asset(source, Geometry, name, Units(null), Identity, extra);
            }

            private string Resolve(string file) => Path.IsPathRooted(file) ? file : Path.Combine(baseDir, file);

            /// <summary>Registers the bodies' binaries with the fulfillment, uploads them and finishes the upload.</summary>
            internal async Task UploadAsync()
            {
                if (binaries.Count == 0)
                {
                    return;
                }
                var request = new JObject { ["binaries"] = new JArray(binaries.Select(b => new JObject { ["id"] = b.id, ["parts"] = 1 })) };
                JObject registered = await Call("Upload Binaries", HttpMethod.Post, Fulfillment + "/binaries:upload", request);
                foreach (JObject binary in registered["binaries"].OfType<JObject>())
                {
                    var (id, content) = binaries.Single(b => b.id == (string)binary["id"]);
                    revisions[id] = (string)binary["revisionId"];
                    using (var put = await http.PutAsync((string)binary["uploadUrls"][0], new ByteArrayContent(content)))
                    {
                        put.EnsureSuccessStatusCode();
                    }
                }
                JObject finished = await Call("Upload Binaries", HttpMethod.Post, Fulfillment + "/binaries:finish", new JObject { ["binaries"] = new JArray(binaries.Select(b => new JObject { ["id"] = b.id })) });
                if (finished["binaries"].Any(b => (string)b["status"] != "COMPLETED"))
                {
                    throw new InvalidOperationException("Binary upload failed: " + finished);
                }
            }

            internal JObject SyncBody(string rootId)
            {
                foreach (JToken reference in inserts.Concat(modifies).Select(a => a.SelectToken("components.insert['autodesk.data:binary.reference.component-1.0.0'].binary_reference.String")).Where(r => r != null))
                {
                    reference["revision"] = revisions[(string)reference["id"]];
                }
                var removes = new JArray(existing.Where(kv => !written.Contains(kv.Key)).Select(kv => new JObject { ["id"] = kv.Value["id"] }));
                return new JObject
                {
                    ["root"] = rootId,
                    ["assets"] = new JObject { ["insert"] = inserts, ["modify"] = modifies, ["remove"] = removes },
                    ["relationships"] = new JObject { ["insert"] = relationships }
                };
            }
        }

        private static readonly double[] Identity = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        /// <summary>a × b of two 4×4 matrices, row by row.</summary>
        private static double[] Multiply(double[] a, double[] b)
        {
            var product = new double[16];
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        product[row * 4 + column] += a[row * 4 + k] * b[k * 4 + column];
                    }
                }
            }
            return product;
        }

        private static string NameOf(JObject document, string file) =>
            Path.GetFileNameWithoutExtension((string)document?["name"] ?? file ?? "Document");

        /// <summary>Lengths are centimetres (Inventor's internal unit); shown in the document's unit.</summary>
        private static JObject Units(JObject document)
        {
            string display;
            switch ((string)document?["units"])
            {
                case "mm": display = "millimeters"; break;
                case "m": display = "meters"; break;
                case "in": display = "inches"; break;
                case "ft": display = "feet"; break;
                default: display = "centimeters"; break;
            }
            return new JObject
            {
                ["lengthUnit"] = new JObject { ["autodesk.unit.unit:centimeters-1.0.1"] = new JObject { ["unit"] = new JObject() } },
                ["displayLengthUnit"] = new JObject { [$"autodesk.unit.unit:{display}-1.0.1"] = new JObject { ["unit"] = new JObject() } }
            };
        }

        /// <summary>A BrepTopologicalData message (protobuf) with the STEP data, in the internal body form, as its body.</summary>
        private static byte[] Brep(byte[] step)
        {
            byte[] body = Encoding.UTF8.GetBytes("FDX-INTERNAL-GEOMETRY .stp\n").Concat(step).ToArray();
            var message = new List<byte> { 0x0A }; // field 1, length-delimited
            for (uint length = (uint)body.Length; ; length >>= 7)
            {
                message.Add((byte)(length < 0x80 ? length : (length & 0x7F) | 0x80));
                if (length < 0x80)
                {
                    break;
                }
            }
            message.AddRange(body);
            return message.ToArray();
        }

        private static byte[] Step(string body, string description)
        {
            return Encoding.UTF8.GetBytes("ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION(('" + description.Replace("'", "''") + "'),'2;1');\n" +
                "FILE_NAME('" + body.Replace("'", "''") + "','" + DateTime.UtcNow.ToString("s") + "',(''),(''),'','InvConvertor stand-in','');\n" +
                "FILE_SCHEMA(('AP242'));\nENDSEC;\nDATA;\nENDSEC;\nEND-ISO-10303-21;\n");
        }

        /// <summary>One call to the Data Exchange API; logged (when named) with its request and answer.</summary>
        private static async Task<JObject> Call(string messageType, HttpMethod method, string url, JObject body)
        {
            using (var request = new HttpRequestMessage(method, url))
            {
                if (body != null)
                {
                    request.Content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
                }
                using (HttpResponseMessage response = await http.SendAsync(request))
                {
                    string text = await response.Content.ReadAsStringAsync();
                    JObject answer = string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
                    if (messageType != null)
                    {
                        Log(messageType, method, url, body, (int)response.StatusCode, answer);
                    }
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new InvalidOperationException($"{method} {url}: {(int)response.StatusCode} {text}");
                    }
                    return answer;
                }
            }
        }

        private static void Log(string messageType, HttpMethod method, string url, JObject body, int status, JObject answer)
        {
            Messages.Add(new JObject
            {
                ["message_type"] = messageType,
                ["request"] = new JObject { ["method"] = method.Method, ["url"] = url, ["body"] = body },
                ["response"] = new JObject { ["status"] = status, ["body"] = answer }
            });
        }
    }
}

using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Resiliency;
using Autodesk.DataExchange.Schemas.Interface;
using Autodesk.DataExchange.Schemas.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Resources;
using System.Text;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Schemas;

// Insights.Metrics, not the namespace Autodesk.DataExchange.Metrics.
using Metrics = Autodesk.DataExchange.Insights.Metrics;

/// <summary>
/// This class includes methods that are used to communicate with the schema apis.
/// </summary>
internal class SDK : ISchemaSDK
{
    private readonly IHttpClientWrapper httpClientWrapper;
    internal ResourceManager resourceManager;
    private IStorage storage;
    private ILogger logger;

    /// <summary>
    /// Restored from storage and written back after fetches. It is a plain Dictionary read and
    /// written with no locking.
    /// </summary>
    private Dictionary<string, Schema> schemaCache;
    /// <summary>
    /// The background preload replaces this reference in one step, and volatile makes readers see
    /// the new dictionary. Readers see either the earlier one or the fully loaded one.
    /// </summary>
    private volatile Dictionary<string, Schema> schemaCacheFromResource;

    /// <summary>
    /// Storage group used together with the key "cache" for the persisted schema cache.
    /// </summary>
    private string group = "SchemaCache";

    /// <summary>
    /// Creates the schema SDK that fetches schemas from the schema service API.
    /// </summary>
    /// <param name="authentication"> Client Authentication for Fetching the schema. </param>
    /// <param name="storage"> Storage to store schema cache. </param>
    /// <param name="logger"> Logger to log errors. </param>
    /// <param name="httpClientWrapper"> Optional wrapper to send HTTP requests.</param>
    public SDK(
        IAuth authentication,
        IStorage storage,
        ILogger logger,
        IHttpClientWrapper httpClientWrapper = null)
    {
        Authentication = authentication;
        this.storage = storage;
        this.logger = logger;
        this.httpClientWrapper = httpClientWrapper ?? new HttpClientWrapper(new CustomHttpClient("", null).GetInstance());
        this.SchemaBaseURL = Constants.DefaultSchemaBaseURL;

        // Null when nothing has been stored yet.
        schemaCache = storage.Get<Dictionary<string, Schema>>("cache", group, true);
        if (schemaCache == null)
        {
            schemaCache = new Dictionary<string, Schema>();
        }

        // Starts empty so lookups work before the background preload swaps in the loaded schemas.
        if (schemaCacheFromResource == null)
        {
            schemaCacheFromResource = new Dictionary<string, Schema>();
        }

        resourceManager = Resources.ConnectorResHelper.GetReSourceManager("Schemas");
        // Not awaited. Until it finishes, resource schemas are missing and GetSchemaAsync goes to
        // the API. An exception in it is never observed.
        _ = Task.Run(() =>
        {
            PreloadSchemasFromResourceManager();
        });

        // Runs last and throws when authentication is null. It also waits synchronously for a
        // token inside the constructor.
        Initialize(SchemaBaseURL);
    }

    internal IAuth Authentication { get; }
    private string SchemaBaseURL { get; set; }

    /// <summary>
    /// Sets the schema service address and the authorization on the HTTP client.
    /// </summary>
    /// <param name="schemaBaseURL"> Base address of the schema service. </param>
    private void Initialize(string schemaBaseURL)
    {
        if (string.IsNullOrEmpty(schemaBaseURL))
        {
            throw new ArgumentNullException(nameof(schemaBaseURL));
        }
        if (Authentication == null)
        {
            throw new ArgumentNullException(nameof(Authentication));
        }
        SchemaBaseURL = schemaBaseURL;
        httpClientWrapper.SetBaseAddress(SchemaBaseURL);
        httpClientWrapper.SetAuthorizationHeader(Authentication);
    }

    /// <summary>
    /// Preloading all the schemas from resources
    /// </summary>
    private void PreloadSchemasFromResourceManager()
    {
        Metrics.StartTracking("PreloadSchemasFromResourceManager", null);
        // Builds into a copy and swaps it in at the end, so readers never see a half-filled
        // dictionary.
        Dictionary<string, Schema> loadedSchemas = new Dictionary<string, Schema>(schemaCacheFromResource);
        // createIfNotExists and tryParents are both true, so a culture without its own resources
        // falls back to the neutral ones.
        foreach (DictionaryEntry resourceEntry in resourceManager.GetResourceSet(CultureInfo.CurrentCulture, true, true))
        {
            string schemaName = resourceEntry.Key.ToString();
            string resourceValue = resourceEntry.Value.ToString();

            // Empty values are skipped. For a repeated key, the later entry replaces the earlier
            // one.
            if (!string.IsNullOrEmpty(resourceValue))
            {
                Schema schemaObject = JsonConvert.DeserializeObject<Schema>(resourceValue);
                if (!loadedSchemas.ContainsKey(schemaName))
                {
                    loadedSchemas.Add(schemaName, schemaObject);
                }
                else
                {
                    loadedSchemas[schemaName] = schemaObject;
                }
            }
        }
        schemaCacheFromResource = loadedSchemas;
        Metrics.StopTracking("PreloadSchemasFromResourceManager", null);
    }

    /// <summary>
    /// GetSchemaAsync will be used to fetch the schema for <paramref name="entity"> from schema service API.
    /// </summary>
    /// <param name="entity"> Entity is a string and it represents the schema identifier used to fetch schema of type string. </param>
    /// <returns> Schema object associated to Schema identifier is <paramref name="entity">  </returns>
    public async Task<Schema> GetSchemaAsync(string entity)
    {
        Schema schema = null;
        Metrics.StartTracking("GetSchemaAsync", null);
        // Lookup order is the stored cache, then the resource schemas, then the API. A null entry
        // in either cache also falls through to the API.
        if (schemaCache.ContainsKey(entity))
        {
            Metrics.StartTracking("GetSchemaAsync:GetFromCache", null);
            schema = schemaCache[entity];
            Metrics.StopTracking("GetSchemaAsync:GetFromCache", null);
        }
        else if (schemaCacheFromResource.ContainsKey(entity))
        {
            Metrics.StartTracking("GetSchemaAsync:GetFromResource", null);
            schema = schemaCacheFromResource[entity];
            Metrics.StopTracking("GetSchemaAsync:GetFromResource", null);
        }
        if (schema == null)
        {
            Metrics.StartTracking("GetSchemaAsync:GetFromAPI", null);
            // For entity "abc", the request goes to SchemaBaseURL + "/schemas/propertySets:abc".
            var req = new HttpRequestMessage
            {
                Method = HttpMethod.Get,
                RequestUri = new Uri(SchemaBaseURL + "/schemas/propertySets:" + entity)
            };
            HttpResponseMessage response = await httpClientWrapper.SendAsync(req).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                // A failed status throws here, whereas the batch path only logs.
                throw new HttpRequestException($"Http Error. Schema {entity}, Status code {response.StatusCode}, Reason: {response.ReasonPhrase} ");
            }
            // A body that is not JSON throws from here, outside the try block below.
            JObject result = JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));

            // A missing "schema" token makes SelectToken return null and ToString throw. That
            // error, like a storage failure, is written to the console and null is returned.
            try
            {
                Schema schemaObject = JsonConvert.DeserializeObject<Schema>(result.SelectToken("schema").ToString());
                if (!schemaCache.ContainsKey(entity))
                {
                    schemaCache.Add(entity, schemaObject);
                }
                else
                {
                    schemaCache[entity] = schemaObject;
                }
                // The whole cache is persisted after every single fetch.
                storage.Add("cache", schemaCache, group, true);

                storage.Save();

                schema = schemaObject;

            }
            catch (Exception exp)
            {
                Console.Write(exp);
            }
            finally
            {
                Metrics.StopTracking("GetSchemaAsync:GetFromAPI", null);
            }
        }
        Metrics.StopTracking("GetSchemaAsync", null);
        return schema;
    }

    public async Task<Dictionary<string, Schema>> GetSchemasAsync(HashSet<string> entities)
    {

        Dictionary<string, Schema> entitySchemas = new Dictionary<string, Schema>();
        HashSet<BatchGetSchemaPayload> schemasToDownload = new HashSet<BatchGetSchemaPayload>();

        Metrics.StartTracking("GetSchemasAsync", null);
        // Empty ids are skipped. Only the stored cache is checked here, not the resource schemas.
        foreach (string entity in entities)
        {
            if (!string.IsNullOrEmpty(entity))
            {
                if (schemaCache.TryGetValue(entity, out Schema schemaObject))
                {
                    entitySchemas.Add(entity, schemaObject);
                }
                else
                {
                    // Expects "qualifier:name-version". Ids without a colon or a '-' after it
                    // throw IndexOutOfRangeException.
                    BatchGetSchemaPayload payload = GetBatchSchemaPayloadFromSchemaID(entity);
                    // Value equality on the payload drops repeated schema ids.
                    schemasToDownload.Add(payload);
                }
            }
        }

        Console.WriteLine($"GetSchemasAsync:Schemas found in cache: {entitySchemas.Count}");
        Console.WriteLine($"GetSchemasAsync:Schemas to download: {schemasToDownload.Count}");
        if (schemasToDownload.Count > 0)
        {
            // Items are grouped by index / 50. For example, 120 payloads give batches of 50, 50
            // and 20, and all of them are sent at once.
            int batchSize = 50;
            var schemaDownloadTasks = new List<Task<string>>();
            foreach (var batch in
                schemasToDownload.Select((item, index) => new { item, index })
                .GroupBy(x => x.index / batchSize)
                .Select(g => new HashSet<BatchGetSchemaPayload>(g.Select(x => x.item))).ToList())
            {
                schemaDownloadTasks.Add(DownloadSchemasAsync(entitySchemas, batch));
            }

            Metrics.StartTracking("BatchDownloadSchemasAsync", null);
            // A thrown exception in any batch fails the whole call. An HTTP error status only
            // yields an empty string.
            await Task.WhenAll(schemaDownloadTasks).ConfigureAwait(false);
            Metrics.StopTracking("BatchDownloadSchemasAsync", null);

            Metrics.StartTracking("ParseDownloadedSchemas", null);
            foreach (Task<string> task in schemaDownloadTasks)
            {
                // Every task has completed by now, so Result does not block.
                if (!string.IsNullOrEmpty(task.Result))
                {
                    // Keys come from each schema's typeid in the response, not from the requested
                    // id strings.
                    ParseSchemaResponse(task.Result, entitySchemas);
                }
                else
                {
                    Console.WriteLine("Error in downloading some schemas");
                }
            }
            Metrics.StopTracking("ParseDownloadedSchemas", null);

            Metrics.StartTracking("SaveSchemasToCache", null);
            // Saves every entry, including those that were already cached.
            SaveSchemasToCache(entitySchemas);
            Metrics.StopTracking("SaveSchemasToCache", null);
        }

        Metrics.StopTracking("GetSchemasAsync", null);
        return entitySchemas;
    }

    private BatchGetSchemaPayload GetBatchSchemaPayloadFromSchemaID(string entity)
    {
        string qualifier_value = "propertySets";
        string qualifier = entity.Split(':')[0];
        // For example, "ns:Wall-1.0.0" gives name "Wall" and version "1.0.0". Only the first two
        // '-' parts are used, so a name containing '-' splits wrongly.
        string name = entity.Split(':')[1].Split('-')[0];
        string semanticVersion = entity.Split(':')[1].Split('-')[1];
        return new()
        {
            Qualifier = qualifier,
            Name = name,
            SemanticVersion = semanticVersion,
            SchemaType = qualifier_value
        };
    }

    /// <summary>
    /// Register the parameters schemas with parameters service API and evetually returns the result. The success upload returns 
    /// <paramref name="Dictionary<string, string>"> success schemas, else returns <paramref name="Dictionary<string, string>"> error schemas. This method
    /// gets the payload which needs to be registered to the parmeter service along with the url.
    /// </summary>
    /// <param name="parameters"> Parameters is a string and it represents the parameters info.</param>
    /// <param name="url"> Url is a string and it represents the parameter service api url.</param>
    /// <returns> Dictionary with a "Success" or "Error" key mapped to the comma separated parameter names. </returns>
    public async Task<Dictionary<string, string>> RegisterCustomParameterSchemasAsync(string parameters, string url)
    {
        // Always holds exactly one key, "Success" or "Error".
        Dictionary<string, string> statusDictionary = new();

        var req = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = new Uri(url),
            Content = new StringContent(parameters, Encoding.UTF8, "application/json")
        };

        HttpResponseMessage response = await httpClientWrapper.SendAsync(req).ConfigureAwait(false);
        var result = string.Empty;
        if (response.IsSuccessStatusCode)
        {
            result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            logger.Debug($"Parameter Service Custom Parameters Registration response : {result}", "RegisterCustomParameterSchemasAsync");
            // Names come from the request payload, not from the response.
            statusDictionary.Add("Success", GetParameterNames(parameters));
        }
        else
        {
            statusDictionary.Add("Error", GetParameterNames(parameters));
            logger.Error($"Parameter Registration call failed with StatusCode: {(int)response.StatusCode} due to reason: {response.ReasonPhrase}", "RegisterCustomParameterSchemasAsync");
        }

        return statusDictionary;

    }

    private string GetParameterNames(string parameters)
    {
        // parameters must be a JSON array of ParameterPayload. Anything else throws from both
        // branches of the caller.
        var parametersList = JsonConvert.DeserializeObject<List<ParameterPayload>>(parameters);
        var names = parametersList.Select(param => param.Name);

        return string.Join(", ", names);
    }


    private async Task<string> DownloadSchemasAsync(Dictionary<string, Schema> entitySchemas, HashSet<BatchGetSchemaPayload> schemasToDownload)
    {
        var req = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = new Uri(SchemaBaseURL + "schemas:batch-get")
        };
        StringContent content = new(JsonConvert.SerializeObject(schemasToDownload), Encoding.UTF8,
            "application/json");
        req.Content = content;

        HttpResponseMessage response = await httpClientWrapper.SendAsync(req).ConfigureAwait(false);
        // Empty on failure. The caller treats an empty result as a failed batch.
        string result = string.Empty;
        if (response.IsSuccessStatusCode)
        {
            result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }
        else
        {
            logger.Error($"[Error Downloading Schemas]: Http Error. Status code {response.StatusCode}, Reason: {response.ReasonPhrase} ", "DownloadSchemasAsync");
        }
        return result;

    }

    private void ParseSchemaResponse(string schemaResponse, Dictionary<string, Schema> entitySchemas)
    {
        JArray parsedBatchSchemasResult = JArray.Parse(schemaResponse);
        foreach (JToken schemaObject in parsedBatchSchemasResult)
        {
            // Items that report errors are skipped, and the rest of the batch is still used.
            if (schemaObject["errors"] != null)
            {
                Console.WriteLine($"Could not fetch schema:{schemaObject["id"]}");
                continue;
            }
            Schema deserializedSchema = JsonConvert.DeserializeObject<Schema>(schemaObject.SelectToken("schema").ToString());
            // The first schema for a typeid wins, so entries already taken from the cache are
            // kept.
            if (!entitySchemas.ContainsKey(deserializedSchema.typeid))
            {
                entitySchemas.Add(deserializedSchema.typeid, deserializedSchema);
            }
        }
    }

    private void SaveSchemasToCache(Dictionary<string, Schema> entitySchemas)
    {
        foreach (KeyValuePair<string, Schema> schema in entitySchemas)
        {
            if (!schemaCache.ContainsKey(schema.Key))
            {
                schemaCache.Add(schema.Key, schema.Value);
            }
            else
            {
                schemaCache[schema.Key] = schema.Value;
            }
        }
        storage.Add("cache", schemaCache, group, true);
        storage.Save();
    }

    /// <summary>
    /// GetSchema will be used to deserialize the schema for <paramref name="entity">.
    /// </summary>
    /// <param name="entity"> Entity is a string and it represents the schema identifier used to fetch schema of type string. </param>
    /// <param name="jsonSchemaString"> jsonSchemaString is a string and it represents the schema string to deserialize to get the schema object. </param>
    /// <returns> Schema object associated to Schema identifier is <paramref name="entity">  </returns>
    public Schema GetSchema(string entity, string jsonSchemaString)
    {
        // Invalid JSON throws here. Only deserialization errors are written to the console and
        // turned into null.
        JObject jsonResult = JObject.Parse(jsonSchemaString);
        try
        {
            return JsonConvert.DeserializeObject<Schema>(jsonResult.ToString());
        }
        catch (Exception exp)
        {
            Console.Write(exp);
        }
        return null;
    }
}

/*
 * Reads a JSON log of recorded sync traffic, a top-level "tasks" array whose entries hold
 * "messages" arrays, and turns the assets and relationships found there into an ExchangeData.
 * ParseATFJSON builds a new ExchangeData from the "Post Sync" request bodies alone.
 * ParseUpdateATFJSON applies a log to an existing ExchangeData: it first seeds assets from "Get
 * Asset Closure" responses, then adds the inserts and patches the "modify" entries from "Post
 * Sync" requests, and finally applies each asset according to its Status. Before deserializing
 * into AssetResponse or RelationshipResponse, each JSON token is reshaped in place; the results
 * then go through the client's AssetConverter and RelationshipConverter services. The accumulating
 * lists and the root ID are passed through the private helpers as arguments, and the first
 * non-empty "root" seen becomes the root asset.
 */
namespace InvAddIn.UserData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using Autodesk.DataExchange.Models;
    using Autodesk.DataExchange.Insights;
    using Autodesk.DataExchange.Converters;
    using Autodesk.DataExchange.OpenAPI;
    using Autodesk.DataExchange.SchemaObjects.Assets;
    using Autodesk.DataExchange.SchemaObjects.Components;
    using Newtonsoft.Json.Linq;
    using InventorConnector2027;

    /// <summary>
    /// Main class of ExchangeData Methods
    /// </summary>
    public class ExchangeDataHelper
    {
        /// <summary>
        /// Returns null when exchangeData is null. The lookup compares ObjectInfo.Name with
        /// description and Description with name, and the new asset is built with the same
        /// crossing, so a repeat call matches it. Example: ("A", "B") creates ObjectInfo.Name "B"
        /// and Description "A"; a second ("A", "B") returns that asset without adding another.
        /// </summary>
        internal GroupAsset CreateGroupAsset(ExchangeData exchangeData, string name, string description)
        {
            if (exchangeData == null)
            {
                return null;
            }
            var groupAsset = exchangeData.GetAssetsByType<GroupAsset>()
        .FirstOrDefault(asset => asset.ObjectInfo.Name == description && asset.Description == name);

            if (groupAsset != null)
            {
                return groupAsset;
            }
            groupAsset = new GroupAsset()
            {
                ObjectInfo = new Autodesk.DataExchange.SchemaObjects.Components.Component { Name = description },
                Description = name
            };
            exchangeData.Add(groupAsset);
            return groupAsset;
        }

        /// <summary>
        /// Reads and parses the whole file synchronously and collects every "Post Sync" message
        /// from all tasks, in file order, before building the result. Cancellation is first checked
        /// after all messages are collected. Any exception is logged and rethrown to the caller.
        /// </summary>
        internal async Task<ExchangeData> ParseATFJSON(string pathToATFJSON, CancellationToken cancellationToken)
        {
            Metrics.StartTracking("Start: " + MethodInfo.GetCurrentMethod()?.ToString());
            try
            {
                var jsonText = File.ReadAllText(pathToATFJSON);
                var jObject = JObject.Parse(jsonText);

                var messages = GetMessages(jObject, new Exception("Missing a top-level tasks property"));

                var assetResponseList = new List<AssetResponse>();
                var relResponseList = new List<RelationshipResponse>();

                var rootId = string.Empty;

                foreach (var task in messages)
                {
                    // Every child is read through its "message_type" property; a child without it
                    // makes ToString throw, which the catch below logs and rethrows.
                    var postMessages = task.Children()
                        .Where(child => child["message_type"].ToString() == "Post Sync");

                    foreach (var postMessage in postMessages)
                    {
                        // The root ID is passed through each call and replaced only while it is
                        // still null or empty.
                        rootId = ProcessSyncMessage(postMessage, assetResponseList, relResponseList, rootId);
                    }
                }

                // Check for cancellation before continuing with main processing
                cancellationToken.ThrowIfCancellationRequested();

                return await CreateExchangeDataAsync(assetResponseList, relResponseList, rootId, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                StandardAddInServer.Logger.Error("Error in creating group assets: " + e.Message, e.Message);
                throw;
            }
        }



        /// <summary>
        /// Children()["messages"] yields the "messages" value of each task, so the result holds one
        /// messages array per task. The supplied exception is thrown when "tasks" is absent.
        /// </summary>
        private static IEnumerable<JToken> GetMessages(JObject jObject, Exception exception)
        {
            var tasks = jObject["tasks"] ?? throw exception;
            var messages = tasks.Children()["messages"] ?? throw exception;
            return messages;
        }

        /// <summary>
        /// Requires request.body to contain both assets.insert and relationships.insert; the assets
        /// are processed before the relationships.
        /// </summary>
        private string ProcessSyncMessage(JToken syncMessage, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, string rootId)
        {
            var optPostSynMessage = syncMessage["request"]["body"];

            var assets = optPostSynMessage["assets"]["insert"];
            var relationships = optPostSynMessage["relationships"]["insert"];

            // Example: with rootId "" and a body root of "r1", the result is "r1", and later
            // messages keep "r1". A body without "root" yields null through ?., so a later message
            // can still set it.
            rootId = string.IsNullOrEmpty(rootId) ? optPostSynMessage["root"]?.ToString() : rootId;

            ProcessAssets(assets, assetResponseList);
            ProcessRelationships(relationships, relResponseList);

            return rootId;
        }

        /// <summary>
        /// Each token is reshaped in place before deserialization, so the source JObject is
        /// modified as well.
        /// </summary>
        private void ProcessAssets(JToken assets, List<AssetResponse> assetResponseList)
        {
            foreach (var asset in assets)
            {
                NormalizeAsset(asset);
                var assetData = asset.ToObject<AssetResponse>();
                assetResponseList.Add(assetData);
            }
        }

        /// <summary>
        /// Copies customId into a missing id, then nests the components and attributes under "data"
        /// to match the shape AssetResponse expects.
        /// </summary>
        private void NormalizeAsset(JToken asset)
        {
            var customIdToken = asset["customId"];
            var idToken = asset["id"];

            if (customIdToken != null && idToken == null)
            {
                (asset as JObject).Add("id", customIdToken);
            }

            var insertToken = asset["components"];
            if (insertToken != null)
            {
                (asset["components"] as JObject).Add("data", insertToken);
                (asset["components"] as JObject).Remove("insert");
            }

            // A missing attributes token becomes an empty array. The old property is removed
            // before it is re-added because JObject.Add throws on a duplicate property name.
            // Example: "attributes":[a] becomes "attributes":{"data":[a]}.
            var attributesToken = asset["attributes"] ?? new JArray();
            var attributesData = attributesToken;  // Just get the array we already have

            (asset as JObject).Remove("attributes");
            (asset as JObject).Add("attributes", new JObject { { "data", attributesData } });
        }

        private void ProcessRelationships(JToken tokens, List<RelationshipResponse> ResponseList)
        {
            foreach (var token in tokens)
            {
                NormalizeRelationship(token);
                var relationshipResponse = token.ToObject<RelationshipResponse>();
                ResponseList.Add(relationshipResponse);
            }
        }

        /// <summary>
        /// Uses the same components reshaping as NormalizeAsset, but removes attributes entirely,
        /// so relationship attributes are never deserialized.
        /// </summary>
        private void NormalizeRelationship(JToken token)
        {
            var insertToken = token["components"];
            if (insertToken != null)
            {
                (token["components"] as JObject).Add("data", insertToken);
                (token["components"] as JObject).Remove("insert");
            }

            (token as JObject).Remove("attributes");
        }

        /// <summary>
        /// Relationships are parsed against the ExchangeData only after its assets have been added.
        /// The root is set last, and only when an ID was found.
        /// </summary>
        private async Task<ExchangeData> CreateExchangeDataAsync(List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, string rootId, CancellationToken cancellationToken)
        {
            var exchangeData = new ExchangeData();
            var assets = await ParseAssets(assetResponseList, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
            exchangeData.AddRange(assets);
            StandardAddInServer.ClientObj.GetService<RelationshipConverter>().ParseList(exchangeData, relResponseList, cancellationToken);

            if (!string.IsNullOrEmpty(rootId))
            {
                exchangeData.SetRootAsset(rootId);
            }

            // Check for cancellation after creating exchange data
            cancellationToken.ThrowIfCancellationRequested();

            Metrics.StopTracking("Start: " + MethodInfo.GetCurrentMethod()?.ToString());
            return exchangeData;
        }

        /// <summary>
        /// After conversion, both reference parameter collections are cleared on every
        /// InstanceAsset. ToList materializes the filtered sequence so that ForEach can run over
        /// it.
        /// </summary>
        private async Task<List<BaseAsset>> ParseAssets(List<AssetResponse> assetResponseList, CancellationToken cancellationToken)
        {
            var assets = await StandardAddInServer.ClientObj.GetService<AssetConverter>()
                .ParseList(assetResponseList.AsEnumerable(), cancellationToken).ConfigureAwait(false);

            cancellationToken.ThrowIfCancellationRequested();

            assets.OfType<InstanceAsset>().ToList().ForEach(instanceAsset =>
            {
                instanceAsset.ReferenceNameOnlyParameters = null;
                instanceAsset.ReferenceParameters = null;
            });

            // Check for cancellation after parsing assets
            cancellationToken.ThrowIfCancellationRequested();

            return assets;
        }

        /// <summary>
        /// Mutates and returns the ExchangeData it is given. Unlike ParseATFJSON, the exception
        /// object itself is logged before it is rethrown.
        /// </summary>
        internal async Task<ExchangeData> ParseUpdateATFJSON(string pathToATFJSON, ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            Metrics.StartTracking("Start: " + MethodInfo.GetCurrentMethod()?.ToString());
            try
            {
                var jsonText = File.ReadAllText(pathToATFJSON);
                var jObject = JObject.Parse(jsonText);

                var messages = GetMessages(jObject, new Exception("Missing a top-level tasks property"));
                var assetResponseList = new List<AssetResponse>();
                var relResponseList = new List<RelationshipResponse>();
                // Holds the IDs already taken from closure responses. It is shared by all
                // messages, so an asset repeated in a later message's closure is skipped.
                var assetID = new List<string>();
                var rootId = string.Empty;

                foreach (var message in messages)
                {
                    // Messages are awaited one after another, so their assets are appended in file
                    // order.
                    rootId = await ProcessUpdateMessages(message, assetResponseList, relResponseList, assetID, rootId).ConfigureAwait(false);
                }

                await UpdateExchangeData(exchangeData, assetResponseList, relResponseList, rootId, cancellationToken).ConfigureAwait(false);

                // Check for cancellation before completing
                cancellationToken.ThrowIfCancellationRequested();

                Metrics.StopTracking("Start: " + MethodInfo.GetCurrentMethod()?.ToString());

                return exchangeData;
            }
            catch (Exception e)
            {
                StandardAddInServer.Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Within one message, all "Get Asset Closure" entries are handled before any "Post Sync"
        /// entry, whatever their order in the array. This lets a modify entry find an asset that
        /// came from the closure.
        /// </summary>
        private async Task<string> ProcessUpdateMessages(JToken message, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, List<string> assetID, string rootId)
        {
            var getAssetClosureMessages = message.Children()
                .Where(child => child["message_type"].ToString() == "Get Asset Closure");

            var postMessages = message.Children()
                .Where(child => child["message_type"].ToString() == "Post Sync");

            foreach (var getMessage in getAssetClosureMessages)
            {
                rootId = ProcessGetAssetClosure(getMessage, assetResponseList, assetID, rootId);
            }

            foreach (var postMessage in postMessages)
            {
                await ProcessPostSyncMessage(postMessage, assetResponseList, relResponseList).ConfigureAwait(false);
            }

            return rootId;
        }
        /// <summary>
        /// Reads the response body rather than the request body. Closure assets are deserialized as
        /// they are, without NormalizeAsset. Only the first occurrence of each ID is kept: IDs a,
        /// b, a add a and b.
        /// </summary>
        private string ProcessGetAssetClosure(JToken syncMessage, List<AssetResponse> assetResponseList, List<string> assetID, string rootId)
        {
            var optGetAssetClosureMessage = syncMessage["response"]["body"];

            var assets = optGetAssetClosureMessage["assets"];

            rootId = string.IsNullOrEmpty(rootId) ? optGetAssetClosureMessage["root"]?.ToString() : rootId;
            foreach (var asset in assets)
            {
                var id = asset["id"].ToString();
                var assetData = asset.ToObject<AssetResponse>();
                if (!assetID.Contains(id))
                {
                    assetResponseList.Add(assetData);
                    assetID.Add(id);
                }
            }

            return rootId;
        }
        /// <summary>
        /// Inserts are appended before the modify entries are applied, so a modify entry can target
        /// an asset inserted by the same message. Awaiting Task.Run keeps the list from being
        /// touched by two threads at once. Requires an assets.modify token.
        /// </summary>
        private async Task ProcessPostSyncMessage(JToken postMessage, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList)
        {
            var requestObject = postMessage["request"]["body"];
            var assets = requestObject["assets"]["insert"];
            var relationships = requestObject["relationships"]["insert"];

            await Task.Run(() => ProcessAssets(assets, assetResponseList)).ConfigureAwait(false);
            ProcessRelationships(relationships, relResponseList);

            var modifiedAsset = requestObject["assets"]["modify"];
            foreach (var asset in modifiedAsset)
            {
                UpdateModifiedAsset(asset, assetResponseList);
            }
        }
        /// <summary>
        /// Looks up the target by Id and replaces only the base, transformation and unit
        /// components, keeping its other components. Any exception here is caught and logged as a
        /// warning, so one malformed modify entry does not stop the remaining ones.
        /// </summary>
        private void UpdateModifiedAsset(JToken asset, List<AssetResponse> assetResponseList)
        {
            try
            {
                var originalId = asset["id"].ToString(); // Store reference ID from the payload

                // Extract ID from the asset JSON
                var assetInfo = assetResponseList.FirstOrDefault(assets => assets.Id == originalId);

                if (assetInfo != null)
                {
                    var assetData = assetInfo;
                    // The components object is re-added under its own "data" key as a copy, so
                    // {"components":{"insert":X}} gains "data":{"insert":X} and
                    // Components.Data.Insert gets filled on deserialization. Any earlier "data"
                    // key is removed first, which avoids a duplicate-key exception.
                    var datum = asset["components"];
                    if (datum != null)
                    {
                        (asset["components"] as JObject).Remove("data");
                        (asset["components"] as JObject).Add("data", datum);
                    }
                    var replaceComponents = asset.ToObject<AssetResponse>();

                    assetData.Components.Data.Insert["autodesk.design:components.base-1.0.0"] = replaceComponents.Components.Data.Insert["autodesk.design:components.base-1.0.0"];
                    assetData.Components.Data.Insert["autodesk.design:components.transformation-1.0.0"] = replaceComponents.Components.Data.Insert["autodesk.design:components.transformation-1.0.0"];
                    assetData.Components.Data.Insert["autodesk.design:components.unit-1.0.0"] = replaceComponents.Components.Data.Insert["autodesk.design:components.unit-1.0.0"];

                    // assetData is the same object as assetInfo, so the changes are already in
                    // place; removing and re-adding only moves the entry to the end of the list.
                    assetResponseList.Remove(assetInfo);
                    assetResponseList.Add(assetData);
                }
                else
                {
                    // Logger is reached through ?., so nothing is logged when it is null.
                    StandardAddInServer.Logger?.Warning($"Asset info not found for ID: {originalId}", "UpdateModifiedAsset");
                }
            }
            catch (Exception)
            {
                StandardAddInServer.Logger?.Warning("Asset info not inserted", "UpdateModifiedAsset");
            }
        }

        /// <summary>
        /// Asynchronously updates the exchange data by parsing assets, updating relationships, and setting the root asset.
        /// </summary>
        /// <param name="exchangeData">The exchange data to be updated.</param>
        /// <param name="assetResponseList">The list of asset responses containing asset data.</param>
        /// <param name="relResponseList">The list of relation responses containing relationship data.</param>
        /// <param name="rootId">The ID of the root asset.</param>
        /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
        /// <returns>A Task representing the asynchronous update operation.</returns>
        private async Task UpdateExchangeData(ExchangeData exchangeData, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, string rootId, CancellationToken cancellationToken)
        {
            var assets = await ParseAssets(assetResponseList, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            // Each converted asset is applied according to its Status before relationships are
            // parsed against the updated ExchangeData.
            foreach (var asset in assets)
            {
                UpdateExchangeDataWithAsset(exchangeData, asset);
            }

            cancellationToken.ThrowIfCancellationRequested();

            StandardAddInServer.ClientObj.GetService<RelationshipConverter>().ParseList(exchangeData, relResponseList, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            if (!string.IsNullOrEmpty(rootId))
            {
                exchangeData.SetRootAsset(rootId);
            }
        }
        /// <summary>
        /// Create adds the asset, and if Add throws while an asset with the same Id exists, it
        /// updates that asset instead; otherwise the exception is swallowed and the asset is
        /// skipped. Update falls back to Add when Update returns false. Delete removes the asset.
        /// Any other status leaves the ExchangeData unchanged.
        /// </summary>
        private void UpdateExchangeDataWithAsset(ExchangeData exchangeData, BaseAsset asset)
        {
            switch (asset.Status)
            {
                case Status.Create:

                    try
                    {
                        exchangeData.Add(asset);
                    }
                    catch (Exception)
                    {
                        var existingAsset = exchangeData.GetAssetById(asset.Id);
                        if (existingAsset != null)
                        {
                            exchangeData.Update(asset, true);
                        }
                    }
                    break;

                case Status.Update:
                    if (!exchangeData.Update(asset, true))
                    {
                        exchangeData.Add(asset);
                    }
                    break;

                case Status.Delete:
                    exchangeData.Remove(asset, true);
                    break;

                default:
                    return;
            }
        }
    }
}

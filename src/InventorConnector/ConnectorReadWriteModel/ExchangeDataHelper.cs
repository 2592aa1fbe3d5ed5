using Autodesk.DataExchange.Converters;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace InventorConnector.ConnectorReadWriteModel
{
    public class ExchangeDataHelper
    {
        /// <summary>
        /// Creates GroupAsset Node and adds node as a child to given ExchangeData
        /// </summary>
        /// <param name="exchangeData">ExchangeData to add asset to</param>
        /// <param name="name">Name of GroupAsset Node</param>
        /// <param name="description">Description of GroupAsset Node</param>
        internal GroupAsset CreateGroupAsset(ExchangeData exchangeData, string name, string description)
        {
            if (exchangeData != null)
            {
                // Both name/description orderings match, because a new group stores description in
                // ObjectInfo.Name and name in Description. Repeated calls with the same pair
                // return the existing group instead of adding a duplicate.
                GroupAsset groupAsset = exchangeData.GetAssetsByType<GroupAsset>().FirstOrDefault(asset =>
                    (asset.ObjectInfo.Name == description && asset.Description == name) || (asset.ObjectInfo.Name == name && asset.Description == description));

                if (groupAsset is not null)
                {
                    return groupAsset;
                }

                // Stored swapped: CreateGroupAsset(data, "Type", "Bolt") gives ObjectInfo.Name
                // "Bolt" and Description "Type".
                groupAsset = new GroupAsset
                {
                    ObjectInfo = new Autodesk.DataExchange.SchemaObjects.Components.Component { Name = description },
                    Description = name
                };

                exchangeData.Add(groupAsset);
                return groupAsset;
            }

            // Callers must handle null when no ExchangeData is given.
            return null;
        }


        /// <summary>
        /// Parses the ATFJSON file and creates a new ExchangeData from its Post Sync messages
        /// </summary>
        /// <param name="pathToATFJSON">Path to the ATFJSON file</param>
        /// <param name="region">Region of the Asset Data</param>
        /// <param name="cancellationToken">A token used to signal cancellation request</param>
        /// <returns>The created ExchangeData</returns>
        internal async Task<ExchangeData> ParseATFJSON(string pathToATFJSON, string region, CancellationToken cancellationToken)
        {
            Metrics.StartTracking($"Start: {MethodBase.GetCurrentMethod()?.ToString()}");
            try
            {
                var json = File.ReadAllText(pathToATFJSON, Encoding.UTF8);
                var jObject = JObject.Parse(json);
                var messages = GetMessages(jObject, new Exception("Missing a top-level tasks property"));

                var assetResponseList = new List<AssetResponse>();
                var relResponseList = new List<RelationshipResponse>();
                var rootId = string.Empty;
                foreach (var message in messages)
                {
                    var syncMessages = message.Children().Where(child => child["message_type"].ToString() == "Post Sync");
                    foreach (var syncMessage in syncMessages)
                    {
                        rootId = ProcessSyncMessage(syncMessage, assetResponseList, relResponseList, rootId);
                    }
                }

                // Cancellation is first checked only after the whole file has been read and
                // parsed.
                cancellationToken.ThrowIfCancellationRequested();
                return await CreateExchangeDataAsync(assetResponseList, relResponseList, rootId, region, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                StandardAddInServer.Logger.Error("Error in creating group assets: " + e.Message, nameof(ParseATFJSON));
                // Rethrown with the original stack trace after logging.
                throw;
            }
        }


        /// <summary>
        /// Parses messages property from the JJToken
        /// </summary>
        /// <param name="jObject"><see cref="JObject"/> The overal json string object</param>
        /// <param name="exception"></param> <see cref="Exception"/> exception is thrown if messages is not present in the JToken.
        /// <returns>JEnumberable containing a list of messages inside messages property</returns>
        private static IEnumerable<JToken> GetMessages(JObject jObject, Exception exception)
        {
            // The same exception instance is thrown for a missing "tasks" and a missing
            // "messages".
            var tasks = jObject["tasks"] ?? throw exception;
            return tasks.Children()["messages"] ?? throw exception;
        }

        /// <summary>
        /// Process each syncMesseage data to populate data structures containing assets and relationships.
        /// Also finds and returns the root Asset id
        /// </summary>
        /// <param name="syncMessage"><see cref="JToken"/>Json data containing Post Sync message type</param>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List of Assets from the Json data</param>
        /// <param name="relResponseList"><see cref="RelationshipResponse"/> List of Relationships from the Json data</param>
        /// <param name="rootId"><see cref="string"/>Current state of the Root Asset id. </param>
        /// <returns>Returns the root asset id if found in the current Json data. Otherwise, returns the same value as the rootId param</returns>
        private string ProcessSyncMessage(JToken syncMessage, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, string rootId)
        {
            // Post Sync messages must carry request.body with assets.insert and
            // relationships.insert.
            var requestObject = syncMessage["request"]["body"];
            var assets = requestObject["assets"]["insert"];
            var relationships = requestObject["relationships"]["insert"];
            // The first non-empty root wins; later messages cannot change it. A message without
            // "root" yields null, so a later message can still supply it.
            rootId = string.IsNullOrEmpty(rootId) ? requestObject["root"]?.ToString() : rootId;
            ProcessAssets(assets, assetResponseList);
            ProcessRelationships(relationships, relResponseList);
 
            return rootId;
        }


        /// <summary>
        /// Processes each asset from the given JToken
        /// Normalizing is needed as the OpenAPI serializer doesn't set information that is missing stated in the Json data 
        /// i.e. ID, Data Property of components, attribute property
        /// </summary>
        /// <param name="assets"> <see cref="JToken"/>Jtoken containing the json string with assets</param>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List containing processed assets</param>
        private void ProcessAssets(JToken assets, List<AssetResponse> assetResponseList)
        {
            foreach (var asset in assets)
            {
                NormalizeAsset(asset);
                var assetResponse = asset.ToObject<AssetResponse>();
                assetResponseList.Add(assetResponse);
            }
        }


        /// <summary>
        /// Ensures the Id, data and attribute properties of each asset is set properly.
        /// </summary>
        /// <param name="asset">Asset<see cref="JToken"/></param>
        private void NormalizeAsset(JToken asset)
        {
            //Set the Id if it isn't set
            var customId = asset["customId"];
            var id = asset["id"];
            // An existing id is never overwritten; customId is copied only when id is absent.
            if (customId != null && id == null)
            {
                (asset as JObject).Add("id", customId);
            }

            // Set the data property
            // Data is collection of Inserted, Removed or Updated component.
            // Inserted data refers to a new instance of component being added to particular asset
            var component = asset["components"];
            // Json.NET adds a copy of components under "data", because the token already has a
            // parent. Add must come before Remove so the copy still holds "insert". Example:
            // {"components":{"insert":{X}}} becomes {"components":{"data":{"insert":{X}}}}.
            if (component != null)
            {
                (asset["components"] as JObject).Add("data", component);
                (asset["components"] as JObject).Remove("insert");
            }

            // Set the attributes property if it is null
            var attribute = asset["attributes"];
            // A missing attributes property becomes an empty list, so every asset ends with
            // {"attributes":{"data":[...]}}.
            if (attribute == null)
            {
                // Attributes is either collection of Inserted, Removed or Updated data
                attribute = new JArray();
            }

            // Remove before Add, since JObject.Add throws when the key already exists.
            var attributeData = attribute;
            (asset as JObject).Remove("attributes");
            (asset as JObject).Add("attributes", new JObject { { "data", attributeData } });
        }


        /// <summary>
        /// Any missing property from the Json data is filled exeplicitly in the relationship before parsing
        /// </summary>
        /// <param name="tokens"><see cref="JToken"/> token representing relationship.</param>
        /// <param name="ResponseList"><see cref="RelationshipResponse"/> List of parsed Relationship objects</param>
        private void ProcessRelationships(JToken tokens, List<RelationshipResponse> ResponseList)
        {
            foreach (var token in tokens)
            {
                NormalizeRelationship(token);

                var response = token.ToObject<RelationshipResponse>();
                ResponseList.Add(response);
            }
        }


        /// <summary>
        /// Ensure components property is sets as 'data' and attribute property is removed from the relationship. 
        /// OpenAPI will generate unnessary extra enabled: false property for relationship attributes if not put
        /// explicitly at the header level
        /// </summary>
        /// <param name="token"></param> <see cref="JToken"/> token containing relationship data
        private void NormalizeRelationship(JToken token)
        {
            var component = token["components"];
            if (component != null)
            {
                (token["components"] as JObject).Add("data", component);
                (token["components"] as JObject).Remove("insert");
            }

            (token as JObject).Remove("attributes");
        }


        /// <summary>
        /// Creates the Exchange Data from the list of parsed Assets, Relationships and the RootId
        /// </summary>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List holding assets</param>
        /// <param name="relResponseList"><see cref="RelationshipResponse"/> List holding relationships per Asset</param>
        /// <param name="rootId">Id of the RootAsset</param>
        /// <param name="region">Region of the Asset data</param> <see cref="string"/> i.e.  US
        /// <param name="cancellationToken">A token used to signal cancellation request</param>
        /// <returns><see cref="ExchangeData"/> object containing Assets and Root Asset</returns>
        private async Task <ExchangeData> CreateExchangeDataAsync(List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, string rootId, string region, CancellationToken cancellationToken)
        {
            var exchangeData = new ExchangeData();
            var assetList = await ParseAssets(assetResponseList, region, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
            // Assets are in exchangeData before ParseList receives it; keep this order.
            exchangeData.AddRange(assetList);
            var relationshipParser = StandardAddInServer.ClientObj.GetService<RelationshipConverter>();
            relationshipParser.ParseList(exchangeData, relResponseList, cancellationToken);
            // With no root id the root is left unset, and EnsureTypeGroupAssetLinks then does
            // nothing.
            if(!string.IsNullOrEmpty(rootId))
            {
                exchangeData.SetRootAsset(rootId);
            }
            // Must run after the root is set, since it reads RootAsset.
            EnsureTypeGroupAssetLinks(exchangeData);
            cancellationToken.ThrowIfCancellationRequested();
            Metrics.StopTracking($"Start: {MethodBase.GetCurrentMethod()?.ToString()}");

            return exchangeData;
        }


        /// <summary>
        /// Parses list of assets to their respective type
        /// </summary>
        /// <param name="assetResponseList"> <see cref="AssetResponse"/> list of assets</param>
        /// <param name="region">Region of the Asset data</param><see cref="string"/> i.e.  US
        /// <param name="cancellationToken">A token used to signal cancellation request</param>
        /// <returns><see cref="BaseAsset"/> List of parsed Assets</returns>
        private async Task<List<BaseAsset>> ParseAssets(List<AssetResponse> assetResponseList, string region, CancellationToken cancellationToken)
        {
            var assetList = await StandardAddInServer.ClientObj.GetService<AssetConverter>().ParseList(assetResponseList.AsEnumerable(), cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
            // Every parsed InstanceAsset leaves here with both reference parameter sets null.
            assetList.OfType<InstanceAsset>().ToList().ForEach(instanceAsset =>
            {
                instanceAsset.ReferenceNameOnlyParameters = null;
                instanceAsset.ReferenceParameters = null;
            });
            cancellationToken.ThrowIfCancellationRequested();

            return assetList;
        }


        /// <summary>
        /// Parse modified ATFJSON and updates the exchangeData  
        /// </summary>
        /// <param name="pathToATFJSON">Path to the new ATFJSON file</param>
        /// <param name="exchangeData">ExchangeData to update</param>
        /// <param name="region">Region of the Asset Data</param>
        /// <param name="cancellationToken">A token used to signal cancellation request</param>
        /// <returns>Updated ExchangeData</returns>
        internal async Task<ExchangeData> ParseUpdateATFJSON(string pathToATFJSON, ExchangeData exchangeData, string region,CancellationToken cancellationToken)
        {
            Metrics.StartTracking($"Start: {MethodBase.GetCurrentMethod()?.ToString()}");
            try
            {
                var json = File.ReadAllText(pathToATFJSON, Encoding.UTF8);
                var jObject = JObject.Parse(json);
                var messages = GetMessages(jObject, new Exception("Missing a top-level tasks property"));

                var assetResponseList = new List<AssetResponse>();
                var relResponseList = new List<RelationshipResponse>();
                // Shared across all messages so de-duplication spans the whole file.
                var assetID = new List<string>();
                var rootId = string.Empty;
                foreach (var message in messages)
                {
                    rootId = await ProcessUpdateMessages(message, assetResponseList, relResponseList, assetID, rootId).ConfigureAwait(false);
                }
                await UpdateExchangeData(exchangeData, assetResponseList, relResponseList, rootId, region, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();
                Metrics.StopTracking($"Start: {MethodBase.GetCurrentMethod()?.ToString()}");

                return exchangeData;
            }
            catch (Exception e)
            {
                StandardAddInServer.Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Process different message types of "Get Asset Closure" and "Post Sync"
        /// </summary>
        /// <param name="message"><see cref="JToken"/> token representing different message.</param>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List of parsed Asset objects</param>
        /// <param name="relResponseList"><see cref="RelationshipResponse"/> List of parsed Relationship objects</param>
        /// <param name="assetID">Id of the Asset</param><see cref="string"/>
        /// <param name="rootId">The id of the root asset</param>
        private async Task<string>  ProcessUpdateMessages(JToken message, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, List<string> assetID, string rootId)
        {
           var getAssetClosure = message.Children().Where(child => child["message_type"].ToString() == "Get Asset Closure");

            var postSync = message.Children().Where(child => child["message_type"].ToString() == "Post Sync");

            // All Get Asset Closure messages are read before any Post Sync message of this same
            // message, so "modify" entries can find assets loaded from the closure responses.
            foreach (var message1 in getAssetClosure)
            {
                rootId = ProcessGetAssetClosure(message1, assetResponseList, assetID, rootId);
            }

            foreach (var message2 in postSync)
            {
                await ProcessPostSyncMessage(message2, assetResponseList, relResponseList).ConfigureAwait(false);
            }

            return rootId;
        }


        /// <summary>
        /// Process each syncMessage of type 'Get Asset Closure' to populate data structures containing assets.
        /// Also finds and returns the root Asset id
        /// </summary>
        /// <param name="syncMessage"><see cref="JToken"/> token containing Get Asset Closure Json data</param>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List of Assets from the Json data</param>
        /// <param name="assetID">Id of the asset being processed</param><see cref="string"/>
        /// <param name="rootId"><see cref="string"/>Current state of the Root Asset id. </param>
        /// <returns>Returns the root asset id if found in the current Json data. Otherwise, returns the same value as the rootId param</returns>
        private string ProcessGetAssetClosure(JToken syncMessage, List<AssetResponse> assetResponseList, List<string> assetID, string rootId)
        {
            var requestObject = syncMessage["response"]["body"];
            var assets = requestObject["assets"];
            // Closure assets come from the response body, while Post Sync data comes from the
            // request body.
            rootId = string.IsNullOrEmpty(rootId) ? requestObject["root"]?.ToString() : rootId;

            foreach (var asset in assets)
            {
                // Every closure asset must have an "id".
                string id = asset["id"].ToString();
                var assetResponse = asset.ToObject<AssetResponse>();

                // First occurrence of an id wins; later duplicates in any closure message of this
                // file are dropped. Assets inserted by Post Sync are not tracked here.
                if (!assetID.Contains(id))
                {
                    assetResponseList.Add(assetResponse);
                    assetID.Add(id);
                }
            }

            return rootId;
        }


        /// <summary>
        /// Process each postMessage of type Post Sync to populate data structures containing assets and relationships
        /// </summary>
        /// <param name="postMessage"><see cref="JToken"/> token containing the request json string of Post Sync data</param>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List of parsed Asset objects</param>
        /// <param name="relResponseList"><see cref="RelationshipResponse"/> List of parsed Relationship objects</param>
        private async Task ProcessPostSyncMessage(JToken postMessage, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList)
        {
            var requestObject = postMessage["request"]["body"];
            var assets = requestObject["assets"]["insert"];
            var relationships = requestObject["relationships"]["insert"];
            // The task is awaited before relationships and modifications run, so assetResponseList
            // is never touched by two threads at once.
            await Task.Run(() => ProcessAssets(assets, assetResponseList)).ConfigureAwait(false);
            ProcessRelationships(relationships, relResponseList);

            // Modifications run after this message's inserts, so they can target assets inserted
            // here as well as those from earlier messages.
            var modifiedAssets = requestObject["assets"]["modify"];

            foreach (var asset in modifiedAssets)
            {
                UpdateModifiedAsset(asset, assetResponseList);
            }
        }


        /// <summary>
        /// Merges the base, transformation and unit components of a modified asset into its parsed response
        /// </summary>
        /// <param name="asset"><see cref="JToken"/> token containing the asset data</param>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List of parsed Asset objects</param>
        private void UpdateModifiedAsset(JToken asset, List<AssetResponse> assetResponseList)
        {
            try
            {
                string originalId = asset["id"].ToString();
                // The first response with a matching Id is modified in place.
                var assetResponse = assetResponseList.FirstOrDefault(assets => assets.Id == originalId);

                if (assetResponse != null)
                {
                    var modifiedAsset = assetResponse;
                    var components = asset["components"];
                    // Unlike NormalizeAsset, "insert" is kept and any existing "data" is replaced
                    // by a copy of the rest. Example: {"components":{"insert":{X}}} becomes
                    // {"components":{"insert":{X},"data":{"insert":{X}}}}.
                    if (components != null)
                    {
                        (asset["components"] as JObject).Remove("data");
                        (asset["components"] as JObject).Add("data", components);
                    }

                    var modifiedInfo = asset.ToObject<AssetResponse>();

                    // Only the base, transformation and unit components are replaced; every other
                    // component keeps its stored value. A missing key throws into the catch below,
                    // and keys already copied stay replaced.
                    modifiedAsset.Components.Data.Insert["autodesk.design:components.base-1.0.0"] = modifiedInfo.Components.Data.Insert["autodesk.design:components.base-1.0.0"];
                    modifiedAsset.Components.Data.Insert["autodesk.design:components.transformation-1.0.0"] = modifiedInfo.Components.Data.Insert["autodesk.design:components.transformation-1.0.0"];
                    modifiedAsset.Components.Data.Insert["autodesk.design:components.unit-1.0.0"] = modifiedInfo.Components.Data.Insert["autodesk.design:components.unit-1.0.0"];

                    // Removing and re-adding the same object only moves it to the end of the list.
                    assetResponseList.Remove(assetResponse);
                    assetResponseList.Add(modifiedAsset);
                }
                else
                {
                    // A modify for an unknown id is skipped with a warning only.
                    StandardAddInServer.Logger?.Warning("Asset info not found for ID: " + originalId, nameof(UpdateModifiedAsset));
                }
            }

            catch (Exception e)
            {
                // Any failure is logged as a warning and parsing continues with the next asset.
                StandardAddInServer.Logger?.Warning("Asset info not inserted. Exception type: " + e.GetType().Name + ", " + "Message: " + e.Message, nameof(UpdateModifiedAsset));
            }
        }


        /// <summary>
        /// Update the ExchangeData using the list of Assets, RelationShips and the rootId
        /// </summary>
        /// <param name="exchangeData">The ExchangeData to update</param>
        /// <param name="assetResponseList"><see cref="AssetResponse"/> List of parsed Asset objects</param>
        /// <param name="relResponseList"><see cref="RelationshipResponse"/> List of parsed Relationship objects</param>
        /// <param name="rootId">The Root asset ID</param>
        /// <param name="region">Region of the Asset Data</param>
        /// <param name="cancellationToken">A token used to signal cancellation request</param>
        private async Task UpdateExchangeData(ExchangeData exchangeData, List<AssetResponse> assetResponseList, List<RelationshipResponse> relResponseList, string rootId, string region, CancellationToken cancellationToken)
        {
            var assetList = await ParseAssets(assetResponseList, region, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
            foreach (var asset in assetList)
            {
                UpdateExchangeDataWithAsset(exchangeData, asset);
            }
            
            cancellationToken.ThrowIfCancellationRequested();
            var relationshipParser = StandardAddInServer.ClientObj.GetService<RelationshipConverter>();
            // Runs after every asset status has been applied to exchangeData.
            relationshipParser.ParseList(exchangeData, relResponseList, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            if (!string.IsNullOrEmpty(rootId))
            {
                exchangeData.SetRootAsset(rootId);
            }

            EnsureTypeGroupAssetLinks(exchangeData);
        }

        /// <summary>
        /// For each named DesignAsset under an InstanceAsset, ensures four links: a type GroupAsset
        /// contained by the root, the instance referenced from that group, a same-named DesignAsset
        /// contained by the group, and a Type=true reference from the instance to that design.
        /// Every step checks before adding, so calling this again after an update adds nothing that
        /// already exists.
        /// </summary>
        private void EnsureTypeGroupAssetLinks(ExchangeData exchangeData)
        {
            var rootAsset = exchangeData?.RootAsset;
            if (rootAsset is null)
            {
                return;
            }

            // Snapshot with ToList because the loop adds group and design assets to exchangeData,
            // which would otherwise change the sequence being enumerated.
            foreach (var instanceAsset in exchangeData.GetAssetsByType<InstanceAsset>().ToList())
            {
                // Snapshot because AddChild on instanceAsset below adds a DesignAsset child to
                // this same instance. Type designs added in this pass are not revisited until the
                // next call.
                var designAssets = instanceAsset.GetChildrenByType<DesignAsset>().ToList();

                foreach (var designAsset in designAssets)
                {
                    var typeName = designAsset?.ObjectInfo?.Name;
                    if (string.IsNullOrWhiteSpace(typeName))
                    {
                        continue;
                    }

                    var typeGroupAsset = CreateGroupAsset(exchangeData, "Type", typeName);
                    // Null only when exchangeData is null.
                    if (typeGroupAsset is null)
                    {
                        continue;
                    }

                    // Compared by Id, so a second instance of the same type does not attach the
                    // group to the root again.
                    if (!rootAsset.GetChildrenByType<GroupAsset>().Any(asset => asset.Id == typeGroupAsset.Id))
                    {
                        rootAsset.AddChild(typeGroupAsset, new ContainmentRelationship());
                    }

                    if (!typeGroupAsset.GetChildrenByType<InstanceAsset>().Any(asset => asset.Id == instanceAsset.Id))
                    {
                        typeGroupAsset.AddChild(instanceAsset, new ReferenceRelationship());
                    }

                    // One type design per group, found by name.
                    var typeDesignAsset = typeGroupAsset.GetChildrenByType<DesignAsset>().FirstOrDefault(asset => asset.ObjectInfo?.Name == typeName);
                    if (typeDesignAsset is null)
                    {
                        typeDesignAsset = new DesignAsset
                        {
                            ObjectInfo = new Autodesk.DataExchange.SchemaObjects.Components.Component { Name = typeName },
                            LengthUnit = new Autodesk.DataExchange.SchemaObjects.Units.Unit(),
                            DisplayLengthUnit = new Autodesk.DataExchange.SchemaObjects.Units.Unit()
                        };
                        exchangeData.Add(typeDesignAsset);
                        typeGroupAsset.AddChild(typeDesignAsset, new ContainmentRelationship());
                    }

                    // Matched by object identity, not Id. A reference whose Type is null or false
                    // does not count, so a Type=true reference is still added.
                    var hasSearchRelationship = instanceAsset.ChildNodes.Any(nodeRel =>
                        ReferenceEquals(nodeRel.Node, typeDesignAsset)
                        && nodeRel.Relationship is ReferenceRelationship referenceRelationship
                        && (referenceRelationship.Type?.Value ?? false));

                    if (!hasSearchRelationship)
                    {
                        instanceAsset.AddChild(typeDesignAsset, new ReferenceRelationship
                        {
                            Type = new Autodesk.DataExchange.SchemaObjects.Components.Type { Value = true }
                        });
                    }
                }
            }
        }

        private void UpdateExchangeDataWithAsset(ExchangeData exchangeData, BaseAsset asset)
        {
            switch (asset.Status)
            {
                case Status.Created:
                    // If Add throws, the asset replaces an existing one with the same Id. If none
                    // exists, the exception is dropped and the asset is not added.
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
                
                case Status.Modified:
                    // Acts as an upsert: when Update reports false, the asset is added instead.
                    if (!exchangeData.Update(asset, true))
                    {
                        exchangeData.Add(asset);
                        return;
                    }
                    break;

                case Status.Deleted:
                    exchangeData.Remove(asset, true);
                    break;
                // Any other status leaves exchangeData unchanged.
                default:
                    return;
            }
        }


    }
}

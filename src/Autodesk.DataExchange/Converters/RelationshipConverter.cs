/*
 * Converts relationship data between server responses and the in-memory node graph, in both
 * directions. Inbound, ParseList looks up each response's from and to asset ids in ExchangeData.
 * It then either unlinks the two nodes or builds a typed relationship and adds it as a child link,
 * unless an equal link already exists. Outbound, GetCreateRequest walks the graph depth first from
 * the root asset and emits inserts for links that touch a locally created node, then appends
 * removes for relationships queued for deletion. Creating and comparing typed relationships is
 * handed to the reference and containment converters resolved from the service provider.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataExchange.Converters.RelationshipConverters;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Autodesk.DataExchange.Core.Enums;
using System.Linq;
using System.Threading;
using Autodesk.DataExchange.OpenAPI;


namespace Autodesk.DataExchange.Converters
{
    internal class RelationshipConverter : Converter
    {
        public RelationshipConverter(System.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Returns true when fromNode already has a child link to toNode (compared with ==) whose
        /// relationship has exactly the same runtime type and compares equal through the matching
        /// converter. A plain BaseRelationship never matches here, so an unknown-typed relationship
        /// is added again each time the same response is parsed.
        /// </summary>
        private bool CheckForExistingRelationship(Node fromNode, Node toNode, BaseRelationship relationship)
        {
            return fromNode.ChildNodes.Find(noderel =>
            {
                if (noderel.Node == toNode && noderel.Relationship.GetType() == relationship.GetType())
                {
                    if (noderel.Relationship is ContainmentRelationship)
                    {
                        return GetService<ContainmentRelationshipConverter>().Compare((ContainmentRelationship)noderel.Relationship, (ContainmentRelationship)relationship);
                    }
                    else if (noderel.Relationship is ReferenceRelationship)
                    {
                        return GetService<ReferenceRelationshipConverter>().Compare((ReferenceRelationship)noderel.Relationship, (ReferenceRelationship)relationship);
                    }
                }

                return false;
            }) != null;
        }

        ///<param name="exchangeData">The ExchangeData containing all of the nodes in the exchange.</param>
        ///<param name="results">ICollection of RelationshipResponse objects.</param>
        ///<param name="cancellationToken">The cancellation token used to abort this operation</param>
        public void ParseList(ExchangeData exchangeData, ICollection<RelationshipResponse> results, CancellationToken cancellationToken)
        {
            // Forwards with Sequential, so responses are handled in the order the collection
            // enumerates them.
            ParseList(exchangeData, results, cancellationToken, ExecutionOrder.Sequential);
        }

        /// <summary>
        /// Processes a list of <see cref="RelationshipResponse"/> objects received from the Data Exchange Web Service.
        /// This method handles relationship creation, removal, and updates in the exchange data.
        /// </summary>
        /// <param name="exchangeData">The <see cref="ExchangeData"/> object that contains all nodes and relationships for the current exchange.</param>
        /// <param name="results">A collection of <see cref="RelationshipResponse"/> objects to process, each representing an individual relationship update, creation, or removal.</param>
        /// <param name="cancellationToken">The cancellation token to observe for operation cancellation requests.</param>
        /// <param name="executionOrder">
        /// Specifies the order in which the responses are processed.
        /// See <see cref="ExecutionOrder"/> for details.
        /// </param>
        internal void ParseList(ExchangeData exchangeData, ICollection<RelationshipResponse> results, CancellationToken cancellationToken, ExecutionOrder executionOrder = ExecutionOrder.Sequential)
        {
            try
            {
                // Cancellation is checked once, before any entry is handled, and not again inside
                // the loop.
                cancellationToken.ThrowIfCancellationRequested();

                if (results == null)
                {
                    throw new ArgumentNullException(nameof(results));
                }

                if (executionOrder == ExecutionOrder.ClearFirst)
                {
                    // OrderByDescending is a stable sort on the enum's underlying value, so
                    // entries with the same operation keep their relative order. A new list
                    // replaces the local reference; the caller's collection is left unchanged.
                    results = results.OrderByDescending(result => result.Operation).ToList();
                }

                foreach (RelationshipResponse result in results)
                {
                    Insights.Metrics.StartTracking("RelationshipConverter.Parse.FindFromToNodes", null);
                    // get the from and to information and find the corresponding nodes via the exchange data
                    Node fromNode = exchangeData.GetAssetById(result.From.Asset.Id);
                    Node toNode = exchangeData.GetAssetById(result.To.Asset.Id);
                    Insights.Metrics.StopTracking("RelationshipConverter.Parse.FindFromToNodes", null);
                    // A relationship can only be applied when both endpoints are present locally.
                    // Remove entries with a missing endpoint are dropped silently, while other
                    // operations are logged; for example, a missing to asset only adds "missing
                    // Asset (to) :id" to the reason.
                    if (fromNode == null || toNode == null)
                    {
                        if (result.Operation != RelationshipResponseOperation.REMOVE)
                        {
                            // If an asset has just been removed on the server, we probably will not have the asset in our local list if we don't care about it.
                            string reason = string.Empty;
                            if (fromNode == null)
                                reason += $"missing Asset (from) :{result.From.Asset.Id} ";
                            if (toNode == null)
                                reason += $"missing Asset (to) :{result.To.Asset.Id}";

                            Logging.logger?.Information($"Skipping relationship entry between {result.From.Asset.Id} and {result.To.Asset.Id} due to a missing Asset. Details: {reason}", "ParseList");
                        }

                        continue;
                    }

                    // The response's relationship id and type are ignored here. Only the first
                    // matching parent entry on toNode and the first matching child entry on
                    // fromNode are removed, because IndexOf returns the first hit.
                    if (result.Operation == RelationshipResponseOperation.REMOVE)
                    {
                        // We are going to delete any relationship that exists between the two assets.
                        int iParent = toNode.Parent.IndexOf(fromNode as BaseAsset);
                        // An index of -1 means the nodes are not linked on that side, so the
                        // removal is skipped rather than called with an invalid index.
                        if (iParent != -1)
                            toNode.RemoveParent(iParent);

                        int iChild = fromNode.Children.IndexOf(toNode as BaseAsset);
                        if (iChild != -1)
                            fromNode.RemoveChild(iChild);
                    }
                    else
                    {
                        // create the proper type of relationship based on the type included in the result
                        BaseRelationship relationship = null;
                        // The type string picks the relationship class. Reference relationships
                        // are built by their converter from the response, and containment ones
                        // start empty. Unknown types fall back to BaseRelationship; they are
                        // logged but still linked.
                        switch (result.Type)
                        {
                            case "autodesk.design:relationship.reference-1.0.0":
                                relationship = GetService<ReferenceRelationshipConverter>().Create(result);
                                break;

                            case "autodesk.design:relationship.containment-1.0.0":
                                relationship = new ContainmentRelationship();
                                break;

                            default:
                                relationship = new BaseRelationship();
                                Logging.logger?.Information("Unexpected relationship type : " + result.Type, "ParseList");
                                break;
                        }

                        // Copying the id and endpoint ids keeps the relationship usable outside
                        // the graph, for example by DeleteRelationship, which builds remove
                        // entries from FromId and ToId alone.
                        relationship.SetId(result.Id);
                        relationship.FromId = result.From.Asset.Id;
                        relationship.ToId = result.To.Asset.Id;

                        Insights.Metrics.StartTracking("RelationshipConverter.Parse.CheckForExistingRel", null);
                        // The duplicate check keeps a repeated response from adding a second
                        // identical link between the same two nodes.
                        if (!CheckForExistingRelationship(fromNode, toNode, relationship))
                        {
                            fromNode.AddChild(toNode, relationship);
                        }
                        Insights.Metrics.StopTracking("RelationshipConverter.Parse.CheckForExistingRel", null);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with throw; so the original stack trace is
                // kept. A cancellation raised above is also logged as an error before it
                // propagates.
                Logging.logger?.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// All three lists are created up front, so callers always get empty lists rather than
        /// null. Modify is never filled here.
        /// </summary>
        public SyncRelationshipRequest GetCreateRequest(ExchangeData exchangeData)
        {
            var syncRequest = new SyncRelationshipRequest();
            syncRequest.Insert = new List<SyncCreateRelationshipRequest>();
            syncRequest.Modify = new List<SyncUpdateRelationshipRequest>();
            syncRequest.Remove = new List<SyncRemoveRelationshipRequest>();
            BaseAsset baseAsset = exchangeData.RootAsset as BaseAsset;
            // A fresh visited set per call means each request walks the graph from the root
            // independently of earlier calls.
            AppendRelationship(baseAsset, syncRequest, new HashSet<string>());
            // Removes are appended after all inserts have been collected from the graph walk.
            DeleteRelationship(syncRequest, exchangeData.P_RelationshipMarkedForDeletion);
            return syncRequest;
        }

        /// <summary>
        /// Null or empty input adds nothing. Each queued relationship becomes a remove entry that
        /// carries only the from and to asset ids, with no relationship id or type.
        /// </summary>
        private void DeleteRelationship(SyncRelationshipRequest syncRequest, List<BaseRelationship>? relationshipsToDelete)
        {
            if (relationshipsToDelete != null && relationshipsToDelete.Count > 0)
            {
                foreach (BaseRelationship baseRelationship in relationshipsToDelete)
                {
                    SyncRemoveRelationshipRequest removeRelationship = new()
                    {
                        From = new Relation()
                        {
                            Asset = new Entity()
                            {
                                Id = baseRelationship.FromId
                            }
                        },
                        To = new Relation()
                        {
                            Asset = new Entity()
                            {
                                Id = baseRelationship.ToId
                            }
                        }
                    };
                    syncRequest.Remove.Add(removeRelationship);
                }
            }
        }

        /// <summary>
        /// The walk is post-order: a child's own links are emitted before the link from asset to
        /// that child. The visited set stops endless recursion on cycles and makes a shared child
        /// be descended into only once. The insert check sits outside that guard, though, so if A
        /// and B both link to C, both A→C and B→C are still considered.
        /// </summary>
        private void AppendRelationship(Node asset, SyncRelationshipRequest syncRequest, HashSet<string> processedNodes)
        {
            foreach (NodeRelationship childAsset in asset.ChildNodes)
            {
                Node childNode = childAsset.Node;
                if (!processedNodes.Contains(childNode.Id))
                {
                    processedNodes.Add(childNode.Id);
                    AppendRelationship(childNode, syncRequest, processedNodes);
                }

                // Links whose two ends both have a status other than CreatedLocal produce no
                // insert entry.
                if (asset.Status == Status.CreatedLocal || childNode.Status == Status.CreatedLocal)
                {
                    SyncCreateRelationshipRequest syncRelationshipRequest = new()
                    {
                        From = new TypedRelation()
                        {
                            Asset = new Entity()
                            {
                                Id = asset.Id
                            },
                        },
                        To = new TypedRelation()
                        {
                            Asset = new Entity()
                            {
                                Id = childNode.Id
                            },
                        },
                    };

                    // Only reference relationships get a components block. Each flag that is true
                    // adds one component whose boolean is encoded as the integer value 1, while
                    // false or null flags add nothing. That can leave Insert as an empty
                    // dictionary.
                    if (childAsset.Relationship is ReferenceRelationship)
                    {
                        syncRelationshipRequest.Type = "autodesk.design:relationship.reference-1.0.0";
                        syncRelationshipRequest.Components = new();
                        syncRelationshipRequest.Components.Insert = new Dictionary<string, object>();
                        if ((childAsset.Relationship as ReferenceRelationship).SubAsset?.Value == true)
                        {
                            syncRelationshipRequest.Components.Insert.Add("autodesk.design:components.subasset-1.0.0", new Newtonsoft.Json.Linq.JObject() { { "subAsset", new Newtonsoft.Json.Linq.JObject() { { "Bool", new Newtonsoft.Json.Linq.JObject() { { "value", 1 } } } } } });
                        }

                        if ((childAsset.Relationship as ReferenceRelationship).Type?.Value == true)
                        {
                            syncRelationshipRequest.Components.Insert.Add("autodesk.design:components.type-1.0.0", new Newtonsoft.Json.Linq.JObject() { { "type", new Newtonsoft.Json.Linq.JObject() { { "Bool", new Newtonsoft.Json.Linq.JObject() { { "value", 1 } } } } } });
                        }

                        if ((childAsset.Relationship as ReferenceRelationship).ModelStructure?.Value == true)
                        {
                            syncRelationshipRequest.Components.Insert.Add("autodesk.design:components.modelstructure-1.0.0", new Newtonsoft.Json.Linq.JObject() { { "model_structure", new Newtonsoft.Json.Linq.JObject() { { "Bool", new Newtonsoft.Json.Linq.JObject() { { "value", 1 } } } } } });
                        }
                    }
                    else if (childAsset.Relationship is ContainmentRelationship)
                    {
                        // Containment links carry only the type string, with no components block.
                        syncRelationshipRequest.Type = "autodesk.design:relationship.containment-1.0.0";
                    }

                    syncRequest.Insert.Add(syncRelationshipRequest);
                }
            }
        }
    }
}

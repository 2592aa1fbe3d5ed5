/*
 * Maps between asset API payloads and the data every BaseAsset shares. SetCommonProperties reads:
 * it takes the base design component out of a response's insert changeset and passes it to the
 * ComponentConverter obtained from the service provider. The three To*Request methods write: each
 * fills a create, update or remove request in place. Create and update write the same component
 * key that SetCommonProperties reads, so an ObjectInfo read from a response can round-trip into a
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange.Converters.AssetConverters;
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.Schemas;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;
using Constant = Autodesk.DataExchange.Schemas.Models.Constant;

namespace Autodesk.DataExchange.Converters.AssetConverters
{
    /// <summary>
    /// Base for asset converters. It resolves ComponentConverter through the inherited GetService,
    /// so the service provider given at construction must be able to supply one.
    /// </summary>
    internal class BaseAssetConverter : Converter
    {
        public BaseAssetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }
        
        /// <summary>
        /// Sets the common properties of the asset from the reponse object.
        /// </summary>
        /// <param name="assetResponse"></param>
        /// <param name="asset"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public void SetCommonProperties(AssetResponse assetResponse, BaseAsset asset)
        {
            if (assetResponse == null)
            {
                throw new ArgumentNullException(nameof(assetResponse));
            }

            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            // A response with no components, no data or no insert map ends the method without an
            // error and leaves ObjectInfo as it was, rather than clearing it.
            var insertChangeset = assetResponse.Components?.Data?.Insert;
            if (insertChangeset == null)
            {
                return;
            }

            // Only the base design component is read here, and any other keys in the insert map
            // are ignored. The cast requires the entry to have been deserialized as a JObject.
            if (insertChangeset.ContainsKey("autodesk.design:components.base-1.0.0"))
            {
                var jObjectComponentProperty = (JObject)insertChangeset["autodesk.design:components.base-1.0.0"];
                asset.ObjectInfo = GetService<ComponentConverter>().Create(jObjectComponentProperty);
            }
        }
        
        /// <summary>
        /// Adds required properties to the SyncCreateAssetRequest
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="assetRequest"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public void  ToCreateRequest(BaseAsset asset, SyncCreateAssetRequest assetRequest)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (assetRequest == null)
            {
                throw new ArgumentNullException(nameof(assetRequest));
            }

            // Missing containers are created so the method works on a fresh request, and entries
            // other converters already added to Insert are kept.
            if (assetRequest.Components == null)
            {
                assetRequest.Components = new ComponentsChangeSet();
            }

            if (assetRequest.Components.Insert == null)
            {
                assetRequest.Components.Insert = new Dictionary<string, dynamic>();
            }

            var insertChangeset = assetRequest.Components.Insert;
            if (asset.ObjectInfo != null)
            {
                // Dictionary.Add throws if the key is already present, so this must run at most
                // once for a given request object.
                insertChangeset.Add("autodesk.design:components.base-1.0.0", GetService<ComponentConverter>().ToJObject(asset.ObjectInfo));
            }

            // On creation the asset's own Id travels as CustomId, whereas the update and remove
            // requests put it in Id.
            assetRequest.CustomId = asset.Id;
        }

        /// <summary>
        /// Adds required properties to the SyncUpdateAssetRequest
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="assetRequest"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public void ToUpdateRequest(BaseAsset asset, SyncUpdateAssetRequest assetRequest)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (assetRequest == null)
            {
                throw new ArgumentNullException(nameof(assetRequest));
            }

            // Same steps as ToCreateRequest; only the field that receives the asset Id differs.
            if (assetRequest.Components == null)
            {
                assetRequest.Components = new ComponentsChangeSet();
            }

            if (assetRequest.Components.Insert == null)
            {
                assetRequest.Components.Insert = new Dictionary<string, dynamic>();
            }

            var insertChangeset = assetRequest.Components.Insert;
            if (asset.ObjectInfo != null)
            {
                insertChangeset.Add("autodesk.design:components.base-1.0.0", GetService<ComponentConverter>().ToJObject(asset.ObjectInfo));
            }

            assetRequest.Id = asset.Id;
        }

        /// <summary>
        /// Sets the required properties to the SyncRemoveAssetRequest
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="assetRequest"></param>
        public void ToRemoveRequest(BaseAsset asset, SyncRemoveAssetRequest assetRequest)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (assetRequest == null)
            {
                throw new ArgumentNullException(nameof(assetRequest));
            }

            assetRequest.Id = asset.Id;
            // Any existing list is replaced. Two implicit relationship removals are sent: assets
            // linked by containment are removed along with this asset (RemoveAssets true), while
            // assets it only references are kept (false).
            assetRequest.RemoveRelationships = new List<RemoveRelationshipImplicitRequest>();
            assetRequest.RemoveRelationships.Add(new RemoveRelationshipImplicitRequest() {Type = "autodesk.design:relationship.containment-1.0.0",RemoveAssets = true});
            assetRequest.RemoveRelationships.Add(new RemoveRelationshipImplicitRequest() {Type = "autodesk.design:relationship.reference-1.0.0",RemoveAssets = false});
        }
    }
}

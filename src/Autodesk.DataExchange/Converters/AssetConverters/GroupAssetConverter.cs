/*
 * Converts a group asset, whose payload is just a description kept in a component keyed "String",
 * to and from the service's component dictionary. Create also reads the base component, while
 * PopulateComponents writes only the description and requires it to be non-empty. This converter
 * does not null-check its arguments, so a null asset or response fails on first use with
 * NullReferenceException.
 */
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Converters.AssetConverters
{
    /// <summary>
    /// Convert Forge API objects to external objects and vice versa.
    /// </summary>
    internal class GroupAssetConverter : Converter
    {
        public GroupAssetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Convert Forge API response to GroupAsset.
        /// </summary>
        /// <param name="assetResponse"></param>
        /// <returns></returns>
        public GroupAsset Create(AssetResponse assetResponse)
        {
            var asset = new GroupAsset();

            // If Components or Data is missing, an empty GroupAsset with no description is
            // returned.
            var jInsertComponents = assetResponse.Components?.Data?.Insert;

            if (jInsertComponents == null)
            {
                return asset;
            }
            // String component ----------------------------------------------
            if (jInsertComponents.ContainsKey("String"))
            {
                var jStringObj = (JObject)jInsertComponents["String"];
                // The "String" component is expected to hold a "description" property, whose value
                // becomes the asset's description.
                asset.Description = jStringObj.SelectToken("description").Value<string>();
            }

            // Base component ------------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.base-1.0.0"))
            {
                var jBaseObj = (JObject)jInsertComponents["autodesk.design:components.base-1.0.0"];
                // ObjectInfo comes from the base component through the shared ComponentConverter.
                asset.ObjectInfo = GetService<ComponentConverter>().Create(jBaseObj);
            }

            return asset;
        }

        /// <summary>
        /// Update the original with the update information and reset change flag on original asset for further updates.
        /// </summary>
        /// <param name="originalAsset"></param>
        /// <param name="updateAsset"></param>
        public void Update(GroupAsset originalAsset, GroupAsset updateAsset)
        {
            // Only Description is copied. IsChanged is neither computed nor reset here.
            originalAsset.Description = updateAsset.Description;
        }

        /// <summary>
        /// Convert to ForgeRequest.
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        public SyncCreateAssetRequest ToCreateRequest(GroupAsset asset)
        {
            var createAssetRequest = new SyncCreateAssetRequest();
            // The base part is filled first, and then the description component is added. This
            // throws if the description is empty.
            GetService<BaseAssetConverter>().ToCreateRequest(asset, createAssetRequest);

            // Components
            PopulateComponents(asset, createAssetRequest.Components.Insert);

            return createAssetRequest;
        }

        /// <summary>
        /// Convert to ForgeRequest.
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        public SyncUpdateAssetRequest ToUpdateRequest(GroupAsset asset)
        {
            var updateAssetRequest = new SyncUpdateAssetRequest();
            GetService<BaseAssetConverter>().ToUpdateRequest(asset, updateAssetRequest);

            // Components
            PopulateComponents(asset, updateAssetRequest.Components.Insert);

            return updateAssetRequest;
        }

        /// <summary>
        /// Convert to ForgeRequest.
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        public SyncRemoveAssetRequest ToRemoveRequest(GroupAsset asset)
        {
            var removeAssetRequest = new SyncRemoveAssetRequest();
            // A remove request carries only the base fields, so it needs no description.
            GetService<BaseAssetConverter>().ToRemoveRequest(asset, removeAssetRequest);
            return removeAssetRequest;
        }

        public void PopulateComponents(GroupAsset asset, IDictionary<string, object> jInsertComponents)
        {
            // An empty or null description aborts the request. The exception message includes the
            // asset Id to identify the group.
            if (string.IsNullOrEmpty(asset.Description))
            {
                throw new Exception(string.Format("GroupAsset should have a Description. Asset Id = {0}", asset.Id));
            }

            // The description is written under the same "String" key and property name that Create
            // reads. Add throws if "String" is already present.
            jInsertComponents.Add("String", new JObject()
            {
                {"description", asset.Description}
            });
        }
    }
}

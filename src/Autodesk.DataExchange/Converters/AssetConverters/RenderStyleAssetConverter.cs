/*
 * Converts render style assets between the server's asset response and the sync create, update and
 * remove requests. Create reads the base, RGBA color and render style property blocks from the
 * insert map into ObjectInfo, DiffuseColor and Transparency. The request builders let
 * BaseAssetConverter fill the shared fields and then call PopulateComponents, which writes back
 * only the color and transparency blocks.
 */
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Converters.AssetConverters
{
    internal class RenderStyleAssetConverter : Converter
    {
        public RenderStyleAssetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        { 
        }

        /// <summary>
        /// Create runs synchronously, unlike the instance converter. It returns a default asset
        /// when the response has no insert map, and it sets no common properties of its own.
        /// </summary>
        public RenderStyleAsset Create(AssetResponse assetResponse)
        {
            if (assetResponse == null)
            {
                throw new ArgumentNullException(nameof(assetResponse));
            }

            RenderStyleAsset asset = new RenderStyleAsset();
            IDictionary<string, object> jInsertComponents = assetResponse.Components?.Data?.Insert;
            if (jInsertComponents == null)
            {
                return asset;
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.base-1.0.0"))
            {
                var baseObj = (JObject)jInsertComponents["autodesk.design:components.base-1.0.0"];
                // ObjectInfo is only read here; neither Update nor PopulateComponents touches it.
                asset.ObjectInfo = GetService<ComponentConverter>().Create(baseObj);
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.color.rgba-1.0.0"))
            {
                var colorObj = (JObject)jInsertComponents["autodesk.design:components.color.rgba-1.0.0"];
                // The RGBA color block becomes DiffuseColor, which PopulateComponents writes back
                // under the same key.
                asset.DiffuseColor = GetService<ColorRGBAConverter>().Create(colorObj);
            }
            if (jInsertComponents.ContainsKey("autodesk.design:components.renderstyle.property-1.0.0"))
            {
                var propObj = (JObject)jInsertComponents["autodesk.design:components.renderstyle.property-1.0.0"];
                // The render style property block fills Transparency.
                asset.Transparency = GetService<RenderStylePropertyConverter>().Create(propObj);
            }

            return asset;
        }

        /// <summary>
        /// Only DiffuseColor and Transparency are copied onto the existing asset, and no change
        /// flag is computed.
        /// </summary>
        public void Update(RenderStyleAsset originalAsset, RenderStyleAsset updateAsset)
        {
            if (originalAsset == null)
            {
                throw new ArgumentNullException(nameof(originalAsset));
            }
            if (updateAsset == null)
            {
                throw new ArgumentNullException(nameof(updateAsset));
            }

            originalAsset.DiffuseColor = updateAsset.DiffuseColor;
            originalAsset.Transparency = updateAsset.Transparency;
        }

        /// <summary>
        /// The shared fields are set by BaseAssetConverter before the color and transparency blocks
        /// are added to the request's insert map.
        /// </summary>
        public SyncCreateAssetRequest ToCreateRequest(RenderStyleAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            SyncCreateAssetRequest createAssetRequest = new SyncCreateAssetRequest();
            GetService<BaseAssetConverter>().ToCreateRequest(asset, createAssetRequest);

            PopulateComponents(asset, createAssetRequest.Components.Insert);

            return createAssetRequest;
        }

        public SyncUpdateAssetRequest ToUpdateRequest(RenderStyleAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            SyncUpdateAssetRequest updateRequest = new SyncUpdateAssetRequest();
            GetService<BaseAssetConverter>().ToUpdateRequest(asset, updateRequest);

            PopulateComponents(asset, updateRequest.Components.Insert);

            return updateRequest;
        }

        /// <summary>
        /// A remove request carries only the shared fields, so no components are written.
        /// </summary>
        public SyncRemoveAssetRequest ToRemoveRequest(RenderStyleAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            SyncRemoveAssetRequest removeAssetRequest = new SyncRemoveAssetRequest();
            GetService<BaseAssetConverter>().ToRemoveRequest(asset, removeAssetRequest);

            return removeAssetRequest;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so the target map must not already contain the
        /// color or property key. A null DiffuseColor or Transparency is left out of the map.
        /// </summary>
        public void PopulateComponents(RenderStyleAsset asset, IDictionary<string, object> jInsertComponents)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (jInsertComponents == null)
            {
                throw new ArgumentNullException(nameof(jInsertComponents));
            }


            if (asset.DiffuseColor != null)
            {
                jInsertComponents.Add("autodesk.design:components.color.rgba-1.0.0", (JObject)GetService<ColorRGBAConverter>().ToJObject(asset.DiffuseColor));
            }

            if(asset.Transparency != null)
            {
                jInsertComponents.Add("autodesk.design:components.renderstyle.property-1.0.0", (JObject)GetService<RenderStylePropertyConverter>().ToJObject(asset.Transparency));
            }
        }
    }
}

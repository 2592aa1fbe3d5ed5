/*
 * Converts between the service's component dictionary for a geometry asset and a GeometryAsset
 * object, in both directions. It follows the same pattern as the design-asset conversion, but
 * handles transformation, binary reference and geometry components and an angle unit instead of
 * reference parameters and insertion points. Create has an ordering dependency: the binary
 * reference is read before the geometry, because the geometry converter receives it. The request
 * builders let BaseAssetConverter fill the common part and then use PopulateComponents to write
 * the same component keys that Create reads.
 */
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Units;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Converters.AssetConverters
{
    /// <summary>
    /// Convert Forge API objects to external objects and vice versa.
    /// </summary>
    internal class GeometryAssetConverter : Converter
    {
        /// <summary>
        /// The provider goes to the base Converter, which resolves the sibling converters used
        /// below through GetService.
        /// </summary>
        public GeometryAssetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Convert Forge API response to GeometryAsset.
        /// </summary>
        /// <param name="assetResponse"></param>
        /// <returns></returns>
        public async Task<GeometryAsset> Create(AssetResponse assetResponse)
        {
            if (assetResponse == null)
            {
                throw new ArgumentNullException(nameof(assetResponse));
            }

            var asset = new GeometryAsset();

            // If Components or Data is missing, this yields null and an empty GeometryAsset is
            // returned.
            var jInsertComponents = assetResponse.Components?.Data?.Insert;

            if (jInsertComponents == null)
            {
                return asset;
            }

            // Base component -----------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.base-1.0.0"))
            {
                var jBaseObj = (JObject)jInsertComponents["autodesk.design:components.base-1.0.0"];
                asset.ObjectInfo = GetService<ComponentConverter>().Create(jBaseObj);
            }

            // Transformation component ------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.transformation-1.0.0"))
            {
                var jTransformationObj = (JObject)jInsertComponents["autodesk.design:components.transformation-1.0.0"];
                // The transformation component is converted synchronously and assigned as it comes
                // back.
                asset.Transformation = GetService<TransformationConverter>().Create(jTransformationObj);
            }

            // This has to come before the geometry component, since that step passes
            // asset.BinaryReference on. Moving it later would hand the geometry converter null.
            if (jInsertComponents.ContainsKey("autodesk.data:binary.reference.component-1.0.0"))
            {
                var jBinaryReferenceObj = (JObject)jInsertComponents["autodesk.data:binary.reference.component-1.0.0"];
                asset.BinaryReference = GetService<BinaryReferenceConverter>().Create(jBinaryReferenceObj);
            }

            // Parameter component -------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.parameter-1.0.0"))
            {
                var jParameterObj = (JObject)jInsertComponents["autodesk.design:components.parameter-1.0.0"];
                // The list exists whenever the key is present, so an empty component gives an
                // empty list. Each property is then wrapped in its own single-property JObject,
                // and null results are skipped.
                asset.Parameters = new List<Parameter>();
                foreach (var parameter in jParameterObj.Properties())
                {
                    var adskParameter = await GetService<ParameterConverter>().Create(new JObject(parameter));
                    if(adskParameter != null)
                    {
                        asset.Parameters.Add(adskParameter);
                    }
                   
                }
            }

            // Geometry component --------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.geometry-1.0.0"))
            {
                var jComponentObj = (JObject)jInsertComponents["autodesk.design:components.geometry-1.0.0"];
               

                // The geometry is built from its component together with the binary reference read
                // earlier. That reference may be null if its component was absent.
                asset.Geometry = await GetService<GeometryConverter>().Create(jComponentObj, asset.BinaryReference);
            }
            // Unit component ------------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.unit-1.0.0"))
            {
                var unitObj = (JObject)jInsertComponents["autodesk.design:components.unit-1.0.0"];
                if (unitObj != null)
                {
                    // A missing unit property gives null from SelectToken, and that null is passed
                    // straight to UnitConverter.
                    var jDisplayUnitObj = (JObject)unitObj.SelectToken("displayLengthUnit");
                    asset.DisplayLengthUnit = await GetService<UnitConverter>().Create(jDisplayUnitObj);

                    var jLengthUnitObj = (JObject)unitObj.SelectToken("lengthUnit");
                    asset.LengthUnit = await GetService<UnitConverter>().Create(jLengthUnitObj);

                    var jDisplayAngleUnitObj = (JObject)unitObj.SelectToken("displayAngleUnit");
                    // Only the angle unit is guarded. Failures converting the length units
                    // propagate to the caller.
                    try
                    {
                        asset.DisplayAngleUnit = await GetService<UnitConverter>().Create(jDisplayAngleUnitObj);
                    }
                    catch (Exception ex)
                    {
                        // Any exception is logged with the "Create" tag, and the angle unit falls
                        // back to UnitFactory.Radian so the asset still loads.
                        Logging.logger.Error(ex.ToString() + "\nSchema not found", "Create");
                        asset.DisplayAngleUnit = UnitFactory.Radian;
                    }
                }
            }

            return asset;
        }

        /// <summary>
        /// Update the original with the update information and reset change flag on original asset for further updates.
        /// </summary>
        /// <param name="originalAsset"></param>
        /// <param name="updateAsset"></param>
        public void Update(GeometryAsset originalAsset, GeometryAsset updateAsset)
        {
            if (originalAsset == null)
            {
                throw new ArgumentNullException(nameof(originalAsset));
            }

            if (updateAsset == null)
            {
                throw new ArgumentNullException(nameof(updateAsset));
            }

            // The change flag is computed before the copy; once the copy has run, the compared
            // fields would share the same values.
            originalAsset.IsChanged = !originalAsset.IsSame(updateAsset);
            updateAsset.IsChanged = originalAsset.IsChanged;

            // These assignments share instances between the assets. ObjectInfo stays as it was,
            // while DownloadURL is carried over.
            originalAsset.Transformation = updateAsset.Transformation;
            originalAsset.Geometry = updateAsset.Geometry;
            originalAsset.BinaryReference = updateAsset.BinaryReference;
            originalAsset.Parameters = updateAsset.Parameters;
            originalAsset.DisplayLengthUnit = updateAsset.DisplayLengthUnit;
            originalAsset.LengthUnit = updateAsset.LengthUnit;
            originalAsset.DisplayAngleUnit = updateAsset.DisplayAngleUnit;
            originalAsset.DownloadURL = updateAsset.DownloadURL;
        }

        /// <summary>
        /// Convert to ForgeRequest.
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        public SyncCreateAssetRequest ToCreateRequest(GeometryAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            var createAssetRequest = new SyncCreateAssetRequest();
            // The base part is filled first, and then PopulateComponents adds the
            // geometry-specific components to the insert dictionary.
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
        public SyncUpdateAssetRequest ToUpdateRequest(GeometryAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            var updateAssetRequest = new SyncUpdateAssetRequest();
            // The update request uses the same component population as the create request.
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
        public SyncRemoveAssetRequest ToRemoveRequest(GeometryAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            var removeAssetRequest = new SyncRemoveAssetRequest();
            // A remove request gets only the base fields and no components.
            GetService<BaseAssetConverter>().ToRemoveRequest(asset, removeAssetRequest);
            return removeAssetRequest;
        }

        public void PopulateComponents(GeometryAsset asset, IDictionary<string, object> jInsertComponents)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (jInsertComponents == null)
            {
                throw new ArgumentNullException(nameof(jInsertComponents));
            }

            // The unit component is written if any of the three units is set, and the unset ones
            // are passed as null.
            if (asset.DisplayLengthUnit != null || asset.LengthUnit != null || asset.DisplayAngleUnit != null)
            {
                // Add throws on a duplicate key, so the dictionary must not already hold these
                // component keys.
                jInsertComponents.Add("autodesk.design:components.unit-1.0.0", GetService<UnitConverter>().ToJObject(asset.DisplayLengthUnit, asset.LengthUnit, asset.DisplayAngleUnit));
            }

            if (asset.Transformation != null)
            {
                jInsertComponents.Add("autodesk.design:components.transformation-1.0.0", GetService<TransformationConverter>().ToJObject(asset.Transformation));
            }

            if (asset.Geometry != null)
            {
                jInsertComponents.Add("autodesk.design:components.geometry-1.0.0", GetService<GeometryConverter>().ToJObject(asset?.Geometry));
            }

            // The binary reference is written as its own component, independent of whether
            // geometry is present.
            if (asset.BinaryReference != null)
            {
                jInsertComponents.Add("autodesk.data:binary.reference.component-1.0.0", GetService<BinaryReferenceConverter>().ToJObject(asset.BinaryReference));
            }

            if (asset.Parameters != null)
            {
                // The parameter component is written for any non-null list, including an empty
                // one, and the asset Id goes with it.
                jInsertComponents.Add("autodesk.design:components.parameter-1.0.0", GetService<ParameterConverter>().ToJObject(asset.Id, asset.Parameters));
            }
        }
    }
}

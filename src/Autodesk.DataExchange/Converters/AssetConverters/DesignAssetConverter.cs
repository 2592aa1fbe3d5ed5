/*
 * Converts between the service's component dictionary for a design asset and a DesignAsset object,
 * in both directions. Create looks up each known component key in the response's insert dictionary
 * and hands that JSON to a dedicated converter obtained through GetService. Update compares an
 * incoming asset with an existing one and then moves the incoming payload onto it. ToCreateRequest
 * and ToUpdateRequest let BaseAssetConverter fill the common request part and then call
 * PopulateComponents, which writes the same component keys that Create reads. The key strings on
 * the read and write sides must stay identical, or a round trip drops that component.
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
    internal class DesignAssetConverter : Converter
    {
        /// <summary>
        /// The provider goes to the base Converter, and every GetService call below resolves a
        /// sibling converter through it.
        /// </summary>
        public DesignAssetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Convert Forge API response to DesignAsset.
        /// </summary>
        /// <param name="assetResponse"></param>
        /// <returns></returns>
        public async Task<DesignAsset> Create(AssetResponse assetResponse)
        {
            // A null response is rejected outright, while a response without component data is
            // handled below by returning an empty asset.
            if (assetResponse == null)
            {
                throw new ArgumentNullException(nameof(assetResponse));
            }

            var asset = new DesignAsset();

            // The null-conditional chain turns a missing Components or Data into null instead of
            // throwing.
            var jInsertComponents = assetResponse.Components?.Data?.Insert;

            if (jInsertComponents == null)
            {
                // With nothing to insert, the asset keeps all its defaults, so the list properties
                // stay null rather than empty.
                return asset;
            }

            // Base component ------------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.base-1.0.0"))
            {
                // The hard cast throws InvalidCastException if the component value is some other
                // JSON type.
                var jBaseObj = (JObject)jInsertComponents["autodesk.design:components.base-1.0.0"];
                asset.ObjectInfo = GetService<ComponentConverter>().Create(jBaseObj);
            }

            // Parameter component -------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.parameter-1.0.0"))
            {
                var jParameterObj = (JObject)jInsertComponents["autodesk.design:components.parameter-1.0.0"];
                // The list is created whenever the key exists, so an empty component yields an
                // empty list, not null. PopulateComponents writes the parameter component for any
                // non-null list, so an empty component survives a round trip.
                asset.Parameters = new List<Parameter>();
                foreach (var parameter in jParameterObj.Properties())
                {
                    // Each property is wrapped in its own JObject, so the converter sees a
                    // single-property object keyed by the parameter name. For example,
                    // {"a":{...},"b":{...}} makes two calls, one with {"a":{...}} and one with
                    // {"b":{...}}.
                    var adskParameter = await GetService<ParameterConverter>().Create(new JObject(parameter));
                    // Parameters the converter returns as null are dropped, so the list can be
                    // shorter than the number of properties.
                    if (adskParameter != null)
                    {
                        asset.Parameters.Add(adskParameter);
                    }
                }
            }

            // Reference parameter component ---------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.referenceParameter-1.0.0"))
            {
                var jReferenceParameterObj = (JObject)jInsertComponents["autodesk.design:components.referenceParameter-1.0.0"];
                if (jReferenceParameterObj != null)
                {
                    asset.ReferenceParameters = new List<ReferenceParameter>();
                    foreach (var parameter in jReferenceParameterObj.Properties())
                    {
                        var adskParameter = await GetService<ReferenceParameterConverter>().Create(new JObject(parameter));
                        // Whatever the converter returns is appended as it is; this loop has no
                        // null filter.
                        asset.ReferenceParameters.Add(adskParameter);
                    }
                }
            }

            // Reference name only parameter component -----------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.referenceNameOnlyParameter-1.0.0"))
            {
                var jReferenceNameOnlyParameterObj = (JObject)jInsertComponents["autodesk.design:components.referenceNameOnlyParameter-1.0.0"];
                if (jReferenceNameOnlyParameterObj != null)
                {
                    asset.ReferenceNameOnlyParameters = new List<ReferenceNameOnlyParameter>();
                    foreach (var parameter in jReferenceNameOnlyParameterObj.Properties())
                    {
                        var adskParameter = await GetService<ReferenceNameOnlyParameterConverter>().Create(new JObject(parameter));
                        asset.ReferenceNameOnlyParameters.Add(adskParameter);
                    }
                }
            }

            // Unit component ------------------------------------------------
            if (jInsertComponents.ContainsKey("autodesk.design:components.unit-1.0.0"))
            {
                var unitObj = (JObject)jInsertComponents["autodesk.design:components.unit-1.0.0"];
                if (unitObj != null)
                {
                    // SelectToken returns null when the property is absent, and that null goes to
                    // UnitConverter.Create unchanged.
                    var jDisplayUnitObj = (JObject)unitObj.SelectToken("displayLengthUnit");
                    asset.DisplayLengthUnit = await GetService<UnitConverter>().Create(jDisplayUnitObj);

                    var jLengthUnitObj = (JObject)unitObj.SelectToken("lengthUnit");
                    asset.LengthUnit = await GetService<UnitConverter>().Create(jLengthUnitObj);
                }
            }

            // This key comes from the shared Schema constant rather than a literal, and
            // PopulateComponents uses the same constant to write it.
            if(jInsertComponents.ContainsKey(Schema.CoordinateSystemVector))
            {
                var jPresentationObj = (JObject)jInsertComponents[Schema.CoordinateSystemVector];
                if(jPresentationObj != null)
                {
                    asset.CoordinateSystemVector = GetService<CoordinateSystemVectorConverter>().Create(jPresentationObj);
                }
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.modelInsertionPoints-1.0.0"))
            {
                var jInsertionPointsObj = (JObject)jInsertComponents["autodesk.design:components.modelInsertionPoints-1.0.0"];
                if(jInsertionPointsObj != null)
                {
                    // Unlike the loops above, the whole insertion-points object goes to a single
                    // converter call.
                    asset.InsertionPoints = GetService<ModelInsertionPointsConverter>().Create(jInsertionPointsObj);
                }
            }

            return asset;
        }

        /// <summary>
        /// Update the original with the update information and reset change flag on original asset for further updates.
        /// </summary>
        /// <param name="originalAsset"></param>
        /// <param name="updateAsset"></param>
        public void Update(DesignAsset originalAsset, DesignAsset updateAsset)
        {
            if (originalAsset == null)
            {
                throw new ArgumentNullException(nameof(originalAsset));
            }

            if (updateAsset == null)
            {
                throw new ArgumentNullException(nameof(updateAsset));
            }

            // The comparison must happen before the assignments below, because they make the two
            // assets share the same values.
            originalAsset.IsChanged = !originalAsset.IsSame(updateAsset);
            // Both assets end up with the same flag, so either one can be checked afterwards.
            updateAsset.IsChanged = originalAsset.IsChanged;

            // These are reference assignments, so the two assets now share the same list and unit
            // instances. ObjectInfo is not copied, and the original keeps its own.
            originalAsset.Parameters = updateAsset.Parameters;
            originalAsset.ReferenceNameOnlyParameters = updateAsset.ReferenceNameOnlyParameters;
            originalAsset.ReferenceParameters = updateAsset.ReferenceParameters;
            originalAsset.DisplayLengthUnit = updateAsset.DisplayLengthUnit;
            originalAsset.LengthUnit = updateAsset.LengthUnit;
            originalAsset.InsertionPoints = updateAsset.InsertionPoints;
            originalAsset.CoordinateSystemVector = updateAsset.CoordinateSystemVector;
        }

        /// <summary>
        /// Convert to ForgeRequest.
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        public SyncCreateAssetRequest ToCreateRequest(DesignAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            var createAssetRequest = new SyncCreateAssetRequest();
            // The base converter fills the common request fields first, and then the components go
            // into the request's insert dictionary.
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
        public SyncUpdateAssetRequest ToUpdateRequest(DesignAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            var updateAssetRequest = new SyncUpdateAssetRequest();
            // The update request is built from the same PopulateComponents as the create request,
            // so both carry the same component set.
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
        public SyncRemoveAssetRequest ToRemoveRequest(DesignAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            var removeAssetRequest = new SyncRemoveAssetRequest();
            // A remove request carries only what the base converter sets and has no components.
            GetService<BaseAssetConverter>().ToRemoveRequest(asset, removeAssetRequest);
            return removeAssetRequest;
        }

        public void PopulateComponents(DesignAsset asset, IDictionary<string, object> jInsertComponents)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (jInsertComponents == null)
            {
                throw new ArgumentNullException(nameof(jInsertComponents));
            }

            // The unit component is written if either length unit is set. The angle-unit slot is
            // passed as null because design assets carry no angle unit here.
            if (asset.DisplayLengthUnit != null || asset.LengthUnit != null)
            {
                // IDictionary.Add throws if the key already exists, so this method cannot run
                // twice on the same dictionary.
                jInsertComponents.Add("autodesk.design:components.unit-1.0.0", GetService<UnitConverter>().ToJObject(asset.DisplayLengthUnit, asset.LengthUnit, null));
            }

            if (asset.Parameters != null)
            {
                // The asset Id goes along with the list, and the list is written even when it is
                // empty.
                jInsertComponents.Add("autodesk.design:components.parameter-1.0.0", GetService<ParameterConverter>().ToJObject(asset.Id, asset.Parameters));
            }

            if (asset.ReferenceNameOnlyParameters != null)
            {
                jInsertComponents.Add("autodesk.design:components.referenceNameOnlyParameter-1.0.0", GetService<ReferenceNameOnlyParameterConverter>().ToJObject(asset.ReferenceNameOnlyParameters));
            }

            if (asset.ReferenceParameters != null)
            {
                jInsertComponents.Add("autodesk.design:components.referenceParameter-1.0.0", GetService<ReferenceParameterConverter>().ToJObject(asset.ReferenceParameters));
            }

            if (asset.CoordinateSystemVector != null)
            {
                jInsertComponents.Add(Schema.CoordinateSystemVector, GetService<CoordinateSystemVectorConverter>().ToJObject(asset.CoordinateSystemVector));
            }
            // Insertion points are written only when there is at least one, unlike the other
            // lists, which are written whenever they are non-null.
            if (asset.InsertionPoints != null && asset.InsertionPoints.Count > 0)
            {
                jInsertComponents.Add("autodesk.design:components.modelInsertionPoints-1.0.0", GetService<ModelInsertionPointsConverter>().ToJObject(asset.InsertionPoints));
            }
        }
    }
}

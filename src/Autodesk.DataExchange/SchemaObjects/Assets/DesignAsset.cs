using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Parameters;
using Autodesk.DataExchange.SchemaObjects.Units;
using Autodesk.GeometryPrimitives.Data;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Represents a design asset in the Autodesk Data Exchange model schema.
    /// A design asset is typically encapsulated in a binary asset but it highlights presence of design object data.
    /// As per the schema guidelines, an asset is not required; however, it is recommended as it provides fallback
    /// for design file not being present when IFC file is used in pipeline.
    /// </summary>
    internal class DesignAsset : BaseAsset
    {
        /// <summary>
        /// Define property to hold list of parameters for design asset
        /// </summary>
        public List<Parameter> Parameters { get; set; }

        /// <summary>
        /// Define property to hold list of Reference parameters
        /// </summary>
        public List<ReferenceParameter> ReferenceParameters { get; set; }

        /// <summary>
        /// Define property to hold list of Reference name only parameters
        /// </summary>
        public List<ReferenceNameOnlyParameter> ReferenceNameOnlyParameters { get; set; }
        
        /// <summary>
        /// Gets or sets the vector for coordinate system of Host design object.
        /// </summary>
        public CoordinateSystemVector? CoordinateSystemVector { get; set; }

        /// <summary>
        /// A keyvalue pair of insertion points for each rendering configuration.
        /// </summary>
        public Dictionary<string, Point3d>? InsertionPoints { get; set; }

        /// <summary>
        /// Determines whether the specified design asset is the same as the current asset,
        /// by comparing parameters, reference parameters, reference name only parameters and units.
        /// </summary>
        /// <param name="designAsset">The design asset to compare against.</param>
        /// <returns>true if the specified <paramref name="designAsset"/> is the same as the current asset; otherwise, false.</returns>
        internal bool IsSame(DesignAsset designAsset)
        {
            // A null argument is never the same asset; the caller gets false rather than an
            // exception.
            if (designAsset == null)
                return false;
            // Each list is compared only when both assets have one. If either side is null, this
            // check is skipped and does not make the assets differ.
            if (designAsset.Parameters != null && this.Parameters != null)
            {
                // Equal counts, plus a match for every local entry, make the lists count as equal
                // whatever their order.
                if (designAsset.Parameters.Count != this.Parameters.Count)
                    return false;
                foreach (var parameter in this.Parameters)
                {
                    // Parameters are paired by SchemaId, not by position. Find returns the first
                    // entry with that id.
                    var paramToMatch = designAsset.Parameters.Find(param => param.SchemaId == parameter.SchemaId);
                    if (paramToMatch == null)
                        return false;
                    if (!parameter.IsEquals(paramToMatch))
                        return false;
                }
            }
            if (designAsset.ReferenceParameters != null && ReferenceParameters != null)
            {
                if (designAsset.ReferenceParameters.Count != ReferenceParameters.Count)
                    return false;
                foreach (var referenceParameter in ReferenceParameters)
                {
                    // Reference parameters are paired by SchemaName rather than SchemaId.
                    var paramToMatch = designAsset.ReferenceParameters.Find(param => param.SchemaName == referenceParameter.SchemaName);
                    if (paramToMatch == null)
                        return false;
                    if (!referenceParameter.IsEquals(paramToMatch))
                        return false;
                }
            }
            if (designAsset.ReferenceNameOnlyParameters != null && ReferenceNameOnlyParameters != null)
            {
                if (designAsset.ReferenceNameOnlyParameters.Count != ReferenceNameOnlyParameters.Count)
                    return false;
                foreach (var referenceNameOnlyParameter in ReferenceNameOnlyParameters)
                {
                    var paramToMatch = designAsset.ReferenceNameOnlyParameters.Find(param => param.SchemaName == referenceNameOnlyParameter.SchemaName);
                    if (paramToMatch == null)
                        return false;
                    if (!referenceNameOnlyParameter.IsEquals(paramToMatch))
                        return false;
                }
            }
            
            // Both units default to Feet, so a side is null only if it was set or deserialized as
            // null. A null side skips the unit check.
            if (designAsset.DisplayLengthUnit != null && DisplayLengthUnit != null)
            {
                if (!designAsset.DisplayLengthUnit.IsEquals(DisplayLengthUnit))
                    return false;
            }
            
            if (designAsset.LengthUnit != null && LengthUnit != null)
            {
                if (!designAsset.LengthUnit.IsEquals(LengthUnit))
                    return false;
            }               

            // Every compared part matched. CoordinateSystemVector and InsertionPoints are not
            // compared, so assets that differ only in those count as the same.
            return true;
        }


        internal bool IsChanged { get; set; } = false;

        /// <summary>
        /// Gets or sets the display length unit for geometry in this asset. Always will be Feet irrespective of Natural Units
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Unit DisplayLengthUnit { get; set; } = UnitFactory.Feet;

        /// <summary>
        /// Gets or sets the unit of measurement for length.
        /// Should be deprecated after Natural Units is used
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Unit LengthUnit { get; set; } = UnitFactory.Feet;
    }
}

using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Parameters;
using Autodesk.DataExchange.SchemaObjects.Units;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Represents a geometry asset in the Autodesk Data Exchange model schema.
    /// Used for design objects with large geometry, supports split asset encapsulation with a binary reference.
    /// </summary>
    internal class GeometryAsset : BaseAsset
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeometryAsset"/> class.
        /// </summary>
        public GeometryAsset()
        {
            // ObjectInfo gets a new empty Component so a freshly constructed geometry asset
            // already has one.
            ObjectInfo = new Component();
        }

        /// <summary>
        /// Gets or sets the list of parameters associated with the geometry asset.
        /// </summary>
        public List<Parameter> Parameters { get; set; }
        /// <summary>
        /// Gets or sets the display length unit for geometry in this asset. Always will be Feet irrespective of Natural Units
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Unit DisplayLengthUnit { get; set; } = UnitFactory.Feet;

        /// <summary>
        /// Gets or sets the unit of measurement for length.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Unit LengthUnit { get; set; } = UnitFactory.Feet;

        /// <summary>
        /// Gets or sets the display angle unit for geometry in this asset.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Unit DisplayAngleUnit { get; set; } = UnitFactory.Radian;

        /// <summary>
        /// Gets or sets the binary reference for geometry encapsulation.
        /// </summary>
        public BinaryReference BinaryReference { get; set; }

        /// <summary>
        /// Gets or sets the geometry component for the asset.
        /// </summary>
        public GeometryComponent Geometry { get; set; }

        /// <summary>
        /// Gets or sets the transformation component for the asset.
        /// </summary>
        public Transformation Transformation { get; set; }

        /// <summary>
        /// Gets or sets the download URL for the asset.
        /// </summary>
        public string DownloadURL { get; set; }

        /// <summary>
        /// Determines whether the specified geometry asset is the same as the current asset.
        /// Compares units, transformation matrix, binary reference, geometry data, and download URL.
        /// </summary>
        /// <param name="geometryAsset">The geometry asset to compare.</param>
        /// <returns>True if the assets are the same; otherwise, false.</returns>
        internal bool IsSame(GeometryAsset geometryAsset)
        {
            // A null argument is never the same. Most parts below are compared only when both
            // sides are set. DownloadURL is the exception: it is compared even when null.
            if (geometryAsset == null)
                return false;

            //Check the binary reference
            if (geometryAsset.BinaryReference != null && BinaryReference != null)
            {
                // The binary reference is compared only when both assets have one.
                if (!geometryAsset.BinaryReference.IsEquals(BinaryReference))
                    return false;
            }
            // Check the transformation matrix
            if (geometryAsset.Transformation != null && Transformation != null)
            {
                // i walks this asset's matrix in step with the other one, so elements are compared
                // by position. Both matrices are expected to hold the same number of elements.
                var i = 0;
                foreach (var element in geometryAsset.Transformation.MatrixRepresentation.Elements)
                {
                    var newElement = Transformation.MatrixRepresentation.Elements[i];
                    if (!element.Equals(newElement))
                        return false;
                    i++;
                }
            }
            // Check the geometry
            if (geometryAsset.Geometry != null && Geometry != null)
            {
                // Compare existing geometry.
                if (geometryAsset.Geometry.Geometry != null && Geometry.Geometry != null)
                {
                    // The geometry type is checked first. The JSON is then compared as exact text,
                    // so the same geometry written with other formatting or key order counts as
                    // different.
                    if (!geometryAsset.Geometry.Geometry.Type.Equals(Geometry.Geometry.Type))
                        return false;
                    if (geometryAsset.Geometry.Geometry.GeometryJson != Geometry.Geometry.GeometryJson)
                        return false;
                }
                // Compare `GeometryString`.
                if (geometryAsset.Geometry.GeometryString != Geometry.GeometryString)
                    return false;
            }

            // Check unit of measurement.
            if (geometryAsset.DisplayLengthUnit != null && DisplayLengthUnit != null)
            {
                // Units default to Feet and Radian. A null side skips that unit's check.
                if (!geometryAsset.DisplayLengthUnit.IsEquals(DisplayLengthUnit))
                    return false;
            }
            if (geometryAsset.LengthUnit != null && LengthUnit != null)
            {
                if (!geometryAsset.LengthUnit.IsEquals(LengthUnit))
                    return false;
            }
            if (geometryAsset.DisplayAngleUnit != null && DisplayAngleUnit != null)
            {
                if (!geometryAsset.DisplayAngleUnit.IsEquals(DisplayAngleUnit))
                    return false;
            }

            // Compare `DownloadURL`.
            if (geometryAsset.DownloadURL != DownloadURL)
                return false;

            // Every compared part matched, including DownloadURL. There, null against a non-null
            // URL counts as different.
            return true;
        }

        internal bool IsChanged { get; set; } = false;
    }
}

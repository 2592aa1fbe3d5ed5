using Autodesk.DataExchange.Schemas.Models;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Parameters;
using Autodesk.DataExchange.SchemaObjects.Units;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Represents an instance asset in the Autodesk Data Exchange model schema.
    /// Used for design objects which are occurrences of an instance type on other schema object.
    /// </summary>
    internal class InstanceAsset : BaseAsset
    {
        /// <summary>
        /// Gets or sets the transformation component for the instance asset.
        /// </summary>
        public Transformation Transformation { get; set; }

        /// <summary>
        /// Gets or sets the list of parameters associated with the instance asset.
        /// </summary>
        public List<Parameter> Parameters { get; set; }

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

        /// <summary>
        /// Gets or sets the original system ID of the instance asset.
        /// </summary>
        [JsonProperty]
        internal string OriginalSystemId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the list of reference parameters for the instance asset.
        /// Should be deprecated in favor of <see cref="ReferenceNameOnlyParameters"/>.
        /// </summary>
        public List<ReferenceParameter> ReferenceParameters { get; set; }

        /// <summary>
        /// Gets or sets the list of reference name only parameters for the instance asset.
        /// </summary>
        public List<ReferenceNameOnlyParameter> ReferenceNameOnlyParameters { get; set; }

        /// <summary>
        /// Gets or sets the dictionary of components for the instance asset.
        /// </summary>
        [JsonProperty]
        internal Dictionary<string, object> Components { get; set; }

        /// <summary>
        /// AddSchema is null until a caller assigns it. Invoking it while unassigned throws
        /// NullReferenceException.
        /// </summary>
        internal delegate void AddSchemaObject(Schemas.Models.Schema schema);
        internal AddSchemaObject AddSchema;

        /// <summary>
        /// Adds or updates a component in the components dictionary using the specified schema ID as the key.
        /// </summary>
        /// <param name="schemaId">The unique schema ID used as the key for the component.</param>
        /// <param name="component">The component object to add or update.</param>
        internal void AddComponent(string schemaId, object component)
        {
            // Components stays null until the first component is added.
            if (Components == null)
                Components = new Dictionary<string, object>();
            // A repeated schemaId replaces the earlier component, so each schema id holds at most
            // one component. A null schemaId throws ArgumentNullException.
            if (Components.ContainsKey(schemaId))
                Components[schemaId] = component;
            else
                Components.Add(schemaId, component);
        }

        /// <summary>
        /// Determines whether the specified InstanceAsset is the same as the current asset,
        /// by comparing transformation values, parameters, reference parameters, reference name only parameters,
        /// and unit of measurement properties.
        /// </summary>
        /// <param name="instanceAsset">The InstanceAsset to compare with the current asset.</param>
        /// <returns>
        /// <c>true</c> if the specified InstanceAsset is considered the same as the current asset; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsSame(InstanceAsset instanceAsset)
        {
            // A null argument is never the same. Each part below is compared only when both assets
            // have it.
            if (instanceAsset == null)
                return false;
            // Check the transformation matrix
            if (instanceAsset.Transformation != null && Transformation != null)
            {
                // Matrix elements are compared by position, with i indexing this asset's matrix.
                // Both matrices are expected to hold the same number of elements.
                var i = 0;
                foreach (var element in instanceAsset.Transformation.MatrixRepresentation.Elements)
                {
                    var newElement = Transformation.MatrixRepresentation.Elements[i];
                    if (!element.Equals(newElement))
                        return false;
                    i++;
                }
            }

            // Equal counts, plus a match for every local entry, make the lists equal regardless of
            // order.
            if (instanceAsset.Parameters != null && this.Parameters != null)
            {
                if (instanceAsset.Parameters.Count != this.Parameters.Count)
                    return false;
                foreach (var parameter in this.Parameters)
                {
                    // Parameters are paired by SchemaId. Find returns the first entry with that
                    // id.
                    var paramToMatch = instanceAsset.Parameters.Find(param => param.SchemaId == parameter.SchemaId);
                    if (paramToMatch == null)
                        return false;
                    if (!parameter.IsEquals(paramToMatch))
                        return false;
                }
            }
            if (instanceAsset.ReferenceParameters != null && ReferenceParameters != null)
            {
                if (instanceAsset.ReferenceParameters.Count != ReferenceParameters.Count)
                    return false;
                foreach (var referenceParameter in ReferenceParameters)
                {
                    // Reference and name-only parameters are paired by SchemaName instead.
                    var paramToMatch = instanceAsset.ReferenceParameters.Find(param => param.SchemaName == referenceParameter.SchemaName);
                    if (paramToMatch == null)
                        return false;
                    if (!referenceParameter.IsEquals(paramToMatch))
                        return false;
                }
            }
            if (instanceAsset.ReferenceNameOnlyParameters != null && ReferenceNameOnlyParameters != null)
            {
                if (instanceAsset.ReferenceNameOnlyParameters.Count != ReferenceNameOnlyParameters.Count)
                    return false;
                foreach (var referenceNameOnlyParameter in ReferenceNameOnlyParameters)
                {
                    var paramToMatch = instanceAsset.ReferenceNameOnlyParameters.Find(param => param.SchemaName == referenceNameOnlyParameter.SchemaName);
                    if (paramToMatch == null)
                        return false;
                    if (!referenceNameOnlyParameter.IsEquals(paramToMatch))
                        return false;
                }
            }
            // Check unit of measurement.
            if (instanceAsset.DisplayLengthUnit != null && DisplayLengthUnit != null)
            {
                // Both units default to Feet. A null side skips that unit's check.
                if (!instanceAsset.DisplayLengthUnit.IsEquals(DisplayLengthUnit))
                    return false;
            }
            if (instanceAsset.LengthUnit != null && LengthUnit != null)
            {
                if (!instanceAsset.LengthUnit.IsEquals(LengthUnit))
                    return false;
            }
            // Components and OriginalSystemId are not compared, so assets differing only there
            // count as the same.
            return true;
        }
        internal bool IsChanged { get; set; } = false;
    }
}

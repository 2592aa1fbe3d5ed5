namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents the model structure component in the Autodesk Data Exchange schema.
    /// Indicates whether the schema object has a model structure.
    /// </summary>
    /// <remarks>
    /// This component is included only for schema objects of type <c>dm:autodesk.core:Category-1.0.0</c> and <c>dm:autodesk.revit:Category-1.0.0</c>.
    /// </remarks>
    internal class ModelStructure
    {
        /// <summary>
        /// Indicates whether the schema object has a model structure.
        /// </summary>
        public bool Value { get; set; }
    }
}

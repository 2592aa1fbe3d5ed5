namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a sub-asset component in the Autodesk Data Exchange model schema.
    /// Indicates whether the schema object has associated sub-assets.
    /// </summary>
    /// <remarks>
    /// This component is included only for schema objects of type <c>dm:autodesk.bim360:File-1.0.0</c>.
    /// </remarks>
    internal class SubAsset
    {
        /// <summary>
        /// Gets or sets a value indicating whether the schema object has sub-assets.
        /// </summary>
        public bool Value { get; set; }
    }
}

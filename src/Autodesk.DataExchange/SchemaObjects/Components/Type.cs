namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents the type component in the Autodesk Data Exchange model schema.
    /// Indicates whether the schema object is a type or an occurrence.
    /// </summary>
    /// <remarks>
    /// This component is only included in schemas with namespaces starting with <c>dm:autodesk.a360:Component-</c>
    /// or <c>dm:autodesk.bim360:Component-</c>.
    /// </remarks>
    internal class Type
    {
        /// <summary>
        /// Indicates whether the schema object is a type.
        /// Set to <c>true</c> for types, <c>false</c> for occurrences.
        /// </summary>
        public bool Value { get; set; }
    }
}

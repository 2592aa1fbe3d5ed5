using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{

    /// <summary>
    /// Represents the source information for a design object, indicating which design object 
    /// created a schema object in the current asset.
    /// </summary>
    /// <remarks>
    /// This component is included only for schema objects of types <c>dm:autodesk.core:Category-1.0.0</c> 
    /// and <c>dm:autodesk.revit:Category-1.0.0</c>.
    /// </remarks>
    internal class Source : BaseComponent
    {
        /// <summary>
        ///  Reference to the component definition of the design object that created this schema object. ie. "autodesk.creator.addIn:Annotation-1.0.0
        /// </summary>
        public string? SchemaNamespace { get; set; }
    }
}

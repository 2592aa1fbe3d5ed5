namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a property that can be set on a render style.
    /// Used to define properties such as opacity and smoothness for advanced rendering appearances.
    /// </summary>
    internal class RenderStyleProperty
    {
        /// <summary>
        /// Gets or sets the value of the rendering property.
        /// </summary>
        public double Value { get; set; }
    }
}

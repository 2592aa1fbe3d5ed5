using Autodesk.DataExchange.SchemaObjects.Math;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// RenderStyle Property
    /// </summary>
    public class RenderStyleProperty
    {
        /// <summary>
        /// The transparency value of the RenderStyleProperty.
        /// </summary>
        public double Value { get; set; }
    }
}

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a parameter set in the Autodesk Data Exchange model schema.
    /// Extends the base <see cref="Parameter"/> and includes a collection of related parameters.
    /// </summary>
    internal class ParameterSet : Parameter
    {
        /// <summary>
        /// Gets or sets the unique identifier for the parameter set.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the list of parameters contained within this parameter set.
        /// </summary>
        public List<Parameter> Parameters { get; set; } = new List<Parameter>();
    }
}

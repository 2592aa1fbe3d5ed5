namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Represents a group asset in the Autodesk Data Exchange model schema.
    /// Inherits from <see cref="BaseAsset"/> and includes a description for grouping multiple asset nodes.
    /// </summary>
    internal class GroupAsset : BaseAsset
    {
        /// <summary>
        /// Gets or sets the description of the group asset.
        /// </summary>
        public string Description { get; set; }
    }
}

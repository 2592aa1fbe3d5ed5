using Autodesk.DataExchange.SchemaObjects.Components;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Represents a binary asset in the Autodesk Data Exchange model schema.
    /// Inherits from <see cref="BaseAsset"/> and includes metadata for binary files such as
    /// source files or derived visualization files.
    /// </summary>
    /// <remarks>
    /// This type is used when the schema object has fewer than 1,000 properties or only source files.
    /// For objects with more than 1,000 properties, a design asset type is used instead to
    /// support custom exporter behavior after data export.
    /// </remarks>
    internal class BinaryAsset : BaseAsset
    {
        /// <summary>
        /// Gets or sets the metadata for the binary asset.
        /// Provides additional information and binary reference details for the asset.
        /// </summary>
        public BinaryMetadata Metadata { get; set; }
    }
}

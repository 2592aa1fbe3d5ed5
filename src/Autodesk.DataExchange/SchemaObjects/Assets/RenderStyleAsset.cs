using Autodesk.DataExchange.SchemaObjects.Components;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Asset describing a render style (color and transparency).
    /// </summary>
    internal class RenderStyleAsset : BaseAsset
    {
        /// <summary>
        /// Gets the diffuse color of the asset.
        /// </summary>
        public ColorRGBA DiffuseColor { get; set; }
        
        /// <summary>
        /// Gets the transparency of the asset.
        /// </summary>
        public RenderStyleProperty Transparency { get; set; }
    }
}

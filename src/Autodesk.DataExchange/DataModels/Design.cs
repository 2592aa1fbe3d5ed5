using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;

namespace Autodesk.DataExchange.DataModels
{
    /// <summary>
    /// Design class /it only used for converting DXJSON models to interface designs 
    /// </summary>
    internal class Design : IDesign
    {

        internal DesignAsset designRoot;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="designRoot">The design root</param>
        internal Design(DesignAsset designRoot)
        {
            // No null check here: Name and ID read designRoot.ObjectInfo on every access, so a
            // null root or ObjectInfo fails only when those properties are read.
            this.designRoot = designRoot;
        }

        /// <summary>
        /// Name of the design document
        /// </summary>
        public string Name { get { return designRoot.ObjectInfo.Name; } }

        /// <summary>
        /// The ID Identifier of the design document (ideally the path)
        /// </summary>
        public string ID { get { return designRoot.ObjectInfo.SourceId; } }

        /// <summary>
        /// Design root
        /// </summary>
        internal DesignAsset DesignRoot { get { return designRoot; } }
    }
}

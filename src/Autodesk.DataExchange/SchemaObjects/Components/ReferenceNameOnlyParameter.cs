using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a reference parameter that a design object has to another design object.
    /// </summary>
    internal class ReferenceNameOnlyParameter : BaseParameter
    {
        /// <summary>
        /// Gets or sets the name of the referenced schema object.
        /// </summary>
        public string? SchemaName { get; set; }

        /// <summary>
        /// Gets or sets the name of the referenced entity within the schema object.
        /// </summary>
        public string? ReferencedEntityName { get; set; }

        /// <summary>
        /// Equal when schema id, schema name and referenced entity name all match. Name,
        /// description and the other base fields are not compared.
        /// </summary>
        internal bool IsEquals(ReferenceNameOnlyParameter parameter)
        {
            if (parameter == null)
                return false;
            if (SchemaId != parameter.SchemaId)
                return false;
            if (SchemaName != parameter.SchemaName)
                return false;
            if (ReferencedEntityName != parameter.ReferencedEntityName)
                return false;
            return true;
        }
    }
}

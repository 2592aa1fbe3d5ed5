using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a reference parameter that a design object has to another design object.
    /// </summary>
    internal class ReferenceParameter : BaseParameter
    {
        /// <summary>
        /// Gets or sets the name of the referenced schema object.
        /// </summary>
        public string? SchemaName { get; set; }

        /// <summary>
        /// Gets or sets the reference component pointing to the referenced schema object.
        /// </summary>
        public ReferenceComponent? Reference { get; set; }
        

        /// <summary>
        /// Equality covers schema id, schema name and the reference's id and revision only. The
        /// other base fields are not compared.
        /// </summary>
        internal bool IsEquals(ReferenceParameter parameter)
        {
            if (parameter == null)
                return false;
            if (SchemaId != parameter.SchemaId)
                return false;
            if (SchemaName != parameter.SchemaName)
                return false;
            // The reference is compared only when both sides have one, so a missing reference on
            // either side still matches.
            if (Reference != null && parameter.Reference != null)
            {
                if (Reference.Id != parameter.Reference.Id)
                    return false;
                if (Reference.Revision != parameter.Reference.Revision)
                    return false;
            }
                
            return true;
        }
        
    }
}

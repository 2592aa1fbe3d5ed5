using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.SchemaObjects.Components;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a parameter that can be applied on a design object
    /// </summary>
    internal class Parameter : BaseParameter
    {
        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the value of the parameter.
        /// </summary>
        public dynamic ParameterValue { get; set; }

        /// <summary>
        /// Compares field by field. Strings compare by value, so a null field only matches null.
        /// IsCustomParameter is not part of the check.
        /// </summary>
        internal bool IsEquals(Parameter parameter)
        {
            if (parameter == null)
                return false;
            if (SchemaId != parameter.SchemaId)
                return false;
            if (Type != parameter.Type)
                return false;
            if (ParameterValue != parameter.ParameterValue)
                return false;
            if (Description != parameter.Description)
                return false;
            if (Name != parameter.Name)
                return false;            
            if (ReadOnly != parameter.ReadOnly)
                return false;            
            if (SampleText != parameter.SampleText)
                return false;            
            // Spec is compared only when both sides have one. A null Spec on either side counts as
            // a match.
            if (Spec != null && parameter.Spec != null)
            {
                if (!Spec.IsEquals(parameter.Spec))
                    return false;
            }
            // Group follows the same rule as Spec: it is skipped unless both sides are set.
            if (Group != null && parameter.Group != null)
            {
                if (!Group.IsEquals(parameter.Group))
                    return false;
            }
            return true;
        }
    }
}

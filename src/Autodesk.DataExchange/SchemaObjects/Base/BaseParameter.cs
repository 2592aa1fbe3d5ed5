using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Parameters;

namespace Autodesk.DataExchange.SchemaObjects.Base
{
    /// <summary>
    /// Base class for all parameters that can be applied on a design object.
    /// </summary>
    internal class BaseParameter : BaseComponent
    {
        /// <summary>
        /// Parameter name, case-sensitive and unique.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Flag indicating whether the parameter is a custom parameter.
        /// </summary>
        public bool IsCustomParameter { get; set; }

        /// <summary>
        /// Parameter description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Text to display as place holder in a user interface element where the user can input the parameter data.
        /// </summary>
        public string SampleText { get; set; }

        /// <summary>
        /// Specifies grouping in a user interface to visually categorize parameters.
        /// </summary>
        public Group Group { get; set; }  

        /// <summary>
        /// Gets or sets the specification for the parameter, defining its type and units.
        /// </summary>
        public Spec Spec { get; set; }       

        /// <summary>
        /// Set to true if the parameter is read-only.
        /// Optional in the schema; if not specified, defaults to false.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// The schema id of the parameter.
        /// Because schema id includes an instance number, the id is distinct for each parameter and can be used to compare parameters across assets or versions.
        /// </summary>
        public string SchemaId { get; set; }
    }
}

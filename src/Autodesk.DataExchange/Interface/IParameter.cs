namespace Autodesk.DataExchange.Interface
{
    public interface IParameter
    {
        object Value { get; } // Value is readonly because must use an update function, but creation still allowed by setting property

        string Description { get; set; } // Description of the parameter. Is not changeable for instanced parameters.
        bool IsCustomParameter { get; set; }
        string GroupID { get; set; } // String identifier
        string GroupName { get; set; } // Name of group in whatever the UI refers to it as
        bool IsReferenceParameter { get; set; } // Query for whether the parameter is a reference parameter
        bool IsTypeParameter { get; set; } // Query for whether the parameter is a type parameter
        string Name { get; set; } // Name of the parameter from the schema
        bool ReadOnly { get; set; }
        string SampleText { get; set; } // Any other info about the parameter
        /// <summary>
        /// SchemaId, SpecID and SpecName are get-only, unlike the other metadata, so they cannot be
        /// changed through this interface once the parameter exists.
        /// </summary>
        string SchemaId { get; }
        string SpecID { get; }
        string SpecName { get; }
    }
}

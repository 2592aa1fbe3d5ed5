// Stands in for Autodesk Inventor's COM API (namespace Inventor): property sets (iProperties) and
// attribute sets. Only the members the Inventor add-in calls.
using System.Collections;

namespace Inventor
{
    public partial interface PropertySet
    {
        void SetPropertyValues(ref string[] Names, ref object[] Values);
    }

    public partial interface Property
    {
        string DisplayName { get; }
    }

    public interface AttributeSets : IEnumerable
    {
        int Count { get; }
        AttributeSet this[object Index] { get; }
        /// <summary>COM's parameterized property NameIsUsed[name], read as <c>NameIsUsed["name"]</c>.</summary>
        NameIsUsedProperty NameIsUsed { get; }
        AttributeSet Add(string AttributeSetName, bool CopyWithOwner = false);
        AttributeSet get_Item(string Name);
        bool get_NameIsUsed(string AttributeSetName);
    }

    public interface AttributeSet : IEnumerable
    {
        int Count { get; }
        string Name { get; }
        Attribute this[object Index] { get; }
        Attribute Add(string AttributeName, ValueTypeEnum ValueType, object Value);
        void Delete();
        Attribute get_Item(string Name);
        bool get_NameIsUsed(string AttributeName);
    }

    public interface Attribute
    {
        string Name { get; }
        object Value { get; set; }
        void Delete();
    }

    /// <summary>The value of a COM parameterized boolean property such as AttributeSets.NameIsUsed.</summary>
    public interface NameIsUsedProperty
    {
        bool this[string Name] { get; }
    }
}

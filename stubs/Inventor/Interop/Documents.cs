// Stands in for Autodesk Inventor's COM API (namespace Inventor): documents, their units, display
// settings, selection and browser panes. Only the members the Inventor add-in calls.
using System.Collections;

namespace Inventor
{
    /// <summary>
    /// What Inventor hands out for "a document" (ActiveDocument, event arguments); the add-in uses it as a
    /// Document without a cast, so here it is the Document it stands for.
    /// </summary>
    public interface _Document : Document
    {
    }

    public interface Document
    {
        AttributeSets AttributeSets { get; }
        BrowserPanes BrowserPanes { get; }
        bool Dirty { get; set; }
        string DisplayName { get; set; }
        DocumentTypeEnum DocumentType { get; }
        string FullFileName { get; }
        PropertySets PropertySets { get; }
        SelectionPriorityEnum SelectionPriority { get; set; }
        SelectSet SelectSet { get; }
        IPictureDisp Thumbnail { get; }
        UnitsOfMeasure UnitsOfMeasure { get; }
        void Save();
        void Save2(bool SaveDependents = true, object DocumentsToSave = null);
    }

    public partial interface PartDocument
    {
        bool Dirty { get; set; }
        string FullFileName { get; }
        SelectSet SelectSet { get; }
        void Save2(bool SaveDependents = true, object DocumentsToSave = null);
    }

    public interface AssemblyDocument
    {
        AssemblyComponentDefinition ComponentDefinition { get; }
        string DisplayName { get; set; }
        DisplaySettings DisplaySettings { get; }
        DocumentTypeEnum DocumentType { get; }
        string FullFileName { get; }
        string InternalName { get; }
        ObjectVisibility ObjectVisibility { get; }
        PropertySets PropertySets { get; }
        SelectSet SelectSet { get; }
        UnitsOfMeasure UnitsOfMeasure { get; }
    }

    /// <summary>The link from an occurrence to the document it places.</summary>
    public interface DocumentDescriptor
    {
        Document ReferencedDocument { get; }
        bool ReferenceMissing { get; }
    }

    public interface UnitsOfMeasure
    {
        UnitsTypeEnum LengthUnits { get; set; }
        double ConvertUnits(double Value, object FromUnits, object ToUnits);
    }

    public interface DisplaySettings
    {
        GroundPlaneSettings GroundPlaneSettings { get; }
    }

    public interface GroundPlaneSettings
    {
        UnitVector FrontDirection { get; }
        UnitVector UpDirection { get; }
    }

    public interface ObjectVisibility
    {
        bool Sketches { get; set; }
    }

    public interface SelectSet : IEnumerable
    {
        int Count { get; }
        object this[int Index] { get; }
        void Clear();
        void Select(object Entity);
        void SelectMultiple(ObjectCollection Entities);
    }

    public interface BrowserPanes
    {
        BrowserPane this[object Index] { get; }
    }

    public interface BrowserPane
    {
        BrowserNode GetBrowserNodeFromObject(object Object);
    }

    public interface BrowserPaneObject
    {
        BrowserNode GetBrowserNodeFromObject(object Object);
    }

    public interface BrowserNode
    {
        BrowserNodesEnumerator BrowserNodes { get; }
        object NativeObject { get; }
        void DoSelect();
    }

    public interface BrowserNodesEnumerator : IEnumerable
    {
    }
}

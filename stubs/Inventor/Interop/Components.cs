// Stands in for Autodesk Inventor's COM API (namespace Inventor): component definitions, occurrences,
// imported (reference) components, model states, design views, work planes, features and user
// parameters. Only the members the Inventor add-in calls.
using System.Collections;

namespace Inventor
{
    public interface ComponentDefinition
    {
        _Document Document { get; }
        ComponentOccurrences Occurrences { get; }
        ReferenceComponents ReferenceComponents { get; }
    }

    public interface AssemblyComponentDefinition : ComponentDefinition
    {
        ImportedComponents ImportedComponents { get; }
        ModelStates ModelStates { get; }
        RepresentationsManager RepresentationsManager { get; }
        PlanarSketches Sketches { get; }
        WorkPlanes WorkPlanes { get; }
    }

    public partial interface PartComponentDefinition : ComponentDefinition
    {
        WorkPlanes WorkPlanes { get; }
    }

    public interface ComponentOccurrences : IEnumerable
    {
        int Count { get; }
        ComponentOccurrence this[int Index] { get; }
        ComponentOccurrence Add(string FullDocumentName, Matrix Position);
        ComponentOccurrence AddByComponentDefinition(ComponentDefinition CompDef, Matrix Position);
    }

    public interface ComponentOccurrencesEnumerator : IEnumerable
    {
        int Count { get; }
    }

    public interface ComponentOccurrence
    {
        string _DisplayName { get; }
        AttributeSets AttributeSets { get; }
        ComponentDefinition Definition { get; }
        DocumentTypeEnum DefinitionDocumentType { get; }
        bool Grounded { get; set; }
        bool HasAssociativeImportedComponent { get; }
        ImportedComponent ImportedComponent { get; }
        bool IsAssociativelyImported { get; }
        string Name { get; set; }
        PropertySets OccurrencePropertySets { get; }
        bool OccurrencePropertySetsEnabled { get; set; }
        DocumentDescriptor ReferencedDocumentDescriptor { get; }
        ComponentOccurrencesEnumerator SubOccurrences { get; }
        bool Suppressed { get; }
        Matrix Transformation { get; set; }
        bool Transparent { get; set; }
        bool Visible { get; set; }
        void Delete();
    }

    public interface ImportedComponents : IEnumerable
    {
        ImportedComponent Add(ImportedComponentDefinition ImportedComponentDefinition);
        ImportedComponentDefinition CreateDataExchangeDefinition(string Urn, NameValueMap Options = null);
        ImportedComponentDefinition CreateDefinition(string FullFileName);
    }

    public interface ImportedComponentDefinition
    {
    }

    public interface ImportedGenericComponentDefinition : ImportedComponentDefinition
    {
        bool ReferenceModel { get; set; }
        void IncludeAll();
    }

    public interface ImportedComponent
    {
        ImportedComponentDefinition Definition { get; }
        string Name { get; }
    }

    public interface ImportedGenericComponent : ImportedComponent
    {
    }

    /// <summary>An occurrence's link to a Data Exchange, updated from the exchange on request.</summary>
    public interface ImportedDataExchangeComponent : ImportedComponent
    {
        string Urn { get; }
        object VersionData { get; }
        void Update();
    }

    public interface ModelStates : IEnumerable
    {
        ModelState ActiveModelState { get; }
    }

    public interface ModelState
    {
        string Name { get; }
        void Activate();
    }

    public partial interface RepresentationsManager
    {
        DesignViewRepresentations DesignViewRepresentations { get; }
    }

    public interface DesignViewRepresentations : IEnumerable
    {
    }

    public interface DesignViewRepresentation
    {
        string Name { get; }
        void Activate();
    }

    public interface WorkPlanes : IEnumerable
    {
        WorkPlane this[object Index] { get; }
    }

    public interface WorkPlane
    {
        string Name { get; }
    }

    public interface PartFeature
    {
        bool IsOwnedByFeature { get; }
        bool Suppressed { get; }
    }

    public interface UserParameters : IEnumerable
    {
    }

    public interface UserParameter
    {
        string Expression { get; }
        string Name { get; }
    }
}

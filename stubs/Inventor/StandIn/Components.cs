// Stands in for Autodesk Inventor's component definitions (part of the Inventor stand-in): occurrences placing
// other documents (1-based, named "<document>:<n>"), imported STEP and Data Exchange components (named after the
// exchange, which Inventor reads from the Data Exchange API by the component's URN), model states,
// design views, work planes, features, bodies and user parameters, all kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor.StandIn
{
    public abstract class ComponentDefinitionObject : ComponentDefinition
    {
        internal ComponentDefinitionObject(InventorDocument owner)
        {
            Owner = owner;
            Occurrences = new ComponentOccurrencesObject(this);
            ImportedComponents = new ImportedComponentsObject(this);
            ReferenceComponents = new ReferenceComponentsObject(ImportedComponents);
            ModelStates = new ModelStatesObject(owner);
            RepresentationsManager = new RepresentationsManagerObject(owner);
            Sketches = new PlanarSketchesObject(this);
            WorkPlanes = new WorkPlanesObject();
            Parameters = new ParametersObject();
        }

        internal InventorDocument Owner { get; }
        internal ComponentOccurrencesObject OccurrenceList => (ComponentOccurrencesObject)Occurrences;
        internal ImportedComponentsObject ImportedList => (ImportedComponentsObject)ImportedComponents;
        internal PlanarSketchesObject SketchList => (PlanarSketchesObject)Sketches;

        public _Document Document => Owner;
        public ComponentOccurrences Occurrences { get; }
        public ImportedComponents ImportedComponents { get; }
        public ReferenceComponents ReferenceComponents { get; }
        public ModelStates ModelStates { get; }
        public RepresentationsManager RepresentationsManager { get; }
        public PlanarSketches Sketches { get; }
        public WorkPlanes WorkPlanes { get; }

        /// <summary>Read late-bound (dynamic) by the add-in: ComponentDefinition.Parameters.UserParameters.</summary>
        public ParametersObject Parameters { get; }

        internal virtual void Clear()
        {
            OccurrenceList.Items.Clear();
            ImportedList.Items.Clear();
            SketchList.Items.Clear();
            Parameters.UserParameterList.Items.Clear();
        }
    }

    public class PartComponentDefinitionObject : ComponentDefinitionObject, PartComponentDefinition
    {
        internal PartComponentDefinitionObject(InventorDocument owner) : base(owner)
        {
        }

        public ObjectTypeEnum Type => ObjectTypeEnum.kPartComponentDefinitionObject;

        /// <summary>The part's features; each imported component adds one.</summary>
        public PartFeatures Features { get; } = new PartFeaturesObject();

        /// <summary>The part's solid bodies; each imported component adds one.</summary>
        public SurfaceBodies SurfaceBodies { get; } = new SurfaceBodiesObject();

        internal PartFeaturesObject FeatureList => (PartFeaturesObject)Features;
        internal SurfaceBodiesObject BodyList => (SurfaceBodiesObject)SurfaceBodies;

        internal override void Clear()
        {
            base.Clear();
            FeatureList.Items.Clear();
            BodyList.Items.Clear();
        }
    }

    public class AssemblyComponentDefinitionObject : ComponentDefinitionObject, AssemblyComponentDefinition
    {
        internal AssemblyComponentDefinitionObject(InventorDocument owner) : base(owner)
        {
        }

        public ObjectTypeEnum Type => ObjectTypeEnum.kAssemblyComponentDefinitionObject;
    }

    public class ComponentOccurrencesObject : ItemList<ComponentOccurrenceObject>, ComponentOccurrences, ComponentOccurrencesEnumerator
    {
        internal readonly ComponentDefinitionObject Definition;

        internal ComponentOccurrencesObject(ComponentDefinitionObject definition) : base(occurrence => occurrence.Name)
        {
            Definition = definition;
        }

        public ComponentOccurrence this[int Index] => Find(Index);

        /// <summary>Places the document (or STEP file, imported as a part) at <paramref name="FullDocumentName"/>.</summary>
        public ComponentOccurrence Add(string FullDocumentName, Matrix Position)
        {
            InventorDocument document = Definition.Owner.App.Documents.Open(FullDocumentName);
            return Place(document, FullDocumentName, Position);
        }

        public ComponentOccurrence AddByComponentDefinition(ComponentDefinition CompDef, Matrix Position)
        {
            var definition = (ComponentDefinitionObject)CompDef;
            return Place(definition.Owner, null, Position);
        }

        internal ComponentOccurrenceObject Place(InventorDocument document, string path, Matrix position, string name = null)
        {
            if (!(Definition is AssemblyComponentDefinitionObject))
            {
                throw ComError.Failed("Only an assembly can hold occurrences.");
            }
            if (ReferenceEquals(document, Definition.Owner))
            {
                throw ComError.InvalidArgument("An assembly cannot contain itself.");
            }
            var occurrence = new ComponentOccurrenceObject(this, document, path ?? document?.FullFileName, document?.DocumentType ?? TypeFromPath(path))
            {
                Matrix = ((MatrixObject)position)?.Copy() ?? new MatrixObject(),
            };
            occurrence.RawName = name ?? NextName(document?.DisplayName ?? Path.GetFileName(path));
            Items.Add(occurrence);
            Definition.Owner.Touch();
            return occurrence;
        }

        internal static DocumentTypeEnum TypeFromPath(string path)
        {
            return string.Equals(Path.GetExtension(path), ".iam", StringComparison.OrdinalIgnoreCase) ? DocumentTypeEnum.kAssemblyDocumentObject : DocumentTypeEnum.kPartDocumentObject;
        }

        private string NextName(string documentName)
        {
            string stem = Path.GetFileNameWithoutExtension(documentName ?? "Component");
            int number = 1;
            while (Contains($"{stem}:{number}"))
            {
                number++;
            }
            return $"{stem}:{number}";
        }
    }

    public class ComponentOccurrenceObject : ComponentOccurrence
    {
        private readonly ComponentOccurrencesObject parent;
        private bool grounded, transparent, visible = true, propertySetsEnabled;

        internal ComponentOccurrenceObject(ComponentOccurrencesObject parent, InventorDocument referenced, string path, DocumentTypeEnum type)
        {
            this.parent = parent;
            Referenced = referenced;
            ReferencePath = path;
            DefinitionDocumentType = type;
            AttributeSets = new AttributeSetsObject(Owner);
            OccurrencePropertySets = new PropertySetsObject(Owner, "Occurrence Properties");
        }

        internal InventorDocument Owner => parent.Definition.Owner;
        internal InventorDocument Referenced { get; }
        internal string ReferencePath { get; }
        internal string RawName;
        internal MatrixObject Matrix = new MatrixObject();
        internal ImportedDataExchangeComponentObject DataExchange;

        public string _DisplayName => RawName;
        public AttributeSets AttributeSets { get; }
        public ComponentDefinition Definition => Referenced?.Definition;
        public DocumentTypeEnum DefinitionDocumentType { get; }
        public ImportedComponent ImportedComponent => DataExchange;
        public bool HasAssociativeImportedComponent => DataExchange != null;
        public bool IsAssociativelyImported => DataExchange != null;
        public PropertySets OccurrencePropertySets { get; }
        public DocumentDescriptor ReferencedDocumentDescriptor => new DocumentDescriptorObject(Referenced);
        public bool Suppressed { get; internal set; }

        public string Name
        {
            get => RawName;
            set
            {
                if (value != RawName && parent.Contains(value))
                {
                    throw ComError.InvalidArgument($"An occurrence named '{value}' already exists.");
                }
                RawName = value;
                Owner.Touch();
            }
        }

        public ComponentOccurrencesEnumerator SubOccurrences
        {
            get
            {
                var subOccurrences = new ComponentOccurrencesObject(parent.Definition);
                if (Referenced?.Definition is AssemblyComponentDefinitionObject assembly)
                {
                    subOccurrences.Items.AddRange(assembly.OccurrenceList.Items);
                }
                return subOccurrences;
            }
        }

        public bool Grounded
        {
            get => grounded;
            set => Change(ref grounded, value);
        }

        public bool Transparent
        {
            get => transparent;
            set => Change(ref transparent, value);
        }

        public bool Visible
        {
            get => visible;
            set => Change(ref visible, value);
        }

        public bool OccurrencePropertySetsEnabled
        {
            get => propertySetsEnabled;
            set => Change(ref propertySetsEnabled, value);
        }

        public Matrix Transformation
        {
            get => Matrix.Copy();
            set
            {
                if (grounded)
                {
                    throw ComError.Failed($"Occurrence '{RawName}' is grounded.");
                }
                Matrix = ((MatrixObject)value).Copy();
                Owner.Touch();
            }
        }

        public void Delete()
        {
            parent.Items.Remove(this);
            parent.Definition.ImportedList.Items.Remove(DataExchange);
            Owner.Touch();
        }

        private void Change(ref bool field, bool value)
        {
            field = value;
            Owner.Touch();
        }
    }

    public class DocumentDescriptorObject : DocumentDescriptor
    {
        internal DocumentDescriptorObject(InventorDocument referenced)
        {
            ReferencedDocument = referenced;
        }

        public Document ReferencedDocument { get; }
        public bool ReferenceMissing => ReferencedDocument == null;
    }

    public class ReferenceComponentsObject : ReferenceComponents
    {
        internal ReferenceComponentsObject(ImportedComponents importedComponents)
        {
            ImportedComponents = importedComponents;
        }

        public ImportedComponents ImportedComponents { get; }
    }

    /// <summary>
    /// Imported components. In a part, a STEP definition becomes a reference component that adds a feature and a
    /// body. In an assembly, a STEP definition is placed as an occurrence of the imported part, and a Data Exchange
    /// definition as an associative occurrence (an empty part named after the exchange) that keeps the exchange URN.
    /// </summary>
    public class ImportedComponentsObject : ItemList<ImportedComponent>, ImportedComponents
    {
        private readonly ComponentDefinitionObject definition;

        internal ImportedComponentsObject(ComponentDefinitionObject definition) : base(component => component.Name)
        {
            this.definition = definition;
        }

        public ImportedComponentDefinition CreateDefinition(string FullFileName)
        {
            if (!File.Exists(FullFileName))
            {
                throw ComError.Failed($"File not found: {FullFileName}");
            }
            return new ImportedGenericComponentDefinitionObject(FullFileName);
        }

        public ImportedComponentDefinition CreateDataExchangeDefinition(string Urn, NameValueMap Options = null)
        {
            if (string.IsNullOrEmpty(Urn))
            {
                throw ComError.InvalidArgument("A Data Exchange definition needs a URN.");
            }
            return new ImportedDataExchangeComponentDefinitionObject(Urn, (Options as NameValueMapObject)?.Get("Exchange") as string);
        }

        public ImportedComponent Add(ImportedComponentDefinition ImportedComponentDefinition)
        {
            InventorApplication app = definition.Owner.App;
            switch (ImportedComponentDefinition)
            {
                case ImportedGenericComponentDefinitionObject generic when definition is PartComponentDefinitionObject part:
                    var component = new ImportedGenericComponentObject(generic);
                    Items.Add(component);
                    part.FeatureList.Items.Add(new PartFeatureObject(component.Name));
                    part.BodyList.Items.Add(component.Name);
                    definition.Owner.Touch();
                    return component;
                case ImportedGenericComponentDefinitionObject generic:
                    definition.OccurrenceList.Add(generic.FileName, new MatrixObject());
                    var placed = new ImportedGenericComponentObject(generic);
                    Items.Add(placed);
                    return placed;
                case ImportedDataExchangeComponentDefinitionObject exchange:
                    string name = ExchangeName(exchange.Urn) ?? exchange.ExchangeFileUrn ?? exchange.Urn.Split(new[] { "==" }, StringSplitOptions.None).Last();
                    InventorDocument document = app.Documents.Create(DocumentTypeEnum.kPartDocumentObject, name);
                    var link = new ImportedDataExchangeComponentObject(exchange, document.Definition);
                    ComponentOccurrenceObject occurrence = definition.OccurrenceList.Place(document, null, new MatrixObject());
                    occurrence.DataExchange = link;
                    Items.Add(link);
                    return link;
                default:
                    throw ComError.InvalidArgument("Unknown imported component definition.");
            }
        }

        /// <summary>
        /// The name of the exchange, which names the component Inventor imports: the URN is the Data Exchange API's query
        /// for the exchange, asked with the token of Inventor's sign-in (add-ins reach it as AddinNETFramework's
        /// A360LoginManager, found by name: that stand-in names this assembly's types). Null when it cannot be read.
        /// </summary>
        private static string ExchangeName(string urn)
        {
            try
            {
                Type signIn = Type.GetType("AddinNETFramework.A360LoginManager, AddinNETFramework", true);
                object instance = signIn.GetMethod("GetInstance").Invoke(null, null);
                using (var web = new System.Net.WebClient())
                {
                    web.Headers[System.Net.HttpRequestHeader.Authorization] = "Bearer " + signIn.GetMethod("GetOAuth2AccessToken").Invoke(instance, null);
                    var exchange = Newtonsoft.Json.Linq.JObject.Parse(web.DownloadString(urn))["results"]?.FirstOrDefault();
                    return exchange?["components"]?["data"]?["insert"]?.Children<Newtonsoft.Json.Linq.JProperty>()
                        .Where(component => component.Name.StartsWith("autodesk.data:exchange.host."))
                        .Select(component => (string)component.Value.SelectToken("host['autodesk.data:exchange.file-1.0.0'].file.String.name"))
                        .FirstOrDefault();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Removes a reference component with its feature and body (Inventor's delete command).</summary>
        internal void Remove(ImportedComponent component)
        {
            Items.Remove(component);
            if (definition is PartComponentDefinitionObject part)
            {
                part.FeatureList.Items.RemoveAll(feature => feature.Name == component.Name);
                part.BodyList.Items.Remove(component.Name);
            }
            definition.Owner.Touch();
        }
    }

    public class ImportedGenericComponentDefinitionObject : ImportedGenericComponentDefinition
    {
        internal ImportedGenericComponentDefinitionObject(string fileName)
        {
            FileName = fileName;
        }

        internal string FileName { get; }
        public bool ReferenceModel { get; set; }

        /// <summary>The stand-in imports every entity of the file anyway.</summary>
        public void IncludeAll()
        {
        }
    }

    public class ImportedDataExchangeComponentDefinitionObject : ImportedComponentDefinition
    {
        internal ImportedDataExchangeComponentDefinitionObject(string urn, string exchangeFileUrn)
        {
            Urn = urn;
            ExchangeFileUrn = exchangeFileUrn;
        }

        internal string Urn { get; }
        internal string ExchangeFileUrn { get; }
    }

    public class ImportedGenericComponentObject : ImportedGenericComponent
    {
        internal ImportedGenericComponentObject(ImportedGenericComponentDefinitionObject definition)
        {
            Definition = definition;
            Name = Path.GetFileName(definition.FileName);
        }

        public ImportedComponentDefinition Definition { get; }
        public string Name { get; }
    }

    public class ImportedDataExchangeComponentObject : ImportedDataExchangeComponent
    {
        internal ImportedDataExchangeComponentObject(ImportedDataExchangeComponentDefinitionObject definition, ComponentDefinitionObject target)
        {
            Definition = definition;
            Target = target;
        }

        internal ComponentDefinitionObject Target { get; }
        public ImportedComponentDefinition Definition { get; }
        public string Name => Target.Owner.DisplayName;
        public string Urn => ((ImportedDataExchangeComponentDefinitionObject)Definition).Urn;

        /// <summary>The imported version of the exchange: "v1" on import, one more for each Update.</summary>
        public object VersionData => "v" + Version;

        internal int Version { get; set; } = 1;

        public void Update()
        {
            Version++;
            Target.Owner.Touch();
        }
    }

    public class ModelStatesObject : ItemList<ModelStateObject>, ModelStates
    {
        internal ModelStatesObject(InventorDocument owner) : base(state => state.Name)
        {
            Owner = owner;
        }

        internal InventorDocument Owner { get; }
        internal ModelStateObject Active;
        public ModelState ActiveModelState => Active;

        internal void Set(IEnumerable<string> names, string active)
        {
            Items.Clear();
            Items.AddRange(names.Select(name => new ModelStateObject(this, name)));
            Active = TryFind(active) ?? Items.FirstOrDefault();
        }
    }

    public class ModelStateObject : ModelState
    {
        private readonly ModelStatesObject parent;

        internal ModelStateObject(ModelStatesObject parent, string name)
        {
            this.parent = parent;
            Name = name;
        }

        public string Name { get; }

        public void Activate()
        {
            parent.Active = this;
            parent.Owner.Touch();
        }
    }

    public class RepresentationsManagerObject : RepresentationsManager
    {
        internal RepresentationsManagerObject(InventorDocument owner)
        {
            Views = new DesignViewRepresentationsObject(owner);
        }

        internal DesignViewRepresentationsObject Views { get; }
        public DesignViewRepresentation ActiveDesignViewRepresentation => Views.Active;
        public DesignViewRepresentations DesignViewRepresentations => Views;
    }

    public class DesignViewRepresentationsObject : ItemList<DesignViewRepresentationObject>, DesignViewRepresentations
    {
        internal DesignViewRepresentationsObject(InventorDocument owner) : base(view => view.Name)
        {
            Owner = owner;
        }

        internal InventorDocument Owner { get; }
        internal DesignViewRepresentationObject Active;

        internal void Set(IEnumerable<string> names, string active)
        {
            Items.Clear();
            Items.AddRange(names.Select(name => new DesignViewRepresentationObject(this, name)));
            Active = TryFind(active) ?? Items.FirstOrDefault();
        }
    }

    public class DesignViewRepresentationObject : DesignViewRepresentation
    {
        private readonly DesignViewRepresentationsObject parent;

        internal DesignViewRepresentationObject(DesignViewRepresentationsObject parent, string name)
        {
            this.parent = parent;
            Name = name;
        }

        public string Name { get; }

        public void Activate()
        {
            parent.Active = this;
            parent.Owner.Touch();
        }
    }

    public class PartFeaturesObject : ItemList<PartFeatureObject>, PartFeatures
    {
    }

    public class PartFeatureObject : PartFeature
    {
        internal PartFeatureObject(string name)
        {
            Name = name;
        }

        internal string Name { get; }
        public bool IsOwnedByFeature => false;
        public bool Suppressed => false;
    }

    /// <summary>The solid bodies of a part, by name.</summary>
    public class SurfaceBodiesObject : ItemList<string>, SurfaceBodies
    {
    }

    /// <summary>What ComponentDefinition.Parameters gives (read late-bound by the add-in).</summary>
    public class ParametersObject
    {
        public UserParameters UserParameters { get; } = new UserParametersObject();

        internal UserParametersObject UserParameterList => (UserParametersObject)UserParameters;
    }

    public class UserParametersObject : ItemList<UserParameterObject>, UserParameters
    {
        internal UserParametersObject() : base(parameter => parameter.Name)
        {
        }
    }

    public class UserParameterObject : UserParameter
    {
        internal UserParameterObject(string name, string expression)
        {
            Name = name;
            Expression = expression;
        }

        public string Expression { get; }
        public string Name { get; }
    }
}

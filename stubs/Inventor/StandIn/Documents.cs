// Stands in for Autodesk Inventor's documents (part of the Inventor stand-in): part and assembly documents
// held in memory, opened from and saved to description files (format: DocumentFile.cs), with their units,
// iProperties, attribute sets, selection and model browser. STEP files open as imported parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor.StandIn
{
    public abstract class InventorDocument : _Document
    {
        internal InventorDocument(InventorApplication app, string fullFileName, string displayName)
        {
            App = app;
            FullFileName = fullFileName ?? string.Empty;
            DisplayName = displayName;
            InternalName = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            AttributeSets = new AttributeSetsObject(this);
            PropertySets = new PropertySetsObject(this, PropertySetsObject.StandardSets);
            SelectSet = new SelectSetObject();
            BrowserPanes = new BrowserPanesObject(this);
        }

        internal InventorApplication App { get; }
        internal abstract ComponentDefinitionObject Definition { get; }

        /// <summary>True for a document read from a STEP file: it is never written back.</summary>
        internal bool IsImportedFile { get; set; }

        public AttributeSets AttributeSets { get; }
        public BrowserPanes BrowserPanes { get; }
        public DisplaySettings DisplaySettings { get; } = new DisplaySettingsObject();
        public string DisplayName { get; set; }
        public abstract DocumentTypeEnum DocumentType { get; }
        public string FullFileName { get; internal set; }
        public string InternalName { get; internal set; }
        public PropertySets PropertySets { get; }
        public SelectionPriorityEnum SelectionPriority { get; set; }
        public SelectSet SelectSet { get; }
        public UnitsOfMeasure UnitsOfMeasure { get; } = new UnitsOfMeasureObject();

        /// <summary>Inventor gives no thumbnail for a document it has not rendered; neither does the stand-in.</summary>
        public IPictureDisp Thumbnail => null;

        public bool Dirty { get; set; }

        internal PropertySetsObject PropertySetList => (PropertySetsObject)PropertySets;
        internal AttributeSetsObject AttributeSetList => (AttributeSetsObject)AttributeSets;
        internal SelectSetObject Selection => (SelectSetObject)SelectSet;

        internal void Touch()
        {
            Dirty = true;
        }

        public void Save()
        {
            App.SaveDocument(this, false);
        }

        public void Save2(bool SaveDependents = true, object DocumentsToSave = null)
        {
            // DocumentsToSave is ignored here, so every changed dependent with a file name is
            // written; in Inventor that collection picks which dependents to save.
            App.SaveDocument(this, SaveDependents);
        }

        /// <summary>Recomputes the document; the in-memory model is always up to date.</summary>
        public bool Update2(bool AcceptErrorsAndContinue = true)
        {
            return true;
        }

        /// <summary>Puts the document back to a description written earlier (a transaction's snapshot).</summary>
        internal void Restore(Newtonsoft.Json.Linq.JObject snapshot, string baseDir)
        {
            AttributeSetList.Items.Clear();
            foreach (PropertySetObject set in PropertySetList.Items)
            {
                set.Items.Clear();
            }
            Selection.Items.Clear();
            Definition.Clear();
            DocumentFile.Read(this, snapshot, baseDir);
        }

        /// <summary>The documents this one places, directly or through sub-assemblies.</summary>
        internal IEnumerable<InventorDocument> Dependents()
        {
            var seen = new HashSet<InventorDocument>();
            var pending = new Stack<InventorDocument>(new[] { this });
            while (pending.Count > 0)
            {
                foreach (ComponentOccurrenceObject occurrence in pending.Pop().Definition.OccurrenceList.Items)
                {
                    if (occurrence.Referenced != null && seen.Add(occurrence.Referenced))
                    {
                        pending.Push(occurrence.Referenced);
                        yield return occurrence.Referenced;
                    }
                }
            }
        }
    }

    public class PartDocumentObject : InventorDocument, PartDocument
    {
        internal PartDocumentObject(InventorApplication app, string fullFileName, string displayName) : base(app, fullFileName, displayName)
        {
            ComponentDefinition = new PartComponentDefinitionObject(this);
        }

        public ObjectTypeEnum Type => ObjectTypeEnum.kPartDocumentObject;
        public override DocumentTypeEnum DocumentType => DocumentTypeEnum.kPartDocumentObject;
        public PartComponentDefinition ComponentDefinition { get; }
        internal override ComponentDefinitionObject Definition => (ComponentDefinitionObject)ComponentDefinition;
    }

    public class AssemblyDocumentObject : InventorDocument, AssemblyDocument
    {
        internal AssemblyDocumentObject(InventorApplication app, string fullFileName, string displayName) : base(app, fullFileName, displayName)
        {
            ComponentDefinition = new AssemblyComponentDefinitionObject(this);
        }

        public override DocumentTypeEnum DocumentType => DocumentTypeEnum.kAssemblyDocumentObject;
        public AssemblyComponentDefinition ComponentDefinition { get; }
        public ObjectVisibility ObjectVisibility { get; } = new ObjectVisibilityObject();
        internal override ComponentDefinitionObject Definition => (ComponentDefinitionObject)ComponentDefinition;
    }

    /// <summary>All documents in memory, visible or not; a file opens once and is shared by its occurrences.</summary>
    public class DocumentsObject : ItemList<InventorDocument>, Documents
    {
        private readonly InventorApplication app;
        private int newParts, newAssemblies;

        internal DocumentsObject(InventorApplication app)
        {
            this.app = app;
        }

        /// <summary>A new document; a template, when given and present, is a description file it starts from.</summary>
        public Document Add(DocumentTypeEnum DocumentType, string TemplateFileName = "", bool fVisible = true)
        {
            InventorDocument document = Create(DocumentType, null);
            if (!string.IsNullOrEmpty(TemplateFileName) && File.Exists(TemplateFileName))
            {
                DocumentFile.Read(document, DocumentFile.Parse(TemplateFileName), Path.GetDirectoryName(Path.GetFullPath(TemplateFileName)));
                document.Dirty = false;
            }
            if (fVisible)
            {
                app.ActivateDocument(document);
            }
            return document;
        }

        internal InventorDocument Create(DocumentTypeEnum type, string displayName, string fullFileName = null)
        {
            InventorDocument document;
            if (type == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                document = new AssemblyDocumentObject(app, fullFileName, displayName ?? "Assembly" + ++newAssemblies);
            }
            else if (type == DocumentTypeEnum.kPartDocumentObject)
            {
                document = new PartDocumentObject(app, fullFileName, displayName ?? "Part" + ++newParts);
            }
            else
            {
                // Only part and assembly documents can be created in this stub; Inventor also
                // creates drawing and presentation documents.
                throw ComError.InvalidArgument($"Cannot create a {type}.");
            }
            document.PropertySetList.TryFind("Design Tracking Properties").Items.Add(new PropertyObject(document, "Part Number", Path.GetFileNameWithoutExtension(document.DisplayName)));
            Items.Add(document);
            return document;
        }

        /// <summary>Opens a description file (or imports a STEP file); an open file is returned as it is.</summary>
        internal InventorDocument Open(string fullFileName)
        {
            string path = Path.GetFullPath(fullFileName);
            InventorDocument open = Items.FirstOrDefault(document => string.Equals(document.FullFileName, path, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                return open;
            }
            if (!File.Exists(path))
            {
                throw ComError.Failed($"File not found: {path}");
            }
            string extension = Path.GetExtension(path).ToLowerInvariant();
            if (extension == ".stp" || extension == ".step")
            {
                // A STEP file always becomes a part with one imported feature and one body named
                // after the file, and its contents are never read; Inventor translates the file
                // and can produce an assembly.
                var part = (PartDocumentObject)Create(DocumentTypeEnum.kPartDocumentObject, Path.GetFileName(path), path);
                part.IsImportedFile = true;
                var definition = (PartComponentDefinitionObject)part.ComponentDefinition;
                definition.FeatureList.Items.Add(new PartFeatureObject("Imported " + Path.GetFileName(path)));
                definition.BodyList.Items.Add(Path.GetFileNameWithoutExtension(path));
                part.Dirty = false;
                return part;
            }
            var json = DocumentFile.Parse(path);
            InventorDocument document = Create(DocumentFile.TypeOf(path, json), Path.GetFileName(path), path);
            DocumentFile.Read(document, json, Path.GetDirectoryName(path));
            document.Dirty = false;
            return document;
        }
    }

    public class UnitsOfMeasureObject : UnitsOfMeasure
    {
        /// <summary>
        /// Only these five length units are known, so converting any other unit type fails on the
        /// dictionary lookup; Inventor also converts units such as angles and masses.
        /// </summary>
        private static readonly Dictionary<UnitsTypeEnum, double> Centimetres = new Dictionary<UnitsTypeEnum, double>
        {
            [UnitsTypeEnum.kCentimeterLengthUnits] = 1,
            [UnitsTypeEnum.kMillimeterLengthUnits] = 0.1,
            [UnitsTypeEnum.kMeterLengthUnits] = 100,
            [UnitsTypeEnum.kInchLengthUnits] = 2.54,
            [UnitsTypeEnum.kFootLengthUnits] = 30.48
        };

        public UnitsTypeEnum LengthUnits { get; set; } = UnitsTypeEnum.kCentimeterLengthUnits;

        public double ConvertUnits(double Value, object FromUnits, object ToUnits)
        {
            return Value * Factor(FromUnits) / Factor(ToUnits);
        }

        private static double Factor(object units)
        {
            UnitsTypeEnum type = units is string name ? Parse(name) : (UnitsTypeEnum)Convert.ToInt32(units);
            return Centimetres[type];
        }

        /// <summary>Reads "cm", "mm", "m", "in" or "ft" (or an enum name).</summary>
        internal static UnitsTypeEnum Parse(string units)
        {
            switch (units?.Trim().ToLowerInvariant())
            {
                case "mm": return UnitsTypeEnum.kMillimeterLengthUnits;
                case "m": return UnitsTypeEnum.kMeterLengthUnits;
                case "in": return UnitsTypeEnum.kInchLengthUnits;
                case "ft": return UnitsTypeEnum.kFootLengthUnits;
                case "cm": return UnitsTypeEnum.kCentimeterLengthUnits;
                default:
                    if (Enum.TryParse(units, out UnitsTypeEnum parsed))
                    {
                        return parsed;
                    }
                    throw ComError.InvalidArgument($"Unknown length unit '{units}'.");
            }
        }

        internal static string Name(UnitsTypeEnum units)
        {
            return new[] { "cm", "mm", "m", "in", "ft" }[(int)units];
        }
    }

    public class DisplaySettingsObject : DisplaySettings
    {
        public GroundPlaneSettings GroundPlaneSettings { get; } = new GroundPlaneSettingsObject();
    }

    /// <summary>The ground plane: by default the front view looks along -Z with +Y up.</summary>
    public class GroundPlaneSettingsObject : GroundPlaneSettings
    {
        internal VectorObject Front = new VectorObject(0, 0, -1);
        internal VectorObject Up = new VectorObject(0, 1, 0);
        public UnitVector FrontDirection => Front;
        public UnitVector UpDirection => Up;
    }

    public class ObjectVisibilityObject : ObjectVisibility
    {
        public bool Sketches { get; set; } = true;
    }

    public class SelectSetObject : ItemList<object>, SelectSet
    {
        public object this[int Index] => Find(Index);

        public void Clear()
        {
            Items.Clear();
        }

        public void Select(object Entity)
        {
            if (Entity == null)
            {
                throw ComError.InvalidArgument("Nothing to select.");
            }
            if (!Items.Contains(Entity))
            {
                Items.Add(Entity);
            }
        }

        public void SelectMultiple(ObjectCollection Entities)
        {
            foreach (object entity in Entities)
            {
                Select(entity);
            }
        }
    }

    /// <summary>The browser panes of a document: the model pane "PmDefault".</summary>
    public class BrowserPanesObject : ItemList<BrowserPaneModel>, BrowserPanes
    {
        internal BrowserPanesObject(InventorDocument document) : base(pane => pane.Name)
        {
            Items.Add(new BrowserPaneModel(document, "PmDefault"));
        }

        public BrowserPane this[object Index] => Find(Index);
    }

    public class BrowserPaneModel : BrowserPane, BrowserPaneObject
    {
        private readonly InventorDocument document;

        internal BrowserPaneModel(InventorDocument document, string name)
        {
            this.document = document;
            Name = name;
        }

        internal string Name { get; }

        public BrowserNode GetBrowserNodeFromObject(object Object)
        {
            if (Object == null)
            {
                throw ComError.InvalidArgument("No object.");
            }
            return new BrowserNodeObject(document, Object);
        }
    }

    /// <summary>A node of the model browser; an occurrence's children are its sub-occurrences.</summary>
    public class BrowserNodeObject : BrowserNode
    {
        private readonly InventorDocument document;

        internal BrowserNodeObject(InventorDocument document, object nativeObject)
        {
            this.document = document;
            NativeObject = nativeObject;
        }

        public object NativeObject { get; }

        public BrowserNodesEnumerator BrowserNodes
        {
            get
            {
                var nodes = new BrowserNodesEnumeratorObject();
                if (NativeObject is ComponentOccurrence occurrence)
                {
                    foreach (object child in occurrence.SubOccurrences)
                    {
                        nodes.Items.Add(new BrowserNodeObject(document, child));
                    }
                }
                return nodes;
            }
        }

        public void DoSelect()
        {
            document.SelectSet.Clear();
            document.SelectSet.Select(NativeObject);
        }
    }

    public class BrowserNodesEnumeratorObject : ItemList<BrowserNodeObject>, BrowserNodesEnumerator
    {
    }
}

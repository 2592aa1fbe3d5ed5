// Stands in for the running Autodesk Inventor application (part of the Inventor stand-in). A host program
// creates one InventorApplication, loads an add-in into it, opens documents from description files
// (DocumentFile.cs), presses ribbon buttons and raises events; the add-in sees it as Inventor.Application.
//
//   var app = new InventorApplication();
//   app.LoadAddIn(new InventorConnector.StandardAddInServer(), "{3A1D4827-B6D7-4D22-A784-D2F512C93E4A}");
//   app.OpenDocument("models/Bracket.iam");           // raises OnActivateDocument (before, after)
//   app.PressButton("Data Exchange");                 // a ribbon button by display or internal name
//   app.InputEvents.Select(document, occurrence);     // raises OnSelect
//   app.CloseDocument(document); app.UnloadAddIns();
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor.StandIn
{
    public class InventorApplication : Application
    {
        private readonly List<LoadedAddIn> loaded = new List<LoadedAddIn>();
        private readonly List<InventorDocument> windows = new List<InventorDocument>();
        private readonly ViewObject view;
        private InventorDocument active;

        public InventorApplication(string displayVersion = "2027")
        {
            SoftwareVersion = new SoftwareVersionObject(displayVersion);
            Documents = new DocumentsObject(this);
            CommandManager = new CommandManagerObject(this);
            TransientObjects = new TransientObjectsObject(this);
            TransactionManager = new TransactionManagerObject(this);
            view = new ViewObject(this);
            ApplicationAddIns.Items.Add(new AtfxTranslatorAddIn());
            PlaceButton("Part", "id_TabManage", "id_PanelP_ManageInsert", "Autodesk:MFGInterop:FdxImportCmd");
            PlaceButton("Assembly", "id_TabManage", "id_PanelA_ManageInsert", "Autodesk:MFGInterop:FdxImportCmd");
        }

        public _Document ActiveDocument => active;

        /// <summary>What the user edits: the active document (in-place editing is not modelled).</summary>
        public object ActiveEditObject => active;

        /// <summary>The graphics view; none while no document is open.</summary>
        public View ActiveView => active == null ? null : view;

        ApplicationAddIns Application.ApplicationAddIns => ApplicationAddIns;
        public ApplicationAddInsObject ApplicationAddIns { get; } = new ApplicationAddInsObject();
        ApplicationEvents Application.ApplicationEvents => Events;
        CommandManager Application.CommandManager => CommandManager;
        public CommandManagerObject CommandManager { get; }
        public DisplayOptions DisplayOptions { get; } = new DisplayOptionsObject();
        Documents Application.Documents => Documents;
        public DocumentsObject Documents { get; }

        /// <summary>Whether Inventor's usage data collection (CIP) is on; a host may switch it.</summary>
        public bool IsCIPEnabled { get; set; } = true;

        public PartOptions PartOptions { get; } = new PartOptionsObject();
        public bool ScreenUpdating { get; set; } = true;
        public SoftwareVersion SoftwareVersion { get; }
        public TransactionManager TransactionManager { get; }
        public TransientGeometry TransientGeometry { get; } = new TransientGeometryObject();
        public TransientObjects TransientObjects { get; }
        UserInterfaceManager Application.UserInterfaceManager => UserInterfaceManager;
        public UserInterfaceManagerObject UserInterfaceManager { get; } = new UserInterfaceManagerObject();

        /// <summary>Host: the application events (OnActivateDocument, OnSaveDocument, OnCloseDocument, OnDocumentChange).</summary>
        public ApplicationEventsObject Events { get; } = new ApplicationEventsObject();

        /// <summary>Host: the user-input events (OnActivateCommand, OnSelect); Select raises OnSelect.</summary>
        public UserInputEventsObject InputEvents => CommandManager.InputEvents;

        /// <summary>Host: loads an add-in (Activate with FirstTime true) under <paramref name="clientId"/>.</summary>
        public ApplicationAddInServer LoadAddIn(ApplicationAddInServer server, string clientId)
        {
            var addIn = new LoadedAddIn(clientId, server);
            ApplicationAddIns.Items.Add(addIn);
            loaded.Add(addIn);
            server.Activate(new AddInSiteObject(this), true);
            return server;
        }

        /// <summary>Host: deactivates the loaded add-ins, last loaded first.</summary>
        public void UnloadAddIns()
        {
            foreach (LoadedAddIn addIn in Enumerable.Reverse(loaded).ToArray())
            {
                addIn.Server.Deactivate();
                ApplicationAddIns.Items.Remove(addIn);
                loaded.Remove(addIn);
            }
        }

        /// <summary>Host: opens a description file (DocumentFile.cs) and makes it the active document.</summary>
        public Document OpenDocument(string fullFileName)
        {
            InventorDocument document = Documents.Open(fullFileName);
            ActivateDocument(document);
            return document;
        }

        /// <summary>Host: brings a document to the front, raising OnActivateDocument before and after.</summary>
        public void ActivateDocument(Document document)
        {
            Events.RaiseActivateDocument((InventorDocument)document, EventTimingEnum.kBefore);
            active = (InventorDocument)document;
            windows.Remove(active);
            windows.Add(active);
            Events.RaiseActivateDocument((InventorDocument)document, EventTimingEnum.kAfter);
        }

        /// <summary>Host: closes a document, raising OnCloseDocument before and after; the document shown before it becomes active.</summary>
        public void CloseDocument(Document document)
        {
            var closing = (InventorDocument)document;
            Events.RaiseCloseDocument(closing, closing.FullFileName, EventTimingEnum.kBefore);
            Documents.Items.Remove(closing);
            windows.Remove(closing);
            bool wasActive = closing == active;
            if (wasActive)
            {
                active = null;
            }
            Events.RaiseCloseDocument(closing, closing.FullFileName, EventTimingEnum.kAfter);
            InventorDocument next = wasActive ? windows.LastOrDefault() : null;
            if (next != null)
            {
                ActivateDocument(next);
            }
        }

        /// <summary>
        /// Host: presses the ribbon button whose definition has this display or internal name; throws when no
        /// ribbon shows such a button.
        /// </summary>
        public ButtonDefinition PressButton(string name)
        {
            var button = UserInterfaceManager.AllControls()
                .Select(control => control.ControlDefinition)
                .OfType<ButtonDefinitionObject>()
                .FirstOrDefault(definition => definition.DisplayName == name || definition.InternalName == name)
                ?? throw new InvalidOperationException($"No ribbon shows a button named '{name}'.");
            button.Execute();
            return button;
        }

        /// <summary>Writes a document (and, with <paramref name="saveDependents"/>, the changed documents it places) to its file.</summary>
        internal void SaveDocument(InventorDocument document, bool saveDependents)
        {
            if (string.IsNullOrEmpty(document.FullFileName))
            {
                throw ComError.Failed($"'{document.DisplayName}' has no file name yet.");
            }
            IEnumerable<InventorDocument> documents = new[] { document };
            if (saveDependents)
            {
                documents = documents.Concat(document.Dependents().Where(dependent => dependent.Dirty && !string.IsNullOrEmpty(dependent.FullFileName)));
            }
            foreach (InventorDocument saving in documents.Where(candidate => !candidate.IsImportedFile).ToArray())
            {
                Events.RaiseSaveDocument(saving, EventTimingEnum.kBefore);
                string directory = Path.GetDirectoryName(saving.FullFileName);
                File.WriteAllText(saving.FullFileName, DocumentFile.Write(saving, directory).ToString(Newtonsoft.Json.Formatting.Indented));
                saving.Dirty = false;
                Events.RaiseSaveDocument(saving, EventTimingEnum.kAfter);
            }
        }

        private void PlaceButton(string ribbon, string tab, string panel, string button)
        {
            RibbonPanel target = UserInterfaceManager.Ribbons[ribbon].RibbonTabs[tab].RibbonPanels.Add(panel, panel, null);
            target.CommandControls.AddButton((ButtonDefinition)CommandManager.ControlDefinitions[button]);
        }
    }

    public class AddInSiteObject : ApplicationAddInSite
    {
        internal AddInSiteObject(Application application)
        {
            Application = application;
        }

        public Application Application { get; }
    }

    public class SoftwareVersionObject : SoftwareVersion
    {
        internal SoftwareVersionObject(string displayVersion)
        {
            DisplayVersion = displayVersion;
        }

        public string DisplayVersion { get; }
    }

    public class DisplayOptionsObject : DisplayOptions
    {
        public bool Show3DIndicator { get; set; } = true;
    }

    public class PartOptionsObject : PartOptions
    {
        public bool EnableConstructionEnvironment { get; set; } = true;
    }

    /// <summary>Transactions: Abort puts the document back as it was when the transaction started.</summary>
    public class TransactionManagerObject : TransactionManager
    {
        private readonly InventorApplication app;

        internal TransactionManagerObject(InventorApplication app)
        {
            this.app = app;
        }

        public Transaction StartTransaction(_Document Document, string DisplayName)
        {
            return new TransactionObject((InventorDocument)Document, DisplayName);
        }

        internal class TransactionObject : Transaction
        {
            private readonly InventorDocument document;
            private readonly string name;
            private readonly Newtonsoft.Json.Linq.JObject snapshot;
            private readonly bool wasDirty;
            private bool open = true;

            internal TransactionObject(InventorDocument document, string name)
            {
                this.document = document ?? throw ComError.InvalidArgument("A transaction needs a document.");
                this.name = name;
                snapshot = DocumentFile.Write(document, BaseDir(document));
                wasDirty = document.Dirty;
            }

            public void End()
            {
                Close();
            }

            public void Abort()
            {
                Close();
                document.Restore(snapshot, BaseDir(document));
                document.Dirty = wasDirty;
            }

            private void Close()
            {
                if (!open)
                {
                    throw ComError.Failed($"Transaction '{name}' has already ended.");
                }
                open = false;
            }

            private static string BaseDir(InventorDocument document)
            {
                return string.IsNullOrEmpty(document.FullFileName) ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(document.FullFileName);
            }
        }
    }
}

// Stands in for Autodesk Inventor's user interface (part of the Inventor stand-in): control definitions and
// commands (run through UserInputEvents.OnActivateCommand, as Inventor does), buttons, ribbons with tabs,
// panels and command controls, application and user-input events, and interaction events. A host program
// presses buttons, selects and raises the events through the public methods marked "Host:".
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor.StandIn
{
    public class CommandManagerObject : CommandManager
    {
        private readonly InventorApplication app;
        private readonly Queue<ControlDefinitionObject> queued = new Queue<ControlDefinitionObject>();
        private ControlDefinitionObject active;

        internal CommandManagerObject(InventorApplication app)
        {
            this.app = app;
            ControlDefinitions = new ControlDefinitionsObject(this);
        }

        public ControlDefinitions ControlDefinitions { get; }
        public UserInputEvents UserInputEvents { get; } = new UserInputEventsObject();
        internal ControlDefinitionsObject Definitions => (ControlDefinitionsObject)ControlDefinitions;
        internal UserInputEventsObject InputEvents => (UserInputEventsObject)UserInputEvents;

        public InteractionEvents CreateInteractionEvents()
        {
            return new InteractionEventsObject();
        }

        /// <summary>The user cancels: null (picking in the graphics window is not modelled).</summary>
        public object Pick(SelectionFilterEnum SelectionFilter, string PromptText)
        {
            return null;
        }

        public void StopActiveCommand()
        {
            active = null;
        }

        /// <summary>A command started asynchronously runs once Inventor is idle, which is before the user starts the next one.</summary>
        internal void Queue(ControlDefinitionObject definition)
        {
            queued.Enqueue(definition);
        }

        /// <summary>The user starts a command: the commands queued before it run first.</summary>
        internal void RunAfterQueued(ControlDefinitionObject definition)
        {
            while (queued.Count > 0)
            {
                Run(queued.Dequeue());
            }
            Run(definition);
        }

        /// <summary>
        /// Starts a command: raises OnActivateCommand, then does the command's work unless a handler stopped it
        /// or started another command meanwhile.
        /// </summary>
        internal void Run(ControlDefinitionObject definition)
        {
            active = definition;
            var context = new NameValueMapObject();
            InputEvents.RaiseActivateCommand(definition.InternalName, context);
            if (active == definition)
            {
                definition.Perform(app, context);
            }
            if (active == definition)
            {
                active = null;
            }
        }
    }

    public class ControlDefinitionsObject : ItemList<ControlDefinitionObject>, ControlDefinitions
    {
        private readonly CommandManagerObject commands;

        internal ControlDefinitionsObject(CommandManagerObject commands) : base(definition => definition.InternalName)
        {
            this.commands = commands;
            // Only these four built-in command definitions exist in this stub; Inventor defines
            // many more, so a lookup of any other internal name finds nothing here.
            Items.Add(new DeleteCommand(commands));
            Items.Add(new ControlDefinitionObject(commands, "iProperties", "AssemblyPropertiesCmd"));
            Items.Add(new ControlDefinitionObject(commands, "iProperties", "PartiPropertiesCmd"));
            Items.Add(new ButtonDefinitionObject(commands, "Data Exchange Import", "Autodesk:MFGInterop:FdxImportCmd", null));
        }

        public ControlDefinition this[object Index] => Find(Index);

        /// <summary>
        /// This stub keeps only the display name, internal name and a string ClientId;
        /// Classification, DescriptionText, ToolTipText, the icons and ButtonDisplay are dropped,
        /// while Inventor keeps them on the definition.
        /// </summary>
        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId = null, string DescriptionText = "", string ToolTipText = "", object StandardIcon = null, object LargeIcon = null, ButtonDisplayEnum ButtonDisplay = ButtonDisplayEnum.kDisplayTextInLearningMode)
        {
            if (string.IsNullOrEmpty(InternalName) || Contains(InternalName))
            {
                throw ComError.InvalidArgument($"The internal name '{InternalName}' is empty or in use.");
            }
            var button = new ButtonDefinitionObject(commands, DisplayName, InternalName, ClientId as string);
            Items.Add(button);
            return button;
        }
    }

    public class ControlDefinitionObject : ControlDefinition
    {
        private readonly CommandManagerObject commands;

        internal ControlDefinitionObject(CommandManagerObject commands, string displayName, string internalName)
        {
            this.commands = commands;
            DisplayName = displayName;
            InternalName = internalName;
        }

        public string DisplayName { get; }
        public string InternalName { get; }

        public void Execute()
        {
            commands.RunAfterQueued(this);
        }

        /// <summary>Synchronous: runs now. Otherwise the command is queued (CommandManagerObject.Queue).</summary>
        public void Execute2(bool Synchronous)
        {
            if (Synchronous)
            {
                commands.Run(this);
            }
            else
            {
                commands.Queue(this);
            }
        }

        /// <summary>The command's own work (an iProperties dialog has none here).</summary>
        internal virtual void Perform(InventorApplication app, NameValueMap context)
        {
        }
    }

    /// <summary>Inventor's Delete command: deletes what is selected in the active document.</summary>
    internal class DeleteCommand : ControlDefinitionObject
    {
        internal DeleteCommand(CommandManagerObject commands) : base(commands, "Delete", "AppDeleteCmd")
        {
        }

        internal override void Perform(InventorApplication app, NameValueMap context)
        {
            var document = (InventorDocument)app.ActiveDocument;
            if (document == null)
            {
                return;
            }
            foreach (object entity in document.Selection.Items.ToArray())
            {
                switch (entity)
                {
                    case ComponentOccurrence occurrence:
                        occurrence.Delete();
                        break;
                    case PlanarSketch sketch:
                        sketch.Delete();
                        break;
                    case ImportedGenericComponent component:
                        document.Definition.ImportedList.Remove(component);
                        break;
                }
            }
            document.SelectSet.Clear();
        }
    }

    public class ButtonDefinitionObject : ControlDefinitionObject, ButtonDefinition
    {
        internal ButtonDefinitionObject(CommandManagerObject commands, string displayName, string internalName, string clientId) : base(commands, displayName, internalName)
        {
            ClientId = clientId;
        }

        public string ClientId { get; }

        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        public event ButtonDefinitionSink_OnHelpEventHandler OnHelp;

        internal override void Perform(InventorApplication app, NameValueMap context)
        {
            OnExecute?.Invoke(context);
        }

        /// <summary>Host: the user asks for help on the button (F1); returns how the add-in handled it.</summary>
        public HandlingCodeEnum RaiseHelp()
        {
            HandlingCodeEnum handling = HandlingCodeEnum.kEventNotHandled;
            OnHelp?.Invoke(new NameValueMapObject(), out handling);
            return handling;
        }
    }

    public class UserInterfaceManagerObject : UserInterfaceManager
    {
        public Ribbons Ribbons { get; } = new RibbonsObject();

        /// <summary>The command controls, on every ribbon, that show <paramref name="ControlDefinition"/>.</summary>
        public ControlDefinitionsEnumerator AllReferencedControls(ControlDefinition ControlDefinition)
        {
            var controls = new ControlDefinitionsEnumeratorObject();
            controls.Items.AddRange(AllControls().Where(control => control.ControlDefinition == ControlDefinition));
            return controls;
        }

        internal IEnumerable<CommandControlObject> AllControls()
        {
            return from RibbonObject ribbon in Ribbons
                   from RibbonTabObject tab in ribbon.RibbonTabs
                   from RibbonPanelObject panel in tab.RibbonPanels
                   from CommandControlObject control in panel.CommandControls
                   select control;
        }
    }

    public class ControlDefinitionsEnumeratorObject : ItemList<CommandControlObject>, ControlDefinitionsEnumerator
    {
    }

    /// <summary>
    /// The ribbons "ZeroDoc", "Part", "Assembly" and "Drawing". A ribbon or tab is made the first time it is
    /// asked for by name, so an add-in may place its panels on any tab.
    /// </summary>
    public class RibbonsObject : ItemList<RibbonObject>, Ribbons
    {
        internal RibbonsObject() : base(ribbon => ribbon.Name)
        {
            foreach (string name in new[] { "ZeroDoc", "Part", "Assembly", "Drawing" })
            {
                Items.Add(new RibbonObject(name));
            }
        }

        public Ribbon this[object Index] => Index is string name ? TryFind(name) ?? Make(name) : Find(Index);

        private RibbonObject Make(string name)
        {
            var ribbon = new RibbonObject(name);
            Items.Add(ribbon);
            return ribbon;
        }
    }

    public class RibbonObject : Ribbon
    {
        internal RibbonObject(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public RibbonTabs RibbonTabs { get; } = new RibbonTabsObject();
    }

    public class RibbonTabsObject : ItemList<RibbonTabObject>, RibbonTabs
    {
        internal RibbonTabsObject() : base(tab => tab.InternalName)
        {
        }

        /// <summary>
        /// An unknown tab name makes a new empty tab in this stub; Inventor fails on a tab name
        /// that the ribbon does not have.
        /// </summary>
        public RibbonTab this[object Index] => Index is string name ? TryFind(name) ?? Make(name) : Find(Index);

        private RibbonTabObject Make(string name)
        {
            var tab = new RibbonTabObject(name);
            Items.Add(tab);
            return tab;
        }
    }

    public class RibbonTabObject : RibbonTab
    {
        internal RibbonTabObject(string internalName)
        {
            InternalName = internalName;
            RibbonPanels = new RibbonPanelsObject(this);
        }

        public string InternalName { get; }
        public RibbonPanels RibbonPanels { get; }
    }

    public class RibbonPanelsObject : ItemList<RibbonPanelObject>, RibbonPanels
    {
        private readonly RibbonTabObject tab;

        internal RibbonPanelsObject(RibbonTabObject tab) : base(panel => panel.InternalName)
        {
            this.tab = tab;
        }

        public RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanelInternalName = "", bool InsertBeforeTargetPanel = false)
        {
            if (string.IsNullOrEmpty(InternalName) || Contains(InternalName))
            {
                throw ComError.InvalidArgument($"The panel name '{InternalName}' is empty or in use on tab '{tab.InternalName}'.");
            }
            var panel = new RibbonPanelObject(this, DisplayName, InternalName, ClientId);
            int target = Items.FindIndex(item => item.InternalName == TargetPanelInternalName);
            Items.Insert(target < 0 ? Items.Count : InsertBeforeTargetPanel ? target : target + 1, panel);
            return panel;
        }
    }

    public class RibbonPanelObject : RibbonPanel
    {
        private readonly RibbonPanelsObject parent;

        internal RibbonPanelObject(RibbonPanelsObject parent, string displayName, string internalName, string clientId)
        {
            this.parent = parent;
            DisplayName = displayName;
            InternalName = internalName;
            ClientId = clientId;
        }

        public string DisplayName { get; }
        public string InternalName { get; }
        public string ClientId { get; }
        public CommandControls CommandControls { get; } = new CommandControlsObject();

        public void Delete()
        {
            parent.Items.Remove(this);
        }
    }

    public class CommandControlsObject : ItemList<CommandControlObject>, CommandControls
    {
        /// <summary>
        /// UseLargeIcon and ShowText are ignored in this stub; Inventor uses them to choose how the
        /// button looks on the panel.
        /// </summary>
        public CommandControl AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false, bool ShowText = true, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false)
        {
            var control = new CommandControlObject(ButtonDefinition);
            int target = Items.FindIndex(item => item.ControlDefinition.InternalName == TargetControlInternalName);
            Items.Insert(target < 0 ? Items.Count : InsertBeforeTargetControl ? target : target + 1, control);
            return control;
        }
    }

    public class CommandControlObject : CommandControl
    {
        internal CommandControlObject(ControlDefinition definition)
        {
            ControlDefinition = definition;
        }

        public ControlDefinition ControlDefinition { get; }
        public bool Visible { get; set; } = true;
    }

    public class ApplicationEventsObject : ApplicationEvents
    {
        public event ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        public event ApplicationEventsSink_OnSaveDocumentEventHandler OnSaveDocument;
        public event ApplicationEventsSink_OnCloseDocumentEventHandler OnCloseDocument;
        /// <summary>
        /// Only this class can raise these events, and no method here raises OnDocumentChange;
        /// Inventor raises it when a document changes.
        /// </summary>
        public event ApplicationEventsSink_OnDocumentChangeEventHandler OnDocumentChange;

        internal void RaiseActivateDocument(_Document document, EventTimingEnum timing)
        {
            OnActivateDocument?.Invoke(document, timing, new NameValueMapObject(), out _);
        }

        internal void RaiseSaveDocument(_Document document, EventTimingEnum timing)
        {
            OnSaveDocument?.Invoke(document, timing, new NameValueMapObject(), out _);
        }

        internal void RaiseCloseDocument(_Document document, string fullFileName, EventTimingEnum timing)
        {
            OnCloseDocument?.Invoke(document, fullFileName, timing, new NameValueMapObject(), out _);
        }
    }

    public class UserInputEventsObject : UserInputEvents
    {
        public event UserInputEventsSink_OnActivateCommandEventHandler OnActivateCommand;
        public event UserInputEventsSink_OnSelectEventHandler OnSelect;

        internal void RaiseActivateCommand(string commandName, NameValueMap context)
        {
            OnActivateCommand?.Invoke(commandName, context);
        }

        /// <summary>Host: the user selects <paramref name="entities"/> in the graphics window of <paramref name="document"/>.</summary>
        public void Select(Document document, params object[] entities)
        {
            var selected = new ObjectCollectionObject();
            foreach (object entity in entities)
            {
                document.SelectSet.Select(entity);
                selected.Add(entity);
            }
            ObjectCollection more = new ObjectCollectionObject();
            // The model point and view point are fixed at zero and the View is null in this stub;
            // Inventor passes the place the user clicked and the view that was clicked in.
            OnSelect?.Invoke(selected, ref more, SelectionDeviceEnum.kGraphicsWindowSelection, new PointObject(0, 0, 0), new Point2dObject(0, 0), null);
            foreach (object entity in more)
            {
                document.SelectSet.Select(entity);
            }
        }
    }

    public class InteractionEventsObject : InteractionEvents
    {
        public bool InteractionDisabled { get; set; }
        public InteractionGraphics InteractionGraphics { get; } = new InteractionGraphicsObject();
        public MouseEvents MouseEvents { get; } = new MouseEventsObject();
        public SelectEvents SelectEvents { get; } = new SelectEventsObject();
        public bool SelectionActive { get; set; } = true;

        /// <summary>True between Start and Stop.</summary>
        public bool Running { get; private set; }

        public event InteractionEventsSink_OnTerminateEventHandler OnTerminate;

        /// <summary>The stand-in shows no cursor.</summary>
        public void SetCursor(CursorTypeEnum CursorType, object CursorData = null, object HotSpot = null)
        {
        }

        public void Start()
        {
            Running = true;
        }

        public void Stop()
        {
            if (Running)
            {
                Running = false;
                OnTerminate?.Invoke();
            }
        }
    }

    public class InteractionGraphicsObject : InteractionGraphics
    {
    }

    public class SelectEventsObject : SelectEvents
    {
    }

    public class MouseEventsObject : MouseEvents
    {
        public bool PointInferenceEnabled { get; set; }

        /// <summary>
        /// Nothing in this stub raises OnMouseMove, since there is no mouse; Inventor raises it as
        /// the cursor moves while interaction events run.
        /// </summary>
        public event MouseEventsSink_OnMouseMoveEventHandler OnMouseMove;
    }
}

// Stands in for Autodesk Inventor's COM API (namespace Inventor): commands, buttons, ribbons, the
// application and user-input events, interaction events, the view and its camera. Only the members the
// Inventor add-in calls (and the button/ribbon members an add-in's Activate uses to place its button).
using System.Collections;

namespace Inventor
{
    public delegate void ApplicationEventsSink_OnActivateDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnSaveDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnCloseDocumentEventHandler(_Document DocumentObject, string FullDocumentName, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnDocumentChangeEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, CommandTypesEnum ReasonsForChange, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void UserInputEventsSink_OnActivateCommandEventHandler(string CommandName, NameValueMap Context);
    public delegate void UserInputEventsSink_OnSelectEventHandler(ObjectsEnumerator JustSelectedEntities, ref ObjectCollection MoreSelectedEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View);
    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);
    public delegate void ButtonDefinitionSink_OnHelpEventHandler(NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void MouseEventsSink_OnMouseMoveEventHandler(MouseButtonEnum Button, ShiftStateEnum ShiftKeys, Point ModelPosition, Point2d ViewPosition, View View);
    public delegate void InteractionEventsSink_OnTerminateEventHandler();

    public interface ApplicationEvents
    {
        event ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        event ApplicationEventsSink_OnSaveDocumentEventHandler OnSaveDocument;
        event ApplicationEventsSink_OnCloseDocumentEventHandler OnCloseDocument;
        event ApplicationEventsSink_OnDocumentChangeEventHandler OnDocumentChange;
    }

    public interface UserInputEvents
    {
        event UserInputEventsSink_OnActivateCommandEventHandler OnActivateCommand;
        event UserInputEventsSink_OnSelectEventHandler OnSelect;
    }

    public interface CommandManager
    {
        ControlDefinitions ControlDefinitions { get; }
        UserInputEvents UserInputEvents { get; }
        InteractionEvents CreateInteractionEvents();
        object Pick(SelectionFilterEnum SelectionFilter, string PromptText);
        void StopActiveCommand();
    }

    public interface ControlDefinitions : IEnumerable
    {
        ControlDefinition this[object Index] { get; }
        ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId = null, string DescriptionText = "", string ToolTipText = "", object StandardIcon = null, object LargeIcon = null, ButtonDisplayEnum ButtonDisplay = ButtonDisplayEnum.kDisplayTextInLearningMode);
    }

    public interface ControlDefinition
    {
        string DisplayName { get; }
        string InternalName { get; }
        void Execute();
        void Execute2(bool Synchronous);
    }

    public interface ButtonDefinition : ControlDefinition
    {
        event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        event ButtonDefinitionSink_OnHelpEventHandler OnHelp;
    }

    /// <summary>The command controls (buttons on ribbons) that show one control definition.</summary>
    public interface ControlDefinitionsEnumerator : IEnumerable
    {
    }

    public interface UserInterfaceManager
    {
        Ribbons Ribbons { get; }
        ControlDefinitionsEnumerator AllReferencedControls(ControlDefinition ControlDefinition);
    }

    public interface Ribbons : IEnumerable
    {
        Ribbon this[object Index] { get; }
    }

    public interface Ribbon
    {
        RibbonTabs RibbonTabs { get; }
    }

    public interface RibbonTabs : IEnumerable
    {
        RibbonTab this[object Index] { get; }
    }

    public interface RibbonTab
    {
        RibbonPanels RibbonPanels { get; }
    }

    public interface RibbonPanels : IEnumerable
    {
        RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanelInternalName = "", bool InsertBeforeTargetPanel = false);
    }

    public interface RibbonPanel
    {
        CommandControls CommandControls { get; }
        string InternalName { get; }
        void Delete();
    }

    public interface CommandControls : IEnumerable
    {
        CommandControl AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false, bool ShowText = true, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false);
    }

    public interface CommandControl
    {
        ControlDefinition ControlDefinition { get; }
        bool Visible { get; set; }
    }

    public interface InteractionEvents
    {
        bool InteractionDisabled { get; set; }
        InteractionGraphics InteractionGraphics { get; }
        MouseEvents MouseEvents { get; }
        SelectEvents SelectEvents { get; }
        bool SelectionActive { get; set; }
        event InteractionEventsSink_OnTerminateEventHandler OnTerminate;
        void SetCursor(CursorTypeEnum CursorType, object CursorData = null, object HotSpot = null);
        void Start();
        void Stop();
    }

    public interface InteractionGraphics
    {
    }

    public interface MouseEvents
    {
        bool PointInferenceEnabled { get; set; }
        event MouseEventsSink_OnMouseMoveEventHandler OnMouseMove;
    }

    public interface SelectEvents
    {
    }

    public interface View
    {
        Camera Camera { get; }
        DisplayModeEnum DisplayMode { get; set; }
        void Fit(bool Transition = true);
    }

    public interface Camera
    {
        Point Eye { get; set; }
        bool Perspective { get; set; }
        double PerspectiveAngle { get; set; }
        object SceneObject { get; set; }
        Point Target { get; set; }
        UnitVector UpVector { get; set; }
        void ApplyWithoutTransition();
        void Fit();
        void SaveAsBitmap(string FullFileName, int Width = 0, int Height = 0, object TopColor = null, object BottomColor = null);
    }
}

// Stands in for Autodesk Inventor's COM API (namespace Inventor): the enumerations the Inventor add-in
// names. Only the values it uses, plus the few the stand-in needs to report a state it starts in.
namespace Inventor
{
    public enum ButtonDisplayEnum
    {
        kDisplayTextInLearningMode,
        kAlwaysDisplayText,
        kNoTextWithIcon
    }

    public enum CommandTypesEnum
    {
        kShapeEditCmdType,
        kQueryOnlyCmdType,
        kNonShapeEditCmdType
    }

    public enum CursorHotSpotEnum
    {
        kCenter,
        kCursorHotSpotCenterPick
    }

    public enum CursorTypeEnum
    {
        kCursorTypeDefault,
        kCursorTypeStandardPointPick
    }

    public enum DisplayModeEnum
    {
        kConstantShading,
        kWireRenderDisplay
    }

    /// <summary>
    /// Here, as in every enum in this file, members count up from 0. Inventor's interop instead
    /// gives each member a fixed, larger number. So casts to int give different values, and
    /// default(DocumentTypeEnum) here is kPartDocumentObject.
    /// </summary>
    public enum DocumentTypeEnum
    {
        kPartDocumentObject,
        kAssemblyDocumentObject
    }

    public enum EventTimingEnum
    {
        kBefore,
        kAfter
    }

    public enum HandlingCodeEnum
    {
        kEventNotHandled,
        kEventHandled
    }

    public enum IOMechanismEnum
    {
        kFileBrowseIOMechanism
    }

    public enum MouseButtonEnum
    {
        kLeftMouseButton
    }

    public enum ObjectTypeEnum
    {
        kPartDocumentObject,
        kPlanarSketchObject,
        kAssemblyComponentDefinitionObject,
        kPartComponentDefinitionObject
    }

    public enum SelectionDeviceEnum
    {
        kGraphicsWindowSelection
    }

    public enum SelectionFilterEnum
    {
        kAllGeometryFilter,
        kPointFilter
    }

    public enum SelectionPriorityEnum
    {
        kComponentSelectionPriority,
        kPartSelectionPriority
    }

    public enum ShiftStateEnum
    {
        kShiftStateNone
    }

    public enum UnitsTypeEnum
    {
        kCentimeterLengthUnits,
        kMillimeterLengthUnits,
        kMeterLengthUnits,
        kInchLengthUnits,
        kFootLengthUnits
    }

    public enum ValueTypeEnum
    {
        kStringType
    }
}

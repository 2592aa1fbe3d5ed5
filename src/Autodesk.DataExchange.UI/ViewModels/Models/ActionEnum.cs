namespace Autodesk.DataExchange.UI.ViewModels.Models
{
    /// <summary>
    /// Each alias below shares the numeric value of its target, so Select and ProjectSelection are
    /// one value and cannot be told apart once sent.
    /// </summary>
    internal enum ActionEnum
    {
        WindowLocation,
        ProjectSelection,
        LoadFilterSnapshot,
        LoadAdvanceHandler,
        AdvanceLoadExchangeEvent,
        FolderSelection,
        AdvanceLoad, // host only: an advance load the host accepted (003 DXWebUI)
        // Names 003's DXWebUI uses for the values ConnectorWebUI (023) sends.
        WindowChange = WindowLocation,
        Select = ProjectSelection,
        Load = LoadFilterSnapshot,
        AdvanceLoadRequest = AdvanceLoadExchangeEvent
    }
}

namespace Autodesk.DataExchange.UI.ViewModels.Models
{
    internal enum ActionEnum
    {
        WindowLocation,
        ProjectSelection,
        LoadFilterSnapshot,
        LoadAdvanceHandler,
        AdvanceLoadExchangeEvent,
        FolderSelection
    }
}

/*
 * Describes the host window's view model. It holds the current child view model and builds the
 * creation, folder-selection, loading and logger views, returning each as a plain object. It also
 * shows the main view, refreshes the UI, asks for delete confirmation and raises an advance-load
 * event.
 */
using System;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IParentViewModel : IBaseViewModel
    {
        #region properties 

        IBaseViewModel ViewModel { get; set; }
        #endregion

        #region methods 

        object GetCreateExchangeView(ICreateExchangeViewModel createExchangeViewModel);

        object GetFolderSelectionView(IFolderSelectionViewModel folderSelectionViewModel);

        object GetLoadingView();

        object GetLoggerView();

        void ShowMainView(object obj);

        void RefreshUI();
        bool ShowDeleteConfirmationMessage( string deleteMessage, string deleteMessageTitle);

        string WebUIBrowserPageAddress { get; set; }
        #endregion
        #region events
        event Delegates.SyncArgsEventHandler AdvanceLoadExchangeEvent;

        #endregion

    }
}

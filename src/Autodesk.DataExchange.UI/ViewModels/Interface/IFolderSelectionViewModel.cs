/*
 * Describes the folder picker. It holds a project list and the selected project, a tree of
 * IExchangeFolder roots with the selected folder, and loading, refresh and no-access flags. A
 * project change goes out through UpdateProjectSelection, a folder load through an awaitable
 * trigger, and close or refresh requests through the two other events.
 */
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IFolderSelectionViewModel : IBaseViewModel
    {
        #region events
        event Delegates.SyncArgsEventHandler CloseTrigger;

        event Delegates.SyncArgsEventHandler RefreshTrigger;
        #endregion

        #region properties 

        bool IsLoading { get; set; }

        bool NoAccFolderAccess { get; set; }

        object LoadingView { get; set; }

        ObservableCollection<IExchangeFolder> RootExchangeFolder { get; set; }

        IExchangeFolder SelectedFolder { get; set; }

        ObservableCollection<ProjectInfo> ProjectList { get; set; }

        ProjectInfo SelectedProject { get; set; }

        event Delegates.AsyncEventHandler GetAccProjectFolderAsyncTrigger;

        event Delegates.UpdateProjectSelection UpdateProjectSelection;

        /// <summary>
        /// Returns the selected folder's location as a single path string.
        /// </summary>
        string GetSelectedFolderPath();

        bool IsRefresh { get; set; }

        ICommand ProjectSelectionCommand { get; }

        ICommand TreeSelectedItemChangedCommand { get; }
        #endregion
    }
}

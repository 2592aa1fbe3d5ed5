/*
 * Describes the dialog view model for naming a new exchange and choosing its folder. It provides
 * commands for the buttons, name edits and load, the chosen folder and its path, and validation
 * flags that enable creation. Its events let the host close the dialog, create the exchange, await
 * a project-folder load and open folder selection.
 */
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Models;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface ICreateExchangeViewModel : IBaseViewModel
    {
        #region events 
        #region delegate 
        event Delegates.SyncArgsEventHandler CloseCreateExchangeTrigger;
        event Delegates.SyncArgsEventHandler CreateExchangeTrigger;
        /// <summary>
        /// Returns a Task, so the raiser can await the folder load before continuing.
        /// </summary>
        event Delegates.AsyncEventHandler GetAccProjectFolderAsyncTrigger;
        event Delegates.SyncArgsEventHandler SelectFolderTrigger;
        #endregion
        #endregion

        #region properties 

        ICommand CancelCommand { get; }

        ICommand CreateExchangeCommand { get; set; }

        ICommand CreateExchangeNameChangedCommand { get; }

        ICommand CreateExchangeControlLoadedCommand { get; }

        /// <summary>
        /// Read-only here, so the implementation works out this flag instead of callers setting it.
        /// </summary>
        bool IsInvalidValidExchangeName { get; }

        string DialogTitle { get; set; }

        string ExchangeName { get; set; }

        object FilterView { get; set; }

        IFolderSelectionViewModel FolderSelectionViewModel { get; set; }

        bool IsCreateExchangeEnable { get; }

        FolderInfo SelectedFolder { get; set; }

        string SelectedFolderPath { get; set; }

        bool IsFilterViewValidated { get; set; }

        ICommand SelectFolderCommand { get; set; }

        #endregion

        #region methods 

        ICreateExchangeViewModel InitializeDependecies(string loggedInUserId);
        /// <summary>
        /// Takes a project id as well as the user id, so the starting folder it returns can depend
        /// on both.
        /// </summary>
        FolderInfo InitializeSelectedFolderFromUserPref(string projectId, string loggedInUserId);
        #endregion
    }
}

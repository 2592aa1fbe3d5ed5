/*
 * Extends the shared main-view contract with what the exchange list screen needs. It provides
 * commands for loading, creating, help, selection and version updates, the child views for
 * creation, logging and folder selection, and flags that decide which panel shows. It also carries
 * connector and hosting product details. Its methods create, delete and update exchanges, report
 * viewable generation and show messages. Its events tell subscribers about selection changes and
 * requests to show the exchange or logger views.
 */
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IMainViewModel : IMainViewBaseViewModel, IBaseViewModel
    {
        #region events
        #region delegate
        event Delegates.SyncArgsEventHandler ExchangeSelectionChangedEvent;
        event Delegates.SyncArgsEventHandler ShowExchangeViewTrigger;
        event Delegates.SyncArgsEventHandler ShowLoggerViewTrigger;
        #endregion
        #endregion

        #region properties 
        ICommand MainViewLoadedCommand { get; set; }

        /// <summary>
        /// These three commands are typed as RelayCommand&lt;object&gt; rather than ICommand, so
        /// callers can call RaiseCanExecuteChanged on them directly.
        /// </summary>
        RelayCommand<object> CreateExchangeCommand { get; set; }

        RelayCommand<object> HelpItemClickedCommand { get; set; }

        RelayCommand<object> HelpButtonCommand { get; set; }
        ICommand ExchangeItemSelectionChangedEventCommand { get; set; }
        ICommand VersionUpdateDownloadLinkClickedCommand { get; set; }
        object CreateExchangeView { get; set; }

        object LoggerView { get; set; }

        ICreateExchangeViewModel CreateExchangeViewModel { get; set; }

        object FolderSelectionView { get; set; }

        ICommand GetExchangesCommand { get; set; }

        bool IsAnythingSelected { get; set; }

        bool IsCreatExchangeControlLoaded { get; set; }

        /// <summary>
        /// IsExchangePresent, IsOtherControlLoaded, IsShowHelp, IsZeroDocPresent and
        /// IsCreateExchangeLinkVisible are read-only, so the implementation computes them from
        /// other state.
        /// </summary>
        bool IsExchangePresent { get; }

        bool IsOtherControlLoaded { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is show help.
        /// </summary>
        /// <value><c>true</c> if this instance is show help; otherwise, <c>false</c>.</value>
        bool IsShowHelp { get; }

        bool IsLogViewControlLoaded { get; set; }

        bool IsShowHelpPop { get; set; }

        bool IsZeroDocPresent { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is create exchange link visible.
        /// </summary>
        /// <value><c>true</c> if this instance is create exchange link visible; otherwise, <c>false</c>.</value>
        bool IsCreateExchangeLinkVisible { get; }

        bool NoAccDocAccess { get; set; }

        bool IsProjectsLoaded { get; set; }

        string RevitFileName { get; set; }

        string ConnectorName { get; set; }

        string ConnectorVersion { get; set; }

        string HostingProductID { get; set; }

        string HostingProductVersion { get; set; }
        string ClientID { get; set; }

        string FeedBackURL { get; set; }

        /// <summary>
        /// Settable async callback that yields connector version details. The caller awaits the
        /// returned Task.
        /// </summary>
        Func<Task<Autodesk.DataExchange.UI.Core.ConnectorVersionInfo>> ConnectorLatestVersionCallback { get; set; }

        #endregion

        #region methods 

        Task CreateExchangesAsync(string title, FolderInfo folderInfo);

        void DeleteExchange(IExchangeListItemViewModel item);

        /// <summary>
        /// IMainViewBaseViewModel declares this with the same signature, so one implementing method
        /// satisfies both.
        /// </summary>
        void DisplayMessage(string message, NotificationType image);

        IMainViewModel InitializeDependencies();

        /// <summary>
        /// Awaitable. The flag says whether the update follows exchange creation, matching the list
        /// item's update trigger.
        /// </summary>
        Task UpdateExchange(IExchangeListItemViewModel item, bool isFromCreateExchange);
        void TriggerItemCheck();
        /// <summary>
        /// This method and the one below take the same ViewableDetails: one is called when
        /// generation starts and the other when it has finished.
        /// </summary>
        void ViewableGenerationStarted(ViewableDetails aCCViewableDetails);
        void ViewableGenerated(ViewableDetails aCCViewableDetails);
        #endregion
    }
}

/*
 * Describes the state shared by main views: the signed-in user, the exchange items and projects,
 * help and legal links, notification text and icon, and loading flags. Hosts drive it through
 * ClearItems, the project and exchange fetches, DisplayMessage, UnloadExchange and
 * UpdateExchangeLoadingStatus. It also exposes an IExchangeReader and a read-only browser view
 * model.
 */
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IMainViewBaseViewModel : IBaseViewModel
    {
        string ApplicationBasePath { get; set; }
        ICommand HelpHyperlinkCommand { get; set; }
        ICommand AutodeskTermsOfUseCommand { get; set; }
        ICommand AutodeskPrivacyPolicyCommand { get; set; }
        ICommand CloseNotificationCommand { get; set; }

        IExchangeReader ExchangeReader { get; set; }

        #region delegate
        event Delegates.SyncArgsEventHandler ReadOnlyBrowserExchangeViewTrigger;
        #endregion

        IReadOnlyBrowserViewModel ReadOnlyBrowserViewModel { get; set; }
        bool IsExchangeLoading { get; set; }
        bool IsNotificationLoading { get; set; }
        bool IsSelectFolderControlLoaded { get; set; }
        ObservableCollection<IExchangeListItemViewModel> Items { get; }

        string LoggedinUser { get; set; }

        string LoggedinUserID { get; set; }

        /// <summary>
        /// Read-only, so the implementation derives it rather than a caller setting it.
        /// </summary>
        string LoggedinUserInitials { get; }

        string HelpHyperlinkURL { get; set; }

        string AutodeskTermsOfUseURL { get; set; }

        string AutodeskPrivacyPolicyURL { get; set; }

        NotificationType MessageImage { get; set; }

        string MessageText { get; set; }

        bool IsNotificationHyperlinkVisible { get; set; }

        string UpdateVersionDownloadUrl { get; set; }

        string ProgressMessage { get; set; }

        ObservableCollection<ProjectInfo> ProjectList { get; }

        void ClearItems();
        Task GetACCProjectAsync();
        /// <summary>
        /// Returns void rather than a Task, so callers cannot await its completion. It takes an
        /// untyped object argument.
        /// </summary>
        void GetExchangesAsync(object obj);
        void UpdateExchangeLoadingStatus(bool isExchangeLoading, string message);
        /// <summary>
        /// Read-only, unlike the settable LockDisplayPopup below, so only the implementation
        /// decides when the loading status is locked.
        /// </summary>
        bool LockLoadingStatus { get; }

        bool LockDisplayPopup { get; set; }

        void DisplayMessage(string message, NotificationType image);

        void UnloadExchange(string exchangeId);
    }
}

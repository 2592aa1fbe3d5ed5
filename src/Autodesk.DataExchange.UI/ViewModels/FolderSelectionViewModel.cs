/*
 * Backs the folder picker. The view binds to the project list, the root folder tree and the
 * commands, and the hosting code subscribes to the events to close the dialog, refresh, load a
 * project's folders and record a project change. Choosing a project raises UpdateProjectSelection
 * and then GetAccProjectFolderAsyncTrigger. Tree clicks set SelectedFolder, which together with
 * IsLoading and IsRefresh drives the computed IsEnableControl and IsEnableSelect flags. A
 * read-only folder can be highlighted but never enables Select or double-click. The chosen project
 * id is saved per user as a preference, and help links open through the shell.
 */
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels
{
    /// <summary>
    /// To Support the FolderSelection of the DataExchange
    /// </summary>
    internal class FolderSelectionViewModel : BaseViewModel, IFolderSelectionViewModel
    {
        private ICommand cancelCommand;
        private ICommand refreshCommand;
        private ICommand selectCommand;
        private ICommand projectSelectionCommand;
        private ICommand treeSelectedItemChangedCommand;
        private ObservableCollection<IExchangeFolder> exchangeFolder;
        private IExchangeFolder selectedFolder;
        //To implement LoadingView from Parent ViewModel
        private object uIElementLoadingView;
        private bool isLoading;
        private bool isRefresh;
        private ObservableCollection<ProjectInfo> projectList;
        private ProjectInfo selectedProject;
        /// <summary>
        /// Id of the signed-in user, read once in the constructor and used as the user key for the
        /// DefaultProject preference.
        /// </summary>
        private string loggedinUserID;
        public IMainViewModel mainViewModel;
        private bool noAccFolderAccess;
        private bool isNotWhiteListedConnector;

        //Support for Mvvm of UI
        public event Delegates.SyncArgsEventHandler? CloseTrigger;
        public event Delegates.SyncArgsEventHandler? RefreshTrigger;
        public event Delegates.AsyncEventHandler? GetAccProjectFolderAsyncTrigger;
        public event Delegates.UpdateProjectSelection? UpdateProjectSelection;

        /// <summary>
        /// Plain flag with no change notification of its own; its effect on IsEnableControl reaches
        /// the view only when IsLoading, RootExchangeFolder, SelectedFolder or a tree change later
        /// re-announces that property.
        /// </summary>
        public bool IsRefresh
        {
            get => isRefresh;
            set
            {
                isRefresh = value;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // The method group binds to the CloseTrigger delegate as it stands at the
                    // first read of this property. CloseTrigger must therefore already have its
                    // subscribers, and be non-null, before the view reads the command. Handlers
                    // added afterwards are not called by this command.
                    cancelCommand = new RelayCommand<object>(CloseTrigger.Invoke);
                }
                return cancelCommand;
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    // Same binding rule as CancelCommand: RefreshTrigger must have its subscribers
                    // before the first read.
                    refreshCommand = new RelayCommand<object>(RefreshTrigger.Invoke);
                }
                return refreshCommand;
            }

        }

        public ICommand SelectCommand
        {
            get
            {
                if (selectCommand == null)
                {
                    // Select closes through the same CloseTrigger as Cancel, so the same
                    // binding-time rule applies.
                    selectCommand = new RelayCommand<object>(CloseTrigger.Invoke);
                }
                return selectCommand;
            }
        }

        public ICommand ProjectSelectionCommand
        {
            get
            {
                if (projectSelectionCommand == null)
                {
                    projectSelectionCommand = new RelayCommand<object>(ProjectSelectionAction);
                }
                return projectSelectionCommand;
            }
        }

        public ICommand TreeSelectedItemChangedCommand
        {
            get
            {
                if (treeSelectedItemChangedCommand == null)
                {
                    treeSelectedItemChangedCommand = new RelayCommand<object>(TreeSelectedItemChangedAction);
                }

                return treeSelectedItemChangedCommand;
            }
        }

        /// <summary>
        /// IsEnableControl and IsEnableSelect are computed from this flag, so they are re-announced
        /// here to make bound controls re-read them.
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            set
            {
                isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
                OnPropertyChanged(nameof(IsEnableControl));
                OnPropertyChanged(nameof(IsEnableSelect));
            }
        }

        public object LoadingView
        {
            get => uIElementLoadingView;
            set
            {
                uIElementLoadingView = value;
                OnPropertyChanged(nameof(LoadingView));
            }
        }

        public bool NoAccFolderAccess
        {
            get { return noAccFolderAccess; }
            set
            {
                noAccFolderAccess = value;
                OnPropertyChanged(nameof(NoAccFolderAccess));
            }
        }

        /// <summary>
        /// To get and set the root exchange folders
        /// </summary>
        public ObservableCollection<IExchangeFolder> RootExchangeFolder
        {
            // Created on first read, so the getter never returns null and the view can bind before
            // any folders are loaded.
            get
            {
                if (exchangeFolder == null)
                {
                    exchangeFolder = new ObservableCollection<IExchangeFolder>();
                }
                return exchangeFolder;
            }
            set
            {
                exchangeFolder = value;
                OnPropertyChanged(nameof(RootExchangeFolder));
                OnPropertyChanged(nameof(IsEnableControl));
                OnPropertyChanged(nameof(IsEnableSelect));
            }
        }

        /// <summary>
        /// To get and set the selected folder
        /// </summary>
        public IExchangeFolder SelectedFolder
        {
            get
            {
                return selectedFolder;
            }
            set
            {
                selectedFolder = value;
                OnPropertyChanged(nameof(SelectedFolder));
                OnPropertyChanged(nameof(IsEnableControl));
                OnPropertyChanged(nameof(IsEnableSelect));
            }
        }

        /// <summary>
        /// To get and set the app gallery URL
        /// </summary>
        public String AppGalleryURL { get; set; }

        //For AccService UI
        /// <summary>
        /// To get and set the permission URL
        /// </summary>
        public string? PermissionURL { get; set; }

        /// <summary>
        /// To get and set the Feedback URL
        /// </summary>
        public string? FeedBackURL { get; set; }

        public ICommand? FolderDoubleClickCommand { get; set; }

        public ICommand PermissionCommand { get; set; }

        public ICommand FeedBackCommand { get; set; }

        public ICommand AppGalleryCommand { get; set; }

        /// <summary>
        /// To get and set the acc project list
        /// </summary>
        public ObservableCollection<ProjectInfo> ProjectList
        {
            get
            {
                if (projectList == null)
                {
                    projectList = new ObservableCollection<ProjectInfo>();
                }
                return projectList;
            }
            set
            {
                projectList = value;
            }
        }

        /// <summary>
        /// To get and set name of the connector
        /// </summary>
        public string ConnectorName { get; set; }

        /// <summary>
        /// To get and set the selected project
        /// </summary>
        public ProjectInfo SelectedProject
        {
            get
            {
                return selectedProject;
            }
            set
            {
                selectedProject = value;

                // Writes the chosen project's id as the user's DefaultProject only in two cases.
                // The stored value must differ from the selected project's name, and both the
                // project id and the user id must be non-empty. A null selection, or a signed-out
                // user, saves nothing.
                if (ApplicationRegistry.UserPrefCached.GetUserPrefValue("DefaultProject", loggedinUserID)
                        != selectedProject?.ProjectName)
                {
                    //save the current project as default {which will apear frst time and when we log off}
                    if (!string.IsNullOrEmpty(selectedProject?.ProjectId) && !string.IsNullOrEmpty(loggedinUserID))
                    {
                        ApplicationRegistry.UserPrefCached.WriteSettinginUserPref("DefaultProject", selectedProject.ProjectId, loggedinUserID);
                    }
                }
                OnPropertyChanged(nameof(SelectedProject));
            }
        }

        public bool IsEnableControl
        {
            get
            {
                // False only when a load and a refresh are both in progress. For example,
                // IsLoading true with IsRefresh false still gives true.
                return !IsLoading || !IsRefresh;
            }
        }

        public bool IsEnableSelect
        {
            get
            {
                // Needs a selected folder whose own IsSelected flag is set.
                // TreeSelectedItemChangedAction clears that flag on read-only folders, which keeps
                // Select disabled for them.
                var isFolderSelected = false;
                if (SelectedFolder != null)
                {
                    isFolderSelected = SelectedFolder.IsSelected;
                }
                return IsEnableControl && isFolderSelected;
            }
        }

        public bool IsNotWhiteListedConnector
        {
            get
            {
                // With no connector name set, nothing is flagged.
                if (string.IsNullOrWhiteSpace(ConnectorName))
                {
                    return false;
                }

                // Exact, case-sensitive match against the enum member names. For example,
                // "Revit2024" gives false and "Revit2025" gives true.
                return !Enum.GetNames(typeof(ConnectorWhiteList)).Contains(ConnectorName);
            }
            set
            {
                isNotWhiteListedConnector = value;
                OnPropertyChanged(nameof(IsNotWhiteListedConnector));
            }
        }

        /// <summary>
        /// The names IsNotWhiteListedConnector accepts. Adding a member here stops a connector of
        /// that exact name from being flagged.
        /// </summary>
        public enum ConnectorWhiteList
        {
            Revit2023, Revit2024
        }

        /// <summary>
        /// To get the application registry
        /// </summary>
        public ApplicationRegistry ApplicationRegistry { get; }

        /// <summary>
        /// A constructor to enhance viewmodel for folder selection
        /// </summary>
        /// <param name="applicationRegistry"></param>
        public FolderSelectionViewModel(ApplicationRegistry applicationRegistry)
        {
            ApplicationRegistry = applicationRegistry;
            // Read once, so this instance keeps using the same user id for preference reads and
            // writes for its whole lifetime.
            loggedinUserID = ApplicationRegistry.UserDetails.GetCurrentUserID();
            // Double-click is gated by CanExecuteFolderDoubleClickAction, so it cannot close the
            // dialog on a read-only folder or on an item without folder info.
            FolderDoubleClickCommand = new RelayCommand<object>(FolderDoubleClickAction, CanExecuteFolderDoubleClickAction);
            PermissionURL = "https://help.docs.example/view/DOCS/ENU/?guid=Folder_Permissions";
            AppGalleryURL = "https://help.docs.example/view/DOCS/ENU/?guid=ACCOUNT_ADMINISTRATION_APP_Gallery";
            PermissionCommand = new RelayCommand<object>(PermissionNavigateAction);
            // FeedBackURL is not assigned here; until a caller sets it, FeedBackNavigateAction
            // finds no valid URL and opens nothing.
            FeedBackCommand = new RelayCommand<object>(FeedBackNavigateAction);
            AppGalleryCommand = new RelayCommand<object>(AppGalleryNavigateAction);
        }

        /// <summary>
        /// Get the Folder path for selection
        /// </summary>
        /// <returns>path of a folder</returns>
        public string GetSelectedFolderPath()
        {
            string path = string.Empty;

            // With no selection, the result is an empty string rather than "/".
            if (SelectedFolder == null)
            {
                return path;
            }

            IExchangeFolder currentFolder = SelectedFolder;
            // Walks up the Parent chain, putting each name in front of the path. For example, root
            // "Files" with child "Design" and grandchild "Models" selected gives
            // "/Files/Design/Models". The root's own name is added after the loop.
            while (currentFolder.Parent != null)
            {
                path = "/" + currentFolder.FolderName + path;
                currentFolder = currentFolder.Parent;
            }
            path = "/" + currentFolder.FolderName + path;
            return path;
        }

        /// <summary>
        /// Project Selection event
        /// 1. Gets the selected Project Data
        /// 2. Updates the Tree Folder View
        /// </summary>
        /// <param name="parameter"></param>
        private void ProjectSelectionAction(object parameter)
        {
            // The loading view comes from the parent view model, so the spinner is in place before
            // the folder load starts.
            LoadingView = ApplicationRegistry.Utilities.ParentViewModel.GetLoadingView();
            // Subscribers get the new project before the folder load is triggered, so that load
            // can use it.
            UpdateProjectSelection?.Invoke(selectedProject);
            GetAccProjectFolderAsyncTrigger?.Invoke();
            // The selection and the computed enable flags are re-announced so the Select button
            // re-evaluates against the reloaded tree.
            OnPropertyChanged(nameof(SelectedFolder));
            OnPropertyChanged(nameof(IsEnableControl));
            OnPropertyChanged(nameof(IsEnableSelect));
        }

        /// <summary>
        /// Event handler for the Tree Selected item changed event
        /// </summary>
        /// <param name="parameter">Selected Parameter which has info about the Folder Data</param>
        private void TreeSelectedItemChangedAction(object parameter)
        {
            // A parameter that is not a folder, including null, is ignored, and the previous
            // selection stays.
            if (parameter is IExchangeFolder folder)
            {
                SelectedFolder = folder;
                // A read-only folder stays as SelectedFolder but has its IsSelected flag cleared.
                // IsEnableSelect then returns false, so Select cannot complete on it.
                if (SelectedFolder?.AccFolderInfo?.IsReadOnly ?? false)
                {
                    SelectedFolder.IsSelected = false;
                    OnPropertyChanged(nameof(IsEnableControl));
                    OnPropertyChanged(nameof(IsEnableSelect));
                }
            }
        }

        // Method to handle double-click event
        private void FolderDoubleClickAction(object parameter)
        {
            // Closes with a null argument through the same event as Select and Cancel.
            CloseTrigger.Invoke(null);
        }

        // Method to determine whether the command can execute
        private bool CanExecuteFolderDoubleClickAction(object parameter)
        {
            // Items built by ExchangeFolder's name-only constructor, such as the loading
            // placeholder, have no AccFolderInfo, so double-click is refused on them as well as on
            // read-only folders.
            return SelectedFolder?.AccFolderInfo != null &&
                !SelectedFolder.AccFolderInfo.IsReadOnly;
        }

        private void PermissionNavigateAction(object parameter)
        {
            LaunchURL(PermissionURL);
        }

        private void FeedBackNavigateAction(object obj)
        {
            // Only an absolute http or https URL is launched; anything else, including an unset
            // FeedBackURL, does nothing.
            if (Uri.TryCreate(FeedBackURL, UriKind.Absolute, out Uri uriResult)
            && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
            {
                LaunchURL(FeedBackURL);
            }
        }

        private void AppGalleryNavigateAction(object obj)
        {
            LaunchURL(AppGalleryURL);
        }

        private void LaunchURL(string? uRL)
        {
            // UseShellExecute lets the operating system open the URL with its default handler.
            // Without it, Process.Start would try to run the URL as an executable.
            var startInfo = new ProcessStartInfo(uRL)
            {
                UseShellExecute = true  
            };
            Process.Start(startInfo);
        }
    }
}

/*
 * Backs the create-exchange dialog: it holds the exchange name, the target folder and the filter
 * view, and derives IsCreateExchangeEnable from them. The constructor seeds the name from
 * Utilities.ViewName, sets the folder path to a placeholder resource and runs the name check.
 * InitializeDependecies must then be called, with the trigger events already subscribed, to build
 * the close, create and select commands and to restore the last folder from user preferences.
 * Setters that feed the enable rule also announce IsCreateExchangeEnable, so bindings re-evaluate
 * it.
 */
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels
{
    using Core = global::Autodesk.DataExchange.Core;

    internal class CreateExchangeViewModel : BaseViewModel, ICreateExchangeViewModel, IBaseViewModel
    {
        /// <summary>
        /// Resolved from the registry's container in the constructor.
        /// </summary>
        private ILogger logger = null;
        public ApplicationRegistry ApplicationRegistry { get; }

        private ICommand cancelCommand = null;
        private ICommand createExchangeNameChangedCommand = null;
        private ICommand createExchangeControlLoadedCommand = null;

        private string exchangeName;
        private FolderInfo selectedFolder;
        private string selectedFolderPath;
        private bool isFilterViewValidated = false;
        private object uIElement;
        private ICommand selectFolderCommand;
        /// <summary>
        /// True when the name matches the invalid-name expression, which blocks creation.
        /// </summary>
        private bool isInvalidValidExchangeName;

        /// <summary>
        /// Placeholder text; while SelectedFolderPath equals it, no folder counts as chosen.
        /// </summary>
        private string selectFolderString = Autodesk.DataExchange.Resources.Properties.Resources.CreateExchange_SaveToFolder;

        public event Delegates.SyncArgsEventHandler CloseCreateExchangeTrigger;
        public event Delegates.SyncArgsEventHandler CreateExchangeTrigger;
        public event Delegates.AsyncEventHandler GetAccProjectFolderAsyncTrigger;
        public event Delegates.SyncArgsEventHandler SelectFolderTrigger;

        public ICommand CancelCommand
        {
            get
            {
                // CloseCommand is cached on the first read that finds it non-null, so a later
                // reassignment of CloseCommand is not picked up here.
                if (cancelCommand == null)
                {
                    cancelCommand = CloseCommand;
                }
                return cancelCommand;
            }
        }

        public ICommand CreateExchangeNameChangedCommand
        {
            get
            {
                if (createExchangeNameChangedCommand == null)
                {
                    createExchangeNameChangedCommand = new RelayCommand<object>(CreateExchangeNameChangedAction);
                }
                return createExchangeNameChangedCommand;
            }
        }

        public ICommand CreateExchangeControlLoadedCommand
        {
            get
            {
                if (createExchangeControlLoadedCommand == null)
                {
                    createExchangeControlLoadedCommand = new RelayCommand<object>(CreateExchangeControlLoadedAction);
                }
                return createExchangeControlLoadedCommand;
            }
        }

        public bool IsInvalidValidExchangeName
        {
            get { return this.isInvalidValidExchangeName; }
            // Only the name-check action writes this flag.
            private set
            {
                isInvalidValidExchangeName = value;
                OnPropertyChanged(nameof(IsInvalidValidExchangeName));
            }
        }

        public ICommand CloseCommand { get; set; }
        public ICommand CreateExchangeCommand { get; set; }
        public string DialogTitle { get; set; } = Autodesk.DataExchange.Resources.Properties.Resources.CreateExchangeSubWindowTitle;
        public string ExchangeName
        {
            get { return this.exchangeName; }
            // Changing the name does not re-run the invalid-name check; that happens only through
            // CreateExchangeNameChangedAction.
            set
            {
                if (this.exchangeName != value)
                {
                    this.exchangeName = value;
                    OnPropertyChanged(nameof(ExchangeName));
                    OnPropertyChanged(nameof(IsCreateExchangeEnable));
                }
            }
        }
        public object FilterView
        {
            get { return this.uIElement; }
            set
            {
                this.uIElement = value;
                OnPropertyChanged(nameof(FilterView));
            }
        }
        public IFolderSelectionViewModel FolderSelectionViewModel { get; set; }
        public bool IsFilterViewValidated
        {
            get
            {
                return this.isFilterViewValidated;
            }
            set
            {
                this.isFilterViewValidated = value;
                OnPropertyChanged(nameof(IsFilterViewValidated));
                OnPropertyChanged(nameof(IsCreateExchangeEnable));
            }
        }

        public bool IsCreateExchangeEnable
        {
            get
            {
                // Example: the name "Model A", the path "Hub/Folder", a validated filter and a
                // valid name give true; the same values with the path still equal to the
                // placeholder give false.
                return !string.IsNullOrEmpty(ExchangeName) &&
                    !string.IsNullOrEmpty(SelectedFolderPath) &&
                    !SelectedFolderPath.Equals(selectFolderString) &&
                    IsFilterViewValidated && !IsInvalidValidExchangeName;
            }
        }

        public bool IsSubmitClicked { get; set; }

        public FolderInfo SelectedFolder
        {
            get { return this.selectedFolder; }
            set
            {
                if (this.selectedFolder != value)
                {
                    this.selectedFolder = value;
                    OnPropertyChanged(nameof(SelectedFolder));
                }
            }
        }

        public string SelectedFolderPath
        {
            get { return this.selectedFolderPath; }
            // There is no equality check, so every assignment raises both notifications.
            set
            {
                this.selectedFolderPath = value;
                OnPropertyChanged(nameof(SelectedFolderPath));
                OnPropertyChanged(nameof(IsCreateExchangeEnable));
            }
        }

        public ICommand SelectFolderCommand
        {
            // Each read has a side effect: it fetches a loading view from the parent view model
            // and hands it to FolderSelectionViewModel before returning the command, so
            // FolderSelectionViewModel must already be set.
            get
            {
                object loadingView = ApplicationRegistry.Utilities.ParentViewModel.GetLoadingView();
                this.FolderSelectionViewModel.LoadingView = loadingView;
                return selectFolderCommand;
            }
            set
            {
                this.selectFolderCommand = value;
            }
        }

        /// <summary>
        /// Function to get the host application specific platform attributes
        /// </summary>
        public Func<Dictionary<string, string>> GetPlatformAttributes { get; set; }

        public CreateExchangeViewModel(Core.Interface.IExchange model, IFolderSelectionViewModel
            folderSelectionViewModel, ApplicationRegistry applicationRegistry)
        {
            // The registry is assigned first because the logger and the default name come from it,
            // and it must already have run Init.
            ApplicationRegistry = applicationRegistry;
            logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
            // Defaults to true, so at first only the name and the folder gate creation.
            IsFilterViewValidated = true;
            FolderSelectionViewModel = folderSelectionViewModel;
            FilterView = model.GetExchangeFilterView();
            SelectedFolderPath = Autodesk.DataExchange.Resources.Properties.Resources.CreateExchange_SaveToFolder;

            ExchangeName = ApplicationRegistry.Utilities.ViewName;
            // Flags a default view name that contains invalid characters as soon as the dialog
            // opens.
            CreateExchangeNameChangedAction(null);
        }

        /// <summary>
        /// Returns this so the call can be chained after construction.
        /// </summary>
        public ICreateExchangeViewModel InitializeDependecies(string loggedInUserId)
        {
            #region Initialize commands
            string defaultFolder = ApplicationRegistry.UserPrefCached.GetUserPrefValue("DefaultProject", loggedInUserId);
            // The event's current delegate is captured here, so each trigger needs a subscriber
            // before this call; handlers added later are not seen by the commands.
            CloseCommand = new RelayCommand<object>(CloseCreateExchangeTrigger.Invoke);
            CreateExchangeCommand = new RelayCommand<object>(CreateExchangeTrigger.Invoke);
            selectFolderCommand = new RelayCommand<object>(SelectFolderTrigger.Invoke);
            #endregion

            // Preferences are applied only when no folder is set, so a folder chosen earlier is
            // kept.
            if (this.SelectedFolder == null)
            {
                FolderInfo folderInfo = InitializeSelectedFolderFromUserPref(defaultFolder, loggedInUserId);
                if (folderInfo != null)
                {
                    SelectedFolder = folderInfo;
                    SelectedFolderPath = SelectedFolder.FolderName;
                }
                else
                {
                    SelectedFolder = null;
                    SelectedFolderPath = Autodesk.DataExchange.Resources.Properties.Resources.CreateExchange_SaveToFolder;
                }
            }
            return this;
        }

        /// <summary>
        /// Forwards any change on the sender as a change of IsCreateExchangeEnable.
        /// </summary>
        private void FilterView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(IsCreateExchangeEnable));
        }

        /// <summary>
        /// Returns null when either argument is empty, when the folder id or path preference is
        /// blank, or when a step throws, which is logged. The folder id is stored under the project
        /// id and the path under "FolderPath-" plus the project id. Hub id, region and project type
        /// are copied from the first cached folder entry for the project, and stay null or default
        /// when none exists.
        /// </summary>
        public FolderInfo InitializeSelectedFolderFromUserPref(string projectId, string loggedInUserId)
        {
            FolderInfo folderDetails = null;
            if (string.IsNullOrEmpty(projectId) || string.IsNullOrEmpty(loggedInUserId))
            {
                return folderDetails;
            }
            try
            {
                string folderId = ApplicationRegistry.UserPrefCached.GetUserPrefValue(projectId, loggedInUserId);
                string folderPath = ApplicationRegistry.UserPrefCached.GetUserPrefValue(string.Format("FolderPath-{0}", projectId), loggedInUserId);
                // Example: project "p1" and user "u1" give the property bag name "p1.u1".
                string propertyBagName = string.Join(".", projectId, loggedInUserId);
                string propertyKey = "folders";

                var projectDetails = ApplicationRegistry.container.GetRequiredService<IStorage>().Get<List<FolderInfo>>(propertyBagName, propertyKey, true);
                if (!string.IsNullOrWhiteSpace(folderId) && !string.IsNullOrWhiteSpace(folderPath))
                {
                    folderDetails = new FolderInfo();
                    folderDetails.ProjectId = projectId;
                    folderDetails.FolderId = folderId;
                    folderDetails.FolderName = folderPath;

                    FolderInfo projectInfo = projectDetails?.FirstOrDefault() ?? null;
                    folderDetails.HubId = projectInfo?.HubId;
                    folderDetails.HubRegion = projectInfo?.HubRegion;
                    if (projectInfo?.ProjectType != null)
                    {
                        folderDetails.ProjectType = (projectInfo?.ProjectType)!;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return folderDetails;
        }

        private void CreateExchangeNameChangedAction(object parameter)
        {
            try
            {
                // Cleared first, so an empty name leaves the flag false.
                IsInvalidValidExchangeName = false;
                if (string.IsNullOrEmpty(ExchangeName))
                {
                    return;
                }
                try
                {
                    // The first attempt allows 0.2 seconds for the match.
                    IsInvalidValidExchangeName = Regex.IsMatch(ExchangeName,
                        Autodesk.DataExchange.Core.Models.Constants.ExchangeNameInvalidExpression,
                        RegexOptions.IgnoreCase,
                        TimeSpan.FromSeconds(0.2));
                }
                catch (RegexMatchTimeoutException)
                {
                    // On timeout the match is retried once with 2 seconds; if that also times out,
                    // the outer catch logs it and treats the name as valid.
                    IsInvalidValidExchangeName = Regex.IsMatch(ExchangeName,
                        Autodesk.DataExchange.Core.Models.Constants.ExchangeNameInvalidExpression,
                        RegexOptions.IgnoreCase, TimeSpan.FromSeconds(2));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                IsInvalidValidExchangeName = false;
            }
            finally
            {
                // Runs on every path, including the early return for an empty name, so the button
                // state always refreshes.
                OnPropertyChanged(nameof(IsCreateExchangeEnable));
            }
        }

        /// <summary>
        /// Re-runs the name check when the control loads; failures are logged, not thrown.
        /// </summary>
        private void CreateExchangeControlLoadedAction(object parameter)
        {
            try
            {
                CreateExchangeNameChangedAction(null);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}

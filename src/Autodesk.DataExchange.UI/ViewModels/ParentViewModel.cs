using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Helpers;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Autodesk.DataExchange.UI.ViewModels.Interfaces;
using Autodesk.DataExchange.UI.ViewModels.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using DataExchange = Autodesk.DataExchange.Core.Models.DataExchange;

namespace Autodesk.DataExchange.UI.ViewModels
{
    /// <summary>
    /// This class returns the window object for corresponding view based on the state of connector
    /// </summary>
    class ParentViewModel : BaseViewModel, IParentViewModel
    {
        #region DataMembers

        /// <summary>
        /// Underline complete view object
        /// </summary>
        private IBaseViewModel viewModel;

        /// <summary>
        /// Exchange object
        /// </summary>
        private IExchange exchange;

        /// <summary>
        /// Main View model
        /// </summary>
        private IMainViewModel mainViewModel;

        /// <summary>
        /// Create Exchange View Model
        /// </summary>
        public ICreateExchangeViewModel CreateExchangeViewModel;

        /// <summary>
        /// Instance of ILogger
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// top position of parentwindow
        /// </summary>
        private double windowTop;

        /// <summary>
        /// left position of parentwindow
        /// </summary>
        private double windowLeft;
        #endregion

        /// <summary>
        /// Getter and setter for the complete view object of Interface IBaseViewModel
        /// </summary>
        public IBaseViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                // Raises the change notification on every set, even when the same view model is
                // assigned again.
                OnPropertyChanged("ViewModel");
            }
        }

        /// <summary>
        /// Getter and Setter for a string variable that holds the name of the active view
        /// </summary>
        public string ActiveViewName { get; set; }

        /// <summary>
        /// Getter and Setter for window closing command which will be fired on closing the parent window.
        /// </summary>
        public ICommand ConnectorClosingCommand { get; set; }

        /// <summary>
        /// Getter and Setter for window loaded command which will be fired when the perent window is loaded.
        /// </summary>
        public ICommand WindowLoadedCommand { get; set; }

        /// <summary>
        /// web url for loading the Exchange application to browser
        /// </summary>
        public string WebUIBrowserPageAddress { get; set; }

        /// <summary>
        /// top position of parentwindow
        /// </summary>
        public double WindowTop
        {
            get { return windowTop; }
            set
            {
                windowTop = value;
                OnPropertyChanged("WindowTop");
            }
        }

        /// <summary>
        /// left position of parentwindow
        /// </summary>
        public double WindowLeft
        {
            get { return windowLeft; }
            set
            {
                windowLeft = value;
                OnPropertyChanged("WindowLeft");
            }
        }

        /// <summary>
        /// Getter property for the ApplicationRegistry
        /// </summary>
        public ApplicationRegistry ApplicationRegistry { get; }

        #region DelegateEventRequests
        /// <summary>
        /// delegate for RequestToGetLoadingViewDelegate
        /// </summary>
        public delegate object RequestToGetLoadingViewDelegate();

        /// <summary>
        /// delegate for RequestToGetFolderSelectionViewDelegate
        /// </summary>
        public delegate object RequestToGetFolderSelectionViewDelegate(IFolderSelectionViewModel folderSelectionViewModel);

        /// <summary>
        /// delegate for RequestToGetCreateExchangeViewDelegate
        /// </summary>
        public delegate object RequestToGetCreateExchangeViewDelegate(ICreateExchangeViewModel createExchangeViewModel);

        /// <summary>
        /// delegate for RequestToGetReadOnlyBrowserExchangeViewDelegate
        /// </summary>
        public delegate void RequestToGetReadOnlyBrowserExchangeViewDelegate(IReadOnlyBrowserViewModel readOnlyBrowserViewModel);

        /// <summary>
        /// delegate for RequestToCloseParentWindowDelegate
        /// </summary>
        public delegate void RequestToCloseParentWindowDelegate();

        /// <summary>
        /// delegate for RequestToShowDeleteConfirmationMessageDelegate.
        /// </summary>
        public delegate bool RequestToShowDeleteConfirmationMessageDelegate(string deleteMessage, string deleteMessageTitle);

        /// <summary>
        /// delegate for RequestToGetLoggerViewDelegate
        /// </summary>
        public delegate object RequestToGetLoggerViewDelegate(Action closeLoggerViewAction);
        #endregion

        #region EventHandler
        /// <summary>
        /// EventHandler for RequestToGetFolderSelectionViewDelegate
        /// </summary>
        public event RequestToGetFolderSelectionViewDelegate RequestToGetFolderSelectionView;

        /// <summary>
        /// EventHandler for CreateExchangeViewDelegate
        /// </summary>
        public event RequestToGetCreateExchangeViewDelegate RequestToGetCreateExchangeView;

        /// <summary>
        /// EventHandler for readOnlyBrowserViewModel
        /// </summary>
        public event RequestToGetReadOnlyBrowserExchangeViewDelegate RequestToGetReadOnlyBrowserExchangeView;

        /// <summary>
        /// EventHandler for LoadingDialogViewDelegate
        /// </summary>
        public event RequestToGetLoadingViewDelegate RequestToGetLoadingView;

        /// <summary>
        /// EventHandler for CloseWindowDelegate
        /// </summary>
        public event RequestToCloseParentWindowDelegate RequestToCloseParentWindow;

        /// <summary>
        /// EventHandler for RequestToShowDeleteConfirmationMessageDelegate.
        /// </summary>
        public event RequestToShowDeleteConfirmationMessageDelegate RequestToShowDeleteConfirmationMessage;

        /// <summary>
        /// EventHandler for GetLoggerViewDelegate
        /// </summary>
        public event RequestToGetLoggerViewDelegate RequestToGetLoggerView;

        /// <summary>
        /// Event handler for advance loading of an exchange
        /// </summary>
        public event Delegates.SyncArgsEventHandler AdvanceLoadExchangeEvent;
        #endregion


        #region ConstructorAndFinalizer
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainViewModel">mainviewmodel object</param>
        /// <param name="applicationRegistry">Application registry object</param>
        public ParentViewModel(IMainViewModel mainViewModel, ApplicationRegistry applicationRegistry)
        {
            this.ApplicationRegistry = applicationRegistry;
            // GetService returns null when the type is not registered, so logger and exchange may
            // be null if the container lacks them.
            logger = this.ApplicationRegistry.container.GetService<ILogger>();
            exchange = this.ApplicationRegistry.container.GetService<IExchange>();
            this.mainViewModel = mainViewModel;
            this.mainViewModel.RevitFileName = this.ApplicationRegistry.Utilities.RevitFileName;
            this.mainViewModel.LoggedinUser = this.ApplicationRegistry.UserDetails.GetCurrentUserName();
            this.mainViewModel.LoggedinUserID = this.ApplicationRegistry.UserDetails.GetCurrentUserID();
            // The main view is the initial content before any trigger swaps panels.
            ViewModel = this.mainViewModel;
            ActiveViewName = this.ApplicationRegistry.Utilities.ViewName;
            this.mainViewModel.ShowLoggerViewTrigger += ShowLoggerView;  //for client to view log if any error occurs
            this.mainViewModel.ShowExchangeViewTrigger += ShowExchangeView;
            this.mainViewModel.ReadOnlyBrowserExchangeViewTrigger += ReadOnlyBrowserExchangeView;
            this.mainViewModel.ShowLoggerViewTrigger += ShowLoggerView;
            // This subscribes on the nested CreateExchangeViewModel, so
            // mainViewModel.CreateExchangeViewModel must already exist when this constructor runs.
            this.mainViewModel.CreateExchangeViewModel.SelectFolderTrigger += SelectFolder;
            ConnectorClosingCommand = new RelayCommand<object>(ConnectorClosingAction);
            WindowLoadedCommand = new RelayCommand<object>(WindowLoadedAction);
            // Runs after every handler above is attached, so triggers raised during initialisation
            // already reach this class.
            this.mainViewModel.InitializeDependencies();
        }

        /// <summary>
        /// Window Loaded Event Action
        /// </summary>
        private void WindowLoadedAction(object parameter)
        {
            try
            {
                // The stored value has the form "top-left" in invariant culture, e.g. "120.5-300"
                // gives top 120.5 and left 300.
                var storedInPrefValue = ApplicationRegistry.UserPrefCached.GetUserPrefValue("WindowLocation", mainViewModel?.LoggedinUserID);
                if (!string.IsNullOrEmpty(storedInPrefValue))
                {
                    string[] preferenceArr = storedInPrefValue.Split('-');
                    // A negative coordinate adds another '-', so "-10-300" splits into three
                    // parts. The stored value is then skipped and the window keeps its default
                    // position.
                    if (preferenceArr.Length == 2)
                    {
                        // A part that is not a number throws here and is logged by the catch
                        // below, leaving the earlier coordinates in place.
                        this.WindowTop = Convert.ToDouble(preferenceArr[0], CultureInfo.InvariantCulture);
                        this.WindowLeft = Convert.ToDouble(preferenceArr[1], CultureInfo.InvariantCulture);
                    }
                }
            }     
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Window Closed event Action
        /// </summary>
        private void ConnectorClosingAction(object parameter)
        {
            try
            {
                // Writes the same "top-left" invariant-culture form that WindowLoadedAction
                // parses, so the two methods must change together.
                string preferenceStr = WindowTop.ToString(CultureInfo.InvariantCulture) + "-" + WindowLeft.ToString(CultureInfo.InvariantCulture);
                this.ApplicationRegistry.UserPrefCached.WriteSettinginUserPref("WindowLocation", preferenceStr, this.ApplicationRegistry.UserDetails.GetCurrentUserID());
                // The preference is only held in the cache until Save runs. GetRequiredService
                // throws if IStorage is not registered, and that is logged below.
                this.ApplicationRegistry.container.GetRequiredService<IStorage>().Save();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        #endregion


        #region PublicMethods
        /// <summary>
        /// Refresh UI with latest changes
        /// </summary>
        public void RefreshUI()
        {
            this.mainViewModel.RevitFileName = this.ApplicationRegistry.Utilities.RevitFileName;
            this.mainViewModel.CreateExchangeViewModel.ExchangeName = this.ApplicationRegistry.Utilities.ViewName;
            // The filter view counts as validated only when the host reports a non-empty view
            // name.
            this.mainViewModel.CreateExchangeViewModel.IsFilterViewValidated = !string.IsNullOrEmpty(this.ApplicationRegistry.Utilities.ViewName);
        }

        /// <summary>
        /// To Show readonly type exchange mainviewwindow
        /// </summary>
        public void ShowMainView(object obj)
        {
            // The null check keeps the current view when no main view model exists.
            if (mainViewModel != null)
            {
                ViewModel = mainViewModel;
            }
        }

        /// <summary>
        /// To get Loading view
        /// </summary>
        public object GetLoadingView()
        {
            return GetLoadingViewRequest();
        }

        /// <summary>
        /// To get FolderSelection View Request
        /// </summary>
        public object GetFolderSelectionView(IFolderSelectionViewModel folderSelectionViewModel)
        {
            return GetFolderSelectionViewRequest(folderSelectionViewModel);
        }

        /// <summary>
        /// To get CreateExchange View
        /// </summary>
        public object GetCreateExchangeView(ICreateExchangeViewModel createExchangeViewModel)
        {
            return GetCreateExchangeViewRequest(createExchangeViewModel);
        }

        /// <summary>
        /// To readonlyBrowser View
        /// </summary>
        public void GetReadOnlyBrowserExchangeView(IReadOnlyBrowserViewModel readOnlyBrowserViewModel)
        {
            GetReadOnlyBrowserExchangeViewRequest(readOnlyBrowserViewModel);
        }

        /// <summary>
        /// To close the window
        /// </summary>
        public void CloseParentWindow()
        {
            CloseParentWindowRequest();
        }

        /// <summary>
        /// To show Delete Confirmation Message
        /// </summary>
        /// <param name="deleteMessage">delete message.</param>
        /// <param name="deleteMessageTitle">delete message title.</param>
        public bool ShowDeleteConfirmationMessage(string deleteMessage, string deleteMessageTitle)
        {
            return ShowDeleteConfirmationMessageRequest(deleteMessage, deleteMessageTitle);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// To get FolderSelection View delegate request
        /// </summary>
        private object GetFolderSelectionViewRequest(IFolderSelectionViewModel folderSelectionViewModel)
        {
            if (RequestToGetFolderSelectionView != null)
            {
                // With several subscribers, only the last handler's returned view is kept.
                return RequestToGetFolderSelectionView.Invoke(folderSelectionViewModel);
            }
            // Without a subscriber no view is built, and callers receive null.
            return null;
        }
        /// <summary>
        /// To get Create Exchange View delegate request 
        /// </summary>
        private object GetCreateExchangeViewRequest(ICreateExchangeViewModel createExchangeViewModel)
        {
            if (RequestToGetCreateExchangeView != null)
            {
                return RequestToGetCreateExchangeView.Invoke(createExchangeViewModel);
            }
            return null;
        }
        /// <summary>
        /// To get ReadOnly Browser Exchange View delegate request
        /// </summary>
        private void GetReadOnlyBrowserExchangeViewRequest(IReadOnlyBrowserViewModel readOnlyBrowserViewModel)
        {
            if (RequestToGetReadOnlyBrowserExchangeView != null)
            {
                RequestToGetReadOnlyBrowserExchangeView.Invoke(readOnlyBrowserViewModel);
            }
        }
        
        /// <summary>
        /// To get Loading View delegate request
        /// </summary>
        private object GetLoadingViewRequest()
        {
            if (RequestToGetLoadingView != null)
            {
                return RequestToGetLoadingView.Invoke();
            }
            return null;
        }
        /// <summary>
        /// To close ParentWindow request
        /// </summary>
        private void CloseParentWindowRequest()
        {
            if (RequestToCloseParentWindow != null)
            {
                // Does nothing when no window has subscribed.
                RequestToCloseParentWindow.Invoke();
            }
        }
        /// <summary>
        /// It gets the Exchnage URNs for all resources.
        /// </summary>
        public IEnumerable<string> GetExchangeUrns()
        {
            // This is a deferred iterator. Items is read only when the result is enumerated, so
            // the URNs reflect the list at that moment, not at the call.
            foreach (var item in this.mainViewModel.Items)
            {
                yield return item.FileURN;
            }
        }

        /// <summary>
        /// To show DeleteConfirmationMessage request to the client.
        /// </summary>
        private bool ShowDeleteConfirmationMessageRequest(string deleteMessage, string deleteMessageTitle)
        {
            if (RequestToShowDeleteConfirmationMessage != null)
            {
                // With several subscribers, the last handler decides the answer.
                return RequestToShowDeleteConfirmationMessage.Invoke(deleteMessage, deleteMessageTitle);
            }
            // Without a handler the deletion counts as not confirmed.
            return false;
        }

        /// <summary>
        /// Shows the Exchange View
        /// </summary>
        public void ShowExchangeView(object obj)
        {
            IProjectInfo projectCategory = this.mainViewModel.CreateExchangeViewModel.FolderSelectionViewModel.SelectedProject;
            // The view is requested before its dependencies are initialised. The loaded flag is
            // set last so the control is shown only once both steps have run.
            this.mainViewModel.CreateExchangeView = GetCreateExchangeView(this.mainViewModel.CreateExchangeViewModel);
            // Null-conditional access yields a null user id when mainViewModel is null.
            this.mainViewModel.CreateExchangeViewModel.InitializeDependecies(mainViewModel?.LoggedinUserID);
            this.mainViewModel.IsCreatExchangeControlLoaded = true;
        }

        /// <summary>
        /// Reads the exchange in read only format
        /// </summary>
        public void ReadOnlyBrowserExchangeView(object obj)
        {
            // GetRequiredService throws if IReadOnlyBrowserViewModel is not registered.
            var readOnlyBrowserViewModel = this.ApplicationRegistry.container.GetRequiredService<IReadOnlyBrowserViewModel>();
            GetReadOnlyBrowserExchangeView(readOnlyBrowserViewModel);
        }

        /// <summary>
        /// To get Logger View
        /// </summary>
        public object GetLoggerView()
        {
            // Unlike the other requests this has no null check, so a RequestToGetLoggerView
            // handler must be attached before this runs.
            return RequestToGetLoggerView.Invoke(CloseLoggerView);
        }

        /// <summary>
        /// Shows the Logger View
        /// </summary>
        public void ShowLoggerView(object obj)
        {
            // CloseLoggerView is passed to the view so it can clear the loaded flag when the user
            // closes it.
            this.mainViewModel.LoggerView = GetLoggerView();
            this.mainViewModel.IsLogViewControlLoaded = true;
        }
        /// <summary>
        /// Closes the LoggerView
        /// </summary>
        private void CloseLoggerView()
        {
            this.mainViewModel.IsLogViewControlLoaded = false;
        }

        /// <summary>
        /// Shows select Folder View
        /// </summary>
        private void SelectFolder(object obj)
        {
            // The create-exchange control is hidden before the folder selection view is built, so
            // the two panels are never loaded together.
            this.mainViewModel.IsCreatExchangeControlLoaded = false;
            this.mainViewModel.FolderSelectionView = GetFolderSelectionViewRequest(this.mainViewModel.CreateExchangeViewModel.FolderSelectionViewModel);
            this.mainViewModel.IsSelectFolderControlLoaded = true;
        }

        /// <summary>
        /// Advance Load the Exchange delegate handler
        /// </summary>
        /// <param name="arg">exchange uuid</param>
        public void AdvanceLoadExchangeAction(object arg)
        {
            // The argument is passed through unchanged, and nothing happens when no handler is
            // attached.
            AdvanceLoadExchangeEvent?.Invoke(arg);
        }

        /// <summary>
        /// Advance load exchange button enabled/Disabled method. 
        /// </summary>
        public bool CanAdvanceLoadExchangeAction()
        {
            // The advance load action is enabled only while at least one handler is subscribed, so
            // it turns on or off as handlers attach or detach.
            return AdvanceLoadExchangeEvent != null;
        }
        #endregion
    }
}

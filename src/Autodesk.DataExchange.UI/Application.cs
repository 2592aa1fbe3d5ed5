using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Interfaces;
using Autodesk.DataExchange.UI.ViewModels;
using static Autodesk.DataExchange.UI.ViewModels.Delegates;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Microsoft.Extensions.DependencyInjection;
using WpfApplication;
using System;
using System.Windows;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// The Application class is used to open the Data Exchange Library side panel. Call Show() to display the panel.
    /// </summary>
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public class Application : Interfaces.IApplication
    {
        /// <summary>
        /// This property will hold the state of SelectFolderControl is loaded or not
        /// </summary>
        private bool? isSelectFolderControlLoaded = null;

        /// <summary>
        /// This property will hold the state of CreateExchange is loaded or not
        /// </summary>
        private bool? isCreatExchangeControlLoaded = null;

        /// <summary>
        /// This property will hold the state of full refresh or partial refresh of data exchange UI
        /// </summary>
        private bool isDoFullRefresh = false;

        /// <summary>
        /// The sdkOptions property consists SDK settings
        /// </summary>
        private SDKOptions sdkOptions = null;

        /// <summary>
        /// The MainWindow property defines entry point for the DataExchange component. getter will return null if it's not set
        /// </summary>
        private Window mainWindow;

        /// <summary>
        /// MainView ViewModel instance for the WPF Application
        /// </summary>
        private IBaseViewModel viewModel;

        /// <summary>
        /// Holds the service collection and built container that every service below is registered
        /// in and resolved from.
        /// </summary>
        private ApplicationRegistry ApplicationRegistry { get; }

        /// <summary>
        /// This MUST be set before the Show and SetDocumentName can be called.
        /// </summary>
        private ILogger Logger { get; set; }

        public Window WindowHandle => mainWindow;

        private string currentDocumentName = "Default Document";
        private string exchangeName = "New Exchange";


        /// <summary>
        /// This is the constructor for the Data Exchange Application.
        /// </summary>
        /// <param name="exchangeModel">The key item is the exchange; it provides all access to it.</param>
        /// <param name="uiConfiguration">The UI configuration.</param>
        public Application(BaseExchangeModel exchangeModel, Configuration uiConfiguration)
        {
            //  Register all of the services in the main dependency injection
            var client = exchangeModel.Client as Client;
            // If the model's Client is not a Client, sdkOptions is null and several registrations
            // below receive null values.
            sdkOptions = client?.SDKOptions;
            ApplicationRegistry = new ApplicationRegistry();
            // The registry registers itself so resolved services can depend on it.
            ApplicationRegistry.collection.AddSingleton(ApplicationRegistry);
            ApplicationRegistry.collection.AddSingleton<IExchange>(exchangeModel);
            ApplicationRegistry.collection.AddSingleton(client?.EventsController);
            ApplicationRegistry.collection.AddSingleton<IAuth>(sdkOptions?.AuthProvider);

            // Analytics is registered only when configured.
            if (sdkOptions?.AdpAnalytics != null)
                ApplicationRegistry.collection.AddSingleton<ADPAnalytics.IAdpAnalytics>(sdkOptions?.AdpAnalytics);

            // added services those are needed within the UI project
            var reader = exchangeModel as IExchangeReader;
            var writer = exchangeModel as IExchangeWriter;

            // The reader and writer are registered only when the model implements them. Resolving
            // an absent one later throws.
            if (reader != null)
                ApplicationRegistry.collection.AddSingleton(reader);

            if (writer != null)
                ApplicationRegistry.collection.AddSingleton(writer);

            ApplicationRegistry.collection.AddSingleton(sdkOptions?.Storage);

            ApplicationRegistry.collection.AddSingleton(sdkOptions?.Logger);
            ApplicationRegistry.collection.AddSingleton(sdkOptions?.HostingProvider);

            // Init runs after every registration above and before any resolution below.
            ApplicationRegistry.Init();

            //Set Application Mode with respect to exchange functionality
            ApplicationRegistry.Utilities.ApplicationMode = ApplicationMode.ReadWrite;
            // Both interfaces, or neither, leave ReadWrite. Writer only gives WriteOnly, and
            // reader only gives ReadOnly.
            if (writer != null && reader == null)
            {
                ApplicationRegistry.Utilities.ApplicationMode = ApplicationMode.WriteOnly;
            }
            else if (writer == null && reader != null)
            {
                ApplicationRegistry.Utilities.ApplicationMode = ApplicationMode.ReadOnly;
            }

            // The logger is resolved here because SetConnectorVersion logs through it.
            Logger = ApplicationRegistry.container.GetRequiredService<ILogger>();

            var parentView = ApplicationRegistry.container.GetRequiredService<IParentViewModel>();

            mainWindow = new MainWindow(parentView)
            {
                Utilities = ApplicationRegistry.Utilities,
                Logger = Logger
            };
            ApplicationRegistry.Utilities.ParentViewModel = parentView;
            ApplicationRegistry.Utilities.ParentWindowDispatcher = mainWindow.Dispatcher;

            // The casts on the next lines assume this data context is an IParentViewModel. Any
            // other type throws NullReferenceException there.
            viewModel = mainWindow.DataContext as IBaseViewModel;

            (viewModel as IParentViewModel).WebUIBrowserPageAddress = Constants.WebUIAddress;
            (mainWindow as IMainWindowView).Refresh(currentDocumentName, exchangeName, false);
            ((viewModel as IParentViewModel).ViewModel as IMainViewBaseViewModel).ApplicationBasePath = sdkOptions?.ConnectorRootPath;

            // Viewable progress events are wired only when the model can write.
            if (writer != null)
            {
                writer.ViewableGenerationStarted += ExchangeModel_ViewableGenerationStarted;
                writer.ViewableGenerationCompleted += ExchangeModel_ACCViewableGenerated;
            }

            // This reads sdkOptions without a null check.
            SetConnectorVersion(sdkOptions, uiConfiguration);

            var folderSelectionViewModel = (FolderSelectionViewModel)ApplicationRegistry.container.GetRequiredService<IFolderSelectionViewModel>();

            // These run after SetConnectorVersion, which set the feedback URL and connector name
            // on the main view model that they copy from.
            SetFeedBackURL(folderSelectionViewModel);
            SetConnectorName(folderSelectionViewModel);

            EnableAPIEvents();
        }

        /// <summary>
        /// This method used to set FeedBack URL.
        /// </summary>
        private void SetFeedBackURL(FolderSelectionViewModel folderSelectionViewModel)
        {
            folderSelectionViewModel.FeedBackURL = ((viewModel as IParentViewModel)?.ViewModel as MainViewModel)?.FeedBackURL;
        }
        
        /// <summary>
        /// This method used to set Connector Name.
        /// </summary>
        private void SetConnectorName(FolderSelectionViewModel folderSelectionViewModel)
        {
            folderSelectionViewModel.ConnectorName = ((viewModel as IParentViewModel)?.ViewModel as MainViewModel)?.ConnectorName;
        }

        /// <summary>
        /// Will be triggered from library when the viewable generation starts
        /// </summary>
        /// <param name="sender">ViewableDetails</param>
        /// <param name="e">EventArgs</param>
        private void ExchangeModel_ViewableGenerationStarted(object sender, EventArgs e)
        {
            // Events whose sender is not a ViewableDetails are ignored.
            if (sender is ViewableDetails task)
                (((viewModel as IParentViewModel).ViewModel) as IMainViewModel).ViewableGenerationStarted(task);
        }

        /// <summary>
        /// Will be triggered from library when the viewable generation is completed
        /// </summary>
        /// <param name="sender">ViewableDetails</param>
        /// <param name="e">EventArgs</param>
        private void ExchangeModel_ACCViewableGenerated(object sender, EventArgs e)
        {
            if (sender is ViewableDetails task)
                (((viewModel as IParentViewModel).ViewModel) as IMainViewModel).ViewableGenerated(task);
        }

        /// <summary>
        /// Enable the APIEvents Exchange selection Changed
        /// </summary>
        private void EnableAPIEvents()
        {
            if (viewModel is IParentViewModel parentViewModel)
            {
                if (parentViewModel.ViewModel is IMainViewModel mainViewModel)
                {
                    mainViewModel.ExchangeSelectionChangedEvent += MainViewModel_ExchangeSelectionChangedEvent;
                }
            }
        }

        private void SetConnectorVersion(SDKOptions sdkOptions, Configuration configuration)
        {
            // The view model is filled only when the expected chain of view models is present. The
            // logging below runs regardless.
            if (viewModel is IParentViewModel parentViewModel)
            {
                if (parentViewModel.ViewModel is IMainViewModel mainViewModel)
                {
                    mainViewModel.ConnectorName = sdkOptions.ConnectorName;
                    mainViewModel.ConnectorVersion = sdkOptions.ConnectorVersion;
                    mainViewModel.HostingProductID = sdkOptions.HostApplicationName;
                    mainViewModel.HostingProductVersion = sdkOptions.HostApplicationVersion;
                    mainViewModel.FeedBackURL = configuration.FeedBackURL;
                    mainViewModel.ConnectorLatestVersionCallback = configuration.ConnectorLatestVersionInfoCallback;
                }
            }

            Logger.Information("********************************************************************************", nameof(SetConnectorVersion));
            Logger.Information($"Connector Name: {sdkOptions.ConnectorName}, Connector Version: {sdkOptions.ConnectorVersion}", nameof(SetConnectorVersion));
            Logger.Information("********************************************************************************", nameof(SetConnectorVersion));
        }

        internal T GetServiceInstance<T>()
        {
            // Throws when T is not registered.
            return ApplicationRegistry.container.GetRequiredService<T>();
        }

        /// <summary>
        /// Refresh the Data Exchange. This may clear the file selection, exchanges, etc and move user back to folder selection.
        /// </summary>
        /// <returns>The same window handle.</returns>
        public IApplication Refresh()
        {
            (mainWindow as IMainWindowView).Refresh(currentDocumentName, exchangeName, isDoFullRefresh);
            // The full-refresh flag is consumed once. The next refresh is partial unless the
            // document name changes again.
            isDoFullRefresh = false;

            return this;
        }


        /// <summary>
        /// Set the document name. Called by the host when the document name has changed so the library can display it.
        /// </summary>
        /// <param name="documentName">name of the document the is currently active in the host application</param>
        public void SetDocumentName(string documentName)
        {
            if (mainWindow is IMainWindowView mainWindowView)
                mainWindowView.SetDocumentName(documentName);

            // Only an actual change of name requests a full refresh on the next Refresh call.
            if (currentDocumentName.Equals(documentName) == false)
            {
                isDoFullRefresh = true;
            }

            currentDocumentName = documentName;
        }

        /// <summary>
        /// Show the selection panel.
        /// </summary>
        /// <returns>The same window handle.</returns>
        public IApplication Show()
        {
            // Show always performs a partial refresh.
            mainWindow.Show();
            (mainWindow as IMainWindowView).Refresh(currentDocumentName, exchangeName, false);

            return this;
        }

        /// <summary>
        /// Hide the selection panel.
        /// </summary>
        /// <returns>The same window handle.</returns>
        public IApplication Hide()
        {
            mainWindow.Hide();
            return this;
        }

        /// <summary>
        /// Close the selection panel.
        /// </summary>
        /// <returns>The same window handle.</returns>
        public IApplication Close()
        {
            mainWindow.Close();
            return this;
        }

        /// <summary>
        /// This method is used to show the notification as per Message passed.
        /// </summary>
        /// <param name="message">Notification message</param>
        /// <param name="notificationType">enum provides types of notification messages</param>
        public void ShowNotification(string message, NotificationType notificationType)
        {
            if (viewModel is IParentViewModel parentViewModel)
            {
                if (parentViewModel.ViewModel is IMainViewModel mainViewModel)
                {
                    // The popup lock is lowered just for this message and set again afterward.
                    mainViewModel.LockDisplayPopup = false;
                    mainViewModel.IsNotificationLoading = true;
                    mainViewModel.DisplayMessage(message, notificationType);
                    mainViewModel.LockDisplayPopup = true;
                }
            }
        }

        /// <summary>
        /// This method is used to clear all notifications displayed
        /// </summary>
        public void ClearAllNotification()
        {
            if (viewModel is IParentViewModel parentViewModel)
            {
                if (parentViewModel.ViewModel is IMainViewModel mainViewModel)
                {
                    // The lock is left lowered after clearing, unlike after showing a
                    // notification.
                    mainViewModel.LockDisplayPopup = false;
                    mainViewModel.DisplayMessage(string.Empty, NotificationType.Information);
                    mainViewModel.LockDisplayPopup = false;
                    mainViewModel.IsNotificationLoading = false;
                }
            }
        }

        /// <summary>
        /// This method is used to display the busy indicator on Dashboard
        /// </summary>
        /// <param name="message">Message to display</param>
        public void ShowBusyMessage(string message)
        {
            // Restoring any saved states first ensures a second busy message does not save the
            // already hidden values as the states to restore.
            ClearBusyMessage();
            if (viewModel is IParentViewModel parentViewModel)
            {
                if (parentViewModel.ViewModel is IMainViewModel mainViewModel)
                {
                    // Both controls are hidden while busy, and their previous states are kept for
                    // ClearBusyMessage to restore.
                    isCreatExchangeControlLoaded = mainViewModel.IsCreatExchangeControlLoaded;
                    mainViewModel.IsCreatExchangeControlLoaded = false;

                    isSelectFolderControlLoaded = mainViewModel.IsSelectFolderControlLoaded;
                    mainViewModel.IsSelectFolderControlLoaded = false;

                    mainViewModel.UpdateExchangeLoadingStatus(true, message);
                }
            }
        }

        /// <summary>
        /// This method is used to clear the busy indicator on Dashboard
        /// </summary>
        public void ClearBusyMessage()
        {
            if (viewModel is IParentViewModel parentViewModel)
            {
                if (parentViewModel.ViewModel is IMainViewModel mainViewModel)
                {
                    mainViewModel.UpdateExchangeLoadingStatus(false, string.Empty);

                    // Null means nothing was saved. Resetting after restoring stops a later clear
                    // from reapplying stale states.
                    if (isCreatExchangeControlLoaded is not null)
                    {
                        mainViewModel.IsCreatExchangeControlLoaded = (bool)isCreatExchangeControlLoaded;
                        isCreatExchangeControlLoaded = null;
                    }

                    if (isSelectFolderControlLoaded is not null)
                    {
                        mainViewModel.IsSelectFolderControlLoaded = (bool)isSelectFolderControlLoaded;
                        isSelectFolderControlLoaded = null;
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to set exchangeName 
        /// </summary>
        /// <param name="exchangeName">Exchange name to set</param>
        public void SetExchangeName(string exchangeName)
        {
            try
            {
                // Errors here are logged and swallowed. The stored name changes only if resolution
                // succeeded.
                var createExchangeViewModel = ApplicationRegistry.container.GetRequiredService<ICreateExchangeViewModel>();

                if (createExchangeViewModel is not null)
                {
                    var previousExchangeName = createExchangeViewModel.ExchangeName;
                    createExchangeViewModel.ExchangeName = exchangeName;
                    Logger.Debug("Exchange name is changed from " + previousExchangeName + " to " + exchangeName, nameof(SetExchangeName));
                }
                else
                    Logger.Debug("Instance of ICreateExchangeViewModel is getting null", nameof(SetExchangeName));

                // The stored name is passed to later Refresh and Show calls.
                this.exchangeName = exchangeName;
            }
            catch (Exception ex)
            {
                Logger.Error("Setting exchange name is failed", nameof(SetExchangeName));
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// This method is used to get exchangeName 
        /// </summary>
        /// <returns>Exchange name</returns>
        public string GetExchangeName()
        {
            try
            {
                var createExchangeViewModel = ApplicationRegistry.container.GetRequiredService<ICreateExchangeViewModel>();

                if (createExchangeViewModel is not null)
                    return createExchangeViewModel.ExchangeName;
                else
                    Logger.Debug("Instance of ICreateExchangeViewModel is getting null", nameof(GetExchangeName));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Returns null whenever the name could not be read.
            return null;
        }

        /// <summary>
        /// This API Event handler will invoked when Exchange Selection is changed
        /// </summary>
        public event SyncArgsEventHandler ExchangeSelectionChangedEvent;
        private void MainViewModel_ExchangeSelectionChangedEvent(object obj)
        {
            // Forwards the main view model's selection change to this class's subscribers.
            if (ExchangeSelectionChangedEvent != null)
                ExchangeSelectionChangedEvent(obj);
        }

        /// <summary>
        /// This is the Event handler added which will handover to Library
        /// </summary>
        private SyncArgsEventHandler advanceLoadExchangeEvent;
        public event SyncArgsEventHandler AdvanceLoadExchangeEvent
        {
            add
            {
                // The forwarder is attached to the parent view model only for the first handler.
                // It is detached once the last handler is removed, so it is never attached twice.
                if (viewModel is IParentViewModel parentViewModel)
                {
                    if (advanceLoadExchangeEvent == null)
                        parentViewModel.AdvanceLoadExchangeEvent += AdvanceLoadExchange_Event;
                }
                advanceLoadExchangeEvent += value;
            }
            remove
            {
                advanceLoadExchangeEvent -= value;
                if(viewModel is IParentViewModel parentViewModel)
                {
                   if (advanceLoadExchangeEvent == null)
                        parentViewModel.AdvanceLoadExchangeEvent -= AdvanceLoadExchange_Event;
                }
            }
        }
        private void AdvanceLoadExchange_Event(object obj)
        {
            if (advanceLoadExchangeEvent != null)
                advanceLoadExchangeEvent(obj);
        }
    }
}

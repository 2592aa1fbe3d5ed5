/*
 * Turns requests that the parent view model raises as events into WPF views and dialogs. The
 * constructor copies the registry and web page address from the view model, keeps the host window,
 * and then subscribes one handler per request event. Most handlers build a fresh UserControl, set
 * its DataContext and hand it back to the raising view model. The read-only browser request
 * instead starts a DXWebUI, and the close and delete-confirmation requests act on the host window
 * or a message box.
 */
using Autodesk.DataExchange.UI.Interfaces;
using Autodesk.DataExchange.UI.ViewModels;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Autodesk.DataExchange.UI
{
    internal class EventListener
    {
        /// <summary>
        /// Copied from the view model at construction and passed to each LoggerViewModel built for
        /// a logger view.
        /// </summary>
        private ApplicationRegistry ApplicationRegistry { set; get; }
        private ParentViewModel parentViewModel { set; get; }
        private Window parentWindow { set; get; }
        /// <summary>
        /// Captured once in the constructor, so a later change on the view model does not reach the
        /// DXWebUI instances created here.
        /// </summary>
        private string webUIBrowserPageAddress { set; get; }

        /// <summary>
        /// Event Listener that will create new windows based on the RequestTooGet commands and pass an action to pass data back to the calling class
        /// </summary>
        public EventListener(IParentViewModel viewModel, Window window)
        {
            // The request events and their nested delegate types are reached through the concrete
            // ParentViewModel, not through the interface.
            parentViewModel = viewModel as ParentViewModel;
            ApplicationRegistry = parentViewModel.ApplicationRegistry;
            parentWindow = window;
            webUIBrowserPageAddress = parentViewModel.WebUIBrowserPageAddress;
            // Subscription runs last, after every field that the handlers read has been set.
            RegisterEventLister();
        }
        private void RegisterEventLister()
        {
            if (parentViewModel == null)
                return;

            // Each handler's return value goes back to the code that raised the event, so the view
            // model receives the built control or the dialog answer.
            parentViewModel.RequestToGetFolderSelectionView +=
                new ParentViewModel.RequestToGetFolderSelectionViewDelegate(RequestToGetFolderSelectionView);
            parentViewModel.RequestToGetCreateExchangeView +=
                new ParentViewModel.RequestToGetCreateExchangeViewDelegate(RequestToGetCreateExchangeView);
            parentViewModel.RequestToGetReadOnlyBrowserExchangeView +=
                new ParentViewModel.RequestToGetReadOnlyBrowserExchangeViewDelegate(RequestToGetReadOnlyBrowserExchangeView);
            parentViewModel.RequestToGetLoadingView +=
                new ParentViewModel.RequestToGetLoadingViewDelegate(RequestToGetLoadingView);
            parentViewModel.RequestToCloseParentWindow +=
                new ParentViewModel.RequestToCloseParentWindowDelegate(RequestToCloseParentWindow);
            parentViewModel.RequestToShowDeleteConfirmationMessage +=
                new ParentViewModel.RequestToShowDeleteConfirmationMessageDelegate(RequestToShowDeleteConfirmationMessage);
            parentViewModel.RequestToGetLoggerView +=
                new ParentViewModel.RequestToGetLoggerViewDelegate(RequestToGetLoggerView);
        }

        public UserControl RequestToGetFolderSelectionView(IFolderSelectionViewModel folderSelectionViewModel)
        {
            FolderSelection folderSelection = new FolderSelection();

            //Refresh the Folder Selection View on Msg Panel Detection
            //After Clicking OK the Data will be reloaded anyway - if no Window is existing
            if (folderSelectionViewModel != null && folderSelectionViewModel.NoAccFolderAccess)
            {
                (folderSelectionViewModel as FolderSelectionViewModel)?.RefreshCommand.Execute(null);
            }

            folderSelection.DataContext = folderSelectionViewModel;
            return folderSelection;
        }

        public UserControl RequestToGetCreateExchangeView(ICreateExchangeViewModel createExchangeViewModel)
        {
            CreateExchangeView createExchangeView = new CreateExchangeView
            {
                DataContext = createExchangeViewModel
            };
            return createExchangeView;
        }

        public void RequestToGetReadOnlyBrowserExchangeView(IReadOnlyBrowserViewModel readOnlyBrowserViewModel)
        {
            // Nothing is returned, because DXWebUI is given the parent view model and host window
            // itself and is started at once with Run.
            DXWebUI webUIView = new DXWebUI(readOnlyBrowserViewModel, parentViewModel, webUIBrowserPageAddress, parentWindow);
            webUIView.Run();
        }

        public UserControl RequestToGetLoadingView()
        {
            // A new loading view model and view are created on every request, and none is reused.
            LoadingViewModel loadingViewModel = new LoadingViewModel(true, string.Empty);

            LoadingView loadingView = new LoadingView();
            loadingView.DataContext = loadingViewModel;

            return loadingView;
        }

        public UserControl RequestToGetLoggerView(Action closeLoggerAction)
        {
            // Each logger view gets its own view model, built from the shared registry and
            // carrying the caller's close action.
            ILoggerViewModel loggerViewModel = new LoggerViewModel(ApplicationRegistry);
            loggerViewModel.CloseLoggerViewAction = closeLoggerAction;
            LoggerView loggerView = new LoggerView();
            loggerView.DataContext = loggerViewModel;
            return loggerView;
        }

        public void RequestToCloseParentWindow()
        {
            parentWindow.Close();
        }

        public bool RequestToShowDeleteConfirmationMessage(string deleteMessage, string deleteMessageTitle)
        {
            // Blocks until the user answers. Only No returns false, and every other result counts
            // as confirmation.
            MessageBoxResult result = MessageBox.Show(deleteMessage, deleteMessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.No)
                return false;

            return true;
        }
    }
}

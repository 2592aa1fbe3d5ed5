/*
 * Hosts the parent view model in a window and lets outside code push the current file and view
 * names into it. The constructor binds the view model and builds an EventListener that answers the
 * view model's requests using this window. Refresh and SetDocumentName both expect Utilities to
 * have been assigned and the DataContext to be an IParentViewModel.
 */
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Helpers;
using Autodesk.DataExchange.UI.Interfaces;
using Autodesk.DataExchange.UI.ViewModels.Helpers;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Autodesk.DataExchange.UI.WebUI;
using System;
using System.ComponentModel;
using System.Windows;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    internal partial class MainWindow : Window, IMainWindowView
    {
        private EventListener eventListener;

        public ILogger Logger { get; set; }

        public ViewModels.Utilities Utilities { get; set; }

        public MainWindow(IParentViewModel viewModel)
        {
            this.InitializeComponent();
            // Subscribed before the window is shown because SourceInitialized fires once the
            // native window handle exists, and the icon is removed at that point.
            SourceInitialized += new EventHandler(Window1_SourceInitialized);
            eventListener = new EventListener(viewModel, this);
            this.DataContext = viewModel;
        }

        public void Refresh(string filename, string viewName, bool forceRefresh = false)
        {
            SetUtilitiesData(filename, viewName);
            IParentViewModel parentViewModel = this.DataContext as IParentViewModel;
            parentViewModel.RefreshUI();
            // With forceRefresh set, the file name is also copied to the main view model, and its
            // exchanges are requested again through GetExchangesAsync.
            if (forceRefresh)
            {
                IMainViewModel mainViewModel = parentViewModel.ViewModel as IMainViewModel;
                mainViewModel.RevitFileName = Utilities.RevitFileName;
                mainViewModel.GetExchangesAsync(null);
            }
        }

        public void SetDocumentName(string documentName)
        {
            // Any failure, such as Utilities being unset or a view model that is not an
            // IMainViewModel, is logged when Logger is set and otherwise dropped.
            try
            {
                this.Utilities.RevitFileName = documentName;
                var iParentViewModel = (this.DataContext as IParentViewModel);
                var iMainViewModel = (iParentViewModel.ViewModel as IMainViewModel);
                iMainViewModel.RevitFileName = this.Utilities.RevitFileName;
            }
            catch (Exception ex)
            {
                Logger?.Error(ex);
            }
        }

        void SetUtilitiesData(string filename, string viewName)
        {
            Utilities.RevitFileName = filename;
            Utilities.ViewName = viewName;
        }

        private void Window1_SourceInitialized(object sender, EventArgs e)
        {
            IconHelper.RemoveIcon(this);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {

        }
    }
}

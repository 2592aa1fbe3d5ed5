/*
 * Feeds the log viewer. When the view signals that its control has loaded, the saved notifications
 * from MainViewBaseViewModel are copied into the observable Logs collection that the view binds
 * to. Closing is handed to CloseLoggerViewAction, which the owning view sets. Version-update links
 * open in the default browser only when they are absolute http or https URLs.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Microsoft.Extensions.DependencyInjection;

namespace Autodesk.DataExchange.UI.ViewModels
{
    using Core = global::Autodesk.DataExchange.Core;

    /// <summary>
    /// This interface provides the logger view model support to DX UI views
    /// </summary>
    internal class LoggerViewModel : BaseViewModel, ILoggerViewModel
    {
        private ILogger logger;
        /// <summary>
        /// Set by the owning view; while it is null, the close command does nothing.
        /// </summary>
        public Action CloseLoggerViewAction { get; set; }
        /// <summary>
        /// Each entry holds a time stamp, a notification type and two strings, in the shape
        /// returned by GetSavedNotifications.
        /// </summary>
        public ObservableCollection<Tuple<DateTime, Core.Enums.NotificationType, string, string>> Logs { get; }
        public ICommand CloseCommand { get; }
        public ICommand ControlLoadedCommand { get; }

        public ICommand VersionUpdateDownloadLinkClickedCommand { get; set; }

        public ApplicationRegistry ApplicationRegistry { get; }

        /// <summary>
        /// To initialize the log view item
        /// </summary>
        public LoggerViewModel(ApplicationRegistry applicationRegistry)
        {
            ApplicationRegistry = applicationRegistry;
            logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
            Logs = new ObservableCollection<Tuple<DateTime, Core.Enums.NotificationType, string, string>>();
            CloseCommand = new RelayCommand<object>(CloseLoggerView);
            ControlLoadedCommand = new RelayCommand<object>(ControlLoadedAction);
            VersionUpdateDownloadLinkClickedCommand = new RelayCommand<object>(VersionUpdateDownloadLinkClickedAction);
        }

        private void CloseLoggerView(object parameter)
        {
            CloseLoggerViewAction?.Invoke();
        }

        private void ControlLoadedAction(object parameter)
        {
            LoadLogsAction();
        }

        private void LoadLogsAction()
        {
            try
            {
                // Cleared first so a repeated load replaces the entries instead of duplicating
                // them.
                Logs.Clear();
                var notifications = MainViewBaseViewModel.GetSavedNotifications();
                foreach (var notification in notifications)
                    Logs.Add(notification);
            }
            catch (Exception ex)
            {
                // A failure part-way keeps the entries already added and is only logged, so the
                // view stays usable.
                logger.Error(ex);
            }
        }

        private void VersionUpdateDownloadLinkClickedAction(object parameter)
        {
            // A parameter that is not a string becomes null and is ignored.
            var uRL = parameter as string;
            if (string.IsNullOrEmpty(uRL))
                return;

            // Links with other schemes, such as file or mailto, are dropped, so only web links
            // reach the shell.
            if (Uri.TryCreate(uRL, UriKind.Absolute, out Uri uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
            {
                var startInfo = new ProcessStartInfo(uRL)
                {
                    UseShellExecute = true
                };
                Process.Start(startInfo);
            }
        }
    }
}

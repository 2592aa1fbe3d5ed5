/*
 * Describes the log panel. It binds a collection of entries, each a tuple of a time, a
 * NotificationType and two strings, and adds commands for load, close and a version-update
 * download link.
 */
using Autodesk.DataExchange.Core.Enums;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface ILoggerViewModel : IBaseViewModel
    {
        #region properties 
        ObservableCollection<Tuple<DateTime, NotificationType, string, string>> Logs { get; }

        ICommand CloseCommand { get; }

        /// <summary>
        /// Settable, so the owner can supply what happens when the panel closes.
        /// </summary>
        Action CloseLoggerViewAction { get; set; }

        ICommand ControlLoadedCommand { get; }

        ICommand VersionUpdateDownloadLinkClickedCommand { get; set; }
        #endregion

    }
}

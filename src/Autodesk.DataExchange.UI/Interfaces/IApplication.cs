using Autodesk.DataExchange.Core.Enums;
using static Autodesk.DataExchange.UI.ViewModels.Delegates;
using System;
using System.Windows;

namespace Autodesk.DataExchange.UI.Interfaces
{
    /// <summary>
    /// The IApplication interface represents the contract of the application entity.
    /// </summary>
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://docs.example/developers_guide/overview/")]
    public interface IApplication
    {
        #region public methods

        /// <summary>
        /// Application window handle.
        /// </summary>
        Window WindowHandle { get; }

        /// <summary>
        /// Refreshes the current object.
        /// </summary>
        /// <returns>The current Application object.</returns>
        IApplication Refresh();

        /// <summary>
        /// Sets the current document name.
        /// </summary>
        /// <param name="documentName">Document name.</param>
        void SetDocumentName(string documentName);

        /// <summary>
        /// Shows the current object.
        /// </summary>
        /// <returns>The current Application object.</returns>
        IApplication Show();

        /// <summary>
        /// Hides the current object.
        /// </summary>
        /// <returns>The current Application object.</returns>
        IApplication Hide();

        /// <summary>
        /// Closes the current object.
        /// </summary>
        /// <returns>The current Application object.</returns>
        IApplication Close();

        /// <summary>
        /// Displays the specified notification message on top of the Application window.
        /// </summary>
        /// <param name="message">Notification message.</param>
        /// <param name="notificationType">Notification type.</param>
        void ShowNotification(string message, NotificationType notificationType);

        /// <summary>
        /// Clears all notification messages within the Application window.
        /// </summary>
        void ClearAllNotification();

        /// <summary>
        /// Shows a busy overlay mask in the Application window.
        /// </summary>
        /// <param name="message">Message to display in the overlay mask.</param>
        void ShowBusyMessage(string message);

        /// <summary>
        /// Closes the busy overlay mask in the Application window.
        /// </summary>
        void ClearBusyMessage();

        /// <summary>
        /// Sets the exchange name.
        /// </summary>
        /// <param name="exchangeName">exchange name.</param>
        void SetExchangeName(string exchangeName);

        /// <summary>
        /// Gets the exchange name.
        /// </summary>
        /// <returns>exchange name.</returns>
        string GetExchangeName();

        /// <summary>
        /// Event that triggers when the exchange selection changes.
        /// </summary>
        event SyncArgsEventHandler ExchangeSelectionChangedEvent;

        /// <summary>
        /// Event that triggers when the exchange selection to load changes.
        /// </summary>
        event SyncArgsEventHandler AdvanceLoadExchangeEvent;
        #endregion
    }
}

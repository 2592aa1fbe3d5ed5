using System;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    using Autodesk.DataExchange.UI.Core.Enums;
    using Autodesk.DataExchange.UI.Core.EventArgs;

    /// <summary>
    /// Responsible for communicating between the host and the user-interface.
    /// </summary>
    public interface IInteropBridge
    {
        /// <summary>
        /// Occurs when a message state has changed (such as when sent to the host)
        /// </summary>
        event EventHandler<MessageStateChangedEventArgs> MessageStateChanged;

        /// <summary>
        /// Occurs after the server has been started.
        /// </summary>
        event EventHandler<ServerStateChangedEventArgs> ServerStateChanged;

        /// <summary>
        /// Occurs after a client has connected with the server.
        /// </summary>
        event EventHandler<ClientStateChangedEventArgs> ClientStateChanged;

        /// <summary>
        /// Gets a value indicating whether the server has been initialized.
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// Gets a value indicating if a client has connected to the server.
        /// </summary>
        bool ClientConnected { get; }

        /// <summary>
        /// Gets an IMainThreadInvoker associated with the interop instance.
        /// </summary>
        IMainThreadInvoker Invoker { get; }

        /// <summary>
        /// Gets the UI window handle used by this instance of the interop.
        /// This parameter is cached in the IApplicationContext by the manager
        /// and cannot be changed to a different value during any single instance of a connector.
        /// </summary>
        nint UiWindowHandle { get; }

        /// <summary>
        /// Initializes the server.
        /// </summary>
        Task InitializeAsync();

        /// <summary>
        /// Launches the user interface process.
        /// </summary>
        Task LaunchConnectorUiAsync();

        /// <summary>
        /// Initiates server shutdown.
        /// </summary>
        Task DestroyAsync();

        /// <summary>
        /// Sets the window state to the specified window state.
        /// </summary>
        /// <param name="windowState"></param>
        void SetWindowState(WindowState windowState);

        /// <summary>
        /// Sets the document name to the value specified.
        /// </summary>
        /// <param name="documentName"></param>
        void SetDocumentName(string documentName);

        /// <summary>
        /// Updates the exchange name shown for the current selection in the user interface.
        /// </summary>
        void SetExchangeName(string exchangeName);

        /// <summary>
        /// Shows a notification for timeoutMs milliseconds, which defaults to 5,000 (five seconds).
        /// link and linkText are optional and default to null.
        /// </summary>
        void SendNotification(string message, Severity severity, int timeoutMs = 5_000, string link = null, string linkText = null);

        /// <summary>
        /// Asks the user interface to reload its exchange list.
        /// </summary>
        void RefreshExchangeList();

        /// <summary>
        /// Requests a redraw of the custom form with this id.
        /// </summary>
        void InvalidateCustomForm(string formId);

        /// <summary>
        /// Reports progress for one step, where percentage is a completion percent, for example 50
        /// for half done.
        /// </summary>
        void UpdateProgressStep(string stepId, double percentage);
    }
}

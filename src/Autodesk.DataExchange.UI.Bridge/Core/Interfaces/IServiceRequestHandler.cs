namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Autodesk.DataExchange.UI.Core.Enums;
    using Autodesk.DataExchange.UI.Core.EventArgs;
    using Autodesk.DataExchange.UI.Messages.Interfaces;
    using Autodesk.DataExchange.UI.CustomForm.Interfaces;

    /// <summary>
    /// Handles service requests from the user interface.
    /// </summary>
    internal interface IServiceRequestHandler
    {
        /// <summary>
        /// Occurs when a message has been recieved by the message bridge.
        /// </summary>
        event EventHandler<MessageEventArgs> MessageReceived;

        /// <summary>
        /// Occurs when a message has been processed by the message bridge.
        /// </summary>
        event EventHandler<MessageEventArgs> MessageProcessed;

        /// <summary>
        /// Marks the specified exchanges as updated.
        /// </summary>
        /// <param name="exchangeIds">List of exchange IDs to mark as updated.</param>
        void MarkExchangesAsUpdated(IEnumerable<string> exchangeIds);

        /// <summary>
        /// Triggers an update of the exchange list.
        /// </summary>
        void RefreshExchangeList();

        /// <summary>
        /// Sets our window state to one of the values in the WindowState enum.
        /// </summary>
        /// <param name="windowState"> Value from the <see cref="WindowState"/> enum</param>
        void SetWindowState(WindowState windowState);

        /// <summary>
        /// Updates the host's mapped document name by its URN.
        /// </summary>
        /// <param name="documentName"></param>
        void SetDocumentName(string documentName);

        /// <summary>
        /// Updates the host's mapped exchange name based on the exchanges the user selected.
        /// </summary>
        /// <param name="exchangeName"></param>
        void SetExchangeName(string exchangeName);

        /// <summary>
        /// Sends a textual notification.
        /// </summary>
        void SendNotification(string message, Severity severity, int timeoutMs = 5_000, string link = null, string linkText = null);

        /// <summary>
        /// Registers a message handler.
        /// </summary>
        void RegisterMessageHandler(IMessageHandler handler);
        /// <summary>
        /// Marks the specified form as invalid, which will trigger a re-draw of the
        /// form contents.
        /// </summary>
        /// <param name="formId"> Unique ID for the form.</param>
        void InvalidateCustomForm(string formId);

        /// <summary>
        /// Updates a progress step in the Connector UI
        /// </summary>
        /// <param name="stepId"> Unique ID for the step being updated </param>
        /// <param name="percentage"> Percentage completed for given step (range 0 - 100) </param>
        public void UpdateProgressStep(string stepId, double percentage);
    }
}

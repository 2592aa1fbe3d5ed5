using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Subscriptions are keyed by exchange ID. Subscribing is synchronous, but unsubscribing and
    /// bulk subscription return Tasks, so they must be awaited to know they finished.
    /// </summary>
    public interface IEventsController
    {

        /// <summary>
        /// Subscribes to exchange update event
        /// </summary>
        /// <param name="ExchangeID">exchange id</param>
        void SubscribeToExchangeUpdateEvent(string ExchangeID);

        /// <summary>
        /// Unsubscribes to exchanges update event
        /// </summary>
        /// <param name="ExchangeID">exchange id</param>
        Task UnsubscribeToExchangeUpdateEvent(string ExchangeID, bool isValid = true);

        /// <summary>
        /// Subscribes the exchanges to update
        /// </summary>
        /// <param name="validCachedExchanges">list of valid Cached exchanges</param>
        Task SetSubscribeStatusForCachedExchanges(List<Models.DataExchange> validCachedExchanges);

        /// <summary>
        /// Event to notify when Exchange is modified
        /// </summary>
        event EventHandler<ExchangeUpdatedEventArgs> ExchangeModified;
    }
}

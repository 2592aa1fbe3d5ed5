using System;
using System.Linq;
using Autodesk.DataExchange.Core.Events;

namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    /// <summary>
    /// Interface to be implemented by consumers who wish to use a background timer to periodically retrieve updated exchanges.
    /// If enabled, the consumer will need to call the poller's <see cref="StartPolling"/> method to start the polling and listen on <see cref="ExchangesModified"/> for the events.
    /// </summary>
    public interface IExchangeUpdatesPoller
    {
        /// <summary>
        /// Call this method from the desired consumer to start polling for resources that have been modified.
        /// </summary>
        void StartPolling(double intervalSeconds);

        /// <summary>
        /// This event will be raised if any resources (Exchange, ExchangeLabel, ExchangeApplicationSetting, ExchangeHistory, Permissions, and GeometryData) are modified.
        /// </summary>
        event EventHandler<ExchangesModifiedEventArgs> ExchangesModified;
    }
}

using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.Events
{
    /// <summary>
    /// Holds the exchange update event for messages received from Pubnub.
    /// </summary>
    internal class PubnubSDK
    {
        /// <summary>
        /// Static, so handlers stay attached for the life of the process until removed.
        /// </summary>
        internal static event EventHandler<PubNubResponse> ExchangeModified;
    }
}

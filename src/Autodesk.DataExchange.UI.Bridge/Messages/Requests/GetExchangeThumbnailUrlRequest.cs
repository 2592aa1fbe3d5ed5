using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Request to retrieve the thumbnail URL of a given exchange. The host responds with a GetExchangeThumbnailUrlResponse.
    /// </summary>
    internal class GetExchangeThumbnailUrlRequest : BaseRequest
    {
        /// <summary>
        /// Returns the class name, the same value SendRequestAsync assigns as MessageType from the
        /// runtime type.
        /// </summary>
        internal static string GetMessageType() => nameof(GetExchangeThumbnailUrlRequest);
        /// <summary>
        /// The requested exchange id 
        /// </summary>
        public string? ExchangeId { get; set; }

        /// <summary>
        /// The requested project id
        /// </summary>
        public string? ProjectId { get; set; }
    }
}

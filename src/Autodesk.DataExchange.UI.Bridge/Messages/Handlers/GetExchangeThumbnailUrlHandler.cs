/*
 * Answers the UI's request for an exchange thumbnail URL. It looks up the exchange's metadata
 * through the hosting provider and returns the first thumbnail link found there. The constructor
 * passes the request's message type and the registry to the base class.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Messages.Requests;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// Handles get exchange thumbnail URL request messages.
    /// </summary>
    internal class GetExchangeThumbnailUrlHandler : BaseMessageHandler
    {
        private readonly IHostingProvider _hostingProvider;

        /// <summary>
        /// Constructor of <see cref="GetExchangeThumbnailUrlHandler"/>.
        /// </summary>
        /// <param name="registry"></param>
        internal GetExchangeThumbnailUrlHandler(IApplicationRegistry registry) : base(GetExchangeThumbnailUrlRequest.GetMessageType(), registry)
        {
            _hostingProvider = registry.GetRequiredService<IHostingProvider>();
        }

        /// <summary>
        /// Handles get exchange thumbnail URL request messages.
        /// </summary>
        /// <param name="bundle"></param>
        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            // Any other message type is rejected before the hosting provider is called.
            if (message is not GetExchangeThumbnailUrlRequest request)
            {
                throw new Exception($"Invalid message type: {message.MessageType}");
            }

            var exchangeMetaData = await _hostingProvider.GetExchangeMetaDataAsync(request.ProjectId, request.ExchangeId);
            // Missing metadata is an error, unlike a missing thumbnail below.
            if (exchangeMetaData == null)
            {
                throw new Exception($"Failed to find exchange metadata for {request.ExchangeId}");
            }
            // Walks the first included entry's thumbnail relationship down to its link. If any
            // step is missing, or Included is empty, the result is an empty string rather than an
            // error, so the UI still gets a response for an exchange without a thumbnail.
            var thumbnailUrl = exchangeMetaData?.Included?.FirstOrDefault()?.Relationships?.Thumbnails?.Meta?.Link?.Href ?? string.Empty;

            var response = new GetExchangeThumbnailUrlResponse(message, thumbnailUrl);
            return new MessageBundle(response);
        }
    }
}

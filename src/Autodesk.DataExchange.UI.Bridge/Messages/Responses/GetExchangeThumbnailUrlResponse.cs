using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response message to GetExchangeThumbnailUrlRequest containing the thumbnail URL
    /// </summary>
    internal class GetExchangeThumbnailUrlResponse : BaseResponse
    {
        /// <summary>
        /// Creates a GetExchangeThumbnailUrlResponse instance
        /// </summary>
        /// <param name="originalRequest">Original request</param>
        /// <param name="thumbnailUrl">Requested thumbnail URL</param>
        internal GetExchangeThumbnailUrlResponse(IMessage originalRequest, string thumbnailUrl) : base(originalRequest)
        {
            // The URL is passed through unchanged, with no emptiness or format check. The private
            // setter makes this the only assignment.
            this.ThumbnailUrl = thumbnailUrl;
        }

        /// <summary>
        /// The requested thumbnail URL
        /// </summary>
        public string ThumbnailUrl { get; private set; }
    }
}

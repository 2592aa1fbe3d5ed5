using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response to a request for the content of a custom input. Contains the mime type of the content and the image data.
    /// If validation succeeds, the binary payload of the message contains the content.
    /// </summary>
    internal class GetCustomInputContentResponse : BaseResponse
    {
        /// <summary>
        /// Creates a new instance of the GetCustomInputContentResponse class.
        /// </summary>
        /// <param name="originalRequest">THe original request that triggered this response.</param>
        /// <param name="mimeType">The content's mime type.</param>
        internal GetCustomInputContentResponse(IMessage? originalRequest, string mimeType) : base(originalRequest)
        {
            // Only the mime type is held in this object. Per the class summary, the content
            // travels in the message's binary payload, so both must describe the same data.
            this.ContentMimeType = mimeType;
        }

        /// <summary>
        /// The mime type for the content.
        /// </summary>
        public string ContentMimeType { get; private set; } = string.Empty;
    }
}

using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response containing a single boolean.
    /// </summary>
    internal class SimpleBooleanResponse : BaseResponse
    {
        /// <summary>
        /// Upon creation, link the request
        /// </summary>
        /// <param name="originalRequest"></param>
        /// <param name="success"></param>
        internal SimpleBooleanResponse(IMessage originalRequest, bool success) : base(originalRequest)
        {
            Success = success;
            // The value comes from nameof, so renaming this class changes the message type that is
            // sent.
            this.MessageType = nameof(SimpleBooleanResponse);
        }

        /// <summary>
        /// Returns the result of the request
        /// </summary>
        public bool Success { get; private set; } = false;
    }
}

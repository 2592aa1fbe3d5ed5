using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Message requesting the host the opportunity to provide a content to override an ImageInputDescriptor.
    /// </summary>
    internal class GetCustomInputContentRequest : BaseRequest
    {
        /// <summary>
        /// Same as the class name, which is the messageType string MessageConverter switches on.
        /// </summary>
        internal const string GetCustomInputContentRequestStr = nameof(GetCustomInputContentRequest);
        /// <summary>
        /// Both ids default to empty, never null, when the JSON omits them.
        /// </summary>
        public string FormId { get; set; } = string.Empty;
        public string InputId { get; set; } = string.Empty;
    }
}

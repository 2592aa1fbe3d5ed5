using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Message requesting the host the opportunity to customize the content, behavior and layout of the form with the provided Id.
    /// </summary>
    internal class GetCustomFormRequest : BaseRequest
    {
        /// <summary>
        /// Same as the class name, which is the messageType string MessageConverter switches on.
        /// </summary>
        internal const string GetCustomFormRequestStr = nameof(GetCustomFormRequest);
        /// <summary>
        /// Defaults to empty, never null, when the JSON omits it.
        /// </summary>
        public string FormId { get; set; } = string.Empty;
    }
}

using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Message requesting the host to clear any customizations made on the form with the provided Id
    /// </summary>
    internal class DestroyCustomFormRequest : BaseRequest
    {
        /// <summary>
        /// Same as the class name, which is the messageType string MessageConverter switches on.
        /// </summary>
        internal const string DestroyCustomFormRequestStr = nameof(DestroyCustomFormRequest);
        /// <summary>
        /// Defaults to empty, never null, when the JSON omits it.
        /// </summary>
        public string FormId { get; set; } = string.Empty;
    }
}

using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Message requesting the host to either validate and cache the Form values, or consider the form cancelled and clear the cache.
    /// </summary>
    internal class HandleFormSubmissionRequest : BaseRequest
    {
        internal static string GetMessageType() => nameof(HandleFormSubmissionRequest);
        public string FormId { get; set; } = string.Empty;
        /// <summary>
        /// True asks the host to validate and cache the form values; false treats the form as
        /// cancelled. The harness always sends true.
        /// </summary>
        public bool Commit { get; set; }
    }
}

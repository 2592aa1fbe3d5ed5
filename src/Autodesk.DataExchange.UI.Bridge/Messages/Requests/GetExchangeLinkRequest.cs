using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Message requesting the host the url to either a project, folder or exchange.
    /// </summary>
    internal class GetExchangeLinkRequest : BaseRequest
    {
        /// <summary>
        /// Equals the class name, which SendRequestAsync also stamps as MessageType; renaming the
        /// class changes both.
        /// </summary>
        internal const string GetExchangeLinkRequestStr = nameof(GetExchangeLinkRequest);
        public Autodesk.DataExchange.Core.Models.DataExchange Params { get; set; }
    }
}

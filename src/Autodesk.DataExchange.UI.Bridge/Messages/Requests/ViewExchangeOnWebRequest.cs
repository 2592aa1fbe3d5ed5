using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Message requesting the host to open up the browser with the specified locator
    /// </summary>
    internal class ViewExchangeOnWebRequest : BaseRequest
    {
        /// <summary>
        /// The exchange the host should show in the browser. It has no default, so it stays null
        /// unless the sender sets it.
        /// </summary>
        public Autodesk.DataExchange.Core.Models.DataExchange Params { get; set; }
    }
}

/*
 * Carries the DataExchange the host returns after loading, linked to the request through the
 * BaseResponse constructor.
 */
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Message containing a DataExchange
    /// </summary>
    internal class LoadExchangeResponse : BaseResponse
    {
        /// <summary>
        /// </summary>
        /// <param name="originalRequest"></param>
        /// <param name="exchange"></param>
        internal LoadExchangeResponse(IMessage originalRequest, Autodesk.DataExchange.Core.Models.DataExchange exchange) : base(originalRequest)
        {
            // Stored as given; a null exchange is not rejected here.
            this.Exchange = exchange;
        }

        /// <summary>
        /// The private setter leaves the value fixed after construction from outside this class.
        /// </summary>
        public Autodesk.DataExchange.Core.Models.DataExchange Exchange { get; private set; }
    }
}

using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response to a GetExchangeNameRequest
    /// </summary>
    internal class GetExchangeNameResponse : BaseResponse
    {
        /// <summary>
        /// Returns the name of the host instance
        /// </summary>
        public string ExchangeName { get; private set; }

        /// <summary>
        /// Constructor initializes a GetExchangeNameRespnse with an original request and exchange name.
        /// </summary>
        /// <param name="originalRequest"></param>
        /// <param name="exchangeName"></param>
        internal GetExchangeNameResponse(IMessage originalRequest, string exchangeName) : base(originalRequest)
        {
            // This is the only place the value is set, since the setter is private. It is stored
            // as passed, including null.
            ExchangeName = exchangeName;
        }
    }
}

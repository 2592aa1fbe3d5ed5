using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response containing the AccessToken to use when retrieving data on the given hub in the current project instance
    /// </summary>
    internal class GetAccessTokenResponse : BaseResponse
    {
        /// <summary>
        /// Upon creation, link the responses
        /// </summary>
        /// <param name="originalRequest"></param>
        /// <param name="accessToken"></param>
        internal GetAccessTokenResponse(IMessage originalRequest, string accessToken) : base(originalRequest)
        {
            this.AccessToken = accessToken;
        }

        /// <summary>
        /// The empty-string default is always replaced by the constructor, so passing a null token
        /// leaves this null rather than empty.
        /// </summary>
        public string AccessToken { get; private set; } = string.Empty;
    }
}

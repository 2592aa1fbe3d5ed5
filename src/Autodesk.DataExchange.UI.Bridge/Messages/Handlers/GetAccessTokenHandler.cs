/*
 * Returns the current authentication token to the UI. It reads the token from the registered IAuth
 * service with GetAuthToken(false) and wraps it in a GetAccessTokenResponse. It runs synchronously
 * and returns an already-completed task.
 */
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class GetAccessTokenHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private readonly IAuth auth;

        internal GetAccessTokenHandler(IApplicationRegistry registry)
            : base(GetAccessTokenRequest.GetAccessTokenRequestStr, registry)
        {
            auth = registry.GetRequiredService<IAuth>();
        }

        #endregion

        #region Internal methods

        protected override Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var accessToken = auth.GetAuthToken(false);
            return Task.FromResult(
                new MessageBundle(new GetAccessTokenResponse(bundle.Message, accessToken)));
        }

        #endregion
    }
}

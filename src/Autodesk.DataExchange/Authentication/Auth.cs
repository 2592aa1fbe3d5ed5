using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;

namespace Autodesk.DataExchange.Authentication
{
    /// <summary>
    /// The SDK's own sign-in: three-legged with the client secret when one is given, else with PKCE.
    /// </summary>
    public class Auth : IAuth
    {
        /// <summary>
        /// Chosen once in the constructor; every call goes to this one flow.
        /// </summary>
        private readonly ForgeAuthentication authentication;

        /// <summary>
        /// Initializes a new instance of the <see cref="Auth"/> class.
        /// </summary>
        /// <param name="authOptions">Object with information to authenticate</param>
        public Auth(AuthOptions authOptions)
        {
            // A null or empty secret selects PKCE. Any other value selects the flow that sends the
            // secret to the token endpoint.
            var authType = string.IsNullOrEmpty(authOptions.ClientSecret) ? AuthType.PKCE : AuthType.ThreeLeggedAPI;
            if (authType == AuthType.ThreeLeggedAPI)
            {
                authentication = new ThreeLeggedAPI(authOptions);
            }
            else
            {
                authentication = new ThreeLeggedWithPKCE(authOptions);
            }
        }

        /// <inheritdoc/>
        public Task<string> GetAuthTokenAsync()
        {
            return authentication.GetAuthTokenAsync();
        }

        /// <inheritdoc/>
        public string GetAuthToken(bool isForceRefresh = false)
        {
            return authentication.GetAuthToken(isForceRefresh);
        }

        /// <inheritdoc/>
        public Task<UserAccount> GetUserAccountAsync()
        {
            return authentication.GetUserAccountAsync();
        }
    }
}

using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;

namespace Autodesk.DataExchange.Authentication
{
    /// <summary>
    /// Settings of the SDK's own sign-in (<see cref="Auth"/>).
    /// </summary>
    public class AuthOptions
    {
        /// <summary>
        /// Client id of the app registered with Autodesk Platform Services.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Client secret of the app; when empty, the sign-in uses PKCE instead.
        /// </summary>
        public string ClientSecret { get; set; }

        /// <summary>
        /// Callback (redirect) URL of the app, e.g. http://localhost:8080/api/auth/callback/
        /// </summary>
        public string CallBack { get; set; }

        /// <summary>
        /// Space separated scopes requested for the token.
        /// </summary>
        public string Scope { get; set; } = "data:read data:write data:create";

        /// <summary>
        /// Base URL of the authentication service (the same host as the other Data Exchange services).
        /// </summary>
        public string AuthBaseUrl { get; set; } = Constants.AuthTokenURL.Replace(ForgeAuthentication.AuthTokenEndpoint, string.Empty);

        /// <summary>
        /// Logger used by the sign-in.
        /// </summary>
        public ILogger Logger { get; set; }
    }
}

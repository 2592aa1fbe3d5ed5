using Autodesk.DataExchange.Core.Models;
using System;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Supplies access tokens in synchronous and asynchronous forms. GetAuthToken can be told to
    /// fetch a new token instead of returning the current one.
    /// </summary>
    public interface IAuth
    {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <returns>Access token string.</returns>
        Task<string> GetAuthTokenAsync();

        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <param name="isForceRefresh"> option to force to retrieve a new token forcefully.</param>
        /// <returns>Access token string.</returns>
        string GetAuthToken(Boolean isForceRefresh = false);

        /// <summary>
        /// Gets user account information.
        /// </summary>
        /// <returns><see cref="UserAccount"/></returns>
        Task<UserAccount> GetUserAccountAsync();
    }
}

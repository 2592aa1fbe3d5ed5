using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Extensions.HostingProvider.Enums;
using System.Net.Http;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Interface
{
    /// <summary>
    /// Sends the web API requests of a hosting provider.
    /// </summary>
    internal interface IHttpRequestWrapper
    {
        /// <summary>
        /// Calls an API
        /// </summary>
        /// <param name="apiRequest">The APIRequest class object type</param>
        /// <param name="accessToken">The session access token</param>
        /// <param name="content">The HTTP content of the request body</param>
        /// <param name="hTTPResponseType">How the response body is read</param>
        /// <returns>The wrapper to HTTPResponse</returns>
        Task<HTTPResponse> CallAPIAsync(APIRequest apiRequest, string accessToken, StringContent content = null, HTTPResponseType hTTPResponseType = HTTPResponseType.ReadAsString);
    }
}

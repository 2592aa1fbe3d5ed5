using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Sockets;
using Autodesk.DataExchange.Core.Interface;
using Microsoft.Extensions.Logging;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace Autodesk.DataExchange.Events
{
    /// <summary>
    /// Wraps the L3 event-subscription endpoints used by EventsController. Callers read StatusCode
    /// themselves, treat anything but 200 as failure, and parse Response as JSON.
    /// L3GetAllSubscriptions takes a full URL so the caller can follow pagination links.
    /// </summary>
    internal interface IL3API
    {
        /// <summary>
        /// The method is responsible to make a POST request to LMV3P L3 subscribe endpoint. To create tenant and exchangeid level topic/queue.
        /// </summary>
        /// <param name="content">content of StringContent type</param>
        /// <param name="auth">IAuth instance to fetch all the auth related info</param>
        /// <returns>HTTPResponse object</returns>
        Task<HTTPResponse> L3SubscribeAPICall(StringContent content, IAuth auth);

        /// <summary>
        /// The method is responsible to make a GET request to LMV3P credentials endpoint. To fetch message details to connect to AWS events.
        /// </summary>
        /// <param name="auth">IAuth instance to fetch all the auth related info</param>
        /// <returns>HTTPResponse object</returns>
        Task<HTTPResponse> L3GetCredentials(IAuth auth);

        /// <summary>
        /// The method is responsible to make a DELETE request to LMV3P L3 unsubscribe endpoint. To delete tenant-level topic/queue.
        /// </summary>
        /// <param name="auth">IAuth instance to fetch all the auth related info</param>
        /// <param name="subscriptionID">subscriptionID(string) needed to delete tenant subscription</param>
        /// <returns>HTTPResponse object</returns>
        Task<HTTPResponse> L3UnsubscribeAPICall(IAuth auth, string subscriptionID);
        
        /// <summary>
        /// The method is responsible to make a PATCH request to L3 to update subscription endpoint. To update subscription.
        /// </summary>
        /// <param name="content">content of StringContent type</param>
        /// <param name="auth">IAuth instance to fetch all the auth related info</param>
        /// <param name="subscriptionID">subscriptionID(string) needed to update tenant subscription</param>
        /// <returns>HTTPResponse object</returns>
        Task<HTTPResponse> L3PatchSubscriptionAPICall(StringContent content, IAuth auth, string subscriptionID);
        
        /// <summary>
        /// The method is responsible to make a GET request to L3 Get All Subscription endpoint. To fetch all subscription.
        /// </summary>
        /// <param name="url">Url to fetch all subscription</param>
        /// <param name="auth">IAuth instance to fetch all the auth related info</param>
        /// <returns>HTTPResponse object</returns>
        Task<HTTPResponse> L3GetAllSubscriptions(string url, IAuth auth);
    }
}

using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Resiliency;
using System.Net.Http.Headers;

namespace Autodesk.DataExchange.Events
{
    internal class L3API: IL3API
    {
        private HttpClient httpClient;

        public L3API()
        {
            // One client per instance, reused by every call below; only the individual requests
            // carry auth headers.
            httpClient = new CustomHttpClient("").GetInstance();
        }

        /// <summary>
        /// This function calls the L3 API for subscribing to Update Exchange Events for an exchange
        /// </summary>
        public async Task<HTTPResponse> L3SubscribeAPICall(StringContent content, IAuth auth)
        {
            // The token is fetched per call, so each request uses whatever the auth provider
            // currently returns.
            var accessToken = await auth.GetAuthTokenAsync();
            var httpMessage = new HttpRequestMessage();
            var httpResponse = new HTTPResponse();

            // Set on the request, not the shared client, so calls made with different IAuth
            // objects never mix tokens.
            httpMessage.Headers.Add("Authorization", "Bearer " + accessToken);
            httpMessage.RequestUri = new Uri(Constants.L3SubscriptionsURL);
            httpMessage.Method = HttpMethod.Post;
            httpMessage.Content = content;
            // A non-success status does not throw here; the status code and body go back to the
            // caller to check, while transport failures still propagate.
            var response = await httpClient.SendAsync(httpMessage);
            httpResponse.Response = await response.Content.ReadAsStringAsync();
            httpResponse.StatusCode = (int)response.StatusCode;
            return httpResponse;
        }

        /// <summary>
        /// This function calls the L3 API to get the credentials/pubnub token that the user has access to
        /// </summary>
        public async Task<HTTPResponse> L3GetCredentials(IAuth auth)
        {
            var accessToken = await auth.GetAuthTokenAsync();
            var httpMessage = new HttpRequestMessage();
            var httpResponse = new HTTPResponse();

            httpMessage.Headers.Add("Authorization", "Bearer " + accessToken);
            httpMessage.RequestUri = new Uri(Constants.L3CredentialsURL);
            httpMessage.Method = HttpMethod.Get;

            var response = await httpClient.SendAsync(httpMessage);
            httpResponse.Response = await response.Content.ReadAsStringAsync();
            httpResponse.StatusCode = (int)response.StatusCode;
            return httpResponse;
        }

        /// <summary>
        /// This function calls the L3 API for Unsubscribing to Update Exchange Events for an exchange
        /// </summary>
        public async Task<HTTPResponse> L3UnsubscribeAPICall(IAuth auth, string subscriptionID)
        {
            var accessToken = await auth.GetAuthTokenAsync();
            var httpMessage = new HttpRequestMessage();
            var httpResponse = new HTTPResponse();

            httpMessage.Headers.Add("Authorization", "Bearer " + accessToken);
            // subscriptionID is appended as given, so any URI-reserved characters must already be
            // escaped by the caller.
            var url = Constants.L3SubscriptionsURL + "/" + subscriptionID;
            httpMessage.RequestUri = new Uri(url);
            httpMessage.Method = HttpMethod.Delete;
            var response = await httpClient.SendAsync(httpMessage);
            httpResponse.Response = await response.Content.ReadAsStringAsync();
            httpResponse.StatusCode = (int)response.StatusCode;
            return httpResponse;
        }

        /// <summary>
        /// This function allows to edit an existing subscription's expiry
        /// </summary>
        /// <param name="content">updated exchange data called in consumer api</param>
        /// <param name="auth">authentication token</param>
        /// <param name="subscriptionID">specific subscriptionID to be changed</param>
        /// <returns>Http Response containing the response and statuscode</returns>
        public async Task<HTTPResponse> L3PatchSubscriptionAPICall(StringContent content, IAuth auth, string subscriptionID)
        {
            var url = Constants.L3SubscriptionsURL + "/" + subscriptionID;

            var accessToken = await auth.GetAuthTokenAsync();
            var httpMessage = new HttpRequestMessage();
            var httpResponse = new HTTPResponse();

            httpMessage.Headers.Add("Authorization", "Bearer " + accessToken);
            httpMessage.RequestUri = new Uri(url);
            httpMessage.Content = content;
            // Built by name so it works on frameworks that lack HttpMethod.Patch.
            httpMessage.Method = new HttpMethod("PATCH");

            var response = await httpClient.SendAsync(httpMessage);
            httpResponse.Response = await response.Content.ReadAsStringAsync();
            httpResponse.StatusCode = (int)response.StatusCode;
            return httpResponse;
        }

        /// <summary>
        /// This function calls the L3 Get Subscriptions API to get the response data 
        /// </summary>
        /// <param name="url">url for the API call</param>
        /// <param name="auth">authentication token</param>
        /// <returns> Http Response containing the response and statuscode </returns>
        public async Task<HTTPResponse> L3GetAllSubscriptions(string url, IAuth auth)
        {
            var accessToken = await auth.GetAuthTokenAsync();
            var httpMessage = new HttpRequestMessage();
            var httpResponse = new HTTPResponse();

            httpMessage.Headers.Add("Authorization", "Bearer " + accessToken);
            // url must be absolute; the Uri constructor throws on a relative or malformed address.
            httpMessage.RequestUri = new Uri(url);
            httpMessage.Method = HttpMethod.Get;

            var response = await httpClient.SendAsync(httpMessage);
            httpResponse.Response = await response.Content.ReadAsStringAsync();
            httpResponse.StatusCode = (int)response.StatusCode;
            return httpResponse;
        }
    }
}

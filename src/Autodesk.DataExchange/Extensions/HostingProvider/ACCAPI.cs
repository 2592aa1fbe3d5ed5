/*
 * Sends one authenticated HTTP request per call and wraps the reply in an HTTPResponse subtype
 * chosen by the read mode: stream, byte array or string. The caller's APIRequest supplies the URL,
 * the method and extra headers, and the access token becomes a Bearer Authorization header. A
 * success status returns the wrapper. A 404, 401 or 403 returns it only in stream or string mode,
 * and every other outcome is logged and thrown. All logging goes through the static
 * Logging.logger, which the second constructor sets.
 */
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Extensions.HostingProvider.Enums;
using Autodesk.DataExchange.Extensions.HostingProvider.Interface;
using Autodesk.DataExchange.Resiliency;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Extensions.HostingProvider
{
    /// <summary>
    /// Autodesk Construction Cloud APIs to facilitate data retrieval and alteration from target environment.
    /// </summary>
    class ACCAPI : IHttpRequestWrapper
    {
        /// <summary>
        /// Custom http client
        /// </summary>
        private CustomHttpClient customHttpClient = new CustomHttpClient("", null);

        /// <summary>
        /// Initializes a new instance of the <see cref="ACCAPI"/> class with a custom http client
        /// </summary>
        public ACCAPI() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ACCAPI"/> class with a custom http client and logger
        /// </summary>
        public ACCAPI(ILogger logger)
        {
            // Replaces the static logger shared by every ACCAPI instance, so the logger passed in
            // most recently is the one that all later calls write to.
            Logging.SetLogger(logger);
        }

        /// <summary>
        /// Calls an API 
        /// </summary>
        /// <param name="apiRequest">The APIRequest class object type</param>
        /// <param name="accessToken">The session access token</param>
        /// <param name="content">The HTTP content for HTTP Patch request</param>
        /// <param name="hTTPResponseType">The HTTP response type</param>
        /// <returns>The wrapper to HTTPResponse</returns>
        public async Task<HTTPResponse> CallAPIAsync(APIRequest apiRequest, string accessToken, StringContent content = null, HTTPResponseType hTTPResponseType = HTTPResponseType.ReadAsString)
        {
            try
            {
                // Logs before the argument checks and uses ?. so that a null request still logs,
                // then reaches the ArgumentNullException below.
                Logging.logger?.Debug(this, "Initiating ACC API Call - " + apiRequest?.APIURL);

                if (apiRequest == null)
                {
                    throw new ArgumentNullException("apiRequest");
                }

                if (string.IsNullOrEmpty(accessToken))
                {
                    throw new ArgumentNullException("accessToken");
                }

                HTTPResponse hTTPResponse;

                // The wrapper subtype chosen here must match the cast made after the send, so
                // these two if-chains have to stay in step.
                if (hTTPResponseType == HTTPResponseType.ReadAsStream)
                {
                    hTTPResponse = new HTTPResponseIO();
                }
                else if (hTTPResponseType == HTTPResponseType.ReadAsBytes)
                {
                    hTTPResponse = new HTTPResponseBytes();
                }
                else
                {
                    hTTPResponse = new HTTPResponse();
                }

                HttpClient httpClient = customHttpClient.GetInstance();
                // Each call sets a 60-second limit on the client it received, and a slower request
                // ends in an exception that the catch below logs and rethrows.
                httpClient.Timeout = TimeSpan.FromSeconds(60);

                var httpRequestMessage = new HttpRequestMessage();
                // The token follows the Bearer prefix unchanged. Headers from apiRequest are added
                // after it and must be request headers, because HttpRequestHeaders.Add rejects
                // content headers such as Content-Type.
                httpRequestMessage.Headers.Add("Authorization", "Bearer " + accessToken);

                foreach (string key in apiRequest.Headers.Keys)
                {
                    httpRequestMessage.Headers.Add(key, apiRequest.Headers[key]);
                }

                // Uri(string) accepts only absolute URLs, so a relative or malformed APIURL throws
                // UriFormatException here, before anything is sent.
                httpRequestMessage.RequestUri = new Uri(apiRequest.APIURL);
                httpRequestMessage.Method = apiRequest.Type;
                
                if (content != null)
                {
                    httpRequestMessage.Content = content;
                }

                HttpResponseMessage response = await httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);

                // The body is read before the status is checked, so a failure below still carries
                // the server's reply.
                if (hTTPResponseType == HTTPResponseType.ReadAsStream)
                {
                    ((HTTPResponseIO)hTTPResponse).Response = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
                }
                else if (hTTPResponseType == HTTPResponseType.ReadAsBytes)
                {
                    ((HTTPResponseBytes)hTTPResponse).Response = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                }
                else
                {
                    hTTPResponse.Response = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }

                hTTPResponse.StatusCode = (int)response.StatusCode;

                // Outcomes: a 2xx status returns. A 404, 401 or 403 returns only for ReadAsStream
                // or ReadAsString, so those callers must check StatusCode themselves. For example,
                // ReadAsString with 401 returns a wrapper with StatusCode 401, while ReadAsBytes
                // with 404 falls through to the throw with status 404.
                if (response.IsSuccessStatusCode)
                {
                    Logging.logger?.Debug(this, "Successful ACC API Call - " + apiRequest.APIURL);
                    return hTTPResponse;
                }
                else if (hTTPResponse.StatusCode == 404)
                {
                    if (hTTPResponseType == HTTPResponseType.ReadAsStream || hTTPResponseType == HTTPResponseType.ReadAsString)
                    {
                        Logging.logger?.Debug(this, "Resource not found - " + apiRequest.APIURL);
                        return hTTPResponse;
                    }
                }
                else if (hTTPResponse.StatusCode == 403 || hTTPResponse.StatusCode == 401)
                {
                    if (hTTPResponseType == HTTPResponseType.ReadAsStream || hTTPResponseType == HTTPResponseType.ReadAsString)
                    {
                        Logging.logger?.Debug(this, "Permission Error " + apiRequest.APIURL);
                        return hTTPResponse;
                    }
                }

                // Reached for any other non-success status and for ReadAsBytes on 401, 403 or 404.
                // The exception carries the status code and the wrapper's Response value.
                Logging.logger?.Error("Failed ACC API Call - " + apiRequest.APIURL + "\nStatusCode: " + hTTPResponse.StatusCode, "CallAPIAsync");
                throw new HTTPResponseException(hTTPResponse.StatusCode, hTTPResponse.Response);
            }
            catch (Exception ex)
            {
                // Argument errors, timeouts and HTTPResponseException are all logged here and
                // rethrown unchanged, keeping the stack trace.
                Logging.logger?.Error(ex);
                throw;
            }
        }
    }
}

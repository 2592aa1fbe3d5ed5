using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Schemas.Interface;

namespace Autodesk.DataExchange.Schemas;

/// <summary>
/// Wrapper class for HttpClient to support SendAsync method.
/// </summary>
public class HttpClientWrapper : IHttpClientWrapper
{
    private readonly HttpClient _httpClient;

    public HttpClientWrapper(HttpClient httpClient)
    {
        // All the defaults below are written to the HttpClient that was passed in, so every other
        // user of that same instance sees them too.
        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        // Adds the value again each time a client is wrapped, so wrapping one client twice gives
        // duplicate User-Agent and Accept entries.
        _httpClient.DefaultRequestHeaders.UserAgent.ParseAdd("DXSDK");
        _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        // HttpClient throws InvalidOperationException if Timeout or BaseAddress is set after it
        // has sent a request, so wrap the client before using it. The same applies to SetTimeout
        // and SetBaseAddress.
        _httpClient.Timeout = TimeSpan.FromSeconds(60);
    }

    /// <summary>
    /// Makes an HTTP request as an asynchronous operation.
    /// </summary>
    /// <param name="request"> The HTTP request message to send. </param>
    /// <returns> A HttpResponseMessage that represents the HTTP response. </returns>
    public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
    {
        return await _httpClient.SendAsync(request);
    }

    /// <summary>
    /// Sends a GET request to the specified Uri as an asynchronous operation.
    /// </summary>
    /// <param name="requestUri"> The uri to send the request to. </param>
    /// <returns> A HttpResponseMessage that represents the HTTP response. </returns>
    public async Task<HttpResponseMessage> GetAsync(string requestUri)
    {
        return await _httpClient.GetAsync(requestUri);
    }

    /// <summary>
    /// Sends a POST request to the specified Uri as an asynchronous operation.
    /// </summary>
    /// <param name="requestUri"> The uri to send the request to. </param>
    /// <param name="content"> The content to send to the server. </param>
    /// <returns> A HttpResponseMessage that represents the HTTP response. </returns>
    public async Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content)
    {
        return await _httpClient.PostAsync(requestUri, content);
    }

    /// <summary>
    /// Sets the Authorization header for HTTP requests.
    /// </summary>
    /// <param name="authentication"> The authentication object containing the token. </param>
    public void SetAuthorizationHeader(IAuth authentication)
    {
        // Blocks until the token is fetched. A null or empty token throws before the header is
        // touched, so any previous Authorization header stays in place.
        var token = authentication.GetAuthTokenAsync().ConfigureAwait(false).GetAwaiter().GetResult();
        if (string.IsNullOrEmpty(token))
        {
            throw new ArgumentNullException(nameof(token));
        }
        // This is a default header, so it goes on every later request from this client until it is
        // replaced.
        _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
    }

    /// <summary>
    /// Sets the base address of the HttpClient.
    /// </summary>
    /// <param name="baseUrl"> The base address to set. </param>
    public void SetBaseAddress(string baseUrl) => _httpClient.BaseAddress = new Uri(baseUrl);

    /// <summary>
    /// Sets the timeout for the HttpClient.
    /// </summary>
    /// <param name="timeout"> The timeout duration to set. </param>
    public void SetTimeout(TimeSpan timeout) => _httpClient.Timeout = timeout;

    /// <summary>
    /// Adds a default header to the HttpClient.
    /// </summary>
    /// <param name="name"> The name of the header. </param>
    /// <param name="value"> The value of the header. </param>
    public void AddDefaultHeader(string name, string value) => _httpClient.DefaultRequestHeaders.Add(name, value);
}

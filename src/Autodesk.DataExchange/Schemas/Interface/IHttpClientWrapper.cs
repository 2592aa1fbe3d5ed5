/*
 * Abstraction over HttpClient that lets schema code send requests through a replaceable object.
 * The setters change client-wide defaults for later requests.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.Schemas.Interface;

/// <summary>
/// Wrapper interface for HttpClient to mock SendAsync method.
/// </summary>
public interface IHttpClientWrapper
{
    Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
    Task<HttpResponseMessage> GetAsync(string requestUri);
    Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content);
    /// <summary>
    /// The implementation blocks while it gets the token and throws if the token is empty.
    /// </summary>
    void SetAuthorizationHeader(IAuth authentication);
    void SetBaseAddress(string baseUrl);
    void SetTimeout(TimeSpan timeout);
    void AddDefaultHeader(string name, string value);
}

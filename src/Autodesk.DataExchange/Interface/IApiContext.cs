using System.Collections.Generic;
using System.Net.Http;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.OpenAPI;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// Gathers what an HTTP call to the DataExchange API needs: the OpenAPI services, base URL,
    /// region, headers, token, client, User-Agent and logging settings. Headers, token, client and
    /// User-Agent are methods rather than properties, so an implementation is free to produce a new
    /// value on each call instead of one fixed value.
    /// </summary>
    internal interface IApiContext
    {
        /// <summary>
        /// Represents the DataExchange OpenAPI services.
        /// </summary>
        IOpenAPIServices OpenAPIServices { get; }

        /// <summary>
        /// Represents the DataExchange OpenAPI services base URL.
        /// This property should provide the base URL for the DataExchange API, which may include application-specific configurations.
        /// </summary>
        string ExchangeAPIBaseURL { get; }

        /// <summary>
        /// Represents the OpenAPI region such as US/EU.
        /// </summary>
        string Region { get; }

        /// <summary>
        /// Retrieves headers to be included in HTTP request messages.
        /// </summary>
        /// <returns>A dictionary of header key-value pairs.</returns>
        Dictionary<string, string> GetHttpRequestMessageHeaders();
            
        /// <summary>
        /// Retrieves a resiliency-enabled HttpClient for making HTTP requests.
        /// </summary>
        /// <returns>An HttpClient instance with resiliency policies.</returns>
        HttpClient GetResiliencyHttpClient();

        /// <summary>
        /// Retrieves an authentication token for authorizing requests.
        /// </summary>
        /// <returns>An authentication token string.</returns>
        string GetToken();

        /// <summary>
        /// Determines whether HTTP debug logging is enabled.
        /// </summary>
        bool IsHttpDebugLoggingEnabled { get; }

        /// <summary>
        /// Specifies the path where HTTP logs are stored.
        /// </summary>
        string HttpLogPath { get; }

        /// <summary>
        /// Retrieves the User-Agent value to include in HTTP requests.
        /// </summary>
        /// <returns>A User-Agent string.</returns>
        string GetUserAgentValue();
    }
}

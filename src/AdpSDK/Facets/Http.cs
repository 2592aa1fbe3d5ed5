using System.Text.Json;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// HTTP class conforms to http schema
    /// 
    /// This class is used to define an ADP object for HTTP information.
    /// </summary>
    public class Http : Base
    {
        /// <summary>
        /// HTTP request method. GET, POST, etc.
        /// </summary>
        public string HttpMethod
        {
            get => (string)Data!["http_method"]!;
            set => Data!["http_method"] = value;
        }

        /// <summary>
        /// Remote IP within the http request header. For example: 10.132.37.222
        /// </summary>
        public string HttpRemoteIp
        {
            // Stored as text, so the address is not parsed or checked.
            get => (string)Data!["http_remoteip"]!;
            set => Data!["http_remoteip"] = value;
        }

        /// <summary>
        /// HTTP end-point the client is connecting with. For example, https://api.telemetry.example/telemetry/v1/usage/events
        /// </summary>
        public string HttpUrl
        {
            get => (string)Data!["http_url"]!;
            set => Data!["http_url"] = value;
        }

        /// <summary>
        /// Code returned by the service as defined by the HTTP specification. 200s and 500s
        /// </summary>
        public string HttpResponseCode
        {
            // The status code is kept as a string, such as "200", not as a number. Range checks
            // need parsing first.
            get => (string)Data!["http_response_code"]!;
            set => Data!["http_response_code"] = value;
        }

        /// <summary>
        /// Content-length of the POST request in bytes. For example, 21576 bytes or 136 bytes in length.
        /// </summary>
        public int HttpRequestLen
        {
            // An int cast, so lengths above int.MaxValue (about 2 GiB) cannot be represented. The
            // getter has no null fallback.
            get => (int)Data!["http_request_len"]!;
            set => Data!["http_request_len"] = value;
        }

        /// <summary>
        /// If given a POST request the client can embed query parameters. 
        /// </summary>
        /// <param name="key">Query parameter key name</param>
        /// <param name="value">Query parameter key value</param>
        public void SetHttpFormParams(string key, string? value = null)            
        {
            // Omitting value passes null on to SetMapKeyValue. The "http_form_params" key must
            // match GetHttpFormParams.
            SetMapKeyValue("http_form_params", key, value);
        }
        /// <summary>
        /// Passed in a Query parameter key name, return the query parameter key's value
        /// </summary>
        /// <param name="key">Query parameter key name</param>
        /// <returns>Query parameter key's value</returns>
        public string GetHttpFormParams(string key)
        {
            // Reads the "http_form_params" map that SetHttpFormParams writes.
            return GetMapKeyValue("http_form_params", key);
        }

        /// <summary>
        /// HTTP request contains header as detailed in this RFC7230. Passed in header with its key and value
        /// </summary>
        /// <param name="key">Header key</param>
        /// <param name="value">Header value</param>
        public void SetHttpRequestHeaders(string key, string? value = null)        
        {
            // Omitting value passes null on to SetMapKeyValue. The "http_request_headers" key must
            // match GetHttpRequestHeaders.
            SetMapKeyValue("http_request_headers", key, value);
        }
        /// <summary>
        /// Passed in a request header key, return the value of the request header
        /// </summary>
        /// <param name="key">Header key</param>
        /// <returns>Header value</returns>
        public string GetHttpRequestHeaders(string key)
        {
            // Reads the "http_request_headers" map written by SetHttpRequestHeaders.
            return GetMapKeyValue("http_request_headers", key);
        }

        /// <summary>
        /// HTTP response contains header as detailed in this RFC7230. Passed in header with its key and value
        /// </summary>
        /// <param name="key">Header key</param>
        /// <param name="value">Header value</param>
        public void SetHttpResponseHeaders(string key, string? value = null)        
        {
            SetMapKeyValue("component_metrics", key, value);
        }
        /// <summary>
        /// Passed in a response header key, return the value of the request header
        /// </summary>
        /// <param name="key">Header key</param>
        /// <returns>Header value</returns>
        public string GetHttpResponseHeaders(string key)
        {
            return GetMapKeyValue("component_metrics", key);
        }

        /// <summary>
        /// Accessors rely on Data being non-null after this call.
        /// </summary>
        public Http() : base(null)
        {

        }
    }
}

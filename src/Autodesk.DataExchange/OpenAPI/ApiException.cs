namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>
    /// Thrown by <see cref="Client"/> when the Data Exchange API answers with a non-success status code
    /// or with a body that cannot be read.
    /// </summary>
    public class ApiException : System.Exception
    {
        /// <summary>
        /// The message carries at most the first 512 characters of the body, so a 2000-character
        /// body contributes 512. Response keeps the full body. A null body reads as (null) in the
        /// message.
        /// </summary>
        public ApiException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + (response == null ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        /// <summary>HTTP status code of the response</summary>
        public int StatusCode { get; private set; }

        /// <summary>Body of the response as text</summary>
        public string Response { get; private set; }

        /// <summary>Headers of the response</summary>
        public System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> Headers { get; private set; }
    }

    /// <summary>
    /// <see cref="ApiException"/> whose response body was read as <typeparamref name="TResult"/>.
    /// </summary>
    public class ApiException<TResult> : ApiException
    {
        /// <summary>
        /// Result holds the body read as TResult, while StatusCode, Response and Headers are set by
        /// the base constructor.
        /// </summary>
        public ApiException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, TResult result, System.Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }

        /// <summary>The response body</summary>
        public TResult Result { get; private set; }
    }
}

using System;
using System.Collections.Generic;
using Autodesk.DataExchange.Exceptions.Enums;

namespace Autodesk.DataExchange.Exceptions
{
    /// <summary>
    /// Exception for an unsuccessful call to a Data Exchange web API.
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// HTTP status code of the response.
        /// </summary>
        public int StatusCode { get; private set; }

        /// <summary>
        /// Body of the response.
        /// </summary>
        public string Response { get; private set; }

        /// <summary>
        /// Headers of the response.
        /// </summary>
        public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// Error code sent by the service, if any.
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// Error code sent by the service, as a known code (None when unknown).
        /// </summary>
        public ApiErrorCodes ApiErrorCode { get; private set; }

        public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, Exception innerException = null, string code = null)
            : base(message, innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
            ErrorCode = code;
            // Underscores are removed and case is ignored, so a code like "SOME_CODE" matches a
            // member named SomeCode if one exists. A null or unknown code gives None. Numeric
            // strings also parse, even to values with no named member.
            ApiErrorCode = Enum.TryParse(code?.Replace("_", string.Empty), true, out ApiErrorCodes apiErrorCode) ? apiErrorCode : ApiErrorCodes.None;
        }
    }
}

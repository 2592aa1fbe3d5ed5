/*
 * Exception holding an HTTP status code alongside its message.
 */
using System;

namespace Autodesk.DataExchange.Exceptions
{
    public class HTTPResponseException : Exception
    {
        public int StatusCode { get; private set; }

        /// <summary>
        /// Overridden because the constructor never calls base(message), so this property alone
        /// supplies the text.
        /// </summary>
        public override string Message { get; }

        public HTTPResponseException(int statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }
    }
}

using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// A run-time error of a request made to the SDK, built from the exception that stopped it.
    /// </summary>
    public class Error : IError
    {
        private readonly List<IError> causes = new List<IError>();

        /// <summary>
        /// Creates an error from the exception that has occurred.
        /// </summary>
        /// <param name="exception">Exception due to the error</param>
        public Error(Exception exception)
        {
            Exception = exception;
            Message = exception?.Message;
            if (exception?.InnerException != null)
            {
                causes.Add(new Error(exception.InnerException));
            }
        }

        /// <inheritdoc/>
        public Exception Exception { get; }

        /// <inheritdoc/>
        public IEnumerable<IError> Causes => causes;

        /// <inheritdoc/>
        public string Message { get; }

        /// <inheritdoc/>
        public IReadOnlyDictionary<string, string> Metadata { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Returns the error message.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }
    }
}

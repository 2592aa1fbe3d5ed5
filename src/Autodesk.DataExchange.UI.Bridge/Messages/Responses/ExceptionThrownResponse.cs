using Autodesk.DataExchange.UI.Messages.Interfaces;
using System;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response detailing what Exception may have occurred while processing the original request.
    /// </summary>
    internal class ExceptionThrownResponse : BaseResponse
    {
        /// <summary>
        /// Gets the exception message.
        /// </summary>
        public string Message { get; private set; } = string.Empty;

        /// <summary>
        /// Gets or sets the exception's StackTrace.
        /// </summary>
        public string StackTrace { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the exception's full name.
        /// </summary>
        public string ExceptionFullName { get; set; } = string.Empty;


        /// <summary>
        /// A response message detailing an exception occured.
        /// </summary>
        /// <param name="message">the exception message</param>
        /// <param name="request">the original message request</param>
        internal ExceptionThrownResponse(string message, IMessage request = null)
        {
            this.Message = message;
            // Reuses the request's MessageId so a waiter keyed on that id receives this response.
            // Without a request, a fresh id is generated, which no pending wait can match.
            this.MessageId = request?.MessageId ?? Guid.NewGuid().ToString();
            // This literal must stay equal to the class name.
            this.MessageType = "ExceptionThrownResponse";
        }
    }
}

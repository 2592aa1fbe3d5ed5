/*
 * Base for responses: the second constructor copies the request's MessageId and MessageType, so
 * the reply carries the id a sender waits on.
 */
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages
{
    /// <summary>
    /// Represents the base class for responses.
    /// </summary>
    internal abstract class BaseResponse : BaseMessage
    {
        protected BaseResponse() { }

        protected BaseResponse(IMessage originalRequest)
        {
            MessageId = originalRequest.MessageId;
            MessageType = originalRequest.MessageType;
        }
    }
}

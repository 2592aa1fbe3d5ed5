using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages
{
    /// <summary>
    /// Represents the base class for messages.
    /// </summary>
    internal abstract class BaseMessage : IMessage
    {
        /// <summary>
        /// Gets or sets the unique identifier of the message.
        /// </summary>
        public string MessageId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        public string MessageType { get; set; } = string.Empty;

        /// <summary>
        /// Formats as type then id in parentheses; never null, because both properties default to
        /// empty strings.
        /// </summary>
        public override string ToString()
        {
            return $"{MessageType} ({MessageId})";
        }
    }
}
